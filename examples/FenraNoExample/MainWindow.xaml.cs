/*
 * Gives a DataGrid whose row containers are SiCDataGridRows, and a window whose title follows the
 * language manager's "WindowTitle" string on every culture change, with two anonymous rows bound
 * by Name.
 */
using System.Windows;
using System.Windows.Controls;
using FenraNo.CustomControls;
using FenraNo.Manager;

namespace FenraNoExample
{
    /// <summary>
    /// A DataGrid whose rows are SiCDataGridRows.
    /// </summary>
    public class SiCDataGrid : DataGrid
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SiCDataGridRow();
        }
    }

    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            SiCLanguageManager.BindDependencyProperty("WindowTitle", this, TitleProperty);
            Rows.ItemsSource = new[] { new { Name = "Row 1" }, new { Name = "Row 2" } };
        }
    }
}
