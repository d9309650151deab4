/*
 * Checks text against an allowed ASCII set (letters, digits, space and + - . ' ( ) / ? , :) and
 * cleans it in one of two ways: a regex that blanks or drops each disallowed character, or a
 * per-character pass that spells German umlauts and sharp s as two ASCII letters and blanks the
 * rest.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;

namespace NormeTo.Core
{
	public class SepaCharacterCheckService : ISepaCharacterCheckService
	{
		private Regex nonSepaCharacterRegex;

		public SepaCharacterCheckService()
		{
			// The negated class matches exactly the characters IsValidSepaCharater rejects; its
			// leading '-' is a literal hyphen.
			nonSepaCharacterRegex = new Regex("[^-a-zA-Z0-9 '()+,./:?]");
		}

		public bool IsValidSepaCharater(char c)
		{
			switch(c)
			{
				case '&': 	return false;
				case '*':	return false;
				case '$':	return false;
				case '%':	return false;
				case '[':  return false;
				case ']':  return false;
				case '_':  return false;
				default:
				// Anything outside this list, including accented letters such as 'ä', is invalid.
				return ( ('a' <= c && c <= 'z')
					|| ('A' <= c && c <= 'Z')
					|| ('0' <= c && c <= '9')
					|| (c == '+')
					|| (c == '-')
					|| (c == '.')
					|| (c == '\'')
					|| (c == '(')
					|| (c == ')')
					|| (c == ' ')
					|| (c == '/')
					|| (c == '?')
					|| (c == ',')
					|| (c == ':'));
			}
		}

		public bool IsValidSepaString(string input)
		{
			// Null counts as valid, and so does an empty string because the loop never runs.
			if(input == null) return true;

			for (var i = 0; i < input.Length; i++)
			{
				var c = input[i];

				if (!IsValidSepaCharater(c))
				{
					return false;
				}
			}

			return true;
		}

		public string ReplaceNonSepaCharactersWithWhitespace(string input)
		{
			return nonSepaCharacterRegex.Replace(input, " ");
		}

		public string RemoveNonSepaCharacters(string input)
		{
			return nonSepaCharacterRegex.Replace(input, string.Empty);
		}

		public string ReplaceNonSepaCharacters(string input)
		{
		
			if (input.Length == 0)
			{
				return string.Empty;
			}

			if (input.Length == 1)
			{
				var c = input[0];

				if (IsValidSepaCharater(c))
				{
					return c.ToString();
				} 
				else
				{
					return ReplaceNonSepaCharacter(c);
				}
			}

			// The capacity is only a starting size, since transliteration can lengthen the text:
			// "Müller & Co" becomes "Mueller   Co".
			var sb = new StringBuilder(input.Length);

			var len = input.Length;
			char currentChar;
			for (var i = 0; i < len; i++)
			{
				currentChar = input[i];

				if (IsValidSepaCharater(currentChar))
				{
					sb.Append(currentChar);
				}
				else
				{
					sb.Append(ReplaceNonSepaCharacter(currentChar));
				}
			}

			return sb.ToString();
		}

		private static string ReplaceNonSepaCharacter(char c)
		{
			switch (c)
			{
				case '\u1E9E': 		return  "SS";
				case '\u00DF': 		return "ss";

				case '\u00C4': return "Ae";
				case '\u00D6': return "Oe";
				case '\u00DC': return "Ue";

				case '\u00E4': return "ae";
				case '\u00F6': return "oe";
				case '\u00FC': return "ue";

				// Every other disallowed character becomes one space.
				default: return " ";
			}
		}
	}
}
