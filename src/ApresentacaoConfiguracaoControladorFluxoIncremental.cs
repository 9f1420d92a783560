/*
 * Builds the settings page for an incremental flow valve controller on top of the shared
 * flow-controller layout, then adds three check boxes tied to flags of the model's incremental
 * configuration. The shared layout builder receives this page's back, restore and dialog-answer
 * handlers and returns four dialog hosts through out parameters, which the constructor stores
 * before anything else uses them. Once loaded, the page hands three of those dialogs' open
 * commands to the model so the model can open them. Taps on the boxes flip the model flags, and
 * the boxes read those flags back through one-way bindings.
 */
using Avalonia.Interactivity;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Avalonia.Input;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Avalonia;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao
{
    public partial class ApresentacaoConfiguracaoControladorFluxoIncremental : 
        Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoConfiguracaoControladorFluxoIncremental,
        IdentidadeTipoControladorPulverizacao, Void>
    {
        /// <summary>
        /// These four fields are filled through the out parameters of the shared layout builder
        /// during construction; the null-forgiving initializers only cover the time before that.
        /// </summary>
        private DialogHost PopUpCalibracao = null!;
        private DialogHost PopUpRestaurar = null!;
        private DialogHost PopUpObter = null!;
        private DialogHost PopupPerguntarSeVoltarSemSalvar = null!;

        public ApresentacaoConfiguracaoControladorFluxoIncremental() 
            :base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The positional page's layout, with the incremental valve's title and its three check
        /// boxes under the dead zone.
        /// </summary>
        private void InitializeComponent()
        {
            var colunaEsquerda = ApresentacaoConfiguracaoControladorFluxo.MontarLayout(this, StringsLiquido.ConfigControlFluxoIncrementalTitulo,
                BotaoVoltar_Tapped, ComandoRestaurar_Tapped, PopUpSairSemSalvar, PopUpSalvarAntesDeVoltar,
                out PopUpCalibracao, out PopUpRestaurar, out PopUpObter, out PopupPerguntarSeVoltarSemSalvar, out _);
            colunaEsquerda.Children.Add(CriarCaixaMarcacao(StringsLiquido.ConfigControlFluxoIncrementalPidFiltro, "EnableLpf1", VCheckBoxPidFiltro_Tapped));
            colunaEsquerda.Children.Add(CriarCaixaMarcacao(StringsLiquido.ConfigControlFluxoIncrementalVcomFiltro, "EnableLpf2", VCheckBoxVcomFiltro_Tapped));
            colunaEsquerda.Children.Add(CriarCaixaMarcacao(StringsLiquido.ConfigControlFluxoIncrementalAutomatico, "AddaEnable", VCheckBoxFluxoIncrementalAutomatico_Tapped));
        }

        /// <summary>
        /// The box only shows the model's flag (one way); the tap handler is what flips it.
        /// </summary>
        private static CheckBox CriarCaixaMarcacao(string texto, string campo, EventHandler<TappedEventArgs> aoTocar)
        {
            var caixa = new CheckBox
            {
                Content = texto,
                FontSize = 26,
                Foreground = Avalonia.Media.Brushes.White,
                Margin = new Thickness(0, 4, 0, 0)
            };
            // The path is resolved against the page's data context, so it reads the flag named by
            // campo on the model's incremental configuration, for example EnableLpf1.
            caixa.Bind(ToggleButton.IsCheckedProperty, new Avalonia.Data.Binding("ConfiguracaoControladorFluxoIncremental." + campo) { Mode = Avalonia.Data.BindingMode.OneWay });
            caixa.Tapped += aoTocar;
            return caixa;
        }
        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            
            // This runs after the constructor has already filled the dialog fields; the fourth
            // dialog is not handed over because only the back handler opens it.
            this.ModeloApresentacao.ShowPopupRestaurar = this.PopUpRestaurar.OpenDialogCommand;
            this.ModeloApresentacao.ShowPopupCalibrar = this.PopUpCalibracao.OpenDialogCommand;
            this.ModeloApresentacao.ShowPopUpObter = this.PopUpObter.OpenDialogCommand;
        }

        private void VCheckBoxPidFiltro_Tapped(object? sender, TappedEventArgs e)
        {
            // Flips the first filter flag, so false becomes true and true becomes false; the other
            // two tap handlers do the same for their own flags.
            if(!this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.EnableLpf1)
            {
                this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.EnableLpf1 = true;
            }
            else 
            { 
                this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.EnableLpf1 = false;
            }
        }

        private void VCheckBoxVcomFiltro_Tapped(object? sender, TappedEventArgs e)
        {
            if (!this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.EnableLpf2)
            {
                this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.EnableLpf2 = true;
            }
            else
            {
                this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.EnableLpf2 = false;
            }
        }

        private void VCheckBoxFluxoIncrementalAutomatico_Tapped(object? sender, TappedEventArgs e)
        {
            if (!this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.AddaEnable)
            {
                this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.AddaEnable = true;
            }
            else
            {
                this.ModeloApresentacao.ConfiguracaoControladorFluxoIncremental.AddaEnable = false;
            }
        }

        private void ComandoRestaurar_Tapped(object? sender, TappedEventArgs e)
        {
            // The flag is true only while the restore command runs, so a tap that arrives during
            // that run does nothing instead of starting a second restore.
            if(!this.ModeloApresentacao.RealizarRestauracao)
            {
                this.ModeloApresentacao.RealizarRestauracao = true;
                this.ModeloApresentacao.ComandoRestaurar.Execute(null);
                this.ModeloApresentacao.RealizarRestauracao = false;
            }
        }

        /// <summary>
        /// When calibration is enabled, leaving asks first through a dialog; otherwise the base
        /// back command runs at once.
        /// </summary>
        private void BotaoVoltar_Tapped(object? sender, TappedEventArgs e)
        {
            if(this.ModeloApresentacao.HabilitarCalibracao)
            {
                this.PopupPerguntarSeVoltarSemSalvar.OpenDialogCommand.Execute(null);
            }
            else
            {
                this.ModeloApresentacao.ComandoVoltar.Execute(null);
            }
            
        }

        private void PopUpSairSemSalvar(object? sender, TappedEventArgs e)
        {
            // This is the answer from the leave-without-saving dialog, so it runs the back command
            // directly and skips the calibration check in BotaoVoltar_Tapped.
            this.ModeloApresentacao.ComandoVoltar.Execute(null);
        }

        private void PopUpSalvarAntesDeVoltar(object? sender, TappedEventArgs e)
        {
            // This is the answer from the save-before-leaving dialog, so it runs the flow
            // calibration command; this handler does not run the back command itself.
            this.ModeloApresentacao.ComandoCalibrarFluxo.Execute(null);
        }


    }
}
