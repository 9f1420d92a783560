/*
 * Converts between the Drawing.Color model type and an Avalonia SolidColorBrush in both
 * directions. Values that fail the type check fall back to opaque magenta either way.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using Drawing = Solribex.Mathematics.Model.Drawing;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;

public sealed class ConverterColorToBrush : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is Drawing.Color color)
        {
            // Each model channel is cast to byte to build the Avalonia ARGB color.
            return new SolidColorBrush(Avalonia.Media.Color.FromArgb(
                (byte) color.Alpha, (byte) color.Red, (byte) color.Green, (byte) color.Blue));
        }

        // Any non-Color input, null included, shows as magenta instead of throwing.
        return Brush.Parse("#FF00FF");
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Only a SolidColorBrush reads back. Any other brush type, such as a gradient, falls
        // through to the fallback.
        if (value is SolidColorBrush brush)
        {
            var color = brush.Color;
            return Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        // A=255, R=255, G=0, B=255 gives the same magenta that Convert uses for its fallback.
        return Drawing.Color.FromArgb(255, 255, 0, 255);
    }
}
