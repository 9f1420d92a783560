/*
 * Wraps an InfoStatusPanel taken from its template and re-raises the panel's opening and closing
 * as bubbling routed events of its own. It also closes the panel when the control is pressed.
 * OnApplyTemplate must run before the panel is used, since it is what finds the part and wires the
 * handlers.
 */
using Avalonia;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes;

public class InfoDoseLiquido1P : TemplatedControl
{
    public event EventHandler<RoutedEventArgs> Expanded
    {
        add => AddHandler(ExpandedEvent, value);
        remove => RemoveHandler(ExpandedEvent, value);
    }

    public event EventHandler<RoutedEventArgs> Unexpanded
    {
        add => AddHandler(UnexpandedEvent, value);
        remove => RemoveHandler(UnexpandedEvent, value);
    }

    /// <summary>
    /// Holds the ModeloControladorPulverizacao for the template to bind against. It starts as null
    /// and is not read by any code here.
    /// </summary>
    public static readonly StyledProperty<ModeloControladorPulverizacao?> ModeloControladorProperty = AvaloniaProperty.Register<InfoDoseLiquido1P, ModeloControladorPulverizacao?>(nameof(ModeloControlador), defaultValue: null);
    public ModeloControladorPulverizacao? ModeloControlador
    {
        get => GetValue(ModeloControladorProperty);
        set => SetValue(ModeloControladorProperty, value);
    }

    InfoStatusPanel? panel;

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);

        // A template can be applied more than once, so the old panel is unhooked first. This stops
        // a discarded panel from still raising events through this control.
        if (panel is not null)
        {
            panel.Expanded -= Panel1_Expanded;
            panel.Unexpanded -= Panel1_Unexpanded;
        }

        panel = e.NameScope.Find<InfoStatusPanel>("PART_Panel");
        Verify.Operation(panel is not null, nameof(panel), "O template nao foi encontrado");

        if (panel is not null)
        {
            panel.Expanded += Panel1_Expanded;
            panel.Unexpanded += Panel1_Unexpanded;
        }
    }

    protected override void OnPointerPressed(PointerPressedEventArgs e)
    {
        // Any press on this control collapses the panel, and base is not called.
        panel.IsExpanded = false;
    }

    private void Panel1_Expanded(object? sender, RoutedEventArgs e)
    {
        // Raised from this control rather than forwarded, so ancestors see this control as the
        // source instead of the inner panel.
        RaiseEvent(new RoutedEventArgs(ExpandedEvent));
    }

    private void Panel1_Unexpanded(object? sender, RoutedEventArgs e)
    {
        RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
    }

    public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent = RoutedEvent.Register<InfoDoseLiquido1P, RoutedEventArgs>(nameof(Expanded), RoutingStrategies.Bubble);
    public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent = RoutedEvent.Register<InfoDoseLiquido1P, RoutedEventArgs>(nameof(Unexpanded), RoutingStrategies.Bubble);
}
