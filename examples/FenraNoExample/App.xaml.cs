using System.Windows;
using FenraNo.Manager;

namespace FenraNoExample
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            SiCLanguageManager.Init("en-US");
            // Strings.xaml of this assembly, built as a Page.
            SiCLanguageManager.AddResourceDictionary("FenraNoExample", "Strings");
            base.OnStartup(e);
        }
    }
}
