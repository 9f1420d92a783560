// Stand-in for the host framework's Solribex.Void: the "no return value" type argument of a screen.
namespace Solribex;

public readonly struct Void
{
}
