/*
 * Defines a choice of visual patterns and an Expander subclass that stores three extra settings as
 * dependency properties: the pattern, plus horizontal alignment and margin for the expand button.
 * The class adds no behaviour of its own. It only holds these values for a style to use, and its
 * static constructor makes WPF look up that style under this type's key.
 */
using System.ComponentModel;
using System.Windows;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Festlegung der verfügbaren Stylemöglichkeiten.
    /// </summary>
    public enum SiEStylePatternExpander
    {
        /// <summary>
        /// Expander.
        /// </summary>
        Default,     

        /// <summary>
        /// Expander mit Z-Order.
        /// </summary>
        ExpanderWithZOrder,
    }   

    /// <summary>
    /// Erweitert einen normalen Expander um eine Reihe weiterer Nützlichkeiten.
    /// </summary>
    public class SiCExpander : System.Windows.Controls.Expander
    {
        /// <summary>
        /// Die DependenyProperty.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty = DependencyProperty.Register("StylePattern", typeof(SiEStylePatternExpander), typeof(SiCExpander), new FrameworkPropertyMetadata(SiEStylePatternExpander.Default, FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Defaults to Left. It is registered with no metadata options, so changing it does not by
        /// itself mark layout as needing a new measure or arrange pass.
        /// </summary>
        public static readonly DependencyProperty ExpandButtonHorizontalAlignmentProperty = DependencyProperty.Register("ExpandButtonHorizontalAlignment", typeof(HorizontalAlignment), typeof(SiCExpander), new FrameworkPropertyMetadata(HorizontalAlignment.Left, FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Defaults to a Thickness of 0 on all four sides. As with the alignment, no AffectsMeasure
        /// or AffectsArrange flag is set.
        /// </summary>
        public static readonly DependencyProperty ExpandButtonMarginProperty = DependencyProperty.Register("ExpandButtonMargin", typeof(Thickness), typeof(SiCExpander), new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.None));

        static SiCExpander()
        {
            // Without this override, the base Expander's default style key would stay in effect,
            // and a theme style targeting SiCExpander would not be applied automatically.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCExpander), new FrameworkPropertyMetadata(typeof(SiCExpander)));
        }

        #region Properties

        /// <summary>
        /// Gibt das visuelle Pattern zurück oder setzt dieses.
        /// </summary>
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser Expander annehmen soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public SiEStylePatternExpander StylePattern
        {
            // Reads through the dependency property system, so a local value, style setter or
            // binding wins by WPF precedence. When nothing is set, it returns Default.
            get { return (SiEStylePatternExpander)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        [Description("Gibt zurück oder setzt die horizontale Ausrichtung speziell für den ExpandButton. ")]
        [Browsable(true)]
        [Category("Evvovik")]
        public HorizontalAlignment ExpandButtonHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ExpandButtonHorizontalAlignmentProperty); }
            set { SetValue(ExpandButtonHorizontalAlignmentProperty, value); }
        }

        [Description("Gibt zurück oder setzt eine Margin speziell für den ExpandButton.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Thickness ExpandButtonMargin
        {
            get { return (Thickness)GetValue(ExpandButtonMarginProperty); }
            set { SetValue(ExpandButtonMarginProperty, value); }
        } 
        #endregion
    }
}
