/*
 * Checks, in a headless Avalonia session, the parts of the liquid controller's presentation
 * library that a host uses: value converters, the shared icon resources and the two navigation
 * indicator panels. Brush results go through Cor, which turns any solid brush into a fixed hex
 * string, so colors from different converters can be compared with each other. One test switches
 * the current culture to pt-BR and puts the previous one back in a finally block, so the change
 * cannot reach later tests. The indicator test builds and shows a window before it reads any text.
 */
using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes;
using Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Mathematics.Model.Dimensions.Mass;
using Xunit;
using Drawing = Solribex.Mathematics.Model.Drawing;

namespace Solribex.Liquido.Testes;

/// <summary>The parts the host's own screens use: converters, styles and the indicator panels.</summary>
public class BibliotecaTestes
{
    private static readonly CultureInfo Invariante = CultureInfo.InvariantCulture;

    /// <summary>
    /// Formats the color as "#" plus eight lowercase hex digits, alpha first, from Color.ToUInt32.
    /// Anything that is not an ISolidColorBrush, null included, gives null, so a wrong kind of
    /// brush fails the string comparison instead of throwing.
    /// </summary>
    private static string? Cor(object? pincel) => pincel is ISolidColorBrush solido ? $"#{solido.Color.ToUInt32():x8}" : null;

    [AvaloniaFact]
    public void Faixas_de_cor_do_desvio_e_do_status()
    {
        var desvio = new ConvertFloatToColor();
        // The bands depend on the absolute deviation: 5 and -5 share the first brush, 5.01 and -10
        // the second, and anything past 10 the third. A double such as 2.0 is not read as a float
        // and also lands on the third brush.
        string? CorDesvio(object valor) => Cor(desvio.Convert(valor, typeof(IBrush), null, Invariante));
        Assert.Equal("#ff75ce27", CorDesvio(5f));
        Assert.Equal("#ff75ce27", CorDesvio(-5f));
        Assert.Equal("#ffffc140", CorDesvio(5.01f));
        Assert.Equal("#ffffc140", CorDesvio(-10f));
        Assert.Equal("#ffff575d", CorDesvio(10.01f));
        Assert.Equal("#ffff575d", CorDesvio(2.0));

        string? CorDoStatus(CorStatus status) => Cor(ConvertersLiquido.CorStatusBrush.Convert(status, typeof(IBrush), null, Invariante));
        // The status colors are tied to the deviation bands rather than written as literals: Green
        // matches deviation 0, Yellow matches 8 and Red matches 20. Changing one palette without
        // the other breaks this check.
        Assert.Equal(CorDesvio(0f), CorDoStatus(CorStatus.Green));
        Assert.Equal(CorDesvio(8f), CorDoStatus(CorStatus.Yellow));
        Assert.Equal(CorDesvio(20f), CorDoStatus(CorStatus.Red));

        var invalido = new CorCampoInvalidoMaiorOuIgualConverter();
        // The first value is flagged when it is greater than or equal to the second: 5 against 5
        // gets the invalid brush, and 4 against 5 gets the normal one.
        Assert.Equal("#ffe20613", Cor(invalido.Convert(new object?[] { 5f, 5f }, typeof(IBrush), null, Invariante)));
        Assert.Equal("#ff43b6db", Cor(invalido.Convert(new object?[] { 4f, 5f }, typeof(IBrush), null, Invariante)));
        var foraDaFaixa = new CorCampoInvalidoConverter();
        // With bounds 1 and 10, the values 0.5 and 11 fall outside and get the invalid brush,
        // while 5 gets the normal one.
        string? CorNaFaixa(float valor) => Cor(foraDaFaixa.Convert(new object?[] { valor, 1f, 10f }, typeof(IBrush), null, Invariante));
        Assert.Equal(["#ffe20613", "#ff43b6db", "#ffe20613"], new[] { CorNaFaixa(0.5f), CorNaFaixa(5f), CorNaFaixa(11f) });
        // Each split converter is pinned to one input and one output: 10 gives 2, and 9 gives a
        // bottom margin of 53 with the other sides at zero.
        Assert.Equal(2, new RowSplitConverter().Convert(10, typeof(int), null, Invariante));
        Assert.Equal(new Thickness(0, 0, 0, 53), new MarginSplitConverter().Convert(9, typeof(Thickness), null, Invariante));
    }

