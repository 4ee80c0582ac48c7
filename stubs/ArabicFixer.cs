// Replacement for the ArabicSupport package (no registry serves it): joins Arabic letters and lays
// them out left to right, for text components that cannot do it themselves.
using System;
using System.Linq;
using System.Text;

namespace ArabicSupport {

	public static class ArabicFixer {
		// How many forms (isolated, final, initial, medial) each letter from U+0621 to U+063A, then
		// from U+0641 to U+064A, has in Unicode's presentation forms, which start at U+FE80.
		const string forms = "12222424244444222244444444" + "4444444224";
		const string alefs = "\u0622\u0623\u0625\u0627";

		static int Letter(char c) {
			return c >= '\u0621' && c <= '\u063A' ? c - 0x621 : c >= '\u0641' && c <= '\u064A' ? c - 0x641 + 26 : -1;
		}

		// Whether the letter joins the one after it.
		static bool JoinsNext(char c) { return Letter(c) >= 0 && forms[Letter(c)] == '4'; }

		public static string Fix(string str) {
			if(!str.Any(c => Letter(c) >= 0)) {
				return str;
			}
			var shaped = new StringBuilder();
			for(int i = 0; i < str.Length; i++) {
				int k = Letter(str[i]);
				bool before = i > 0 && JoinsNext(str[i - 1]);
				bool after = i + 1 < str.Length && Letter(str[i + 1]) > 0;
				if(k < 0) {
					shaped.Append(str[i]);
				} else if(str[i] == '\u0644' && i + 1 < str.Length && alefs.IndexOf(str[i + 1]) >= 0) {
					// Lam and alef make one ligature, isolated or final.
					shaped.Append((char)(0xFEF5 + 2 * alefs.IndexOf(str[++i]) + (before ? 1 : 0)));
				} else {
					int form = forms[k] == '1' ? 0 : forms[k] == '2' || !after ? (before ? 1 : 0) : before ? 3 : 2;
					shaped.Append((char)(0xFE80 + forms.Take(k).Sum(c => c - '0') + form));
				}
			}
			char[] display = shaped.ToString().ToCharArray();
			Array.Reverse(display);
			return new string(display);
		}
	}
}
