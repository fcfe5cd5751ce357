// Stand-in for Boomlagoon.JSON's JsonObject: a JSON object of named values, read and written with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JsonObject
	{
		// Numbers are kept as long (or double when not whole), strings as string, true/false as
		// bool, null as null, and nested objects or arrays as JsonElement.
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
			switch (element.ValueKind)
			{
				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole))
						return whole;
					return element.GetDouble();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				case JsonValueKind.Null:
					return null;
				default:
					return element.Clone();
			}
		}

		/// <summary>The number under key, or 0 when it is missing or not a number.</summary>
		public long GetLong(string key)
		{
			object value;
			if (!values.TryGetValue(key, out value))
				return 0;
			if (value is long)
				return (long)value;
			if (value is double)
				return (long)(double)value;
			return 0;
		}

		/// <summary>The string under key, or null when it is missing or not a string.</summary>
		public string GetString(string key)
		{
			object value;
			if (!values.TryGetValue(key, out value))
				return null;
			return value as string;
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
