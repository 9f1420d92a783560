// Stand-in for the maker's control kit: the page header with its title and brand icon.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;

namespace Solribex.Apresentacao.Avalonia.Headers;

public class VHeader : UserControl
{
    public static readonly StyledProperty<string?> VFirstTextProperty = AvaloniaProperty.Register<VHeader, string?>(nameof(VFirstText));
    public static readonly StyledProperty<Geometry?> VButtonIconTwoProperty = AvaloniaProperty.Register<VHeader, Geometry?>(nameof(VButtonIconTwo));
    public static readonly StyledProperty<IBrush?> VButtonIconTwoForegroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VButtonIconTwoForeground));
    public static readonly StyledProperty<IBrush?> VHeaderBackgroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VHeaderBackground));
    public static readonly StyledProperty<double> VHeaderHeightProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VHeaderHeight), 64);
    public static readonly StyledProperty<double> VButtonSolribexHeightProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VButtonSolribexHeight), 50);
    public static readonly StyledProperty<double> VIconsPartWidthProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VIconsPartWidth));
    public static readonly StyledProperty<double> VTextsWidthProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VTextsWidth), double.NaN);
    public static readonly StyledProperty<double> VTextsFontSizeProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VTextsFontSize), 32);
    public static readonly StyledProperty<FontWeight> VTextsFontWeightProperty = AvaloniaProperty.Register<VHeader, FontWeight>(nameof(VTextsFontWeight), FontWeight.Medium);
    public static readonly StyledProperty<IBrush?> VTextsForegroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VTextsForeground));
    public static readonly StyledProperty<bool> VIsFirstTextVisibleProperty = AvaloniaProperty.Register<VHeader, bool>(nameof(VIsFirstTextVisible), true);

    public VHeader()
    {
        var titulo = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(24, 0),
            [!TextBlock.TextProperty] = this[!VFirstTextProperty],
            [!TextBlock.FontSizeProperty] = this[!VTextsFontSizeProperty],
            [!TextBlock.FontWeightProperty] = this[!VTextsFontWeightProperty],
            [!TextBlock.ForegroundProperty] = this[!VTextsForegroundProperty],
            [!WidthProperty] = this[!VTextsWidthProperty],
            [!IsVisibleProperty] = this[!VIsFirstTextVisibleProperty]
        };
        var icone = new PathIcon
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 0, 24, 0),
            [!PathIcon.DataProperty] = this[!VButtonIconTwoProperty],
            [!ForegroundProperty] = this[!VButtonIconTwoForegroundProperty],
            [!HeightProperty] = this[!VButtonSolribexHeightProperty]
        };
        Content = new Border
        {
            Child = new Grid { Children = { titulo, icone } },
            [!Border.BackgroundProperty] = this[!VHeaderBackgroundProperty],
            [!HeightProperty] = this[!VHeaderHeightProperty]
        };
    }

    public string? VFirstText { get => GetValue(VFirstTextProperty); set => SetValue(VFirstTextProperty, value); }
    public Geometry? VButtonIconTwo { get => GetValue(VButtonIconTwoProperty); set => SetValue(VButtonIconTwoProperty, value); }
    public IBrush? VButtonIconTwoForeground { get => GetValue(VButtonIconTwoForegroundProperty); set => SetValue(VButtonIconTwoForegroundProperty, value); }
    public IBrush? VHeaderBackground { get => GetValue(VHeaderBackgroundProperty); set => SetValue(VHeaderBackgroundProperty, value); }
    public double VHeaderHeight { get => GetValue(VHeaderHeightProperty); set => SetValue(VHeaderHeightProperty, value); }
    public double VButtonSolribexHeight { get => GetValue(VButtonSolribexHeightProperty); set => SetValue(VButtonSolribexHeightProperty, value); }
    public double VIconsPartWidth { get => GetValue(VIconsPartWidthProperty); set => SetValue(VIconsPartWidthProperty, value); }
    public double VTextsWidth { get => GetValue(VTextsWidthProperty); set => SetValue(VTextsWidthProperty, value); }
    public double VTextsFontSize { get => GetValue(VTextsFontSizeProperty); set => SetValue(VTextsFontSizeProperty, value); }
    public FontWeight VTextsFontWeight { get => GetValue(VTextsFontWeightProperty); set => SetValue(VTextsFontWeightProperty, value); }
    public IBrush? VTextsForeground { get => GetValue(VTextsForegroundProperty); set => SetValue(VTextsForegroundProperty, value); }
    public bool VIsFirstTextVisible { get => GetValue(VIsFirstTextVisibleProperty); set => SetValue(VIsFirstTextVisibleProperty, value); }

    // Set by the pages but with nothing of their own to draw here.
    public IBrush? VButtonNormalBackground { get; set; }
    public IBrush? VButtonPressedBackground { get; set; }
    public bool VIsSecondTextVisible { get; set; }
}
