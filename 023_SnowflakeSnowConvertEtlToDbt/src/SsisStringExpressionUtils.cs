/*
 * Maps SSIS terminator literals to backslash escape text, falling back to the default when the
 * option is absent or empty; regex escaping is passed to a shared helper.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

public static class SsisStringExpressionUtils
{
	public static string EscapeRegexSpecialCharacters(string sqlLiteral)
	{
		return RegexUtils.EscapeRegexForSnowflake(sqlLiteral);
	}

	public static string ParseSsisTerminator(
		Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> terminator,
		string defaultValue)
	{
		if (!terminator.HasValue)
		{
			return defaultValue;
		}

		var raw = terminator.Value.Value.AsString();
		if (string.IsNullOrEmpty(raw))
		{
			return defaultValue;
		}

		var translated = raw switch
		{
			"{CR}{LF}" => "\\r\\n",
			"{CR}" => "\\r",
			"{LF}" => "\\n",
			"{TAB}" => "\\t",
			"Tab" => "\\t",
			_ => null,
		};
		if (translated != null)
		{
			return translated;
		}

		// Unknown braced tokens keep their inner text, e.g. "{|}" yields "|"; text without a brace
		// pair returns unchanged.
		var open = raw.IndexOf('{');
		var close = raw.LastIndexOf('}');
		if (open >= 0 && close > open)
		{
			return raw.Substring(open + 1, close - open - 1);
		}

		return raw;
	}
}
