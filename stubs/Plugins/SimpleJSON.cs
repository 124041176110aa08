// Stand-in for SimpleJSON (namespace SimpleJSON): JSON.Parse hands the parsing to System.Text.Json and gives
// back a JSONNode tree read the SimpleJSON way: a missing key or index yields an empty node that compares equal
// to null (Value "", AsInt 0, Count 0); JSON null also compares equal to null; numbers and booleans read as their text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>Parses JSON text; malformed text throws, as SimpleJSON does.</summary>
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON ?? ""))
				return JSONNode.From(doc.RootElement);
		}
	}

	public class JSONNode
	{
		enum Kind { Missing, Null, Text, Array, Object }

		readonly Kind kind;
		readonly string text;   // a string's value, a number's or boolean's text
		readonly string raw;    // the JSON text of this node
		readonly List<JSONNode> items;
		readonly List<KeyValuePair<string, JSONNode>> members;

		static readonly JSONNode missing = new JSONNode(Kind.Missing, null, "");

		JSONNode(Kind kind, string text, string raw)
		{
			this.kind = kind;
			this.text = text;
			this.raw = raw;
			if (kind == Kind.Array) items = new List<JSONNode>();
			if (kind == Kind.Object) members = new List<KeyValuePair<string, JSONNode>>();
		}

		internal static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					{
						var n = new JSONNode(Kind.Object, null, e.GetRawText());
						foreach (JsonProperty p in e.EnumerateObject()) n.members.Add(new KeyValuePair<string, JSONNode>(p.Name, From(p.Value)));
						return n;
					}
				case JsonValueKind.Array:
					{
						var n = new JSONNode(Kind.Array, null, e.GetRawText());
						foreach (JsonElement i in e.EnumerateArray()) n.items.Add(From(i));
						return n;
					}
				case JsonValueKind.String: return new JSONNode(Kind.Text, e.GetString(), e.GetRawText());
				case JsonValueKind.Null: return new JSONNode(Kind.Null, null, "null");
				default: return new JSONNode(Kind.Text, e.GetRawText(), e.GetRawText());   // number, true, false
			}
		}

		bool IsNullish => kind == Kind.Missing || kind == Kind.Null;

		/// <summary>The member of that key (the last one if repeated); an empty node when there is none.</summary>
		public virtual JSONNode this[string aKey]
		{
			get
			{
				if (members != null)
					for (int i = members.Count - 1; i >= 0; i--)
						if (members[i].Key == aKey) return members[i].Value;
				return missing;
			}
		}

		/// <summary>The array item (or object member) at that index; an empty node when out of range.</summary>
		public virtual JSONNode this[int aIndex]
		{
			get
			{
				if (items != null && aIndex >= 0 && aIndex < items.Count) return items[aIndex];
				if (members != null && aIndex >= 0 && aIndex < members.Count) return members[aIndex].Value;
				return missing;
			}
		}

		public virtual string Value => kind == Kind.Text ? text : kind == Kind.Null ? "null" : "";

		public virtual int Count => items != null ? items.Count : members != null ? members.Count : 0;

		public virtual int AsInt
		{
			get
			{
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = a is null || a.IsNullish;
			bool bNull = b is null || (b is JSONNode n && n.IsNullish);
			if (aNull && bNull) return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) => !(a == b);

		public override bool Equals(object obj) => this == obj;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => raw;
	}
}
