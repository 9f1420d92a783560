using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;
using Solribex.Maquina.Embarcado.Simulacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>One numeric field of a settings page; null while empty.</summary>
public partial class CampoNumerico(string descricao) : ObservableObject
{
    public string Descricao { get; } = descricao;

    [ObservableProperty] private float? _valor;
}

/// <summary>
/// A settings page of a few numeric fields: loaded from the type's first controller, saved to all
/// of them when every field is filled and the values make sense together.
/// </summary>
public abstract partial class ModeloApresentacaoCamposLiquido : ModeloApresentacaoPorTipo
{
    protected ModeloApresentacaoCamposLiquido(string titulo, params string[] campos)
    {
        Titulo = titulo;
        Campos = campos.Select(c => new CampoNumerico(c)).ToList();
        foreach (var campo in Campos)
            campo.PropertyChanged += (_, _) => OnPropertyChanged(nameof(PodeSalvar));
    }

    public string Titulo { get; }

    public IReadOnlyList<CampoNumerico> Campos { get; }

    /// <summary>Opens the success popup; handed in by the page.</summary>
    public ICommand? ShowPopupSalvar { get; set; }

    public bool PodeSalvar => Campos.All(c => c.Valor != null) && Valido(Campos.Select(c => c.Valor!.Value).ToArray());

    public ICommand VoltarCommand => ComandoVoltar;

    protected override void AoNavegar(IdentidadeTipoControladorPulverizacao parametro)
    {
        if (Unidades.FirstOrDefault() is { } unidade)
            Carregar(unidade);
    }

    [RelayCommand]
    private void Salvar()
    {
        if (!PodeSalvar)
            return;
        var valores = Campos.Select(c => c.Valor!.Value).ToArray();
        foreach (var unidade in Unidades)
            Gravar(unidade, valores);
        ShowPopupSalvar?.Execute(null);
    }

    protected abstract bool Valido(float[] valores);

    protected abstract void Carregar(ControladorLiquidoSimulado unidade);

    protected abstract void Gravar(ControladorLiquidoSimulado unidade, float[] valores);
}

/// <summary>The operator's flow limits (L/min), behind the simulation's flow warning.</summary>
public class ModeloApresentacaoConfiguracaoDeFluxoDoOperador() : ModeloApresentacaoCamposLiquido(
    StringsLiquido.TituloFluxoDoOperador, StringsLiquido.VazaoMinLMin, StringsLiquido.VazaoMaxLmin)
{
    protected override bool Valido(float[] valores) => valores[0] >= 0 && valores[1] > valores[0];

    protected override void Carregar(ControladorLiquidoSimulado unidade) =>
        (Campos[0].Valor, Campos[1].Valor) = (unidade.VazaoMinima, unidade.VazaoMaxima);

    protected override void Gravar(ControladorLiquidoSimulado unidade, float[] valores) =>
        (unidade.VazaoMinima, unidade.VazaoMaxima) = (valores[0], valores[1]);
}

/// <summary>The electronic flow limits (L/min), behind the simulation's electronic flow warning.</summary>
public class ModeloApresentacaoConfiguracaoDeFluxoDoOperadorAvancado() : ModeloApresentacaoCamposLiquido(
    StringsLiquido.TituloFluxoDoOperadorAvancado, StringsLiquido.VazaoMinEletronicaLMin, StringsLiquido.VazaoMaxEletronicaLMin)
{
    protected override bool Valido(float[] valores) => valores[0] >= 0 && valores[1] > valores[0];

    protected override void Carregar(ControladorLiquidoSimulado unidade) =>
        (Campos[0].Valor, Campos[1].Valor) = (unidade.VazaoMinimaEletronica, unidade.VazaoMaximaEletronica);

    protected override void Gravar(ControladorLiquidoSimulado unidade, float[] valores) =>
        (unidade.VazaoMinimaEletronica, unidade.VazaoMaximaEletronica) = (valores[0], valores[1]);
}

/// <summary>The tank's capacity and the minimum level below which the simulation warns.</summary>
public class ModeloApresentacaoConfiguracaoDoTanque() : ModeloApresentacaoCamposLiquido(
    StringsLiquido.TituloConfiguracaoDoTanque, StringsLiquido.CapacidadeDoTanqueL, StringsLiquido.NivelMinimoDoTanqueL)
{
    protected override bool Valido(float[] valores) => valores[0] > 0 && valores[1] >= 0 && valores[1] <= valores[0];

    protected override void Carregar(ControladorLiquidoSimulado unidade) =>
        (Campos[0].Valor, Campos[1].Valor) = (unidade.CapacidadeTanque, unidade.NivelMinimoTanque);

    protected override void Gravar(ControladorLiquidoSimulado unidade, float[] valores)
    {
        (unidade.CapacidadeTanque, unidade.NivelMinimoTanque) = (valores[0], valores[1]);
        unidade.ProdutoNoTanque = Math.Min(unidade.ProdutoNoTanque, valores[0]);
    }
}

/// <summary>Litres put into the tank: the product grows by them, not past the capacity.</summary>
public class ModeloApresentacaoAbastecerTanque() : ModeloApresentacaoCamposLiquido(
    StringsLiquido.TituloAbastecerTanque, StringsLiquido.LitrosAbastecidosL)
{
    protected override bool Valido(float[] valores) => valores[0] > 0;

    protected override void Carregar(ControladorLiquidoSimulado unidade)
    {
    }

    protected override void Gravar(ControladorLiquidoSimulado unidade, float[] valores)
    {
        unidade.ProdutoNoTanque = Math.Min(unidade.CapacidadeTanque, unidade.ProdutoNoTanque + valores[0]);
        // A refill adds once: the field empties, so Salvar waits for new litres.
        Campos[0].Valor = null;
    }
}
