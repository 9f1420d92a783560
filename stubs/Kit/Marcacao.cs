// Stand-in for the maker's control kit: the condition binding and the kit's shared culture.
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace Solribex.Apresentacao.Avalonia.MarkupExtensions
{
    public enum ConditionMode
    {
        Equal
    }

    /// <summary>A binding that is true while the value at the path equals Target.</summary>
    public class ConditionBindingExtension(string path)
    {
        public ConditionMode Mode { get; set; }
        public object? Target { get; set; }

        public Binding ProvideValue(IServiceProvider? serviceProvider)
        {
            var alvo = Target;
            return new Binding(path) { Converter = new FuncValueConverter<object?, bool>(valor => Equals(valor, alvo)) };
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
