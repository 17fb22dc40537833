namespace FenraNo.CustomControls {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.ComponentModel;

  /// <summary>
  /// Stellt einen abgespeckten ToggleButton dar, der sich eine Grafik als Content darstellt.
  /// </summary>
  public class SiCImageToggleButton : SiCToggleButton {

    /// <summary>
    /// Kosntruktor
    /// </summary>
    static SiCImageToggleButton() {
      // Points the default style lookup at this type. Otherwise the inherited SiCToggleButton key
      // would apply and the image properties would not be displayed.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(typeof(SiCImageToggleButton)));
    }

    #region - - - DependencyProperties - - -
    // ► ► ► ContentImageSource
    /// <summary>
    /// Identifiziert die <see cref="SiCImageToggleButton.ContentImageSource"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty ContentImageSourceProperty =
        DependencyProperty.Register("ContentImageSource", typeof(ImageSource), typeof(SiCImageToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die ContentImageSource des SiCImageToggleButton.
    /// </summary>
    [Description("Gibt zurück oder setzt eine ImageSource für das angezeigt Bild.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public ImageSource ContentImageSource {
      get {
        // Null by default. Any empty-image behaviour is up to the template.
        return (ImageSource)GetValue(ContentImageSourceProperty);
      }
      set {
        SetValue(ContentImageSourceProperty, value);
      }
    }

    // ► ► ► CheckedContentImageSource
    /// <summary>
    /// Identifiziert die <see cref="SiCImageToggleButton.CheckedContentImageSource"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentImageSourceProperty =
        DependencyProperty.Register("CheckedContentImageSource", typeof(ImageSource), typeof(SiCImageToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedContentImageSource des SiCImageToggleButton.
    /// </summary>
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt eine ImageSource für das angezeigt Bild, wenn der Button getogglet ist. ")]
    [Browsable(true)]
    public ImageSource CheckedContentImageSource {
      get {
        // Counterpart shown while the button is checked. Null by default, with any fallback to
        // ContentImageSource left to the template.
        return (ImageSource)GetValue(CheckedContentImageSourceProperty);
      }
      set {
        SetValue(CheckedContentImageSourceProperty, value);
      }
    }

    // ► ► ► CurrentAddOn
    /// <summary>
    /// Identifiziert die <see cref="CurrentAddOn"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CurrentAddOnProperty =
        DependencyProperty.Register("CurrentAddOn", typeof(SiEImageToggleButtonAddOn), typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(SiEImageToggleButtonAddOn.None));

    /// <summary>
    /// Gibt zurück oder setzt das AddOn, welches zusätzlich an diesem Control dargestellt wird.
    /// </summary>
    [Category("Evvovik")]
    [Browsable(true)]
    [Description("Gibt zurück oder setzt das AddOn, welches zusätzlich an diesem Control dargestellt werden soll.")]
    public SiEImageToggleButtonAddOn CurrentAddOn {
      get {
        // Defaults to SiEImageToggleButtonAddOn.None. The value only selects what the template
        // shows, and changing it does not reset AddOnProgress or AddOnCount.
        return (SiEImageToggleButtonAddOn)GetValue(CurrentAddOnProperty);
      }
      set {
        SetValue(CurrentAddOnProperty, value);
      }
    }


    // ► ► ► AddOn.Progress
    /// <summary>
    /// Identifiziert die <see cref="AddOnProgress"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty AddOnProgressProperty =
    DependencyProperty.Register("AddOnProgress", typeof(double), typeof(SiCImageToggleButton), new FrameworkPropertyMetadata((double)0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den Progress des AddOns.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt den Progress für SiEImageToggleButtonAddOn.Progress und SiEImageToggleButtonAddOn.ErrorProgress.")]
    public double AddOnProgress {
      get {
        // Default 0. There is no coercion, so the range the template expects (for example 0 to 1
        // or 0 to 100) is not enforced here.
        return (double)GetValue(AddOnProgressProperty);
      }
      set {
        SetValue(AddOnProgressProperty, value);
      }
    }

    // ► ► ► AddOnCount
    /// <summary>
    /// Identifiziert die <see cref="AddOnCount"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty AddOnCountProperty =
    DependencyProperty.Register("AddOnCount", typeof(int), typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die Anzahl des AddOns.
    /// </summary>
    [Category("Evvovik")]
    [Browsable(true)]
    [Description("Gibt zurück oder setzt den Progress für SiEImageToggleButtonAddOn.Progress und SiEImageToggleButtonAddOn.ErrorProgress.")]
    public int AddOnCount {
      get {
        // Default 0. Negative values are accepted because nothing validates this property.
        return (int)GetValue(AddOnCountProperty);
      }
      set {
        SetValue(AddOnCountProperty, value);
      }
    }
    #endregion
  }
}
