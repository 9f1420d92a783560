// Stand-in for the host's screen framework: a screen creates its model, and the host hands the model
// its parameter and services and listens for its request to go back.
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Solribex.Maquina.Cadastro.ModeloAplicacao;

namespace Solribex.Maquina.Cadastro.ModeloAplicacao
{
    public abstract class ModeloApresentacaoBase<TParametro> : ObservableObject
    {
        protected ModeloApresentacaoBase()
        {
            ComandoVoltar = new RelayCommand(() => VoltarSolicitado?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>Asks the host to navigate back.</summary>
        public ICommand ComandoVoltar { get; }

        public event EventHandler? VoltarSolicitado;

        public TParametro Parametro { get; private set; } = default!;

        public IServiceProvider Servicos { get; private set; } = null!;

        /// <summary>Called by the host when the screen is shown.</summary>
        public void Navegar(TParametro parametro, IServiceProvider servicos)
        {
            Parametro = parametro;
            Servicos = servicos;
            AoNavegar(parametro);
        }

        protected virtual void AoNavegar(TParametro parametro)
        {
        }
    }
}

namespace Solribex.Apresentacao.Avalonia.Preview
{
    /// <summary>A screen whose model is created with it and is its DataContext.</summary>
    public class UserControl<TModelo, TParametro, TRetorno> : global::Avalonia.Controls.UserControl
        where TModelo : ModeloApresentacaoBase<TParametro>, new()
    {
        public UserControl()
        {
            ModeloApresentacao = new TModelo();
            DataContext = ModeloApresentacao;
        }

        public TModelo ModeloApresentacao { get; }
    }
}
