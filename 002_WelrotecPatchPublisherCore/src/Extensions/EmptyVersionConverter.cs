/*
 * Extends the library's Version converter so that an empty JSON string stands for "no version"
 * when reading, and a null version is written as an empty string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Welrotec.PatchPublisher.Core.Extensions
{
	public class EmptyVersionConverter : VersionConverter
	{
		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// A string token that is null or empty becomes a null Version; any other token goes to
			// the base parser, so "1.2.3" gives Version 1.2.3.
			if (reader.TokenType == JsonToken.String
				&& string.IsNullOrEmpty((string)reader.Value))
			{
				return null;
			}
			return base.ReadJson(reader, objectType, existingValue, serializer);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (value is null)
			{
				writer.WriteValue(string.Empty);
				return;
			}
			base.WriteJson(writer, value, serializer);
		}
	}
}
