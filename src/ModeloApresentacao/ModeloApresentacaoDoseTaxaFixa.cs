using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

/// <summary>The fixed-rate target dose (L/ha) of the type's controllers.</summary>
public partial class ModeloApresentacaoDoseTaxaFixa : ModeloApresentacaoPorTipo
{
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEnabled))]
    private float? _valorNumerico;

    /// <summary>Opens the success popup; handed in by the page.</summary>
    public ICommand? ShowPopupSalvar { get; set; }

    /// <summary>Salvar only for a dose above zero.</summary>
    public bool IsEnabled => ValorNumerico > 0;

    public ICommand VoltarCommand => ComandoVoltar;

    protected override void AoNavegar(IdentidadeTipoControladorPulverizacao parametro) =>
        ValorNumerico = Unidades.FirstOrDefault()?.DoseAlvo;

    [RelayCommand]
    private void SalvandoConfig()
    {
        if (ValorNumerico is not > 0)
            return;
        foreach (var unidade in Unidades)
            unidade.DoseAlvo = ValorNumerico.Value;
        ShowPopupSalvar?.Execute(null);
    }
}
