using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Solribex.Mathematics.Model.Dimensions.Mass;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;

public class ConverterKgToString : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return String.Empty;
        }

        // Only an exact Kilogram is formatted; other types pass through unchanged.
        if (value.GetType() != typeof(Kilogram))
        {
            return value;
        }

        var valueKg = (Kilogram) value;
        // Invariant culture always writes a dot decimal, whatever the UI culture is.
        return valueKg.Value.ToString(CultureInfo.InvariantCulture);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if ((value is null) || (value.GetType() != typeof(string)) || string.IsNullOrEmpty((string) value))
        {
            return Kilogram.Zero;
        }

        // This parse uses the current culture, not the invariant one used in Convert, so "1.5" may
        // not parse back under a comma-decimal culture. Unparsable text gives zero.
        if (float.TryParse((string) value, out var valueFloat))
        {
            return new Kilogram(valueFloat);
        }

        return Kilogram.Zero;
    }
}
