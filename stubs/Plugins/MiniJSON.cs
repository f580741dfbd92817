// Stand-in for the MiniJSON plug-in class (JSON text <-> Hashtable/ArrayList/string/double/bool/null), handing on to System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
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

	// Hashtable/IDictionary, IList, string, numbers, bool and null; other objects are written as their text.
	public static string jsonEncode(object json)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				Encode(writer, json);
			return Encoding.UTF8.GetString(stream.ToArray());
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

	static void Encode(Utf8JsonWriter writer, object value)
	{
		if (value == null)
			writer.WriteNullValue();
		else if (value is string)
			writer.WriteStringValue((string)value);
		else if (value is bool)
			writer.WriteBooleanValue((bool)value);
		else if (value is IDictionary)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
				Encode(writer, entry.Value);
			}
			writer.WriteEndObject();
		}
		else if (value is IList)
		{
			writer.WriteStartArray();
			foreach (object item in (IList)value)
				Encode(writer, item);
			writer.WriteEndArray();
		}
		else if (value is IConvertible && value.GetType().IsPrimitive || value is decimal)
			writer.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
		else
			writer.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
	}
}
