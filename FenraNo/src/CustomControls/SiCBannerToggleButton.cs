namespace FenraNo.CustomControls {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.ComponentModel;
  using System.Windows.Controls.Primitives;

  /// <summary>
  /// Stellt einen ToggleButton dar, der sich wie ein Banner ausfährt bzw. einfährt.
  /// </summary>
  [TemplateVisualState(Name = TemplateStateNameExpanded, GroupName = TemplateStateGroup)]
  [TemplateVisualState(Name = TemplateStateNameCollapsed, GroupName = TemplateStateGroup)]
  public class SiCBannerToggleButton : SiCToggleButton {

    /// <summary>
    /// Statischer Kosntruktor
    /// </summary>
    static SiCBannerToggleButton() {
      // Without this override the banner would pick up the SiCToggleButton style, which has no
      // banner visual states.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCBannerToggleButton), new FrameworkPropertyMetadata(typeof(SiCBannerToggleButton)));
    }


    /// <summary>
    /// Template state name.
    /// </summary>
    private const string TemplateStateNameExpanded = "STATE_Expanded";

    /// <summary>
    /// Template state name.
    /// </summary>
    private const string TemplateStateNameCollapsed = "STATE_Collapsed";

    /// <summary>
    /// Template state group.
    /// </summary>
    private const string TemplateStateGroup = "GROUP_BannerState";

    #region - - - DependencyProperties - - -
    // ► ► ► IsBanerExpanded
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.IsBannerExpanded"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsBannerExpandedProperty =
        DependencyProperty.Register("IsBannerExpanded", typeof(Boolean), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(false, IsBannerExpandedChanged));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert der es ermöglicht den Button als Banner zu expandieren True oder zu collapsen False.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt einen Wert der es ermöglicht den Button als Banner zu expandieren True oder zu collapsen False.")]
    [Category("Evvovik")]
    public bool IsBannerExpanded {
      // Defaults to collapsed. Mouse enter, mouse leave, toggle and check changes all write this
      // value, so a binding to it may be overwritten by those events.
      get {
        return (bool)GetValue(IsBannerExpandedProperty);
      }
      set {
        SetValue(IsBannerExpandedProperty, value);
      }
    }

    /// <summary>
    /// Führt die notwendigen Änderungen in der Statemachine für eine Expanded-Änderung durch (s. UpdateStates())
    /// </summary>
    private static void IsBannerExpandedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
      // The callback is static and shared, so the sender is cast first. Subclasses pass the type
      // check too.
      SiCBannerToggleButton iBanner = sender as SiCBannerToggleButton;
      if(iBanner != null) {
        // The callback fires only when the value really changes, so setting the same value again
        // does not restart the state animation.
        iBanner.UpdateStates();
      }
    }

    // ► ► ► IsBannerExpandedCompletely
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.IsBannerExpandedCompletely"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsBannerExpandedCompletelyProperty =
        DependencyProperty.Register("IsBannerExpandedCompletely", typeof(Boolean), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, der angibt,  ob das Banner komplett die ganze Zeit ausgefahren werden soll True oder nicht False.
    /// </summary>
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt einen Wert, der angibt,  ob das Banner komplett die ganze Zeit ausgefahren werden soll True oder nicht False.")]
    [Browsable(true)]
    public bool IsBannerExpandedCompletely {
      // When true and the button is unchecked, the banner stays expanded through mouse leave and
      // check changes. A checked button still collapses.
      get {
        return (bool)GetValue(IsBannerExpandedCompletelyProperty);
      }
      set {
        SetValue(IsBannerExpandedCompletelyProperty, value);
      }
    }

    // ► ► ► IsContentVisibleWithContentPath
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.IsContentVisibleWithContentPath"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty IsContentVisibleWithContentPathProperty =
        DependencyProperty.Register("IsContentVisibleWithContentPath", typeof(Boolean), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert, der angibt,  ob der ContentPath zusammen mit den Content angezeigt werden soll True oder nicht False.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der ContentPath zusammen mit den Content angezeigt werden soll True oder nicht False.")]
    [Category("Evvovik")]
    public bool IsContentVisibleWithContentPath {
      // Only read by the template. No code in this class depends on it.
      get {
        return (bool)GetValue(IsContentVisibleWithContentPathProperty);
      }
      set {
        SetValue(IsContentVisibleWithContentPathProperty, value);
      }
    }

    // ► ► ► FlagContent
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.FlagContent"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty FlagContentProperty =
        DependencyProperty.Register("FlagContent", typeof(object), typeof(SiCBannerToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den FlagContent des SiCBannerToggleButton.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt den visuellen Inhalt des Fähnchens bei einem Banner. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    [Category("Evvovik")]
    public object FlagContent {
      get {
        return GetValue(FlagContentProperty);
      }
      set {
        SetValue(FlagContentProperty, value);
      }
    }

    // ► ► ► FlagContentGeometry
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.FlagContentGeometry"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty FlagContentGeometryProperty =
        DependencyProperty.Register("FlagContentGeometry", typeof(Geometry), typeof(SiCBannerToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die FlagContentGeometry des SiCBannerToggleButton.
    /// </summary>
    [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property FlagContent leer ist. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    [Category("Evvovik")]
    [Browsable(true)]
    public Geometry FlagContentGeometry {
      get {
        return (Geometry)GetValue(FlagContentGeometryProperty);
      }
      set {
        SetValue(FlagContentGeometryProperty, value);
      }
    }

    // ► ► ► FlagContentGeometryWidth
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.FlagContentGeometryWidth"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty FlagContentGeometryWidthProperty =
        DependencyProperty.Register("FlagContentGeometryWidth", typeof(double), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die FlagContentGeometryWidth.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die entsprechende Breite für die FlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    [Category("Evvovik")]
    public double FlagContentGeometryWidth {
      get {
        return (double)GetValue(FlagContentGeometryWidthProperty);
      }
      set {
        SetValue(FlagContentGeometryWidthProperty, value);
      }
    }

    // ► ► ► FlagContentGeometryHeight
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.FlagContentGeometryHeight"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty FlagContentGeometryHeightProperty =
        DependencyProperty.Register("FlagContentGeometryHeight", typeof(double), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die FlagContentGeometryHeight.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt die entsprechende Höhe für die FlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    public double FlagContentGeometryHeight {
      get {
        return (double)GetValue(FlagContentGeometryHeightProperty);
      }
      set {
        SetValue(FlagContentGeometryHeightProperty, value);
      }
    }

    // ► ► ► CheckedFlagContent
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.CheckedFlagContent"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedFlagContentProperty =
        DependencyProperty.Register("CheckedFlagContent", typeof(object), typeof(SiCBannerToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für den CheckedFlagContent des SiCBannerToggleButton.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt den visuellen Inhalt des Fähnchens bei einem Banner. Wird nur verwendet, wenn StylePattern auf Banner steht. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    [Category("Evvovik")]
    public object CheckedFlagContent {
      get {
        return GetValue(CheckedFlagContentProperty);
      }
      set {
        SetValue(CheckedFlagContentProperty, value);
      }
    }

    // ► ► ► CheckedFlagContentGeometry
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.CheckedFlagContentGeometry"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedFlagContentGeometryProperty =
        DependencyProperty.Register("CheckedFlagContentGeometry", typeof(Geometry), typeof(SiCBannerToggleButton), new PropertyMetadata(null));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedFlagContentGeometry des SiCBannerToggleButton.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property CheckedFlagContent leer ist. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    [Category("Evvovik")]
    public Geometry CheckedFlagContentGeometry {
      get {
        return (Geometry)GetValue(CheckedFlagContentGeometryProperty);
      }
      set {
        SetValue(CheckedFlagContentGeometryProperty, value);
      }
    }

    // ► ► ► CheckedFlagContentGeometryWidth
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.CheckedFlagContentGeometryWidth"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedFlagContentGeometryWidthProperty =
        DependencyProperty.Register("CheckedFlagContentGeometryWidth", typeof(double), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedFlagContentGeometryWidth.
    /// </summary>
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die entsprechende Breite für die CheckedFlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    [Category("Evvovik")]
    public double CheckedFlagContentGeometryWidth {
      get {
        return (double)GetValue(CheckedFlagContentGeometryWidthProperty);
      }
      set {
        SetValue(CheckedFlagContentGeometryWidthProperty, value);
      }
    }

    // ► ► ►  CheckedFlagContentGeometryHeight
    /// <summary>
    /// Identifiziert die <see cref="SiCBannerToggleButton.CheckedFlagContentGeometryHeight"/> Abhängigkeitseigenschaft.
    /// </summary>
    public static readonly DependencyProperty CheckedFlagContentGeometryHeightProperty =
        DependencyProperty.Register("CheckedFlagContentGeometryHeight", typeof(double), typeof(SiCBannerToggleButton),
                                    new FrameworkPropertyMetadata(15.0));

    /// <summary>
    /// Gibt zurück oder setzt einen Wert für die CheckedFlagContentGeometryHeight.
    /// </summary>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt die entsprechende Höhe für die CheckedFlagContentGeometry. Wird nur verwendet, wenn StylePattern auf Banner steht.")]
    public double CheckedFlagContentGeometryHeight {
      get {
        return (double)GetValue(CheckedFlagContentGeometryHeightProperty);
      }
      set {
        SetValue(CheckedFlagContentGeometryHeightProperty, value);
      }
    }
    #endregion

    /// <summary>
    /// Setzt, ausgehend von <see cref="IsBannerExpanded"/> entsprechend den visuellen Zustand für dieses <see cref="SiCToggleButton"/>.
    /// </summary>
    private void UpdateStates() {
      // GoToState needs the states named in the class attributes to exist in the template. Without
      // them the call does nothing and returns false, and this method does not check that result.
      if(IsBannerExpanded) {
        // Animated transition (useTransitions true), so repeated quick changes can cut off a
        // running animation.
        VisualStateManager.GoToState(this, TemplateStateNameExpanded, true);
      } else {
        VisualStateManager.GoToState(this, TemplateStateNameCollapsed, true);
      }
    }

    /// <summary>
    /// Wird aufgerufen, wenn sich der Checked-Status von <see cref="SiCToggleButton"/> ändert.
    /// </summary>
    private void CheckedStateChanged() {
      // falls der Button vollständig angezeigt werden soll...
      if(IsBannerExpandedCompletely) {
        // ... und er sich im nicht gecheckten Zustand befindet...
        if(!IsChecked == true) {
          // ... dann muss er ausgefahren werden...
          IsBannerExpanded = true;
          // Return so the collapse below does not undo the expansion just set for the unchecked,
          // fully expanded case.
          return;
        }
      }
      // Every other check change collapses the banner, including a change to the checked state
      // while the mouse is still over it.
      if(IsBannerExpanded) {
        IsBannerExpanded = false;
      }
    }

    #region - - - Override's - - -

    /// <see cref="ToggleButton.OnToggle"/>
    protected override void OnToggle() {
      // With AutoToggle false neither the expansion nor the toggle happens, so a click has no
      // effect on the banner state.
      if(AutoToggle) {
        // The first toggle on a collapsed banner only expands it and leaves IsChecked alone. Only
        // a toggle on an expanded banner flips the check state. Mouse enter normally expands
        // first, so a mouse click usually toggles at once, while keyboard activation on a
        // collapsed banner needs two presses.
        if(!IsBannerExpanded) {
          IsBannerExpanded = true;
        } else {
          // The base class flips IsChecked, which then raises OnChecked or OnUnchecked below and
          // so runs CheckedStateChanged.
          base.OnToggle();
        }
      }
    }

    /// <see cref="ToggleButton.OnUnchecked"/>
    protected override void OnUnchecked(RoutedEventArgs e) {
      // Base runs first so the Checked event is raised before the banner state is changed.
      base.OnUnchecked(e);
      // IsChecked already holds the new value here, so CheckedStateChanged sees the unchecked
      // state.
      CheckedStateChanged();
    }

    /// <see cref="ToggleButton.OnChecked"/>
    protected override void OnChecked(RoutedEventArgs e) {
      // Base runs first so the Checked event is raised before the banner state is changed.
      base.OnChecked(e);
      // Checked is never the unchecked case tested inside, so this always ends with the banner
      // collapsed.
      CheckedStateChanged();
    }

    /// <see cref="System.Windows.UIElement.OnMouseEnter"/>
    protected override void OnMouseEnter(MouseEventArgs e) {
      // Base keeps the IsMouseOver handling and the MouseEnter event of the control.
      base.OnMouseEnter(e);
      // Expands on hover regardless of AutoToggle or the check state.
      IsBannerExpanded = true;
    }

    /// <see cref="System.Windows.UIElement.OnMouseLeave"/>
    protected override void OnMouseLeave(MouseEventArgs e) {
      // Base keeps the IsMouseOver handling and the MouseLeave event of the control.
      base.OnMouseLeave(e);
      // The same rule as in CheckedStateChanged keeps a fully expanded, unchecked banner open
      // after the mouse leaves.
      if(IsBannerExpandedCompletely) {
        // IsChecked is bool?. !IsChecked == true holds only for false, so a null (indeterminate)
        // state still collapses.
        if(!IsChecked == true) {
          return;
        }
      }
      // Collapses even while a click on the button is still in progress.
      IsBannerExpanded = false;
    }

    /// <see cref="Control.OnApplyTemplate"/>
    public override void OnApplyTemplate() {
      // States set before the template existed had nothing to target, so the current value is
      // applied again once the template is in place.
      base.OnApplyTemplate();
      // The first call also sets the initial state, since the property callback never fires for
      // the default false.
      UpdateStates();
    }
    #endregion

  }
}
