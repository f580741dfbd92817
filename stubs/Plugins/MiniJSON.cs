// Stand-in for the MiniJSON plug-in class (JSON text -> Hashtable/ArrayList/string/double/bool/null), handing on to System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
	// Objects become Hashtable, arrays ArrayList, numbers double; text that isn't JSON gives null.
	public static object jsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Decode(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Decode(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = Decode(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Decode(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
