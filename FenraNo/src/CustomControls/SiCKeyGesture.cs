namespace FenraNo.CustomControls {
  using System.ComponentModel;
  using System.Globalization;
  using System.Windows.Input;

  /// <summary>
  /// Eine KeyGesture, die nur angezeigt wird, z. B. als Shortcut eines SiCToggleButton.
  /// </summary>
  [TypeConverter(typeof(SiCKeyGestureConverter))]
  public class SiCKeyGesture : KeyGesture {
    public SiCKeyGesture(Key key, ModifierKeys modifiers) : base(key, modifiers) {
    }

    public override string ToString() {
      return GetDisplayStringForCulture(CultureInfo.CurrentUICulture);
    }
  }

  /// <summary>
  /// Liest eine SiCKeyGesture aus XAML, z. B. Shortcut="Ctrl+S".
  /// </summary>
  public class SiCKeyGestureConverter : KeyGestureConverter {
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object source) {
      KeyGesture gesture = (KeyGesture)base.ConvertFrom(context, culture, source);
      return new SiCKeyGesture(gesture.Key, gesture.Modifiers);
    }
  }
}
