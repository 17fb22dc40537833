namespace FenraNo.CustomControls {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.ComponentModel;

  /// <summary>
  /// Stellt einen abgespeckten CheckButton dar. Dieser ToggleButton hat ein wenig mehr Funktionalität als der normale ToggleButton
  /// </summary>
  public class SiCToggleButton : ToggleButton {
    #region - - - DependencyProperties - - -
    // ► ► ► IsContentHidden
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.IsContentHidden"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsContentHiddenProperty =
        DependencyProperty.Register("IsContentHidden", typeof(Boolean), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, mit dem der komplette Inhalt des Controls ausgeblendet werden kann.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Wert, mit dem der komplette Inhalt des Controls ausgeblendet werden kann.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public bool IsContentHidden {
      get {
        // The cast assumes the registered Boolean type, which the dependency property system
        // enforces on SetValue.
        return (bool)GetValue(IsContentHiddenProperty);
      }
      set {
        // Set only through SetValue so bindings, styles and template triggers see the change.
        // Logic placed in this setter would be skipped when XAML or a binding writes the value
        // directly.
        SetValue(IsContentHiddenProperty, value);
      }
    }

    // ► ► ► IsContentTextOutside
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.IsContentTextOutside"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsContentTextOutsideProperty =
        DependencyProperty.Register("IsContentTextOutside", typeof(Boolean), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons oder außerhalb dargestellt wird. 
    /// Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons oder außerhalb dargestellt wird.  Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public bool IsContentTextOutside {
      // The template decides where the text goes. This property only carries the flag, default
      // false (inside).
      get {
        return (bool)GetValue(IsContentTextOutsideProperty);
      }
      set {
        // Like every wrapper here, nothing beyond SetValue may run in this setter, because XAML
        // writes the property directly.
        SetValue(IsContentTextOutsideProperty, value);
      }
    }

    // ► ► ► IsOutsideContentHitTestVisible
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.IsOutsideContentHitTestVisible"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsOutsideContentHitTestVisibleProperty =
        DependencyProperty.Register("IsOutsideContentHitTestVisible", typeof(Boolean), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der ContentText, sollte dieser außerhalb dargestellt werden, auf HitTests reagiert oder nicht.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der ContentText, sollte dieser außerhalb dargestellt werden, auf HitTests reagiert oder nicht.")]
    [Category("Evvovik")]
    [Browsable(true)]
    public bool IsOutsideContentHitTestVisible {
      // Defaults to true, so text shown outside the button still takes clicks unless it is turned
      // off.
      get {
        return (bool)GetValue(IsOutsideContentHitTestVisibleProperty);
      }
      set {
        SetValue(IsOutsideContentHitTestVisibleProperty, value);
      }
    }

    // ► ► ► IsContentQuadratic
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.IsContentQuadratic"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsContentQuadraticProperty =
        DependencyProperty.Register("IsContentQuadratic", typeof(Boolean), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public bool IsContentQuadratic {
      // Only read by the template. The class does no sizing of its own.
      get {
        return (bool)GetValue(IsContentQuadraticProperty);
      }
      set {
        SetValue(IsContentQuadraticProperty, value);
      }
    }

    // ► ► ► AutoToggle
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.AutoToggle"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty AutoToggleProperty =
      DependencyProperty.Register("AutoToggle", typeof(Boolean), typeof(SiCToggleButton),
                                  new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität sperrt (False) oder nicht (True)>.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität sperrt (False) oder nicht (True)>.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public bool AutoToggle {
      get {
        // Defaults to true, so the button toggles normally unless a caller opts out.
        return (bool)GetValue(AutoToggleProperty);
      }
      set {
        SetValue(AutoToggleProperty, value);
      }
    }

    // ► ► ► StylePattern
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.StylePattern"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty StylePatternProperty =
        DependencyProperty.Register("StylePattern", typeof(SiEStylePatternToggleButton), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(SiEStylePatternToggleButton.Default));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den visualen Stil das SiCToggleButton.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser ToggleButton annehmen soll.")]
    public SiEStylePatternToggleButton StylePattern {
      get {
        // Defaults to SiEStylePatternToggleButton.Default. The class does not react to changes;
        // any switch in look happens in the template.
        return (SiEStylePatternToggleButton)GetValue(StylePatternProperty);
      }
      set {
        SetValue(StylePatternProperty, value);
      }
    }

    // ► ► ► ContentGeometry
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.ContentGeometry"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty ContentGeometryProperty =
        DependencyProperty.Register("ContentGeometry", typeof(Geometry), typeof(SiCToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die ContentGeometry des SiCToggleButton.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property Content leer ist.")]
    [Category("Evvovik")]
    public Geometry ContentGeometry {
      get {
        // Null by default. The description says the geometry is used only while Content is empty,
        // and that rule lives in the template.
        return (Geometry)GetValue(ContentGeometryProperty);
      }
      set {
        SetValue(ContentGeometryProperty, value);
      }
    }

    // ► ► ► ContentGeometryWidth
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.ContentGeometryWidth"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty ContentGeometryWidthProperty =
        DependencyProperty.Register("ContentGeometryWidth", typeof(double), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die ContentGeometryWidth.
    /// </summary>
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt die entsprechende Breite für die ContentGeometry.")]
    [Browsable(true)]
    public double ContentGeometryWidth {
      get {
        // Default 15.0. No coercion or validation is registered, so zero, negative or NaN values
        // reach the template unchanged.
        return (double)GetValue(ContentGeometryWidthProperty);
      }
      set {
        SetValue(ContentGeometryWidthProperty, value);
      }
    }

    // ► ► ► ContentGeometryHeight
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.ContentGeometryHeight"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty ContentGeometryHeightProperty =
        DependencyProperty.Register("ContentGeometryHeight", typeof(double), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die ContentGeometryHeight.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die entsprechende Höhe für die ContentGeometry.")]
    [Category("Evvovik")]
    public double ContentGeometryHeight {
      get {
        // Default 15.0, like the width, and equally unvalidated.
        return (double)GetValue(ContentGeometryHeightProperty);
      }
      set {
        SetValue(ContentGeometryHeightProperty, value);
      }
    }

    // ► ► ► ContentText
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.ContentText"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty ContentTextProperty =
        DependencyProperty.Register("ContentText", typeof(string), typeof(SiCToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den ContentText des SiCToggleButton.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Text, der neben der ContentGeometry dargestellt werden soll.  Diese Geometry wird nur angezeigt wenn die Property Content leer ist. ")]
    [Browsable(true)]
    [Category("Evvovik")]
    public string ContentText {
      get {
        // Null by default. A null or empty string is passed to the template as is.
        return (string)GetValue(ContentTextProperty);
      }
      set {
        SetValue(ContentTextProperty, value);
      }
    }

    // ► ► ► CheckedContent
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.CheckedContent"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentProperty =
        DependencyProperty.Register("CheckedContent", typeof(object), typeof(SiCToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den CheckedContent des SiCToggleButton.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt den visuellen Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht gecheckt (unchecked) ist, dann wird der Inhalt aus der Property Content angezeigt.")]
    [Category("Evvovik")]
    public object CheckedContent {
      get {
        // Typed as object, so any content or element may be stored. A UIElement can only have one
        // visual parent, so the same element should not also be used as Content.
        return GetValue(CheckedContentProperty);
      }
      set {
        SetValue(CheckedContentProperty, value);
      }
    }

    // ► ► ► CheckedContentGeometry
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.CheckedContentGeometry"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentGeometryProperty =
        DependencyProperty.Register("CheckedContentGeometry", typeof(Geometry), typeof(SiCToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedContentGeometry des SiCToggleButton.
    /// </summary>
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist.")]
    [Browsable(true)]
    public Geometry CheckedContentGeometry {
      get {
        // Counterpart of ContentGeometry for the checked state. Null by default.
        return (Geometry)GetValue(CheckedContentGeometryProperty);
      }
      set {
        SetValue(CheckedContentGeometryProperty, value);
      }
    }

    // ► ► ► CheckedContentGeometryWidth
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.CheckedContentGeometryWidth"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentGeometryWidthProperty =
        DependencyProperty.Register("CheckedContentGeometryWidth", typeof(double), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedContentGeometryWidth.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt die entsprechende Breite für die CheckedContentGeometry.")]
    public double CheckedContentGeometryWidth {
      get {
        // Default 15.0, unvalidated, mirroring ContentGeometryWidth.
        return (double)GetValue(CheckedContentGeometryWidthProperty);
      }
      set {
        SetValue(CheckedContentGeometryWidthProperty, value);
      }
    }

    // ► ► ►  CheckedContentGeometryHeight
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.CheckedContentGeometryHeight"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentGeometryHeightProperty =
        DependencyProperty.Register("CheckedContentGeometryHeight", typeof(double), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedContentGeometryHeight.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die entsprechende Höhe für die CheckedContentGeometry.")]
    [Category("Evvovik")]
    public double CheckedContentGeometryHeight {
      get {
        // Default 15.0, unvalidated, mirroring ContentGeometryHeight.
        return (double)GetValue(CheckedContentGeometryHeightProperty);
      }
      set {
        SetValue(CheckedContentGeometryHeightProperty, value);
      }
    }

    // ► ► ►  CheckedContentText
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.CheckedContentText"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentTextProperty =
        DependencyProperty.Register("CheckedContentText", typeof(string), typeof(SiCToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den CheckedContentText des SiCToggleButton.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Text, der neben der CheckedContentGeometry dargestellt werden soll.  Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist. ")]
    [Browsable(true)]
    [Category("Evvovik")]
    public string CheckedContentText {
      get {
        // Counterpart of ContentText for the checked state. Null by default.
        return (string)GetValue(CheckedContentTextProperty);
      }
      set {
        SetValue(CheckedContentTextProperty, value);
      }
    }

    // ► ► ► CheckedContentAsContent
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.CheckedContentAsContent"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedContentAsContentProperty =
        DependencyProperty.Register("CheckedContentAsContent", typeof(bool), typeof(SiCToggleButton),
                                    new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der CheckedContent mit dem Content gleich gesetzt wird.
    /// </summary>
    [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der CheckedContent mit dem Content gleich gesetzt wird. Default ist false.")]
    [Category("Evvovik")]
    [Browsable(true)]
    public bool CheckedContentAsContent {
      get {
        // Default false. The class never copies Content into CheckedContent itself, so any effect
        // of this flag comes from the template.
        return (bool)GetValue(CheckedContentAsContentProperty);
      }
      set {
        SetValue(CheckedContentAsContentProperty, value);
      }
    }
    /// <summary>
    /// Identifiziert die <see cref="SiCToggleButton.Shortcut"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty ShortcutProperty = DependencyProperty.Register("Shortcut", typeof(SiCKeyGesture), typeof(SiCToggleButton), new FrameworkPropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt die KeyGesture, die für diesen Button als Shortcut definiert ist.
    /// Diese Property kann nicht dazu verwendet werden, einen Shortcut zu definieren (siehe SiCShortcutManager!), 
    /// sondern wird nur verwendet, um den zugewiesenen Shortcut anzuzeigen!
    /// </summary>
    [Description("Gibt zurück oder setzt die KeyGesture, die für diesen Button als Shortcut definiert ist. Diese Property kann nicht dazu verwendet werden, einen Shortcut zu definieren (siehe SiCShortcutManager!), sondern wird nur verwendet, um den zugewiesenen Shortcut anzuzeigen!")]
    [Category("Evvovik")]
    [Browsable(true)]
    public SiCKeyGesture Shortcut {
      // Display only. Setting this does not register a key binding; registration happens
      // elsewhere.
      get { return (SiCKeyGesture)GetValue(ShortcutProperty); }
      set { SetValue(ShortcutProperty, value); }
    }
    #endregion

    /// <summary>
    /// Statischer Kosntruktor
    /// </summary>
    static SiCToggleButton() {
      // Points the default style lookup at this type so the theme style keyed by SiCToggleButton
      // is applied instead of the plain ToggleButton style. Each subclass repeats this for its own
      // key, or it would inherit this one.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToggleButton), new FrameworkPropertyMetadata(typeof(SiCToggleButton)));
    }

    /// <summary>
    /// Every toggle, whether by mouse click, keyboard or automation, passes through OnToggle, so
    /// guarding here blocks all of them at once. IsChecked can still be set directly from code or a
    /// binding while AutoToggle is false.
    /// </summary>
    protected override void OnToggle() {
      // With AutoToggle false the click still raises Click and runs any Command, but IsChecked
      // stays as it is, so the owner decides the state.
      if(AutoToggle) {
        base.OnToggle();
      }
    }

  }


}
