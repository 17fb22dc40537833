using System.Windows;

// Die Default-Styles der Controls stehen in Themes/Generic.xaml dieser Assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
