using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows;
using FenraNo.Diagnostics;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;

namespace FenraNo.Manager
{
    //http://wpflocalizeextension.codeplex.com/wikipage?title=Getting%20started&referringTitle=Documentation

    public class CultureChangeEventArgs
    {
        public CultureInfo OldCultureInfo { get; set; }
        public CultureInfo NewCultureInfo { get; set; }
    }

    /// <summary>
    /// A static/singleton wrapper class around the <see cref="WPFLocalizeExtension"/> library. Provides access
    /// to the currently selected culture, a list of available <see cref="CultureInfo"/> instances, and a
    /// way to translate keys found in the registered resource dictionaries.
    /// <para>Whenever the current culture changes, the static <see cref="CultureChanged"/> event is fired. Additionally, 
    /// as long as the <see cref="SiCLanguageManager" /> property is accessible anywhere in XAML you can get the
    /// current culture infomration to databind anything to by 
    /// binding to <c>SiCLanguageManager.CurrentCulture</c>
    /// </para>
    /// <para>
    /// You MUST create your own resource dictionaries and then call <see cref="AddResourceDictionary" /> for each one.
    /// Additionally, each resource dictionary must have the build action set to <c>Page</c>.
    /// </para>
    /// </summary>
    public static class SiCLanguageManager
    {
        /// <summary>
        /// Checked in the order the dictionaries were added. The first one that has a non-blank
        /// value for a key wins.
        /// </summary>
        private static readonly List<StringDictionary> SearchDictionaries;

        #region Singleton CultureChanged


        /// <summary>
        /// This value, which defaults to false, determines how record a key not found. Set this
        /// during your initialization code as an assertion. There are two modes: 1) Crash and 
        /// throw new KeyNotFound exception, or 2) Just log a warnig message and continue.
        /// </summary>
        public static Boolean CrashOnKeyNotFound { get; set; }

        /// <summary>
        /// Fired after the value of <see cref="SiCLanguageManager.CurrentCulture" /> property is changed.
        /// </summary>
        public static event EventHandler<CultureChangeEventArgs> CultureChanged;

        #endregion

        public static void AddResourceDictionary(string assembly, string dictionary)
        {
            var d = new StringDictionary()
                    {
                        Assembly = assembly,
                        Dictionary = dictionary
                    };
            // List.Contains uses reference equality here because StringDictionary does not
            // override Equals. A new instance is never equal to one already in the list, so adding
            // the same assembly and dictionary twice keeps both copies.
            if (SearchDictionaries.Contains(d))
                return;
            SearchDictionaries.Add(d);
        }


        static SiCLanguageManager()
        {   
            SearchDictionaries = new List<StringDictionary>();
            IsInitialized = false;
        }

        /// <summary>
        /// Translates the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">If the requested key is not found use this value instead.</param>
        /// <returns>System.String.</returns>
        public static string TranslateString(string key, string defaultValue = "")
        {
            // Null, empty or whitespace keys come back unchanged and never reach the lookup, so
            // CrashOnKeyNotFound does not apply to them.
            if (string.IsNullOrWhiteSpace(key))
                return key;

            var result = TryRetrieveValue(key).Value;

            // defaultValue is used only when no dictionary has a non-blank value for the key.
            return result ?? defaultValue;
        }

