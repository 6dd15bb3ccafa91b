using System.Resources;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Resources;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Looks texts up in the app's resources, then in the common ones; the culture is the stored
    /// preference CultureName. A key found nowhere comes back as itself.
    /// </summary>
    public class TranslationManager
    {
        private const string HungarianCultureName = "hu-HU";
        private const string EnglishCultureName = "en-US";

        private readonly ResourceManager _resourceManager;
        private readonly PreferenceCacheBase _preferenceCache;

        public static TranslationManager InstanceInIOCContainer => Resolver.Resolve<TranslationManager>();

        public TranslationManager(ResourceManager resourceManager, PreferenceCacheBase preferenceCache)
        {
            _resourceManager = resourceManager;
            _preferenceCache = preferenceCache;
        }

        /// <summary>
        /// Applies the stored culture to the UI thread culture.
        /// </summary>
        public void InitalizeMultilanguage()
        {
            var culture = new CultureInfo(GetCurrentLanguageString());
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }

        /// <summary>
        /// Switches between Hungarian and English and refreshes the translated bindings.
        /// </summary>
        public void SetNextLanguage()
        {
            _preferenceCache.CultureName = GetCurrentLanguageEnum() == CommonMobileEnumValues.Language.Hungarian ? EnglishCultureName : HungarianCultureName;
            InitalizeMultilanguage();
            TranslationProvider.Instance.Invalidate();
        }

        public CommonMobileEnumValues.Language GetCurrentLanguageEnum()
        {
            return GetCurrentLanguageString().StartsWith("hu", StringComparison.OrdinalIgnoreCase)
                ? CommonMobileEnumValues.Language.Hungarian
                : CommonMobileEnumValues.Language.English;
        }

        public string GetCurrentLanguageString() => _preferenceCache.CultureName;

        public string GetTranslationByKeyForCurrentCulture(string key) => GetTranslationByKeyForCulture(key, GetCurrentLanguageString());

        public string GetTranslationByKeyForCulture(string key, string culture)
        {
            // An unknown culture name falls back to the neutral resources.
            CultureInfo cultureInfo;
            try
            {
                cultureInfo = new CultureInfo(culture ?? string.Empty);
            }
            catch (CultureNotFoundException)
            {
                cultureInfo = CultureInfo.InvariantCulture;
            }

            return _resourceManager?.GetString(key, cultureInfo)
                ?? CommonTranslationResources.ResourceManager.GetString(key, cultureInfo)
                ?? key;
        }

        /// <summary>
        /// Each pair's key is replaced by its value in the translated text.
        /// </summary>
        public string GetTranslationWithReplacedVariablesForCurrentCulture(string key, List<KeyValuePair<string, string>> variables)
        {
            string translation = GetTranslationByKeyForCurrentCulture(key);
            foreach (var variable in variables ?? new List<KeyValuePair<string, string>>())
            {
                translation = translation.Replace(variable.Key, variable.Value);
            }

            return translation;
        }
    }
}
