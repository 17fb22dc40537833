namespace FenraNo.CustomControls {
  using System.Globalization;
  using System.Windows.Input;

  /// <summary>
  /// Eine KeyGesture, die nur angezeigt wird, z. B. als Shortcut eines SiCToggleButton.
  /// </summary>
  public class SiCKeyGesture : KeyGesture {
    public SiCKeyGesture(Key key, ModifierKeys modifiers) : base(key, modifiers) {
    }

    public override string ToString() {
      return GetDisplayStringForCulture(CultureInfo.CurrentUICulture);
    }
  }
}
