/*
 * Wraps an inner text element, adjustText, and a container, baseView, in a user control and
 * exposes their settings as properties of the control. Text, Font and Stretch are dependency
 * properties whose change callbacks copy each new value onto the inner element, so they can be
 * bound or styled on the control. FontSize, Foreground, LineHeight and LineStackingStrategy are
 * plain properties that read and write adjustText directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TurnOver
{
    /// <summary>
    /// AdjustTextBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class AdjustTextBlock : UserControl
    {
        public AdjustTextBlock()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Like Font and Stretch below, the callback fires only when the value changes, so the
        /// inner element keeps what the markup gives it until the property is first set to
        /// something other than its default.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(AdjustTextBlock),
            new FrameworkPropertyMetadata(
                string.Empty,
                TextChanged));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        protected static void TextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var c = (AdjustTextBlock)obj;
            // A null Text reaches the inner element as an empty string.
            c.adjustText.Text = (string)e.NewValue ?? string.Empty;
        }

        public static readonly DependencyProperty FontProperty = DependencyProperty.Register(
            "Font",
            typeof(FontFamily),
            typeof(AdjustTextBlock),
            new FrameworkPropertyMetadata(
                new FontFamily("Meiryo"),
                FrameworkPropertyMetadataOptions.AffectsRender,
                FontChanged));

        public FontFamily Font
        {
            get { return (FontFamily)GetValue(FontProperty); }
            set { SetValue(FontProperty, value); }
        }

        protected static void FontChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var c = (AdjustTextBlock)obj;
            c.adjustText.FontFamily = (FontFamily)e.NewValue;
        }

        /// <summary>
        /// This is not a dependency property, so it cannot be a binding target; it hides the
        /// inherited Control.FontSize, and a style or a Control-typed reference sets that inherited
        /// property instead of this one.
        /// </summary>
        public double FontSize
        {
            get { return this.adjustText.FontSize; }
            set { this.adjustText.FontSize = value; }
        }

        public Brush Foreground
        {
            get { return this.adjustText.Foreground; }
            set { this.adjustText.Foreground = value; }
        }

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register(
            "Stretch",
            typeof(Stretch),
            typeof(AdjustTextBlock),
            new FrameworkPropertyMetadata(
                Stretch.Fill,
                StretchChanged));

        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        protected static void StretchChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var c = (AdjustTextBlock)obj;
            c.baseView.Stretch = (Stretch)e.NewValue;
        }

        public double LineHeight
        {
            get { return this.adjustText.LineHeight; }
            set { this.adjustText.LineHeight = value; }
        }

        public LineStackingStrategy LineStackingStrategy
        {
            get { return this.adjustText.LineStackingStrategy; }
            set { this.adjustText.LineStackingStrategy = value; }
        }
    }
}
