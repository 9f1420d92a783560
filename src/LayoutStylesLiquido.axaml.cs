/*
 * Avalonia style collection filled from its XAML file when constructed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

public class LayoutStylesLiquido : Styles
{
    public LayoutStylesLiquido(IServiceProvider? sp = null)
    {
        // The optional service provider is passed through to the loader and may be null.
        AvaloniaXamlLoader.Load(sp, this);
    }
}
