using System.Windows;

// The style of CloseableTabItem, with its PART_Close button, is in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
