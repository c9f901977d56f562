/*
 * Switches and reads the application's translated strings, which live in WPF resource
 * dictionaries. SetLanguage finds the merged Generic.xaml dictionary, points its first nested
 * dictionary at the per-language XAML file and caches that nested dictionary. The single-language
 * GetText overloads read from this cache, so they return an empty string until SetLanguage has
 * succeeded. Every lookup turns a LangKey into "LangKey.<name>" and scans the dictionary entries
 * for a matching key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LangLibrary
{
    public static class Language
    {
        private static Dictionary<LanguageIndex, string> s_LangNameKey = new Dictionary<LanguageIndex, string> { { LanguageIndex.EN, "English" }, { LanguageIndex.CN, "中文(简体)" }, { LanguageIndex.JP, "日本語" } };

        /// <summary>
        /// 所有想提供的语言
        /// </summary>
        private static List<LanguageIndex> s_allLanguages = new List<LanguageIndex> { LanguageIndex.EN, LanguageIndex.JP , LanguageIndex.CN };

        /// <summary>
        /// SetLanguage compares against this value to decide whether to reload. It starts at EN, so
        /// a first SetLanguage(EN) keeps the nested dictionary that Generic.xaml already declares
        /// and only caches it.
        /// </summary>
        public static LanguageIndex s_langId = LanguageIndex.EN;

        /// <summary>
        /// Returns the list itself, in the order set by SetSupportLanguages; the default order is
        /// EN, JP, CN.
        /// </summary>
        public static List<LanguageIndex> AllLanguages { get => s_allLanguages; }
        public static LanguageIndex LangId { get => s_langId; }

        private static readonly string GENERIC_URI = "pack://application:,,,/LangLib;Component/Themes/Generic.xaml";
        private static ResourceDictionary s_resourceDictionary;

        /// <summary>
        /// 将LanguageIndex转成语言名称(用于显示在下拉列表上)
        /// </summary>
        public static string LanguageName(LanguageIndex langId)
        {
            // Uses the dictionary indexer, so a language without an entry, such as NONE, throws
            // instead of returning a default.
            return s_LangNameKey[langId];
        }

        /// <summary>
        /// 设置想提供的语言
        /// </summary>
        public static void SetSupportLanguages(params LanguageIndex[] args)
        {
            s_allLanguages = new List<LanguageIndex>(args);
        }

        /// <summary>
        /// 设置当前语言
        /// </summary>
        public static void SetLanguage(LanguageIndex langId)
        {
            // Matches on the exact original URI string, so Generic.xaml must be merged into the
            // application resources with this same pack URI, or the call does nothing.
            var genericDictionary = Application.Current.Resources.MergedDictionaries.FirstOrDefault(d => d.Source != null && d.Source.OriginalString.Equals(GENERIC_URI));

            if (genericDictionary != null)
            {
                if (genericDictionary.MergedDictionaries.Count > 0)
                {
                    // The file is reloaded only when the language changes, but the cache below is
                    // refreshed either way.
                    if (s_langId != langId)
                    {
                        s_langId = langId;
                        var uri = $"pack://application:,,,/LangLib;Component/Themes/{s_langId}.xaml";
                        // The first nested dictionary of Generic.xaml is treated as the language
                        // slot; for example, CN points it at Themes/CN.xaml.
                        genericDictionary.MergedDictionaries[0].Source = new System.Uri(uri);
                    }
                    s_resourceDictionary = genericDictionary.MergedDictionaries[0];
                }
            }
        }
        
        /// <summary>
        /// 根据key获取对应的文字
        /// </summary>
        public static string GetText(LangKey keyId)
        {
            string text = string.Empty;

            if (s_resourceDictionary != null)
            {
                var strKey = GetKeyString(keyId);
                // Scans every entry and compares the string form of its key. A missing key yields
                // the default DictionaryEntry, whose Value is null, and that becomes "keyError".
                var entry = s_resourceDictionary.Cast<System.Collections.DictionaryEntry>().FirstOrDefault(r => r.Key.ToString() == strKey);
                if (entry.Value != null)
                {
                    text = entry.Value.ToString();
                }
                else
                {
                    text = "keyError";
                }
            }

            return text;
        }

        public static string GetText(LangKey keyId, LanguageIndex LangId)
        {
            // Loads a separate dictionary on every call, apart from SetLanguage and the cache, so
            // it works before any language is set.
            var uri = $"pack://application:,,,/LangLib;Component/Themes/{LangId}.xaml";
            var resourceDict = new ResourceDictionary();
            resourceDict.Source = new System.Uri(uri);
            string text = string.Empty;
            var strKey = GetKeyString(keyId);
            var entry = resourceDict.Cast<System.Collections.DictionaryEntry>().FirstOrDefault(r => r.Key.ToString() == strKey);
            if (entry.Value != null)
            {
                text = entry.Value.ToString();

            }
            else
            {
                text = "keyError";
            }


            return text;
        }

        /// <summary>
        /// 根据key获取对应的文字
        /// </summary>
        public static string GetText(LangKey keyId, string prefix, string suffix)
        {
            string text = string.Empty;

            if (s_resourceDictionary != null)
            {
                var strKey = GetKeyString(keyId);
                var entry = s_resourceDictionary.Cast<System.Collections.DictionaryEntry>().FirstOrDefault(r => r.Key.ToString() == strKey);
                
                if (entry.Value != null)
                {
                    // The prefix and suffix wrap only a value that was found; a missing key still
                    // gives "keyError".
                    text = $"{prefix}{entry.Value}{suffix}";
                }
                else
                {
                    text = "keyError";
                }
            }
            return text;
        }

        /// <summary>
        /// Joins the texts found for several keys, in order. With the values "A" then "B", English
        /// gives "A B" and other languages give "AB". Keys that are not found are skipped rather
        /// than reported as "keyError", and a call with no arguments returns an empty string.
        /// </summary>
        public static string GetText(params LangKey[] args)
        {
            string text = string.Empty;
            
            if (s_resourceDictionary != null)
            {
                var entries = s_resourceDictionary.Cast<System.Collections.DictionaryEntry>();
                foreach (var key in args)
                {
                    var strKey = GetKeyString(key);
                    var entry = entries.FirstOrDefault(r => r.Key.ToString() == strKey);
                    if (entry.Value != null)
                    {
                        if (s_langId == LanguageIndex.EN)
                        {
                            if (text.Length == 0)
                            {
                                text = entry.Value.ToString();
                            }
                            else
                            {
                                text = text + " " + entry.Value.ToString();
                            }
                        }
                        else
                        {
                            text = text + entry.Value.ToString();
                        }
                    }
                }
            }
            
            return text;
        }
        
        
        public static string GetKeyString(LangKey key)
        {
            // This string must match the keys in the language dictionaries; for example,
            // LangKey.Cancel becomes "LangKey.Cancel".
            return $"LangKey.{key}";
        }
        public static string GetKeyString(string key)
        {
            return $"LangKey.{key}";
        }
    }
}
