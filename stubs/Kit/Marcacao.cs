// Stand-in for the maker's control kit: the condition binding and the kit's shared culture.
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace Solribex.Apresentacao.Avalonia.MarkupExtensions
{
    public enum ConditionMode
    {
        Equal,
        NotEqual
    }

    /// <summary>A binding that is true while the value at the path equals (or differs from) Target.</summary>
    public class ConditionBindingExtension(string path)
    {
        public ConditionMode Mode { get; set; }
        public object? Target { get; set; }

        public Binding ProvideValue(IServiceProvider? serviceProvider)
        {
            var modo = Mode;
            var alvo = Target;
            return new Binding(path)
            {
                Converter = new FuncValueConverter<object?, bool>(valor => Equals(valor, alvo) == (modo == ConditionMode.Equal))
            };
        }
    }
}

namespace Solribex.Apresentacao.Avalonia.Converters
{
    public static class Estaticos
    {
        /// <summary>Dot decimals whatever the display's culture is.</summary>
        public static readonly CultureInfo CultureInfoUsa = CultureInfo.GetCultureInfo("en-US");
    }
}
