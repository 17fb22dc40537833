namespace FenraNo.CustomControls {
  /// <summary>
  /// Das visuelle Pattern eines SiCToggleButton.
  /// </summary>
  public enum SiEStylePatternToggleButton {
    Default,
    Banner
  }
}