        /// <summary>
        /// Searches through all provided resource dictionaries looking for the specified key. Returns
        /// the first value found.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>System.String.</returns>
        public static StringDictionaryValue TryRetrieveValue(string key)
        {
            var result = new StringDictionaryValue();
            try
            {
                foreach (var dict in SearchDictionaries)
                {
                    try
                    {
                        // Lookup failures in one dictionary are swallowed so the next dictionary
                        // still gets checked. Values that are not strings are skipped.
                        if (LocalizeDictionary.Instance.GetLocalizedObject(dict.Assembly, dict.Dictionary, key,
                            LocalizeDictionary.Instance.Culture) as String is String value)
                        {
                            // A blank translation counts as missing, so a later dictionary can
                            // still supply the key.
                            if (!string.IsNullOrWhiteSpace(value))
                            {
                                result.Value = value;
                                result.Assembly = dict.Assembly;
                                result.Dictionary = dict.Dictionary;
                                return result;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // result.Value is set only on the early return, so past this point the key was not
            // found. It either throws or gets logged, and the returned Value is null.
            if (result.Value != null)
                return result;

            if (CrashOnKeyNotFound)
                throw new KeyNotFoundException(key);

            SiCLogger.Trace($"Failed to get the value for {key}" );

            return result;
        }

        /// <summary>
        /// Sets the binding for the given dependency property to the target localized key in the
        /// resource dictionary where the key was found.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="baseElement">The base element to apply the binding to.</param>
        /// <param name="property">The property.</param>
        /// <returns><c>true</c> if it was found, <c>false</c> otherwise.</returns>
        public static Boolean BindDependencyProperty(string key, DependencyObject baseElement, DependencyProperty property)
        {
            var value = TryRetrieveValue(key);

            // A missing or empty value gives false and no binding is made.
            bool result = !string.IsNullOrEmpty(value.Value);
            if (!result)
            {
                return false;
            }

            // The key is fully qualified as "assembly:dictionary:key" so the binding reads from
            // the dictionary where the key was actually found.
            var resource =
                new LocExtension($"{value.Assembly}:{value.Dictionary}:{key}");

            result = resource.SetBinding(baseElement, property);

            return result;
        }

        /// <summary>
        /// Gets a collection of all available cultures.
        /// </summary>
        /// <value>The available cultures.</value>
        public static IEnumerable<CultureInfo> AvailabileCultures
        {
            get
            {
                var availableCultures = LocalizeDictionary.Instance.MergedAvailableCultures ?? new System.Collections.ObjectModel.ObservableCollection<System.Globalization.CultureInfo>();
                // This Remove changes the library's merged collection itself, not a copy, whenever
                // that collection exists.
                if (!LocalizeDictionary.Instance.IncludeInvariantCulture && availableCultures.Contains(CultureInfo.InvariantCulture))
                    availableCultures.Remove(CultureInfo.InvariantCulture);
                return availableCultures;
            }
        }

        /// <summary>
        /// Gets or sets the name and culture of the current CultureInfo used to customize localization,
        /// formating, and string casting.
        /// </summary>
        /// <value>The culture info.</value>
        public static CultureInfo CurrentCulture
        {
            get { return LocalizeDictionary.Instance.Culture; }
            set
            {
                // Don't want to fire off the event if the value is just being set to
                // what it previously was
                if (Equals(LocalizeDictionary.Instance.Culture, value))
                    return;
                var oldCulture = LocalizeDictionary.Instance.Culture;
                // The culture is stored before any handler runs, so every handler already sees the
                // new CurrentCulture.
                LocalizeDictionary.Instance.Culture = value;

                var e = new CultureChangeEventArgs
                        {
                            NewCultureInfo = value,
                            OldCultureInfo = oldCulture
                        };
                var ev = CultureChanged;
                if (ev == null)
                    return;
                // Each handler is called with a null sender. DynamicInvoke wraps a handler's
                // exception in TargetInvocationException, and the handlers after it are not
                // called.
                foreach (var t in ev.GetInvocationList())
                    t.DynamicInvoke(null, e);
            }
        }

        private static Boolean IsInitialized { get; set; }


        /// <summary>
        /// Initialize the internationalization system with all of the options in 
        /// culture and region.
        /// </summary>
        /// <param name="cultureInfo">CultureInfo value that defines all
        /// of the cultural features.</param>
        public static void Init(string cultureInfo)
        {
            // These must be set before the first use of RdLocalizationProvider.Instance, because
            // its constructor reads IncludeInvariantCulture.
            LocalizeDictionary.Instance.IncludeInvariantCulture = false;
            // With SetCurrentThreadCulture off, the provider changes only the thread's UI culture,
            // so number parsing such as the float text box keeps the user's regional format.
            LocalizeDictionary.Instance.SetCurrentThreadCulture = false;
            LocalizeDictionary.Instance.DefaultProvider = Manager.WPFLocalizeExtension.Providers.RdLocalizationProvider.Instance;

            try
            {
                // An invalid culture name is logged and otherwise ignored, and the library keeps
                // its current culture.
                CurrentCulture = new CultureInfo(cultureInfo);
            }
            catch (Exception)
            {
                SiCLogger.Debug("Failed to initialize default culture. We'll use neutral resources for now");
            }

            IsInitialized = true;
        }


    }
}
