/*
 * Multi-binding converter that turns the count and equality of its bound inputs into a bool.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Avalonia.Data.Converters;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;

public class AllFieldsValidConverter : IMultiValueConverter
{
    public object Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values.Count == 2)
            return !Object.Equals(values[0], values[1]);
        // Object.Equals also compares types, so only a boxed int 1 gives false here. A long 1 or a
        // double 1.0 gives true.
        if (values.Count == 1)
            return !Object.Equals(values[0], 1);
        // No inputs, or three or more, give false.
        return false;
    }
}
