// Stand-in for the maker's control kit: a popup host that shows its template over its place while open.
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;

namespace Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;

public class DialogHost : Border
{
    public static readonly StyledProperty<IDataTemplate?> DialogContentTemplateProperty =
        AvaloniaProperty.Register<DialogHost, IDataTemplate?>(nameof(DialogContentTemplate));

    public static readonly DirectProperty<DialogHost, ComandoDialogo> OpenDialogCommandProperty =
        AvaloniaProperty.RegisterDirect<DialogHost, ComandoDialogo>(nameof(OpenDialogCommand), d => d.OpenDialogCommand);

    public static readonly DirectProperty<DialogHost, ComandoDialogo> CloseDialogCommandProperty =
        AvaloniaProperty.RegisterDirect<DialogHost, ComandoDialogo>(nameof(CloseDialogCommand), d => d.CloseDialogCommand);

    public DialogHost()
    {
        OpenDialogCommand = new ComandoDialogo(() => Mostrar(true));
        CloseDialogCommand = new ComandoDialogo(() => Mostrar(false));
        IsVisible = false;
    }

    public IDataTemplate? DialogContentTemplate { get => GetValue(DialogContentTemplateProperty); set => SetValue(DialogContentTemplateProperty, value); }

    public ComandoDialogo OpenDialogCommand { get; }

    public ComandoDialogo CloseDialogCommand { get; }

    private void Mostrar(bool aberto)
    {
        // The content is built at the first opening and then only shown and hidden, so a button
        // that closes its own dialog stays in the tree for the rest of its tap.
        if (aberto && Child == null)
            Child = DialogContentTemplate?.Build(DataContext);
        IsVisible = aberto;
    }
}

/// <summary>Opens or closes its dialog.</summary>
public sealed class ComandoDialogo(Action acao) : ICommand
{
    public event EventHandler? CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object? parameter) => true;

    public void Execute(object? parameter) => acao();
}
