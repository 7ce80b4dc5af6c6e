using System;
using System.Collections.Generic;
using System.Text;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Turns a string map into one string and back, as the dialog code sends it to the web view
	/// page and reads the page's messages and the cookies: key=value pairs joined by '&amp;', each
	/// part escaped, so a map can be nested inside another as a value.
	/// </summary>
	static class io
	{
		public static string EncodeStringDictionary(Dictionary<string, string> values)
		{
			var result = new StringBuilder();
			foreach (var pair in values)
			{
				if (result.Length > 0) result.Append('&');
				result.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value ?? ""));
			}
			return result.ToString();
		}

		public static Dictionary<string, string> DecodeStringDictionary(string encoded)
		{
			var result = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(encoded)) return result;
			foreach (var part in encoded.Split('&'))
			{
				int equals = part.IndexOf('=');
				if (equals < 0) result[Uri.UnescapeDataString(part)] = "";
				else result[Uri.UnescapeDataString(part.Substring(0, equals))] = Uri.UnescapeDataString(part.Substring(equals + 1));
			}
			return result;
		}
	}
}
