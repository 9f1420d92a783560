// Stand-in for the maker's control kit: the page frame, the speedometer and the boom-section control.
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;

namespace Solribex.Apresentacao.Avalonia.Layout
{
    /// <summary>A 1280x800 page: the title on top, the content, and the footer at the bottom.</summary>
    public class SolribexLayout : ContentControl
    {
        public static readonly StyledProperty<string?> TitleProperty = AvaloniaProperty.Register<SolribexLayout, string?>(nameof(Title));
        public static readonly StyledProperty<object?> FooterContentProperty = AvaloniaProperty.Register<SolribexLayout, object?>(nameof(FooterContent));

        public SolribexLayout()
        {
            Template = new FuncControlTemplate<SolribexLayout>((pagina, _) => new Viewbox
            {
                Child = new Grid
                {
                    Width = 1280,
                    Height = 800,
                    Background = new SolidColorBrush(0xFF040404),
                    Children =
                    {
                        new ContentPresenter { Name = "PART_ContentPresenter", [!ContentPresenter.ContentProperty] = pagina[!ContentProperty] },
                        new TextBlock
                        {
                            Margin = new Thickness(24, 12), FontSize = 32, Foreground = new SolidColorBrush(0xFF5DE4FF),
                            [!TextBlock.TextProperty] = pagina[!TitleProperty]
                        },
                        new ContentPresenter { VerticalAlignment = VerticalAlignment.Bottom, [!ContentPresenter.ContentProperty] = pagina[!FooterContentProperty] }
                    }
                }
            });
        }

        public string? Title { get => GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public object? FooterContent { get => GetValue(FooterContentProperty); set => SetValue(FooterContentProperty, value); }
    }
}

namespace Solribex.Apresentacao.Avalonia.Velocimetros
{
    /// <summary>A bar filled in proportion to Speed over MaxSpeed, with the speed written on it.</summary>
    public class BarGraphicSpeedometer : Border
    {
        public static readonly StyledProperty<float> SpeedProperty = AvaloniaProperty.Register<BarGraphicSpeedometer, float>(nameof(Speed));

        private readonly Border _barra = new() { Background = new SolidColorBrush(0xFF5DE4FF), HorizontalAlignment = HorizontalAlignment.Left };
        private readonly TextBlock _texto = new() { FontSize = 40, FontWeight = FontWeight.Bold, Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };

        public BarGraphicSpeedometer()
        {
            Width = 284;
            BorderBrush = new SolidColorBrush(0xFF43B6DB);
            BorderThickness = new Thickness(2);
            // Transparent, not empty: the whole gauge takes the tap, not only its bar and number.
            Background = Brushes.Transparent;
            Child = new Grid { Children = { _barra, _texto } };
            Atualizar();
        }

        public float Speed { get => GetValue(SpeedProperty); set => SetValue(SpeedProperty, value); }
        public float MaxSpeed { get; set; } = 100f;
        public int VDecimalPlaces { get; set; }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == SpeedProperty || change.Property == WidthProperty)
                Atualizar();
        }

        private void Atualizar()
        {
            if (_texto is null)
                return;
            var fracao = MaxSpeed > 0 ? Math.Clamp(Speed / MaxSpeed, 0f, 1f) : 0f;
            _barra.Width = double.IsNaN(Width) ? 0 : (Width - 4) * fracao;
            _texto.Text = Speed.ToString("F" + VDecimalPlaces, CultureInfo.InvariantCulture);
        }
    }
}

namespace Solribex.Maquina.Apresentacao.Avalonia.Componentes.Navegacao
{
    /// <summary>
    /// One button a boom section, green while the section is open; a tap runs Command with the
    /// section's index. Shows at most QuantidadeVisivel sections.
    /// </summary>
    public class ControleSecoes : Border
    {
        public static readonly StyledProperty<ICommand?> CommandProperty = AvaloniaProperty.Register<ControleSecoes, ICommand?>(nameof(Command));
        public static readonly StyledProperty<IEnumerable?> SecoesProperty = AvaloniaProperty.Register<ControleSecoes, IEnumerable?>(nameof(Secoes));
        public static readonly StyledProperty<int> QuantidadeVisivelProperty = AvaloniaProperty.Register<ControleSecoes, int>(nameof(QuantidadeVisivel), int.MaxValue);

        private readonly StackPanel _botoes = new() { Orientation = Orientation.Horizontal, Spacing = 8 };

        public ControleSecoes() => Child = _botoes;

        public ICommand? Command { get => GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public IEnumerable? Secoes { get => GetValue(SecoesProperty); set => SetValue(SecoesProperty, value); }
        public int QuantidadeVisivel { get => GetValue(QuantidadeVisivelProperty); set => SetValue(QuantidadeVisivelProperty, value); }
        public bool CalcularEnable { get; set; }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == SecoesProperty)
            {
                if (change.OldValue is INotifyCollectionChanged antigo)
                    antigo.CollectionChanged -= SecoesAlteradas;
                if (change.NewValue is INotifyCollectionChanged novo)
                    novo.CollectionChanged += SecoesAlteradas;
            }
            if (change.Property == SecoesProperty || change.Property == QuantidadeVisivelProperty || change.Property == CommandProperty)
                Montar();
        }

        private void SecoesAlteradas(object? sender, NotifyCollectionChangedEventArgs e) => Montar();

        private void Montar()
        {
            _botoes.Children.Clear();
            var indice = 0;
            foreach (var aberta in Secoes?.Cast<object>().Take(QuantidadeVisivel) ?? [])
            {
                _botoes.Children.Add(new Button
                {
                    Content = (indice + 1).ToString(CultureInfo.InvariantCulture),
                    Width = 70,
                    Height = 70,
                    FontSize = 28,
                    Background = aberta is true ? Brushes.LimeGreen : Brushes.DimGray,
                    Command = Command,
                    CommandParameter = indice++
                });
            }
        }
    }
}
