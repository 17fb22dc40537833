using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Providers;

namespace FenraNo.Manager.WPFLocalizeExtension.Providers
{
    /// <summary>
    /// This implements the correct interface to guarentee that the 
    /// library will be able to localize labels from resource dictionaries.
    /// </summary>
    /// <remarks>
    /// When creating a resource dictionary, you MUST mark it as a "Page". For
    /// some reason it it's not so marked the library will never find it. Specifically
    /// in means the Build Action of the .xaml file is set to the Page option.
    ///
    /// In addition, you must then pass the filename of the resource dictionary including
    /// its relative path to <see cref="SiCLanguageManager.AddResourceDictionary"/>.
    /// </remarks>
    public sealed class RdLocalizationProvider
        : DependencyObject, ILocalizationProvider
    {
        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        /// <value>The instance.</value>
        public static RdLocalizationProvider Instance
        {
            get
            {
                // Double-checked locking. The instance field is not volatile.
                if (instance == null)
                    lock (InstanceLock)
                        {
                            if(instance == null)
                                instance = new RdLocalizationProvider();
                        }
                return instance;
            }
        }

        private RdLocalizationProvider()
        {
            // IncludeInvariantCulture is read once, when the instance is first created.
            AvailableCultures = LocalizeDictionary.Instance.IncludeInvariantCulture ? new ObservableCollection<CultureInfo> { CultureInfo.InvariantCulture } : new ObservableCollection<CultureInfo>();
        }

        /// <summary>
        /// Cache keyed by pack URI and culture. A null entry marks a dictionary that failed to
        /// load, so it is not loaded again. The URI does not depend on the culture, so each culture
        /// loads the same file.
        /// </summary>
        private readonly Dictionary<KeyValuePair<string, CultureInfo>, ResourceDictionary> resourceDictionaryDict = new Dictionary<KeyValuePair<string, CultureInfo>, ResourceDictionary>();
        private readonly ReaderWriterLock resourceDictionaryLock = new ReaderWriterLock();

        /// <summary>
        /// Gets the list of cultures available for this assembly.
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public ObservableCollection<CultureInfo> AvailableCultures { get; private set; }

        public FullyQualifiedResourceKeyBase GetFullyQualifiedResourceKey(string key, DependencyObject target)
        {
            return ResxLocalizationProvider.Instance.GetFullyQualifiedResourceKey(key, target);
        }

        /// <summary>
        /// Occurs when a error occurs while receiving the value for the key.
        /// </summary>
        /// <remarks></remarks>
        public event ProviderErrorEventHandler ProviderError;

        private void OnProviderError(DependencyObject target, string key, string message)
        {
            if (ProviderError != null)
                ProviderError(this, new ProviderErrorEventArgs(target, key, message));
        }

        private ResourceDictionary GetResourceDictionary(string resourceAssembly, string resourceDictionary, CultureInfo culture)
        {
            try
            {
                // WPF really doesn't do user code quite right and so it mangles some URI definitions inappropriately.
                if (!UriParser.IsKnownScheme("pack"))
                    UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            }
            catch
            {  // ignore failures
            }
            // The reader lock is only upgraded to a writer lock when a dictionary is not cached yet
            // and has to be loaded and added.
            resourceDictionaryLock.AcquireReaderLock(int.MaxValue);
            try
            {
                try
                {
                    // Pack component URI, for example "/MyApp;component/Lang/Strings.xaml" for
                    // assembly "MyApp" and dictionary "Lang/Strings".
                    var uriString = $"/{resourceAssembly};component/{resourceDictionary}.xaml";
                    if (resourceDictionaryDict.ContainsKey(new KeyValuePair<string, CultureInfo>(uriString, culture)))
                        return resourceDictionaryDict[new KeyValuePair<string, CultureInfo>(uriString, culture)];
                    // UpgradeToWriterLock releases the reader lock for a moment. Another thread
                    // can add the same key in that gap, so the cache is looked up once more.
                    resourceDictionaryLock.UpgradeToWriterLock(int.MaxValue);
                    if (resourceDictionaryDict.ContainsKey(new KeyValuePair<string, CultureInfo>(uriString, culture)))
                        return resourceDictionaryDict[new KeyValuePair<string, CultureInfo>(uriString, culture)];
                    var uri = new Uri(uriString, UriKind.RelativeOrAbsolute);
                    ResourceDictionary d;
                    try
                    {
                        d = new ResourceDictionary {Source = uri};
                        resourceDictionaryDict.Add(new KeyValuePair<string, CultureInfo>(uriString, culture), d);
                        // Each dictionary that loads successfully adds the cultures with satellite
                        // assemblies that AvailableCultures does not hold yet.
                        MergeAvailabileCultures(resourceAssembly);
                        return d;
                    }
                    catch
                    {
                        resourceDictionaryDict.Add(new KeyValuePair<string, CultureInfo>(uriString, culture), null);
                    }
                }
                catch (Exception)
                {
                    // The caller reports the error through ProviderError.
                    throw;
                }
            }
            finally
            {
                resourceDictionaryLock.ReleaseLock();
            }
            return null;
        }

        /// <summary>
        /// Merges the availabile cultures.
        /// </summary>
        /// <param name="resourceAssembly">The resource assembly.</param>
        private void MergeAvailabileCultures(string resourceAssembly)
        {
            var assemblyToLookFor = $"{resourceAssembly}.resources.dll";
            // Satellite folders are looked up next to this assembly, one per culture name, for
            // example "de\MyApp.resources.dll".
            var entryPoint = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (entryPoint == null)
                return;
            var fromAppDomain = from c in CultureInfo.GetCultures(CultureTypes.AllCultures)
                let locationOfDrop = Path.Combine(entryPoint, c.Name)
                where File.Exists(Path.Combine(locationOfDrop, assemblyToLookFor)) && !AvailableCultures.Contains(c)
                select c;
            foreach (var c in fromAppDomain)
                AvailableCultures.Add(c);
        }

        /// <summary>
        /// Gets the localized resource key and surfaces the key-value pair with the requested key.
        /// </summary>
        /// <param name="key">The requested key.</param>
        /// <param name="target">The target object.</param>
        /// <param name="culture">Culture to use.</param>
        /// <returns>The localized value or <c>Null</c> if there is none.</returns>
        /// <remarks></remarks>
        public object GetLocalizedObject(string key, DependencyObject target, CultureInfo culture)
        {
            if (LocalizeDictionary.Instance.SetCurrentThreadCulture)
                Thread.CurrentThread.CurrentCulture = culture;
            // The UI thread culture is always switched to the requested culture as a side effect
            // of every lookup.
            Thread.CurrentThread.CurrentUICulture = culture;

            string resourceAssembly, resourceDictionary;
            ResxLocalizationProvider.ParseKey(key, out resourceAssembly, out resourceDictionary, out key);
            if (string.IsNullOrEmpty(resourceAssembly))
            {
                // Short keys with no assembly are resolved through SiCLanguageManager's registered
                // dictionaries. That lookup calls this provider again with an explicit assembly,
                // and it throws when CrashOnKeyNotFound is set and the key is unknown.
                var v = SiCLanguageManager.TryRetrieveValue(key);
                resourceAssembly = v.Assembly;
                resourceDictionary = v.Dictionary;
            }
            if (string.IsNullOrWhiteSpace(resourceAssembly))
            {
                OnProviderError(target, key, "No assembly provided.");
                return null;
            }
            if (string.IsNullOrEmpty(resourceDictionary))
            {
                OnProviderError(target, key, "No dictionary provided.");
                return null;
            }
            if (string.IsNullOrEmpty(key))
            {
                OnProviderError(target, key, "No key provided.");
                return null;
            }
            try
            {
                var d = GetResourceDictionary(resourceAssembly, resourceDictionary, culture);

                // A dictionary cached as null throws here and is reported through ProviderError. A
                // key that is missing from the dictionary gives null.
                return d[key];
            }
            catch (Exception e)
            {
                OnProviderError(target, key, "Error retrieving the resource manager\r\n" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Occurs when a value has changed. This isn't going to happen so we don't need to raise an exception.
        /// </summary>
        /// <remarks></remarks>
        public event ProviderChangedEventHandler ProviderChanged;

        /// <summary>
        /// Occurs when a value has changed.
        /// </summary>
        /// <remarks></remarks>
        public event ValueChangedEventHandler ValueChanged;

        #region Singleton code

        private static readonly object InstanceLock = new object();
        private static RdLocalizationProvider instance = null;

        #endregion
    }
}
