namespace FenraNo.CustomControls {
  /// <summary>
  /// Das AddOn, das ein SiCImageToggleButton zusätzlich zu seinem Bild darstellt.
  /// </summary>
  public enum SiEImageToggleButtonAddOn {
    None,
    /// <summary>Zeigt AddOnProgress an.</summary>
    Progress,
    /// <summary>Zeigt AddOnProgress als fehlerhaften Fortschritt an.</summary>
    ErrorProgress,
    /// <summary>Zeigt AddOnCount an.</summary>
    Count
  }
}
