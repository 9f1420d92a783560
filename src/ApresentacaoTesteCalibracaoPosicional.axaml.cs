/*
 * Code-behind of the Avalonia user control ApresentacaoTesteCalibracaoPosicional. It has the same
 * shape as the incremental variant, differing only in its presentation model type argument, and it
 * loads its markup when constructed.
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

public class ApresentacaoTesteCalibracaoPosicional
    : UserControl<ModeloApresentacaoTesteCalibracaoPosicional, ModeloControladorPulverizacao, Void>
{
    public ApresentacaoTesteCalibracaoPosicional()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// With loadXaml set to false, no markup is loaded. The constructor relies on the default of
    /// true, so every instance it builds has its XAML content.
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
