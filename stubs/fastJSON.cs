// Stand-in for fastJSON's JsonParser: hands the text on to System.Text.Json and answers objects as
// Dictionary<string, object>, arrays as List<object>. The flag is true when the text parsed.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace fastJSON {
	public static class JsonParser {
		public static object JsonDecode(string json, ref bool success) {
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					success = true;
					return Convert(doc.RootElement);
				}
			} catch (JsonException) {
				success = false;
				return null;
			}
		}

		private static object Convert(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
