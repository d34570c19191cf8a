// Stand-in for the MiniJSON helper (JSON text to and from Hashtable), handing on to System.Text.Json, so the game's
// JSON calls run on this machine.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJsonExtensions
{
	/// <summary>
	/// Parses a JSON object: objects give Hashtable, arrays ArrayList, strings string, numbers double, true/false
	/// bool, null null. Null when the text is not a JSON object.
	/// </summary>
	public static Hashtable hashtableFromJson(this string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				if (document.RootElement.ValueKind != JsonValueKind.Object)
				{
					return null;
				}
				return (Hashtable)ToValue(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	/// <summary>
	/// Writes the table as a JSON object. Keys are written by ToString(); values may be strings, numbers, bools,
	/// null, Hashtables (other dictionaries too) and lists; anything else is written as its invariant text.
	/// </summary>
	public static string toJson(this Hashtable obj)
	{
		if (obj == null)
		{
			return "null";
		}
		JsonWriterOptions options = new JsonWriterOptions();
		options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
			{
				WriteValue(writer, obj);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private static object ToValue(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					table[property.Name] = ToValue(property.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToValue(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	private static void WriteValue(Utf8JsonWriter writer, object value)
	{
		if (value == null)
		{
			writer.WriteNullValue();
		}
		else if (value is string)
		{
			writer.WriteStringValue((string)value);
		}
		else if (value is bool)
		{
			writer.WriteBooleanValue((bool)value);
		}
		else if (value is IDictionary)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
				WriteValue(writer, entry.Value);
			}
			writer.WriteEndObject();
		}
		else if (value is IList)
		{
			writer.WriteStartArray();
			foreach (object item in (IList)value)
			{
				WriteValue(writer, item);
			}
			writer.WriteEndArray();
		}
		else if (value is float || value is double)
		{
			double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			if (double.IsNaN(number) || double.IsInfinity(number))
			{
				writer.WriteNullValue();
			}
			else if (value is float)
			{
				writer.WriteNumberValue((float)value);
			}
			else
			{
				writer.WriteNumberValue(number);
			}
		}
		else if (value is decimal)
		{
			writer.WriteNumberValue((decimal)value);
		}
		else if (value is ulong)
		{
			writer.WriteNumberValue((ulong)value);
		}
		else if (value is int || value is long || value is short || value is byte || value is sbyte || value is uint || value is ushort)
		{
			writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
		}
		else
		{
			writer.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}
}
