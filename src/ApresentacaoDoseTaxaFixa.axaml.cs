/*
 * Fixed-rate dose screen as a user control whose constructor loads its markup, binds the named
 * child controls into fields, then gives the presentation model the save dialog's open command.
 * The model can then open the save popup through ShowPopupSalvar. The order matters because the
 * popup field is only filled during component initialization.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloPulverizacao.TiposControlador;
using Solribex.Maquina.Controladores.ControladorLiquido.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorLiquido.Apresentacao;

/// <summary>
/// Apresentação da dose por taxa fixa.
/// </summary>
public class ApresentacaoDoseTaxaFixa : UserControl<ModeloApresentacaoDoseTaxaFixa, IdentidadeTipoControladorPulverizacao, Void>
{
    /// <summary>
    /// Each field is filled by InitializeComponent from the name scope and stays null when no
    /// element with that name is found.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "12.0.1.0")]
    internal global::Solribex.Apresentacao.Avalonia.Headers.VHeader BarraStatus;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "12.0.1.0")]
    internal global::Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox textBox1;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "12.0.1.0")]
    internal global::Solribex.Apresentacao.Avalonia.Buttons.VButton SaveButton;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "12.0.1.0")]
    internal global::Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp.DialogHost SalvarPopUp;
    
    /// <summary>
    /// Apresentação da dose por taxa fixa.
    /// </summary>
    public ApresentacaoDoseTaxaFixa()
    {
        // Must run first, since it assigns SalvarPopUp, which the next line dereferences.
        InitializeComponent();
        // Invoking ShowPopupSalvar from the model then opens this dialog.
        ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
    }
    
    /// <summary>
    /// With loadXaml false the markup is not loaded, so the lookups only find names already present
    /// in the scope.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "12.0.1.0")]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
        }
        var nameScope = this.FindNameScope();
        BarraStatus = nameScope?.Find<global::Solribex.Apresentacao.Avalonia.Headers.VHeader>("BarraStatus");
        textBox1 = nameScope?.Find<global::Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox>("textBox1");
        SaveButton = nameScope?.Find<global::Solribex.Apresentacao.Avalonia.Buttons.VButton>("SaveButton");
        SalvarPopUp = nameScope?.Find<global::Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp.DialogHost>("SalvarPopUp");
    }
}
