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
        OpenDialogCommand = new ComandoDialogo(() => IsOpen = true);
        CloseDialogCommand = new ComandoDialogo(() => IsOpen = false);
        IsVisible = false;
    }

    public IDataTemplate? DialogContentTemplate { get => GetValue(DialogContentTemplateProperty); set => SetValue(DialogContentTemplateProperty, value); }

    public ComandoDialogo OpenDialogCommand { get; }

    public ComandoDialogo CloseDialogCommand { get; }

    /// <summary>True while the dialog's content is shown.</summary>
    public bool IsOpen
    {
        get => IsVisible;
        private set
        {
            // The content is built at the first opening and then only shown and hidden, so a button
            // that closes its own dialog stays in the tree for the rest of its tap.
            if (value && Child == null)
                Child = DialogContentTemplate?.Build(DataContext);
            IsVisible = value;
        }
    }
}

/// <summary>Opens or closes its dialog; Execute also says whether the dialog is open afterwards.</summary>
public sealed class ComandoDialogo(Action acao) : ICommand
{
    public event EventHandler? CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object? parameter) => true;

    public bool Execute(object? parameter)
    {
        acao();
        return true;
    }

    void ICommand.Execute(object? parameter) => Execute(parameter);
}
