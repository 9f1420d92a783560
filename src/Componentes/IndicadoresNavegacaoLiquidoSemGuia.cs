/*
 * Carries four numbered slots of display text as Avalonia styled properties on a templated control
 * with no logic of its own, each slot a Nome, Valor and Unit string. Values are set by callers or
 * bindings and shown only through the control's template, and unset slots stay null. It mirrors
 * the first four slots of IndicadoresNavegacaoLiquidoComGuia but registers its own properties, so
 * the two controls share no values, and styles keyed on one control's properties do not apply to
 * the other.
 */
using Avalonia;
using Avalonia.Controls.Primitives;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes;
public class IndicadoresNavegacaoLiquidoSemGuia : TemplatedControl
{
    /// <summary>
    /// The owner type is this class, so this Nome1Property is a different property from the one of
    /// the same name on the seven-slot control. A style or binding written for one does not reach
    /// the other.
    /// </summary>
    public static readonly StyledProperty<string> Nome1Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Nome1));
    public string Nome1
    {
        get => GetValue(Nome1Property);
        set => SetValue(Nome1Property, value);
    }

    public static readonly StyledProperty<string> Nome2Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Nome2));
    public string Nome2
    {
        get => GetValue(Nome2Property);
        set => SetValue(Nome2Property, value);
    }

    public static readonly StyledProperty<string> Nome3Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Nome3));
    public string Nome3
    {
        get => GetValue(Nome3Property);
        set => SetValue(Nome3Property, value);
    }

    public static readonly StyledProperty<string> Nome4Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Nome4));
    public string Nome4
    {
        get => GetValue(Nome4Property);
        set => SetValue(Nome4Property, value);
    }


    /// <summary>
    /// Registered without a default, so a ValorN that is never assigned reads as null rather than
    /// an empty string.
    /// </summary>
    public static readonly StyledProperty<string> Valor1Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Valor1));
    public string Valor1
    {
        get => GetValue(Valor1Property);
        set => SetValue(Valor1Property, value);
    }

    public static readonly StyledProperty<string> Valor2Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Valor2));
    public string Valor2
    {
        get => GetValue(Valor2Property);
        set => SetValue(Valor2Property, value);
    }

    public static readonly StyledProperty<string> Valor3Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Valor3));
    public string Valor3
    {
        get => GetValue(Valor3Property);
        set => SetValue(Valor3Property, value);
    }

    public static readonly StyledProperty<string> Valor4Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Valor4));
    public string Valor4
    {
        get => GetValue(Valor4Property);
        set => SetValue(Valor4Property, value);
    }

    /// <summary>
    /// Unit strings are independent properties, so changing a ValorN does not alter its UnitN.
    /// </summary>
    public static readonly StyledProperty<string> Unit1Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Unit1));
    public string Unit1
    {
        get => GetValue(Unit1Property);
        set => SetValue(Unit1Property, value);
    }

    public static readonly StyledProperty<string> Unit2Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Unit2));
    public string Unit2
    {
        get => GetValue(Unit2Property);
        set => SetValue(Unit2Property, value);
    }

    public static readonly StyledProperty<string> Unit3Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Unit3));
    public string Unit3
    {
        get => GetValue(Unit3Property);
        set => SetValue(Unit3Property, value);
    }

    /// <summary>
    /// Unit4 closes the set: four slots times three groups gives twelve properties.
    /// </summary>
    public static readonly StyledProperty<string> Unit4Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoSemGuia, string>(nameof(Unit4));
    public string Unit4
    {
        get => GetValue(Unit4Property);
        set => SetValue(Unit4Property, value);
    }

}
