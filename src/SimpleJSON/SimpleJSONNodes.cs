/*
 * Concrete node types for a small JSON tree, all deriving from JSONNode, whose parser and Escape
 * helper are used here. JSONArray keeps children in a list, JSONClass in a string-keyed
 * dictionary, and JSONData holds one string. Each type's ToString writes JSON text recursively.
 * JSON.Parse forwards to JSONNode.Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return m_List[aIndex]; }
			set { m_List[aIndex] = value; }
		}

		/// <summary>
		/// The key is ignored and items are appended in order.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		public override JSONNode Remove(int aIndex)
		{
			// Out-of-range indexes return null, whereas the indexer throws.
			if (aIndex < 0 || aIndex >= m_List.Count)
				return null;

			JSONNode removed = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return removed;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			// Returns the argument even when it was not in the list.
			m_List.Remove(aNode);
			return aNode;
		}

		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach (JSONNode node in m_List)
					yield return node;
			}
		}

		public IEnumerator GetEnumerator()
		{
			foreach (JSONNode node in m_List)
				yield return node;
		}

		public override string ToString()
		{
			string result = "[ ";
			foreach (JSONNode node in m_List)
			{
				// A length past the opening bracket means an element was written, so the separator
				// precedes every element but the first. An empty array prints as "[  ]".
				if (result.Length > 2)
					result += ", ";
				result += node.ToString();
			}
			result += " ]";
			return result;
		}
	}

	public class JSONClass : JSONNode, IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			// Reading a missing key throws KeyNotFoundException, while the setter inserts or
			// overwrites.
			get { return m_Dict[aKey]; }
			set
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}

		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				// Positional access walks the dictionary in its enumeration order, which is a
				// linear scan on each call.
				return m_Dict.ElementAt(aIndex).Value;
			}
			set
			{
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}

		public override bool IsContain(string aKey)
		{
			return m_Dict.ContainsKey(aKey);
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			// A null or empty key gets a fresh GUID string so the item is still stored. A repeated
			// non-empty key throws from Dictionary.Add.
			if (!string.IsNullOrEmpty(aKey))
				m_Dict.Add(aKey, aItem);
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}

		public override JSONNode Remove(string aKey)
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;

			JSONNode removed = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return removed;
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;

			KeyValuePair<string, JSONNode> entry = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(entry.Key);
			return entry.Value;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				// Matches by reference, not value. First throws when nothing matches, and the
				// catch turns that into null.
				KeyValuePair<string, JSONNode> entry = m_Dict.Where(k => ReferenceEquals(k.Value, aNode)).First();
				m_Dict.Remove(entry.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach (KeyValuePair<string, JSONNode> entry in m_Dict)
					yield return entry.Value;
			}
		}

		public IEnumerator GetEnumerator()
		{
			foreach (KeyValuePair<string, JSONNode> entry in m_Dict)
				yield return entry;
		}

		public override string ToString()
		{
			string result = "{ ";
			foreach (KeyValuePair<string, JSONNode> entry in m_Dict)
			{
				if (result.Length > 2)
					result += ", ";
				result += "\"" + JSONNode.Escape(entry.Key) + "\":" + entry.Value.ToString();
			}
			result += " }";
			return result;
		}
	}

	public class JSONData : JSONNode
	{
		private string m_Data;

		public JSONData(string aData)
		{
			m_Data = aData;
		}

		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value; }
		}

		public override string ToString()
		{
			// Always emitted as a quoted string, so numbers and booleans come out as text.
			return "\"" + JSONNode.Escape(m_Data) + "\"";
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
