// Stand-in for the WPFLocalizeExtension library (not served by NuGet here), with only the members
// FenraNo calls. LocalizeDictionary keeps the culture and asks its DefaultProvider for
// "assembly:dictionary:key"; LocExtension writes a localized value into a dependency property and
// writes it again whenever the culture changes.
namespace WPFLocalizeExtension.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using WPFLocalizeExtension.Providers;

    public sealed class LocalizeDictionary
    {
        private ILocalizationProvider defaultProvider;
        private CultureInfo culture = CultureInfo.CurrentUICulture;

        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public bool IncludeInvariantCulture { get; set; } = true;

        public bool SetCurrentThreadCulture { get; set; } = true;

        /// <summary>
        /// The cultures of the default provider, kept up to date while it adds more.
        /// </summary>
        public ObservableCollection<CultureInfo> MergedAvailableCultures { get; } = new ObservableCollection<CultureInfo>();

        internal event EventHandler CultureChanged;

        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                culture = value ?? throw new ArgumentNullException(nameof(value));
                CultureChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ILocalizationProvider DefaultProvider
        {
            get { return defaultProvider; }
            set
            {
                if (defaultProvider != null)
                    defaultProvider.AvailableCultures.CollectionChanged -= ProviderCulturesChanged;
                defaultProvider = value;
                if (defaultProvider != null)
                {
                    defaultProvider.AvailableCultures.CollectionChanged += ProviderCulturesChanged;
                    MergeCultures(defaultProvider.AvailableCultures);
                }
            }
        }

        private void ProviderCulturesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                MergeCultures(e.NewItems.Cast<CultureInfo>());
        }

        private void MergeCultures(IEnumerable<CultureInfo> cultures)
        {
            foreach (var c in cultures.ToList())
                if (!MergedAvailableCultures.Contains(c))
                    MergedAvailableCultures.Add(c);
        }

        public object GetLocalizedObject(string assembly, string dictionary, string key, CultureInfo culture)
        {
            return GetLocalizedObject($"{assembly}:{dictionary}:{key}", null, culture);
        }

        internal object GetLocalizedObject(string fullKey, DependencyObject target, CultureInfo culture)
        {
            return defaultProvider?.GetLocalizedObject(fullKey, target, culture);
        }
    }
}

namespace WPFLocalizeExtension.Extensions
{
    using System;
    using System.Windows;
    using WPFLocalizeExtension.Engine;

    public class LocExtension
    {
        private readonly string key;
        private DependencyObject target;
        private DependencyProperty property;

        /// <param name="key">"assembly:dictionary:key", or a shorter key the provider resolves.</param>
        public LocExtension(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// Writes the localized value into the property now and after every culture change.
        /// </summary>
        public bool SetBinding(DependencyObject targetObject, DependencyProperty targetProperty)
        {
            if (targetObject == null || targetProperty == null)
                return false;
            target = targetObject;
            property = targetProperty;
            LocalizeDictionary.Instance.CultureChanged += (sender, e) => Update();
            Update();
            return true;
        }

        private void Update()
        {
            var dictionary = LocalizeDictionary.Instance;
            target.SetValue(property, dictionary.GetLocalizedObject(key, target, dictionary.Culture));
        }
    }
}
