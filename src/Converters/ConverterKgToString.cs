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

        // Read back with the invariant culture that Convert writes, a comma taken as the decimal
        // point too, so "1.5" and "1,5" both give 1.5 whatever the UI culture is. Unparsable text gives zero.
        if (float.TryParse(((string) value).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var valueFloat))
        {
            return new Kilogram(valueFloat);
        }

        return Kilogram.Zero;
    }
}
