using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

// Shared by the DataStage model generators, which splice names into the emitted
// SQL as raw text.
internal static class DsxSqlIdentifiers
{
	/// <summary>
	/// A name already wrapped in double quotes is returned as is, so it is not quoted twice.
	/// </summary>
	public static string QuoteIfNeeded(string name)
	{
		if (name.StartsAndEndsWithDoubleQuotes() || !CommonUtils.ShouldAddDoubleQuote(name, false))
		{
			return name;
		}

		return "\"" + name + "\"";
	}
}
