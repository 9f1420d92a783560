/*
 * Converts view-model values into what Avalonia bindings display: numbers become text, states and
 * ranges become brushes, and counts become margins or row numbers. The static class
 * ConvertersLiquido holds ready-made converter instances built from lambdas, with HexToColor as a
 * private helper for the priority backgrounds. The classes below it implement IValueConverter or
 * IMultiValueConverter directly. Every converter works only on the value or list of values passed
 * in, so they share no state and need no call order. Most fall back to a default brush, string or
 * number on null or unexpected input, and every ConvertBack except ConvertFloatToString's throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Avalonia.Data.Converters;
using Avalonia.Media;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.Sensores;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Componentes.ComponenteAD;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;

public static class ConvertersLiquido
{
    /// <summary>
    /// Parses "#RRGGBB" or "#AARRGGBB" into a Color. For example, "#FF575D" is trimmed to "FF575D",
    /// and its length of 6 leaves alpha at 255 with r=0xFF=255, g=0x57=87 and b=0x5D=93. Any other
    /// length throws ArgumentException, and a non-hex pair makes Convert.ToByte throw.
    /// </summary>
    private static Color HexToColor(string hex)
    {
        // TrimStart removes every leading '#', so the length check below counts only the digit
        // characters.
        hex = hex.TrimStart('#');

        byte a = 255;
        byte r, g, b;

        if (hex.Length == 6)
        {
            r = Convert.ToByte(hex.Substring(0, 2), 16);
            g = Convert.ToByte(hex.Substring(2, 2), 16);
            b = Convert.ToByte(hex.Substring(4, 2), 16);
        }
        else if (hex.Length == 8)
        {
            a = Convert.ToByte(hex.Substring(0, 2), 16);
            r = Convert.ToByte(hex.Substring(2, 2), 16);
            g = Convert.ToByte(hex.Substring(4, 2), 16);
            b = Convert.ToByte(hex.Substring(6, 2), 16);
        }
        else
        {
            throw new ArgumentException("Invalid hex color format. Must be 6 or 8 characters long.");
        }

        return Color.FromArgb(a, r, g, b);
    }

    /// <summary>
    /// Takes two bound values and returns the first as a percentage of the second. For example, 30
    /// and 120 give 30/120*100 = 25.
    /// </summary>
    public static readonly FuncMultiValueConverter<object, double> Percentual = new(values =>
    {
        var arr = values.ToArray();
        // With fewer than two bindings there is no total to divide by, so the result is 0.
        if (arr.Length < 2)
            return 0;

        if (arr[0] is IConvertible v && arr[1] is IConvertible total)
        {
            try
            {
                var a = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                var b = Convert.ToDouble(total, CultureInfo.InvariantCulture);

                // A zero total gives 0 instead of infinity or NaN.
                if (b == 0) return 0;

                return (a / b) * 100.0;
            }
            catch
            {
                return 0;
            }
        }

        return 0;
    });

    /// <summary>
    /// CorStatus.Green and CorStatus.Yellow get their own brushes. Any other value, including one
    /// not defined in the enum, falls to the default brush. Each call parses a new brush.
    /// </summary>
    public static readonly FuncValueConverter<CorStatus, IBrush> CorStatusBrush = new((status) =>
    {
        IBrush? result = null;

        switch (status)
        {
            case CorStatus.Green:
                result = Brush.Parse("#75CE27");
                break;
            case CorStatus.Yellow:
                result = Brush.Parse("#FFC140");
                break;
            default:
                result = Brush.Parse("#FF575D");
                break;
        }

        return result;
    });

    /// <summary>
    /// Limits the list to its first three sensors. Take is deferred, so the result is evaluated
    /// against the source collection whenever it is enumerated. A null source stays null.
    /// </summary>
    public static readonly FuncValueConverter<IEnumerable<SensoresPulverizacao>?, IEnumerable<SensoresPulverizacao>?> MaxThreeItems = new(items =>
    {
        if (items == null)
        {
            return null;
        }

        return items.Take(3);
    });

    /// <summary>
    /// Null becomes an empty string, so the bound text box shows nothing instead of "0".
    /// </summary>
    public static FuncValueConverter<int?, string?> IntNullToStringConverter { get; } = new(num => num?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);

    /// <summary>
    /// Rounds to two decimals before formatting, so 3.14159 shows as "3.14". A null value gives an
    /// empty string.
    /// </summary>
    public static FuncValueConverter<float?, string?> FloatNullToStringConverter { get; } = new(num => num.HasValue ? float.Round(num.Value, 2).ToString(CultureInfo.InvariantCulture) : string.Empty);

    public static FuncValueConverter<float, string> FloatToStringConverter { get; } = new(num => float.Round(num, 2).ToString(CultureInfo.InvariantCulture));

    /// <summary>
    /// True only when the value is exactly zero. NaN compares unequal to zero, so it gives false
    /// here and true in the unequal converter below.
    /// </summary>
    public static FuncValueConverter<float, bool> FloatToBoolEqualConverter { get; } = new(num => num == 0);

    public static FuncValueConverter<float, bool> FloatToBoolUnequalConverter { get; } = new(num => num != 0);

    /// <summary>
    /// Multiplies by 1000 and divides by 10000, so 12.5 gives 1.25, shown as "1.25 ha/h". A null
    /// value concatenates the integer 0, giving "0 ha/h" without the two-decimal format.
    /// </summary>
    public static FuncValueConverter<float?, string> HactarPorHoraConverter { get; } = new(num => num != null ? (num.Value * 1000 / 10000).ToString("F2", CultureInfo.InvariantCulture) + " ha/h" : 0 + " ha/h");

    /// <summary>
    /// Null shows "0" instead of an empty string. Otherwise the byte's digits are shown, so 7 gives
    /// "7".
    /// </summary>
    public static FuncValueConverter<byte?, string?> ByteToStringConverter { get; } = new(num => num == null ? "0" : $"{num}");

    /// <summary>
    /// Reports only whether a value is present. A present zero still gives true.
    /// </summary>
    public static FuncValueConverter<float?, bool> FloatToBoolConverter { get; } = new(num => num != null ? true : false);

    /// <summary>
    /// Applies the same arithmetic as the per-hour converter to the number inside the Kilometre
    /// value, so 3.2 gives "0.32 ha". Null gives "0 ha".
    /// </summary>
    public static FuncValueConverter<Kilometre?, string?> HactarConverter { get; } = new(num => num != null ? (num.Value.Value * 1000 / 10000).ToString("F2", CultureInfo.InvariantCulture) + " ha" : 0 + " ha");

    /// <summary>
    /// The cast to int truncates toward zero, so 7.9 km/h gives 7 and -7.9 gives -7. Null gives 0.
    /// </summary>
    public static FuncValueConverter<KilometrePerHour?, float?> KilometerPerHourToFloatConverter { get; } = new(num => num != null ? (float)(int)num.Value.Value : 0f);

    /// <summary>
    /// Formats a number of seconds as hh:mm:ss. For example, 3725.5 gives horas=1, a remainder of
    /// 125.5, minutos=2 and segundos=5, so the result is "01:02:05". Hours are padded only below
    /// 10, so 360000 seconds shows as "100:00:00". Null shows "00:00:00".
    /// </summary>
    public static FuncValueConverter<float?, string?> SecondToHourToStringConverter { get; } = new(num =>
    {
        if (num != null)
        {
            float totalSeconds = num.Value;

            int horas = (int)(totalSeconds / 3600);
            float restoAposHoras = totalSeconds % 3600;

            int minutos = (int)(restoAposHoras / 60);
            int segundos = (int)(restoAposHoras % 60);

            string horasFormatada = horas < 10 ? $"0{horas}" : $"{horas}";
            string minutosFormatado = minutos < 10 ? $"0{minutos}" : $"{minutos}";
            string segundosFormatado = segundos < 10 ? $"0{segundos}" : $"{segundos}";

            return $"{horasFormatada}:{minutosFormatado}:{segundosFormatado}";
        }
        else
        {
            return "00:00:00";
        }
    });

    /// <summary>
    /// True only when the byte equals one of the two alarm codes FeedbackDiscrepanceAutoMode or
    /// LockOffAutoMode of AlarmesComponenteAD. Null and every other code give false.
    /// </summary>
    public static FuncValueConverter<byte?, bool> EnumConverterByteBoolConverter { get; } = new(num =>
    {
        if (num != null)
        {
            if (num == (byte)AlarmesComponenteAD.FeedbackDiscrepanceAutoMode || num == (byte)AlarmesComponenteAD.LockOffAutoMode)
            {
                return true;
            }
        }

        return false;
    });

    /// <summary>
    /// Compares the priority name with four StringsLiquido texts, each mapped to its own brush. A
    /// null name or any other text gives a transparent background.
    /// </summary>
    public static FuncValueConverter<string, IBrush?> PrioridadeToBackgroundConverter { get; }
    = new(name =>
    {
        if (name == null)
            return Brushes.Transparent;

        if (name == StringsLiquido.AlarmDefinitionsAltaPrioridade)
        {
            var colorHigh = HexToColor("#FF575D");
            return new SolidColorBrush(new Color(colorHigh.A, colorHigh.R, colorHigh.G, colorHigh.B));
        }

        if (name == StringsLiquido.AlarmDefinitionsMediaPrioridade)
        {
            var colorMid = HexToColor("#FFEDB2");
            return new SolidColorBrush(new Color(colorMid.A, colorMid.R, colorMid.G, colorMid.B));
        }

        if (name == StringsLiquido.AlarmDefinitionsBaixaPrioridade)
        {
            var colorLow = HexToColor("#76FD9E");
            return new SolidColorBrush(new Color(colorLow.A, colorLow.R, colorLow.G, colorLow.B));
        }

        if (name == StringsLiquido.AlarmDefinitionsInformativoPrioridade)
        {
            var colorInfo = HexToColor("#2573BB");
            return new SolidColorBrush(new Color(colorInfo.A, colorInfo.R, colorInfo.G, colorInfo.B));
        }

        return Brushes.Transparent;
    });

    public static FuncValueConverter<string, IBrush?> PrioridadeToForegroundConverter { get; }
    = new(name => name switch
    {
        null => Brushes.Transparent,
        _ when name == StringsLiquido.AlarmDefinitionsInformativoPrioridade => Brushes.White,
        _ when name == StringsLiquido.AltaPrioridade => Brushes.White,
        _ => Brushes.Black
    });

    /// <summary>
    /// The bool? target is declared nullable, but this lambda only ever returns true or false.
    /// </summary>
    public static FuncValueConverter<object?, bool?> ObjectIsNotNull { get; }
    = new(corte => corte != null ? true : false);
}

/// <summary>
/// Colors a deviation value by its distance from zero. For example, 3 falls in the first band, -7
/// in the second and 12 in the third.
/// </summary>
public class ConvertFloatToColor : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        float desvio = 0;
        // The value must be boxed as a float. A double, an int or null is not matched and gets the
        // same brush as the out-of-range band.
        if (value is float)
        {
            desvio = (float)value;
        }
        else
        {
            return Brush.Parse("#FF575D");
        }

        // The bounds are inclusive, so exactly ±5 stays in the first band and exactly ±10 stays in
        // the second.
        if (desvio >= -5f && desvio <= 5f)
        {
            return Brush.Parse("#75CE27");
        }
        else if (desvio >= -10f && desvio <= 10f)
        {
            return Brush.Parse("#ffc140");
        }
        else
        {
            return Brush.Parse("#FF575D");
        }
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// Formats float and double values with the CultureInfoUsa culture from Estaticos. Any other
/// non-null value is passed through unchanged, and null becomes an empty string.
/// </summary>
public class ConvertFloatToString : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return string.Empty;
        }

        if (value is float)
        {
            var numero = (float)value;

            var numeroEmString = numero.ToString(Solribex.Apresentacao.Avalonia.Converters.Estaticos.CultureInfoUsa);

            // Any comma left in the formatted text is turned into a dot, so the displayed decimal
            // separator is always a dot.
            if (numeroEmString.Contains(',', StringComparison.InvariantCulture))
            {
                numeroEmString = numeroEmString.Replace(",", ".", StringComparison.InvariantCulture);
            }

            return numeroEmString;
        }

        if (value is double)
        {
            var numero = (double)value;

            var numeroEmString = numero.ToString(Solribex.Apresentacao.Avalonia.Converters.Estaticos.CultureInfoUsa);

            if (numeroEmString.Contains(',', StringComparison.InvariantCulture))
            {
                numeroEmString = numeroEmString.Replace(",", ".", StringComparison.InvariantCulture);
            }

            return numeroEmString;
        }

        return value;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Null, a non-string value or an empty string gives 0.0f.
        if (value == null || value.GetType() != typeof(string) || string.IsNullOrEmpty((string)value))
        {
            return 0.0f;
        }

        string input = (string)value;

        // Every comma becomes a dot, so "2,5" parses as 2.5. An input such as "1,234.5" becomes
        // "1.234.5", fails to parse and gives 0f.
        if (input.Contains(',', StringComparison.InvariantCulture))
        {
            input = input.Replace(",", ".", StringComparison.InvariantCulture); // Substitui vírgula por ponto
        }

        if (decimal.TryParse(input, NumberStyles.Float, Solribex.Apresentacao.Avalonia.Converters.Estaticos.CultureInfoUsa, out decimal result))
        {
            // A successful parse returns a decimal rounded to three places, so "2.34567" gives
            // 2.346. The fallbacks return a float.
            return Math.Round(result, 3);
        }
        else
        {
            return 0f;
        }
    }
}

/// <summary>
/// Takes the value, its minimum and its maximum, and picks a brush for the part of the field named
/// by the parameter.
/// </summary>
public class CorCampoInvalidoConverter : IMultiValueConverter
{
    public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
    {
        var isValid = Color.Parse("#43B6DB");
        var isFilling = Color.Parse("#9DFDFF");
        var invalid = Color.Parse("#E20613");

        if (values.Count >= 3)
        {
            // All three bindings must be floats. Otherwise, or with fewer than three values, the
            // brush falls back to the valid color.
            if (values[0] is float valor && values[1] is float valorMinimo && values[2] is float valorMaximo)
            {
                // && binds tighter than ||. The value is flagged when it is below the minimum or above
                // the maximum, or when the minimum and maximum are equal and the value matches them.
                bool valorInvalido = valor < valorMinimo || valor > valorMaximo || valorMaximo == valorMinimo && valor == valorMinimo;

                Color color;
                // A missing or non-string parameter is treated as "border". An unknown string
                // gives white whether the value is valid or not.
                switch (parameter is string param ? param : "border")
                {
                    case "border":
                        color = valorInvalido ? invalid : isValid;
                        break;
                    case "borderfocus":
                        color = valorInvalido ? invalid : isFilling;
                        break;
                    case "text":
                        color = valorInvalido ? invalid : Colors.White;
                        break;
                    case "textfocus":
                        color = valorInvalido ? invalid : isFilling;
                        break;
                    case "description":
                        color = valorInvalido ? invalid : isValid;
                        break;
                    default:
                        color = Colors.White;
                        break;
                }

                return new SolidColorBrush(color);
            }
        }

        return new SolidColorBrush(isValid);
    }

    public object? ConvertBack(IList<object?> values,
            Type targetType,
            object? parameter,
            CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// Takes a value and a minimum. Unlike the range converter above, it flags the value whenever it
/// reaches or exceeds that second number. For example, with 10 and 10 the result is invalid, and
/// with 9 and 10 it is valid.
/// </summary>
public class CorCampoInvalidoMaiorOuIgualConverter : IMultiValueConverter
{
    public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
    {
        var isValid = Color.Parse("#43B6DB");
        var isFilling = Color.Parse("#9DFDFF");     
        var invalid = Color.Parse("#E20613");

        if (values.Count >= 2)
        {
            if (values[0] is float valor && values[1] is float valorMinimo)
            {
                bool valorInvalido = valor >= valorMinimo;

                Color color;
                // There is no "description" case here, so that parameter falls to the default and
                // always gives white.
                switch (parameter is string param ? param : "border")
                {
                    case "border":
                        color = valorInvalido ? invalid : isValid;
                        break;
                    case "borderfocus":
                        color = valorInvalido ? invalid : isFilling;
                        break;
                    case "text":
                        color = valorInvalido ? invalid : Colors.White;
                        break;
                    case "textfocus":
                        color = valorInvalido ? invalid : isFilling;
                        break;                  
                    default:
                        color = Colors.White;
                        break;
                }

                return new SolidColorBrush(color);
            }
        }

        return new SolidColorBrush(isValid);
    }

    public object? ConvertBack(IList<object?> values,
            Type targetType,
            object? parameter,
            CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// Counts above 9 shrink the bottom margin from 53 to 10. For example, 10 gives 10 and 9 gives 53.
/// A non-int value gives 53.
/// </summary>
public class MarginSplitConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is int quantidade)
        {            
            double margemInferior = quantidade > 9 ? 10 : 53;

            return new Avalonia.Thickness(0, 0, 0, margemInferior);
        }

        return new Avalonia.Thickness(0, 0, 0, 53);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// Works with the same threshold as the margin converter: counts above 9 give two rows, and
/// anything else, including non-int values, gives one row.
/// </summary>
public class RowSplitConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is int quantidade)
        {
            var rows = quantidade > 9 ? 2 : 1;

            return rows;
        }

        return 1;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// True only when exactly two string values are bound, the first equals the dose-error header and
/// the second equals the standard-deviation legend.
/// </summary>
public class SensorErroDoseVisibilityConverter : IMultiValueConverter
{
    public object Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values.Count == 2)
        {
            if (values[0] is string header && values[1] is string text)
            {
                bool isErrorDose = header == StringsLiquido.ErroDaDose;
                bool isLegenda = text == StringsLiquido.LegendaDesvioPadrao;

                return isErrorDose && isLegenda;
            }
        }

        return false;
    }

    public object ConvertBack(IList<object?> values,
            Type targetType,
            object? parameter,
            CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}

/// <summary>
/// Maps a sensor label from StringsLiquido to its unit in parentheses. An unknown label or a
/// non-string value gives a single space, not an empty string.
/// </summary>
public class SensorToUnitConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is string stringValue)
        {
            if (stringValue == StringsLiquido.VelocidadeNormal)
            {
                return "(Km/h)";
            }
            else if (stringValue == StringsLiquido.DoseReal)
            {
                return "(L/ha)";
            }
            else if (stringValue == StringsLiquido.ErroDaDose)
            {
                return "(%)";
            }
            else if (stringValue == StringsLiquido.VazaoLMin)
            {
                return "(L/min)";
            }
        }

        return " ";
    }

    public object ConvertBack(object? value,
            Type targetType,
            object? parameter,
            CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
