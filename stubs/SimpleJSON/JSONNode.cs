// Stand-in for SimpleJSON's base class JSONNode (its subclasses JSONArray, JSONClass, JSONData and the
// static JSON are in src/SimpleJSON): the virtual members they override, Parse, Escape and the
// conversion to string. Parse builds JSONClass/JSONArray/JSONData; every value is kept as its text.
using System;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual bool IsContain(string aKey) { return false; }
		public virtual JSONNode Remove(string aKey) { return null; }
		public virtual JSONNode Remove(int aIndex) { return null; }
		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }

		public static string Escape(string aText)
		{
			var result = new StringBuilder();
			foreach (char c in aText)
			{
				switch (c)
				{
					case '\\': result.Append("\\\\"); break;
					case '"': result.Append("\\\""); break;
					case '\n': result.Append("\\n"); break;
					case '\r': result.Append("\\r"); break;
					case '\t': result.Append("\\t"); break;
					case '\b': result.Append("\\b"); break;
					case '\f': result.Append("\\f"); break;
					default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		/// <summary>Parses JSON text as SimpleJSON does: objects become JSONClass, arrays JSONArray, and every
		/// other value (string, number, true/false/null) a JSONData holding its text. Returns the outermost
		/// node (null for text without an object or array).</summary>
		public static JSONNode Parse(string aJSON)
		{
			var stack = new Stack<JSONNode>();
			JSONNode ctx = null;
			var token = new StringBuilder();
			string tokenName = "";
			bool quoteMode = false, quoted = false;
			for (int i = 0; i < aJSON.Length; ++i)
			{
				char c = aJSON[i];
				if (quoteMode && c != '"' && c != '\\') { token.Append(c); continue; }
				switch (c)
				{
					case '{':
					case '[':
						JSONNode node = c == '{' ? (JSONNode)new JSONClass() : new JSONArray();
						if (ctx != null) AddTo(ctx, tokenName, node);
						stack.Push(node);
						ctx = node;
						tokenName = ""; token.Length = 0; quoted = false;
						break;
					case '}':
					case ']':
						if (stack.Count == 0) throw new Exception("JSON Parse: Too many closing brackets");
						stack.Pop();
						if (token.Length > 0 || quoted) AddTo(ctx, tokenName, new JSONData(token.ToString()));
						tokenName = ""; token.Length = 0; quoted = false;
						if (stack.Count > 0) ctx = stack.Peek();
						break;
					case ':':
						tokenName = token.ToString(); token.Length = 0; quoted = false;
						break;
					case '"':
						quoteMode = !quoteMode;
						quoted = true;
						break;
					case ',':
						if (token.Length > 0 || quoted) AddTo(ctx, tokenName, new JSONData(token.ToString()));
						tokenName = ""; token.Length = 0; quoted = false;
						break;
					case ' ': case '\t': case '\r': case '\n':
						break;
					case '\\':
						++i;
						if (!quoteMode || i >= aJSON.Length) break;
						char e = aJSON[i];
						switch (e)
						{
							case 't': token.Append('\t'); break;
							case 'r': token.Append('\r'); break;
							case 'n': token.Append('\n'); break;
							case 'b': token.Append('\b'); break;
							case 'f': token.Append('\f'); break;
							case 'u':
								token.Append((char)int.Parse(aJSON.Substring(i + 1, 4), System.Globalization.NumberStyles.AllowHexSpecifier));
								i += 4;
								break;
							default: token.Append(e); break;
						}
						break;
					default:
						token.Append(c);
						break;
				}
			}
			if (quoteMode) throw new Exception("JSON Parse: Quotation marks seems to be messed up.");
			return ctx;
		}

		static void AddTo(JSONNode ctx, string name, JSONNode item)
		{
			if (ctx == null) return;
			if (ctx is JSONArray) ctx.Add("", item);
			else if (name.Length > 0) ctx.Add(name, item);
		}
	}
}
