/*
 * Copies ids from earlier parts onto new ones through EtlPartIdReuse, matching parts by an ordinal
 * key built from type plus name.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

public static class InfPcPartIdReuse
{
	public static void CopyIds(
		IEnumerable<Parts>? existingParts,
		IEnumerable<Parts>? newParts)
	{
		EtlPartIdReuse.CopyIds(existingParts, newParts, BuildReuseKey, StringComparer.Ordinal);
	}

	private static string? BuildReuseKey(Parts part)
	{
		if (string.IsNullOrEmpty(part.Name))
		{
			return null;
		}

		// A NUL separator stops type and name from running together into the same key; unnamed
		// parts get no key at all.
		return $"{part.PartType}\0{part.Name}";
	}
}