    [AvaloniaFact]
    public void Nulos_e_tipos_errados_caem_no_valor_de_reserva()
    {
        // Each call feeds a null, a wrong type or text that cannot be parsed, and asserts the
        // fallback returned instead of an exception: an empty string, the input passed back
        // unchanged (3f), Kilogram.Zero, or 0f.
        Assert.Equal(string.Empty, new ConverterKgToString().Convert(null, typeof(string), null, Invariante));
        Assert.Equal(3f, new ConverterKgToString().Convert(3f, typeof(string), null, Invariante));
        Assert.Equal(Kilogram.Zero, new ConverterKgToString().ConvertBack("abc", typeof(Kilogram), null, Invariante));
        Assert.Equal(string.Empty, new ConvertFloatToString().Convert(null, typeof(string), null, Invariante));
        Assert.Equal(0f, new ConvertFloatToString().ConvertBack(null, typeof(float), null, Invariante));
        // A string where a color is expected still yields a solid brush, with this fixed fallback
        // color.
        Assert.Equal("#ffff00ff", Cor(new ConverterColorToBrush().Convert("x", typeof(IBrush), null, Invariante)));
        // A value that is not a known sensor label, here an integer, maps to a single space; the
        // real dose label maps to its unit in parentheses.
        Assert.Equal(" ", new SensorToUnitConverter().Convert(7, typeof(string), null, Invariante));
        Assert.Equal("(L/ha)", new SensorToUnitConverter().Convert(StringsLiquido.DoseReal, typeof(string), null, Invariante));
        // The dose error is visible only when both the dose error label and the standard deviation
        // label are present; the dose error label alone keeps it hidden.
        Assert.Equal(false, new SensorErroDoseVisibilityConverter().Convert(new object?[] { StringsLiquido.ErroDaDose }, typeof(bool), null, Invariante));
        Assert.Equal(true, new SensorErroDoseVisibilityConverter().Convert(new object?[] { StringsLiquido.ErroDaDose, StringsLiquido.LegendaDesvioPadrao }, typeof(bool), null, Invariante));
        // A total of zero gives 0 rather than a division by zero; 30 of 120 gives 25.
        Assert.Equal(0d, ConvertersLiquido.Percentual.Convert(new object?[] { 30, 0 }, typeof(double), null, Invariante));
        Assert.Equal(25d, ConvertersLiquido.Percentual.Convert(new object?[] { 30, 120 }, typeof(double), null, Invariante));
        Assert.Equal(true, new AllFieldsValidConverter().Convert(new object?[] { 1, 2 }, typeof(bool), null, Invariante));
        Assert.Equal("00:00:00", ConvertersLiquido.SecondToHourToStringConverter.Convert(null, typeof(string), null, Invariante));
        // 3725 seconds is 1 h, 2 min and 5 s, printed as two-digit fields; null prints as all
        // zeros.
        Assert.Equal("01:02:05", ConvertersLiquido.SecondToHourToStringConverter.Convert(3725f, typeof(string), null, Invariante));
        // The input 12 comes out as one tenth, with two decimals and the unit appended.
        Assert.Equal("1.20 ha/h", ConvertersLiquido.HactarPorHoraConverter.Convert(12f, typeof(string), null, Invariante));
        Assert.Equal(true, ConvertersLiquido.EnumConverterByteBoolConverter.Convert((byte)2, typeof(bool), null, Invariante));
        Assert.Equal(false, ConvertersLiquido.EnumConverterByteBoolConverter.Convert((byte)7, typeof(bool), null, Invariante));
        // For the high priority label the foreground is the shared white brush instance, hence
        // Assert.Same. The background is the same brush as the highest deviation band.
        Assert.Same(Brushes.White, ConvertersLiquido.PrioridadeToForegroundConverter.Convert(StringsLiquido.AlarmDefinitionsAltaPrioridade, typeof(IBrush), null, Invariante));
        Assert.Equal("#ffff575d", Cor(ConvertersLiquido.PrioridadeToBackgroundConverter.Convert(StringsLiquido.AlarmDefinitionsAltaPrioridade, typeof(IBrush), null, Invariante)));
    }

