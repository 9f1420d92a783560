/*
 * Wraps an InfoStatusPanel and a Carousel found in the control template, with the panel acting as
 * the header for the carousel's pages. When the panel expands or collapses, the control raises its
 * own bubbling Expanded or Unexpanded event. When the panel asks for the next page, the carousel
 * advances cyclically and the panel gets a title and icon matching that page. OnApplyTemplate has
 * to run before anything else, since it locates both parts and wires up the panel's events. A
 * pointer press on the control collapses the panel.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;
using Solribex.Mathematics.Model;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao.Componentes {
    public class InfoDoseLiquido3P : TemplatedControl {

        /// <summary>
        /// Null by default with a one-way default binding, so data flows from a bound source into
        /// the control only.
        /// </summary>
        public static readonly StyledProperty<ModeloControladorPulverizacao?> ModeloControladorProperty =
            AvaloniaProperty.Register<InfoDoseLiquido3P, ModeloControladorPulverizacao?>(
                nameof(ModeloControlador),
                defaultValue: null,
                defaultBindingMode: BindingMode.OneWay
            );

        /// <summary>
        /// Routes += and -= through AddHandler and RemoveHandler, so handlers take part in
        /// routed-event dispatch.
        /// </summary>
        public event EventHandler<RoutedEventArgs>? Expanded {
            add => AddHandler(ExpandedEvent, value);
            remove => RemoveHandler(ExpandedEvent, value);
        }
        public event EventHandler<RoutedEventArgs>? Unexpanded {
            add => AddHandler(UnexpandedEvent, value);
            remove => RemoveHandler(UnexpandedEvent, value);
        }

        /// <summary>
        /// Bubbles to ancestors; Panel1_Expanded is the only place that raises it.
        /// </summary>
        public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent =
            RoutedEvent.Register<InfoDoseLiquido3P, RoutedEventArgs>(
                nameof(Expanded),
                RoutingStrategies.Bubble
            );

        public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent =
            RoutedEvent.Register<InfoDoseLiquido3P, RoutedEventArgs>(
                nameof(Unexpanded),
                RoutingStrategies.Bubble
            );

        public ModeloControladorPulverizacao? ModeloControlador {
            get => GetValue(ModeloControladorProperty);
            set => SetValue(ModeloControladorProperty, value);
        }

        /// <summary>
        /// Set only by OnApplyTemplate and null before it runs.
        /// </summary>
        private InfoStatusPanel? panel;
        private Carousel? paginas;

        protected override void OnApplyTemplate(TemplateAppliedEventArgs e) {
            base.OnApplyTemplate(e);

            // Detach from the previous template's panel before the new lookup, so a reapplied
            // template neither keeps the old panel wired to this control nor subscribes the
            // handlers twice.
            if (panel != null) {
                panel.Expanded -= Panel1_Expanded;
                panel.Unexpanded -= Panel1_Unexpanded;
                panel.ProximaPaginaEvent -= this.Panel_ProximaPaginaEvent;
            }

            // Name-scope lookup that returns null if the template has no element of that type with
            // that name.
            this.panel = e.NameScope.Find<InfoStatusPanel>("PART_Panel");
            this.paginas = e.NameScope.Find<Carousel>("PART_Paginas");

            Verify.Operation(panel is not null, nameof(panel), "O template nao foi encontrado");
            Verify.Operation(paginas is not null, nameof(paginas), "O template nao foi encontrado");

            if (panel != null) {
                panel.Expanded += Panel1_Expanded;
                panel.Unexpanded += Panel1_Unexpanded;
                panel.ProximaPaginaEvent += this.Panel_ProximaPaginaEvent;
            }
        }

        protected override void OnPointerPressed(PointerPressedEventArgs e) {
            panel.IsExpanded = false;
        }

        /// <summary>
        /// Re-raises the panel's change as this control's own routed event, with this control as
        /// the source.
        /// </summary>
        private void Panel1_Expanded(object? sender, RoutedEventArgs e) {
            RaiseEvent(new RoutedEventArgs(ExpandedEvent));
        }

        private void Panel1_Unexpanded(object? sender, RoutedEventArgs e) {
            RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
        }

        private void Panel_ProximaPaginaEvent(object? sender, RoutedEventArgs e) {
            // Does nothing while the parts are missing or the carousel has no items.
            if (this.panel == null || this.paginas == null || this.paginas.Items.Count == 0) {
                return;
            }
            // Wrap-around step: with 3 items, index 2 goes to 0 because 2 + 1 >= 3, and index 1
            // goes to 2. An unselected carousel (-1) lands on 0.
            if (this.paginas.SelectedIndex + 1 >= this.paginas.Items.Count) {
                this.paginas.SelectedIndex = 0;
            } else {
                this.paginas.SelectedIndex++;
            }
            // Each page sets the panel's title plus the same StreamGeometry for both icon states.
            // A resource key that is missing or of another type throws InvalidOperationException.
            // Indexes past 2 reuse the first page's look.
            switch (paginas.SelectedIndex) {
                case 0:
                    panel.VTitleText = StringsLiquido.Doses;
                    panel.VExpandedIcon = this.FindResource("IconeBalde") as StreamGeometry ?? throw new InvalidOperationException("IconeBalde resource not found");
                    panel.VIcon = this.FindResource("IconeBalde") as StreamGeometry ?? throw new InvalidOperationException("IconeBalde resource not found");
                    break;
                case 1:
                    panel.VTitleText = StringsLiquido.VazaoLMin;
                    panel.VExpandedIcon = this.FindResource("IconeVazao") as StreamGeometry ?? throw new InvalidOperationException("IconeVazao resource not found");
                    panel.VIcon = this.FindResource("IconeVazao") as StreamGeometry ?? throw new InvalidOperationException("IconeVazao resource not found");
                    break;
                case 2:
                    panel.VTitleText = StringsLiquido.TanqueL;
                    panel.VExpandedIcon = this.FindResource("IconeTanque") as StreamGeometry ?? throw new InvalidOperationException("IconeTanque resource not found");
                    panel.VIcon = this.FindResource("IconeTanque") as StreamGeometry ?? throw new InvalidOperationException("IconeTanque resource not found");
                    break;
                default:
                    panel.VTitleText = StringsLiquido.Doses;
                    panel.VExpandedIcon = this.FindResource("IconeBalde") as StreamGeometry ?? throw new InvalidOperationException("IconeBalde resource not found");
                    panel.VIcon = this.FindResource("IconeBalde") as StreamGeometry ?? throw new InvalidOperationException("IconeBalde resource not found");
                    break;
            }
        }
    }
}
