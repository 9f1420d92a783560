// Stand-ins for the maker's mathematics library: the few quantities and the colour the converters name.
namespace Solribex.Mathematics.Model.Dimensions.Length
{
    public readonly record struct Kilometre(float Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Speed
{
    public readonly record struct KilometrePerHour(float Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Mass
{
    public readonly record struct Kilogram(float Value)
    {
        public static Kilogram Zero => default;
    }
}

namespace Solribex.Mathematics.Model.Drawing
{
    /// <summary>Channels are plain ints, so a value outside 0 to 255 can be held.</summary>
    public readonly record struct Color(int Alpha, int Red, int Green, int Blue)
    {
        public static Color FromArgb(int alpha, int red, int green, int blue) => new(alpha, red, green, blue);
    }
}