    [AvaloniaFact]
    public void Ida_e_volta_com_virgula_decimal()
    {
        var anterior = CultureInfo.CurrentCulture;
        // The culture is replaced here and also passed to each call. The finally block restores
        // the previous culture even when an assertion fails.
        CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        try
        {
            var pt = CultureInfo.CurrentCulture;
            // Output always uses a dot, even under pt-BR, while input accepts a comma: "1,23456"
            // parses and comes back rounded to three decimals as a decimal value.
            Assert.Equal("1.5", new ConvertFloatToString().Convert(1.5f, typeof(string), null, pt));
            Assert.Equal(1.235m, new ConvertFloatToString().ConvertBack("1,23456", typeof(float), null, pt));
            // A value that mixes a thousands comma with a decimal dot is refused and falls back to
            // 0.
            Assert.Equal(0f, new ConvertFloatToString().ConvertBack("1,234.5", typeof(float), null, pt));
            Assert.Equal("1.5", new ConverterKgToString().Convert(new Kilogram(1.5f), typeof(string), null, pt));
            Assert.Equal(new Kilogram(1.5f), new ConverterKgToString().ConvertBack("1,5", typeof(Kilogram), null, pt));
            Assert.Equal(new Kilogram(1.5f), new ConverterKgToString().ConvertBack("1.5", typeof(Kilogram), null, pt));
            var cor = Drawing.Color.FromArgb(200, 1, 2, 3);
            var conversor = new ConverterColorToBrush();
            // The round trip through a brush and back must keep all four channels, including the
            // partial alpha of 200.
            Assert.Equal(cor, conversor.ConvertBack(conversor.Convert(cor, typeof(IBrush), null, pt), typeof(Drawing.Color), null, pt));
        }
        finally
        {
            CultureInfo.CurrentCulture = anterior;
        }
    }

    [AvaloniaFact]
    public void O_host_com_os_estilos_mostra_os_icones_e_os_indicadores()
    {
        // The icons are looked up in the running application's resources, so this passes only when
        // the host has loaded the library's styles.
        Assert.IsAssignableFrom<Geometry>(Application.Current!.FindResource("IconeTanque"));
        Assert.IsAssignableFrom<Geometry>(Application.Current.FindResource("IconeVazao"));

        var comGuia = new IndicadoresNavegacaoLiquidoComGuia { Nome1 = "Dose", Valor1 = "120", Unit1 = "L/ha", Nome7 = "Tanque", Valor7 = "850", Unit7 = "L" };
        var semGuia = new IndicadoresNavegacaoLiquidoSemGuia { Nome4 = "Vazão", Valor4 = "24", Unit4 = "L/min" };
        var janela = new Window { Content = new StackPanel { Children = { comGuia, semGuia } } };
        janela.Show();
        var textos = Tela.Textos(janela);
        // Each name must be followed directly by its value and its unit in visual order: SkipWhile
        // finds the name and Take(3) reads the three texts.
        Assert.Equal(["Dose", "120", "L/ha"], textos.SkipWhile(t => t != "Dose").Take(3));
        Assert.Equal(["Tanque", "850", "L"], textos.SkipWhile(t => t != "Tanque").Take(3));
        Assert.Equal(["Vazão", "24", "L/min"], textos.SkipWhile(t => t != "Vazão").Take(3));
    }
}
