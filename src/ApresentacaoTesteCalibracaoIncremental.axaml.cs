/*
 * Code-behind of the Avalonia user control ApresentacaoTesteCalibracaoIncremental, whose
 * constructor loads its XAML markup through InitializeComponent. The generic base is given
 * ModeloApresentacaoTesteCalibracaoIncremental, ModeloControladorPulverizacao and Void.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public class ApresentacaoTesteCalibracaoIncremental
    : UserControl<ModeloApresentacaoTesteCalibracaoIncremental,
        ModeloControladorPulverizacao, Void>
{
    public ApresentacaoTesteCalibracaoIncremental()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Passing false skips AvaloniaXamlLoader.Load and leaves the control without its markup, but
    /// the constructor always uses the default of true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
