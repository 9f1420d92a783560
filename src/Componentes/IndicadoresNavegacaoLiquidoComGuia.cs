/*
 * Holds seven numbered slots of display text as Avalonia styled properties on a templated control,
 * each slot a Nome, Valor and Unit string. No code here reads or formats the values. Callers or
 * bindings set them, and they reach the screen only through the control's template, since a
 * TemplatedControl draws nothing of its own. Every value is a plain string, so numbers arrive
 * already formatted, and slots left unset stay null.
 */
using Avalonia;
using Avalonia.Controls.Primitives;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes;
/// <summary>
/// Each slot N is the triple NomeN, ValorN and UnitN. Adding an eighth slot means registering three
/// more properties the same way and binding them in the template.
/// </summary>
public class IndicadoresNavegacaoLiquidoComGuia : TemplatedControl
{
    /// <summary>
    /// Registered without a default value, so Nome1 reads as null until something sets it. nameof
    /// ties the registered name to the wrapper, and that is the name styles and bindings look up.
    /// </summary>
    public static readonly StyledProperty<string> Nome1Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome1));
    /// <summary>
    /// The wrapper only forwards to the property system. Bindings and styles call SetValue directly
    /// and skip it, so any logic placed here would not run for them.
    /// </summary>
    public string Nome1
    {
        get => GetValue(Nome1Property);
        set => SetValue(Nome1Property, value);
    }

    /// <summary>
    /// Each index owns its own property. Nothing ties Nome2 to Valor2 or Unit2 except the shared
    /// number, so the template must pair them.
    /// </summary>
    public static readonly StyledProperty<string> Nome2Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome2));
    public string Nome2
    {
        get => GetValue(Nome2Property);
        set => SetValue(Nome2Property, value);
    }

    public static readonly StyledProperty<string> Nome3Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome3));
    public string Nome3
    {
        get => GetValue(Nome3Property);
        set => SetValue(Nome3Property, value);
    }

    public static readonly StyledProperty<string> Nome4Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome4));
    public string Nome4
    {
        get => GetValue(Nome4Property);
        set => SetValue(Nome4Property, value);
    }


    /// <summary>
    /// IndicadoresNavegacaoLiquidoSemGuia stops at Nome4, so slots five to seven are what this
    /// control adds.
    /// </summary>
    public static readonly StyledProperty<string> Nome5Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome5));
    public string Nome5
    {
        get => GetValue(Nome5Property);
        set => SetValue(Nome5Property, value);
    }


    public static readonly StyledProperty<string> Nome6Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome6));
    public string Nome6
    {
        get => GetValue(Nome6Property);
        set => SetValue(Nome6Property, value);
    }

    public static readonly StyledProperty<string> Nome7Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Nome7));
    public string Nome7
    {
        get => GetValue(Nome7Property);
        set => SetValue(Nome7Property, value);
    }

    /// <summary>
    /// ValorN is text just like NomeN, so any formatting or rounding of a reading happens before it
    /// is assigned here.
    /// </summary>
    public static readonly StyledProperty<string> Valor1Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor1));
    public string Valor1
    {
        get => GetValue(Valor1Property);
        set => SetValue(Valor1Property, value);
    }

    public static readonly StyledProperty<string> Valor2Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor2));
    public string Valor2
    {
        get => GetValue(Valor2Property);
        set => SetValue(Valor2Property, value);
    }

    public static readonly StyledProperty<string> Valor3Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor3));
    public string Valor3
    {
        get => GetValue(Valor3Property);
        set => SetValue(Valor3Property, value);
    }

    public static readonly StyledProperty<string> Valor4Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor4));
    public string Valor4
    {
        get => GetValue(Valor4Property);
        set => SetValue(Valor4Property, value);
    }

    public static readonly StyledProperty<string> Valor5Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor5));
    public string Valor5
    {
        get => GetValue(Valor5Property);
        set => SetValue(Valor5Property, value);
    }

    public static readonly StyledProperty<string> Valor6Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor6));
    public string Valor6
    {
        get => GetValue(Valor6Property);
        set => SetValue(Valor6Property, value);
    }

    public static readonly StyledProperty<string> Valor7Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Valor7));
    public string Valor7
    {
        get => GetValue(Valor7Property);
        set => SetValue(Valor7Property, value);
    }

    /// <summary>
    /// Unit strings are properties separate from the values, so setting a ValorN leaves the
    /// matching UnitN untouched.
    /// </summary>
    public static readonly StyledProperty<string> Unit1Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit1));
    public string Unit1
    {
        get => GetValue(Unit1Property);
        set => SetValue(Unit1Property, value);
    }

    public static readonly StyledProperty<string> Unit2Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit2));
    public string Unit2
    {
        get => GetValue(Unit2Property);
        set => SetValue(Unit2Property, value);
    }

    public static readonly StyledProperty<string> Unit3Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit3));
    public string Unit3
    {
        get => GetValue(Unit3Property);
        set => SetValue(Unit3Property, value);
    }

    public static readonly StyledProperty<string> Unit4Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit4));
    public string Unit4
    {
        get => GetValue(Unit4Property);
        set => SetValue(Unit4Property, value);
    }
    public static readonly StyledProperty<string> Unit5Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit5));
    public string Unit5
    {
        get => GetValue(Unit5Property);
        set => SetValue(Unit5Property, value);
    }
    public static readonly StyledProperty<string> Unit6Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit6));
    public string Unit6
    {
        get => GetValue(Unit6Property);
        set => SetValue(Unit6Property, value);
    }
    /// <summary>
    /// Last slot: each of the three groups ends at index 7, giving 21 properties in all.
    /// </summary>
    public static readonly StyledProperty<string> Unit7Property = AvaloniaProperty.Register<IndicadoresNavegacaoLiquidoComGuia, string>(nameof(Unit7));
    public string Unit7
    {
        get => GetValue(Unit7Property);
        set => SetValue(Unit7Property, value);
    }

}
