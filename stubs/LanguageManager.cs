// Replacement for the SmartLocalization package (no registry serves it), with only what the game
// calls: each language is a file Languages/CODE.txt beside the game, one "key=text" a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization {

	public class LanguageManager {
		public static LanguageManager Instance { get; } = new LanguageManager();

		Dictionary<string, string> texts;

		LanguageManager() { ChangeLanguage("en"); }

		/// <summary>
		/// An empty or unknown code leaves the current language.
		/// </summary>
		public void ChangeLanguage(string code) {
			string file = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
			if(code != "" && File.Exists(file)) {
				texts = File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
			}
		}

		public string GetTextValue(string key) { return texts.TryGetValue(key, out string text) ? text : null; }
	}
}
