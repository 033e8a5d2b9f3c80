// Stand-in for the I2 Localization plug-in: terms read once from Localization.tsv (Key<TAB>English<TAB>Korean...) beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static string[] _languages;
        static Dictionary<string, string[]> _terms;

        internal static Dictionary<string, string[]> Terms
        {
            get
            {
                if (_terms != null) return _terms;
                _terms = new Dictionary<string, string[]>();
                _languages = new string[0];
                string path = Path.Combine(AppContext.BaseDirectory, "Localization.tsv");
                if (!File.Exists(path)) return _terms;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] cells = line.Split('\t').Select(c => c.Replace("\\n", "\n")).ToArray();
                    if (cells[0].Length == 0) continue;
                    if (_languages.Length == 0) _languages = cells;
                    else _terms[cells[0]] = cells;
                }
                return _terms;
            }
        }

        internal static int Column(string language)
        {
            return Array.IndexOf(_languages, language, 1);
        }

        /// <summary>
        /// Read-only here, taken from the system language with a fallback to the file's first
        /// language column; in I2 the current language can also be set by code.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                string lang = Application.systemLanguage.ToString();
                return Terms.Count > 0 && Column(lang) < 0 && _languages.Length > 1 ? _languages[1] : lang;
            }
        }

        public static List<string> GetTermsList(string category)
        {
            return Terms.Keys.Where(k => k.StartsWith(category + "/")).ToList();
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            string[] cells;
            if (term == null || !LocalizationManager.Terms.TryGetValue(term, out cells)) return null;
            int col = LocalizationManager.Column(LocalizationManager.CurrentLanguage);
            string text = col > 0 && col < cells.Length ? cells[col] : "";
            return text.Length > 0 ? text : cells.Length > 1 ? cells[1] : "";
        }
    }
}
