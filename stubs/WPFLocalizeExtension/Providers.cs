// Stand-in for the provider side of the WPFLocalizeExtension library; see LocalizeDictionary.cs.
namespace WPFLocalizeExtension.Providers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows;

    public interface ILocalizationProvider
    {
        ObservableCollection<CultureInfo> AvailableCultures { get; }

        object GetLocalizedObject(string key, DependencyObject target, CultureInfo culture);
    }

    public delegate void ProviderErrorEventHandler(object sender, ProviderErrorEventArgs args);

    public delegate void ProviderChangedEventHandler(object sender, EventArgs args);

    public delegate void ValueChangedEventHandler(object sender, EventArgs args);

    public class ProviderErrorEventArgs : EventArgs
    {
        public ProviderErrorEventArgs(DependencyObject target, string key, string message)
        {
            Target = target;
            Key = key;
            Message = message;
        }

        public DependencyObject Target { get; }
        public string Key { get; }
        public string Message { get; }
    }

    /// <summary>
    /// A key split into assembly, dictionary and key.
    /// </summary>
    public abstract class FullyQualifiedResourceKeyBase
    {
    }

    public class FullyQualifiedResourceKey : FullyQualifiedResourceKeyBase
    {
        public FullyQualifiedResourceKey(string key, string assembly, string dictionary)
        {
            Key = key;
            Assembly = assembly;
            Dictionary = dictionary;
        }

        public string Key { get; }
        public string Assembly { get; }
        public string Dictionary { get; }

        public override string ToString()
        {
            return $"{Assembly}:{Dictionary}:{Key}";
        }
    }

    /// <summary>
    /// Unlike the library's ResxLocalizationProvider, this stub does not implement
    /// ILocalizationProvider, so it cannot be assigned as DefaultProvider.
    /// </summary>
    public class ResxLocalizationProvider
    {
        public static ResxLocalizationProvider Instance { get; } = new ResxLocalizationProvider();

        /// <summary>
        /// The target is ignored, so parts missing from the key stay null; the library fills them
        /// from the target's default assembly and dictionary.
        /// </summary>
        public FullyQualifiedResourceKeyBase GetFullyQualifiedResourceKey(string key, DependencyObject target)
        {
            ParseKey(key, out string assembly, out string dictionary, out string resourceKey);
            return new FullyQualifiedResourceKey(resourceKey, assembly, dictionary);
        }

        /// <summary>
        /// Splits "assembly:dictionary:key", "dictionary:key" or "key"; the parts not given are null.
        /// </summary>
        public static void ParseKey(string inKey, out string outAssembly, out string outDictionary, out string outKey)
        {
            outAssembly = null;
            outDictionary = null;
            outKey = null;
            if (inKey == null)
                return;
            var parts = inKey.Trim().Split(':');
            outKey = parts[parts.Length - 1];
            if (parts.Length > 1)
                outDictionary = parts[parts.Length - 2];
            if (parts.Length > 2)
                outAssembly = parts[parts.Length - 3];
        }
    }
}
