// Stand-in for Boomlagoon.JSON's JsonObject: a JSON object of named values, read and written with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JsonObject
	{
		// Whole numbers are kept as long, strings as string, anything else as null.
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>The object in text, or null when text is not a JSON object.</summary>
		public static JsonObject Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					if (document.RootElement.ValueKind != JsonValueKind.Object)
						return null;
					JsonObject result = new JsonObject();
					foreach (JsonProperty property in document.RootElement.EnumerateObject())
						result.values[property.Name] = ToValue(property.Value);
					return result;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToValue(JsonElement element)
		{
			long whole;
			if (element.ValueKind == JsonValueKind.Number && element.TryGetInt64(out whole))
				return whole;
			return element.ValueKind == JsonValueKind.String ? element.GetString() : null;
		}

		/// <summary>The whole number under key, or 0 when there is none.</summary>
		public long GetLong(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is long ? (long)value : 0;
		}

		/// <summary>The string under key, or null when it is missing or not a string.</summary>
		public string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) ? value as string : null;
		}

		public void Add(string key, long value)
		{
			values[key] = value;
		}

		public void Add(string key, string value)
		{
			values[key] = value;
		}

		/// <summary>The object as JSON text.</summary>
		public override string ToString()
		{
			return JsonSerializer.Serialize(values);
		}
	}
}
