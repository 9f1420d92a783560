// Stand-in for the maker's control kit: the combo box and the numeric text boxes.
using System.Globalization;
using System.Numerics;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;

namespace Solribex.Apresentacao.Avalonia.Inputs
{
    /// <summary>A ComboBox sized by VWidth and VHeight; the description options have nothing to draw here.</summary>
    public class VComboBox : ComboBox
    {
        protected override Type StyleKeyOverride => typeof(ComboBox);

        public double VWidth { get => Width; set => Width = value; }
        public double VHeight { get => Height; set => Height = value; }
        public double VContentFontSize { get => FontSize; set => FontSize = value; }
        public bool VIsDescriptionVisible { get; set; }
        public IBrush? VDescriptionBackground { get; set; }
        public double VDescriptionFontSize { get; set; }
        public FontWeight VDescriptionFontWeight { get; set; }
        public IBrush? VDescriptionForeground { get; set; }
        public IBrush? VDropdownOpenBorderBackground { get; set; }
        public double IconSize { get; set; }
    }
}

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes
{
    /// <summary>
    /// A described text box: the description above, the text box below; the numeric boxes turn its
    /// text into their value.
    /// </summary>
    public abstract class TextBoxProperties : UserControl
    {
        protected readonly TextBox Caixa = new() { VerticalContentAlignment = VerticalAlignment.Center };
        private readonly TextBlock _descricao = new();

        protected TextBoxProperties()
        {
            Content = new StackPanel { Children = { _descricao, Caixa } };
            Caixa.TextChanged += (_, _) => TextoAlterado(Caixa.Text ?? string.Empty);
        }

        public bool VAcceptNegative { get; set; } = true;
        public int VMaxLength { get => Caixa.MaxLength; set => Caixa.MaxLength = value; }
        public double VWidth { get => Caixa.Width; set => Caixa.Width = value; }
        public double VHeight { get => Caixa.Height; set => Caixa.Height = value; }
        public Thickness VBorderThickness { get => Caixa.BorderThickness; set => Caixa.BorderThickness = value; }
        public Thickness VBorderThicknessFocus { get; set; }
        public CornerRadius VCornerRadius { get => Caixa.CornerRadius; set => Caixa.CornerRadius = value; }
        public double VContentFontSize { get => Caixa.FontSize; set => Caixa.FontSize = value; }
        public FontWeight VContentFontWeight { get => Caixa.FontWeight; set => Caixa.FontWeight = value; }
        public Thickness VTextBoxPadding { get => Caixa.Padding; set => Caixa.Padding = value; }
        public TextAlignment VTextBoxTextAlignment { get => Caixa.TextAlignment; set => Caixa.TextAlignment = value; }
        public IBrush? VTextForeground { get => Caixa.Foreground; set => Caixa.Foreground = value; }
        public string? VTextWatermark { get => Caixa.Watermark; set => Caixa.Watermark = value; }
        public string? VDescriptionText { get => _descricao.Text; set => _descricao.Text = value; }
        public bool VIsDescriptionVisible { get => _descricao.IsVisible; set => _descricao.IsVisible = value; }
        public double VDescriptionFontSize { get => _descricao.FontSize; set => _descricao.FontSize = value; }
        public FontWeight VDescriptionFontWeight { get => _descricao.FontWeight; set => _descricao.FontWeight = value; }
        public double VDescriptionCanvasLeft { get => _descricao.Margin.Left; set => _descricao.Margin = new Thickness(value, 0, 0, 0); }

        protected abstract void TextoAlterado(string texto);
    }

    /// <summary>
    /// A text box holding a number: typed text becomes ValorNumerico (null when empty), a value set
    /// from outside is shown as text. A keystroke that would make text that is no number, or
    /// negative where VAcceptNegative is false, is refused and leaves the box as it was.
    /// </summary>
    public abstract class NumericTextBox<T> : TextBoxProperties where T : struct, INumber<T>
    {
        public static readonly StyledProperty<T?> ValorNumericoProperty =
            AvaloniaProperty.Register<NumericTextBox<T>, T?>(nameof(ValorNumerico), defaultBindingMode: global::Avalonia.Data.BindingMode.TwoWay);

        private bool _escrevendo;

        protected NumericTextBox()
        {
            // Ahead of the box: a refused keystroke never reaches it, so its text, caret and selection stay.
            Caixa.AddHandler(TextInputEvent, (_, e) =>
            {
                var texto = Caixa.Text ?? string.Empty;
                var (inicio, fim) = (Math.Min(Caixa.SelectionStart, Caixa.SelectionEnd), Math.Max(Caixa.SelectionStart, Caixa.SelectionEnd));
                e.Handled = !Aceita(texto[..inicio] + e.Text + texto[fim..], out T? _);
            }, RoutingStrategies.Tunnel);
        }

        public T? ValorNumerico { get => GetValue(ValorNumericoProperty); set => SetValue(ValorNumericoProperty, value); }

        /// <summary>False where an empty box means zero instead of no value.</summary>
        protected virtual bool AceitaNulo => true;

        protected override void TextoAlterado(string texto)
        {
            if (_escrevendo)
                return;
            if (texto.Length == 0)
                ValorNumerico = AceitaNulo ? null : T.Zero;
            else if (!Aceita(texto, out var valor))
                Mostrar(ValorNumerico);
            else if (valor is { } numero)
                Atribuir(numero);
        }

        /// <summary>Whether the text may stand in the box; its number, where it is one (a lone "-" is none yet).</summary>
        private bool Aceita(string texto, out T? valor)
        {
            valor = null;
            if (texto == "-")
                return VAcceptNegative;
            if (!T.TryParse(texto.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var numero)
                || (!VAcceptNegative && numero < T.Zero))
                return false;
            valor = numero;
            return true;
        }

        private void Atribuir(T valor)
        {
            _escrevendo = true;
            ValorNumerico = valor;
            _escrevendo = false;
            // Where the binding brought back another value (a limit, a refusal), the box shows what the model holds.
            if (ValorNumerico != valor)
                Mostrar(ValorNumerico);
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == ValorNumericoProperty && !_escrevendo)
                Mostrar(ValorNumerico);
        }

        private void Mostrar(T? valor)
        {
            _escrevendo = true;
            Caixa.Text = valor?.ToString(null, CultureInfo.InvariantCulture) ?? string.Empty;
            _escrevendo = false;
        }
    }
}

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes
{
    public class FloatNumericNullTextBox : TextBoxTypes.NumericTextBox<float>
    {
    }

    public class IntegerNumericNullTextBox : TextBoxTypes.NumericTextBox<int>
    {
    }
}

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericTextBoxes
{
    /// <summary>An integer box that always holds a value: empty reads as zero.</summary>
    public class IntegerNumericTextBox : TextBoxTypes.NumericTextBox<int>
    {
        protected override bool AceitaNulo => false;
    }
}
