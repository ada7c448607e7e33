/*
 * Converts strings to and from Base64 text through a given Encoding, with overloads that use
 * UTF-8; encoding a null source returns an empty string.
 */
using System;
using System.Text;

namespace calvaLio.Function
{
	public class Base64
	{
		public static string EncodeBase64(Encoding encode, string source)
		{
			if (source == null) return "";
			byte[] bytes = encode.GetBytes(source);
			return Convert.ToBase64String(bytes);
		}

		public static string EncodeBase64(string source)
		{
			return EncodeBase64(Encoding.UTF8, source);
		}

		public static string DecodeBase64(Encoding encode, string result)
		{
			string decode = "";
			byte[] bytes = Convert.FromBase64String(result);
			try
			{
				decode = encode.GetString(bytes);
			}
			catch
			{
				// If the decoded bytes cannot be read as text, the Base64 input is returned
				// unchanged.
				decode = result;
			}
			return decode;
		}

		public static string DecodeBase64(string result)
		{
			return DecodeBase64(Encoding.UTF8, result);
		}

	}
}
