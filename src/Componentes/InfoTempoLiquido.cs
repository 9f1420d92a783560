/*
 * Templated control that wraps an InfoStatusPanel and a Carousel taken from its template. It
 * re-raises the panel's expand and collapse notifications as its own bubbling routed events, so
 * ancestors can react without reaching into the template. Each next-page request from the panel
 * moves the carousel forward one page, wrapping back to the first, and sets the panel's title to
 * match the new page. A pointer press on the control collapses the panel, so the template must be
 * applied before any input arrives.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.Templates;

using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Apresentacao.ModeloApresentacao;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes;

public class InfoTempoLiquido : TemplatedControl
{
    #region Constructors - Fields

    /// <summary>
    /// Styled property holding the presentation model for the template to consume; nothing in this
    /// class reads it directly.
    /// </summary>
    public static readonly StyledProperty<ModeloControladorPulverizacao> ModeloControladorProperty =
        AvaloniaProperty.Register<InfoTempoLiquido, ModeloControladorPulverizacao>(
            nameof(ModeloControlador));

    /// <summary>
    /// Bubble routing lets any ancestor handle expansion of the inner panel through this control's
    /// event.
    /// </summary>
    public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent =
        RoutedEvent.Register<InfoTempoLiquido, RoutedEventArgs>(nameof(Expanded), RoutingStrategies.Bubble);

    public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent =
        RoutedEvent.Register<InfoTempoLiquido, RoutedEventArgs>(nameof(Unexpanded), RoutingStrategies.Bubble);

    /// <summary>
    /// Template part that drives expansion and page requests; it is replaced and re-subscribed on
    /// every template application.
    /// </summary>
    private InfoStatusPanel? panel;

    private Carousel? paginas;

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

    public ModeloControladorPulverizacao ModeloControlador
    {
        get { return GetValue(ModeloControladorProperty); }
        set { SetValue(ModeloControladorProperty, value); }
    }

    #endregion //Properties

    #region Methods - Events Handlers

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);

        // Detach from the previous template's panel first, so a re-applied template neither leaves
        // handlers on the old part nor subscribes the new one twice.
        if (panel is not null)
        {
            panel.Expanded -= Panel1_Expanded;
            panel.Unexpanded -= Panel1_Unexpanded;
            panel.ProximaPaginaEvent -= Panel_ProximaPaginaEvent;
        }

        panel = e.NameScope.Find<InfoStatusPanel>("PART_Panel");
        paginas = e.NameScope.Find<Carousel>("PART_Paginas");

        Verify.Operation(panel is not null, nameof(panel), "O template nao foi encontrado");
        Verify.Operation(paginas is not null, nameof(paginas), "O template nao foi encontrado");

        // Handlers are attached only when the part was found, so a template without PART_Panel
        // leaves the control inert.
        if (panel is not null)
        {
            panel.Expanded += Panel1_Expanded;
            panel.Unexpanded += Panel1_Unexpanded;
            panel.ProximaPaginaEvent += Panel_ProximaPaginaEvent;
        }
    }

    /// <summary>
    /// Any press on the control collapses the panel.
    /// </summary>
    protected override void OnPointerPressed(Avalonia.Input.PointerPressedEventArgs e)
    {
        panel!.IsExpanded = false;
    }

    private void Panel1_Expanded(object? sender, RoutedEventArgs e)
    {
        RaiseEvent(new RoutedEventArgs(ExpandedEvent));
    }

    private void Panel1_Unexpanded(object? sender, RoutedEventArgs e)
    {
        RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
    }

    /// <summary>
    /// Advances the carousel and retitles the panel; it returns early if either part is missing or
    /// the carousel has no items.
    /// </summary>
    private void Panel_ProximaPaginaEvent(object? sender, RoutedEventArgs e)
    {
        if (panel is null || paginas is null || paginas.Items.Count == 0)
        {
            return;
        }

        // Wraps around at the end. With 4 pages and SelectedIndex 3, 3 + 1 >= 4 sets the index to
        // 0. With no selection (-1), -1 + 1 = 0 is below the count, so the increment selects page
        // 0.
        if (paginas.SelectedIndex + 1 >= paginas.Items.Count)
        {
            paginas.SelectedIndex = 0;
        }
        else
        {
            paginas.SelectedIndex++;
        }

        // Titles are tied to page positions 0 to 3; any later page falls back to the first page's
        // title.
        switch (paginas.SelectedIndex)
        {
            case 0:
                panel.VTitleText = StringsLiquido.Atual;
                break;
            case 1:
                panel.VTitleText = StringsLiquido.DoDia;
                break;
            case 2:
                panel.VTitleText = Strings.Dispositivo;
                break;
            case 3:
                panel.VTitleText = Strings.Trabalho;
                break;
            default:
                panel.VTitleText = StringsLiquido.Atual;
                break;
        }
    }

    #endregion //Methods - Events Handlers
}
