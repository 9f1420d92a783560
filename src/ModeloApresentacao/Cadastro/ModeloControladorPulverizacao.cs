using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;

/// <summary>
/// One liquid controller of the machine as the screens show it; every value is computed from the
/// unit's readings and all are announced again whenever the unit changes.
/// </summary>
public sealed class ModeloControladorPulverizacao : ObservableObject
{
    public ModeloControladorPulverizacao(ControladorLiquidoSimulado unidade)
    {
        Unidade = unidade;
        // A weak subscription would be neater, but the unit lives no longer than the machine and
        // the screens' models are dropped with their screens.
        unidade.PropertyChanged += (_, _) => OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    public ControladorLiquidoSimulado Unidade { get; }

    public string Nome => Unidade.Nome;

    public float LarguraAplicacao => Unidade.LarguraAplicacao;

    public int QuantidadeBicos => Unidade.QuantidadeBicos;

    public float Vazao => Unidade.Vazao;

    public float ProdutoNoTanque => Unidade.ProdutoNoTanque;

    public bool AvisoProdutoNoTanque => Unidade.ProdutoNoTanque < Unidade.NivelMinimoTanque;

    /// <summary>L/ha from the flow over the open width at the current speed; 0 when nothing moves.</summary>
    public float DoseReal
    {
        get
        {
            var larguraAberta = Unidade.LarguraAplicacao * Unidade.FracaoAberta;
            return Unidade.Velocidade > 0 && larguraAberta > 0 ? Unidade.Vazao * 600f / (Unidade.Velocidade * larguraAberta) : 0f;
        }
    }

    /// <summary>Green within 5 % of the target dose, yellow within 10 %, red beyond.</summary>
    public CorStatus Status
    {
        get
        {
            if (Unidade.DoseAlvo <= 0)
                return CorStatus.Red;
            var desvio = Math.Abs((DoseReal - Unidade.DoseAlvo) / Unidade.DoseAlvo * 100f);
            return desvio <= 5f ? CorStatus.Green : desvio <= 10f ? CorStatus.Yellow : CorStatus.Red;
        }
    }

    // Flow limits are only meaningful while the unit applies; a stopped boom warns of nothing.
    public bool VazaoAbaixoMinima => Unidade.Ligado && Vazao < Unidade.VazaoMinima;

    public bool VazaoAcimaMaxima => Unidade.Ligado && Vazao > Unidade.VazaoMaxima;

    public bool AvisoVazao => VazaoAbaixoMinima || VazaoAcimaMaxima;

    public bool VazaoAbaixoMinimaEletronica => Unidade.Ligado && Vazao < Unidade.VazaoMinimaEletronica;

    public bool VazaoAcimaMaximaEletronica => Unidade.Ligado && Vazao > Unidade.VazaoMaximaEletronica;

    public bool AvisoVazaoEletronica => VazaoAbaixoMinimaEletronica || VazaoAcimaMaximaEletronica;
}
