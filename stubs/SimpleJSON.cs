// Stands in for the SimpleJSON library (served by no registry), handing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(aJSON))
				{
					return new JSONNode(document.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return new JSONNode(default(JsonElement));
			}
		}
	}

	public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
	{
		internal readonly JsonElement element;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement child = default(JsonElement);
				if (element.ValueKind == JsonValueKind.Object)
				{
					element.TryGetProperty(aKey, out child);
				}
				return new JSONNode(child);
			}
		}

		public string Value
		{
			get
			{
				switch (element.ValueKind)
				{
				case JsonValueKind.String:
					return element.GetString();
				// A number comes back as its raw text, so 1.50 stays 1.50, while SimpleJSON stores
				// it as a double and gives 1.5.
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
				case JsonValueKind.Null:
					return element.GetRawText();
				default:
					return "";
				}
			}
		}

		/// <summary>
		/// A node that is not an array gives an empty JSONArray here, where SimpleJSON gives null.
		/// </summary>
		public JSONArray AsArray
		{
			get { return new JSONArray(element.ValueKind == JsonValueKind.Array ? element : default(JsonElement)); }
		}

		public int Count
		{
			get
			{
				int count = 0;
				foreach (KeyValuePair<string, JSONNode> item in this)
				{
					count++;
				}
				return count;
			}
		}

		public bool HasKey(string aKey)
		{
			JsonElement child;
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child);
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
		{
			if (element.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement item in element.EnumerateArray())
				{
					yield return new KeyValuePair<string, JSONNode>("", new JSONNode(item));
				}
			}
			else if (element.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty property in element.EnumerateObject())
				{
					yield return new KeyValuePair<string, JSONNode>(property.Name, new JSONNode(property.Value));
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public static implicit operator JSONNode(KeyValuePair<string, JSONNode> aKeyValue)
		{
			return aKeyValue.Value;
		}
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JsonElement element) : base(element)
		{
		}
	}
}
