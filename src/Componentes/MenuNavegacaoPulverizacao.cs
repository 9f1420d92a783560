/*
 * Templated navigation menu built around a ButtonContentExpander template part, with one ICommand
 * styled property per menu action and a configurable auto-close delay. When the expander opens,
 * the control raises its own bubbling Expanded event and starts a DispatcherTimer using
 * CloseDelaySeconds. If the timer fires first, its tick collapses the expander and raises
 * Unexpanded. Closing the expander by hand stops the timer and raises Unexpanded. All of this
 * depends on OnApplyTemplate having found the expander, because that is where the subscriptions
 * are made.
 */
using System.Windows.Input;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Threading;

using Solribex.Apresentacao.Avalonia.Buttons;

using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes;

public class MenuNavegacaoPulverizacao : TemplatedControl
{
    #region Constructors - Fields

    /// <summary>
    /// The command properties default to null and are styled properties, so each menu action can be
    /// set from XAML or through a binding.
    /// </summary>
    public static readonly StyledProperty<ICommand?> ComandoDoseProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoDose), null);

    public static readonly StyledProperty<ICommand?> ComandoAlarmeProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoAlarme), null);

    public static readonly StyledProperty<ICommand?> ComandoTanqueProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoTanque), null);

    public static readonly StyledProperty<ICommand?> ComandoCalibracaoProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoCalibracao), null);

    public static readonly StyledProperty<ICommand?> ComandoSimulacaoProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoSimulacao), null);

    public static readonly StyledProperty<ICommand?> ComandoImportarShpProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoImportarShp), null);

    public static readonly StyledProperty<ICommand?> ComandoInformacaoGpsProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoInformacaoGps), null);

    public static readonly StyledProperty<ICommand?> ComandoVoltarProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, ICommand?>(nameof(ComandoVoltar), null);

    public static readonly StyledProperty<bool> IsExpandedProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, bool>(nameof(IsExpanded));

    /// <summary>
    /// Both events bubble, so containers can react to the menu opening or closing without
    /// referencing it.
    /// </summary>
    public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent =
        RoutedEvent.Register<MenuNavegacaoPulverizacao, RoutedEventArgs>(nameof(Expanded), RoutingStrategies.Bubble);

    public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent =
        RoutedEvent.Register<MenuNavegacaoPulverizacao, RoutedEventArgs>(nameof(Unexpanded), RoutingStrategies.Bubble);

    /// <summary>
    /// Delay in seconds before an open menu closes itself; the default is 10. It is read each time
    /// the menu expands, so a change takes effect at the next expansion.
    /// </summary>
    public static readonly StyledProperty<int> CloseDelaySecondsProperty =
        AvaloniaProperty.Register<MenuNavegacaoPulverizacao, int>(nameof(CloseDelaySeconds), 10);

    /// <summary>
    /// Timer that ticks on the UI thread, so its handler can change the expander and raise routed
    /// events directly.
    /// </summary>
    private readonly DispatcherTimer closeMenuTimer = new();
    private ButtonContentExpander? view;

    #endregion //Constructors - Fields

    #region Events and Delegates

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

    #endregion //Events and Delegates

    #region Properties

    public int CloseDelaySeconds
    {
        get => GetValue(CloseDelaySecondsProperty);
        set => SetValue(CloseDelaySecondsProperty, value);
    }

    public ICommand? ComandoDose
    {
        get => GetValue(ComandoDoseProperty);
        set => SetValue(ComandoDoseProperty, value);
    }

    public ICommand? ComandoAlarme
    {
        get => GetValue(ComandoAlarmeProperty);
        set => SetValue(ComandoAlarmeProperty, value);
    }

    public ICommand? ComandoTanque
    {
        get => GetValue(ComandoTanqueProperty);
        set => SetValue(ComandoTanqueProperty, value);
    }

    public ICommand? ComandoCalibracao
    {
        get => GetValue(ComandoCalibracaoProperty);
        set => SetValue(ComandoCalibracaoProperty, value);
    }

    public ICommand? ComandoSimulacao
    {
        get => GetValue(ComandoSimulacaoProperty);
        set => SetValue(ComandoSimulacaoProperty, value);
    }

    public ICommand? ComandoImportarShp
    {
        get => GetValue(ComandoImportarShpProperty);
        set => SetValue(ComandoImportarShpProperty, value);
    }

    public ICommand? ComandoInformacaoGps
    {
        get => GetValue(ComandoInformacaoGpsProperty);
        set => SetValue(ComandoInformacaoGpsProperty, value);
    }

    public ICommand? ComandoVoltar
    {
        get => GetValue(ComandoVoltarProperty);
        set => SetValue(ComandoVoltarProperty, value);
    }

    public bool IsExpanded
    {
        get => GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    #endregion //Properties

    #region Methods - Events Handlers

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        Requires.NotNull(e, nameof(e));
        base.OnApplyTemplate(e);

        // Detach from the previous template's expander so that re-applying the template does not
        // stack duplicate handlers.
        if (view is not null)
        {
            view.Expanded -= Panel_Expanded;
            view.Unexpanded -= Panel_Unexpanded;
        }

        view = e.NameScope.Find<ButtonContentExpander>("PART_Panel");

        Verify.Operation(view is not null, nameof(view), "O template nao foi encontrado");

        // Handlers are attached only when PART_Panel exists, so without it the menu never raises
        // its events and never auto-closes.
        if (view is not null)
        {
            view.Expanded += Panel_Expanded;
            view.Unexpanded += Panel_Unexpanded;
        }
    }

    /// <summary>
    /// Stopping and then starting the timer begins a new full interval, which restarts the
    /// countdown.
    /// </summary>
    private void RestarCloseTimer()
    {
        closeMenuTimer.Stop();
        closeMenuTimer.Start();
    }

    /// <summary>
    /// Each expansion restarts the countdown from the full delay; with the default of 10, the menu
    /// closes 10 seconds after the latest expansion unless it is closed first.
    /// </summary>
    private void Panel_Expanded(object? sender, EventArgs e)
    {
        RaiseEvent(new RoutedEventArgs(ExpandedEvent));
        closeMenuTimer.Stop();
        closeMenuTimer.Interval = TimeSpan.FromSeconds(CloseDelaySeconds);
        // Removing the handler before adding it keeps exactly one subscription, however many times
        // the menu expands.
        closeMenuTimer.Tick -= CloseMenuTimer_Tick;
        closeMenuTimer.Tick += CloseMenuTimer_Tick;
        closeMenuTimer.Start();
    }

    /// <summary>
    /// The timer is stopped before Unexpanded is raised, so a manual close is not followed by a
    /// late auto-close tick.
    /// </summary>
    private void Panel_Unexpanded(object? sender, EventArgs e)
    {
        closeMenuTimer.Stop();
        RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
    }

    /// <summary>
    /// Auto-close path, reached only when the delay elapses while the menu is still open.
    /// </summary>
    private void CloseMenuTimer_Tick(object? sender, EventArgs e)
    {
        // Stopping first makes the timer fire once per expansion rather than every interval.
        closeMenuTimer.Stop();

        if (view is not null)
        {
            view.IsExpanded = false;
        }

        // Unexpanded is raised here regardless of whether the expander was present to collapse.
        RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
    }

    #endregion //Methods - Events Handlers
}
