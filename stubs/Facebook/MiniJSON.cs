// Stand-in for the Facebook SDK's Facebook.MiniJSON: a small JSON reader producing Dictionary<string,object>,
// List<object>, string, long, double, bool and null.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Returns null when the text is not valid JSON.
		public static object Deserialize(string json)
		{
			if (json == null) {
				return null;
			}
			try {
				Parser p = new Parser(json);
				object value = p.Value();
				p.SkipSpace();
				// Text left after the first value makes this stub return null, while Facebook's
				// MiniJSON returns the first value and ignores the rest.
				return p.AtEnd ? value : null;
			} catch (System.FormatException) {
				return null;
			}
		}

		class Parser
		{
			readonly string s;
			int i;

			public Parser(string text) { s = text; }

			public bool AtEnd { get { return i >= s.Length; } }

			public void SkipSpace()
			{
				while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
			}

			static System.FormatException Bad(string what)
			{
				return new System.FormatException("JSON: " + what);
			}

			char Next()
			{
				if (i >= s.Length) throw Bad("unexpected end");
				return s[i++];
			}

			void Expect(string word)
			{
				if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) throw Bad("expected " + word);
				i += word.Length;
			}

			public object Value()
			{
				SkipSpace();
				char c = AtEnd ? ' ' : s[i];
				if (c == '{') return Object();
				if (c == '[') return Array();
				if (c == '"') return String();
				if (c == 't') { Expect("true"); return true; }
				if (c == 'f') { Expect("false"); return false; }
				if (c == 'n') { Expect("null"); return null; }
				return Number();
			}

			Dictionary<string, object> Object()
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				i++;
				SkipSpace();
				if (i < s.Length && s[i] == '}') { i++; return d; }
				while (true) {
					SkipSpace();
					if (i >= s.Length || s[i] != '"') throw Bad("expected key");
					string key = String();
					SkipSpace();
					if (Next() != ':') throw Bad("expected :");
					d[key] = Value();
					SkipSpace();
					char c = Next();
					if (c == '}') return d;
					if (c != ',') throw Bad("expected , or }");
				}
			}

			List<object> Array()
			{
				List<object> l = new List<object>();
				i++;
				SkipSpace();
				if (i < s.Length && s[i] == ']') { i++; return l; }
				while (true) {
					l.Add(Value());
					SkipSpace();
					char c = Next();
					if (c == ']') return l;
					if (c != ',') throw Bad("expected , or ]");
				}
			}

			string String()
			{
				StringBuilder b = new StringBuilder();
				i++;
				while (true) {
					char c = Next();
					if (c == '"') return b.ToString();
					if (c != '\\') { b.Append(c); continue; }
					c = Next();
					int k = "bfnrt".IndexOf(c);
					if (k >= 0) {
						b.Append("\b\f\n\r\t"[k]);
					} else if (c == 'u' && i + 4 <= s.Length) {
						b.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
						i += 4;
					} else {
						b.Append(c); // \" \\ \/
					}
				}
			}

			object Number()
			{
				int start = i;
				while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
				string n = s.Substring(start, i - start);
				long whole;
				if (long.TryParse(n, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole)) return whole;
				return double.Parse(n, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
		}
	}
}
