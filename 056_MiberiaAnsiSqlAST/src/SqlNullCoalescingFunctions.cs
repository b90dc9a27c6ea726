/*
 * Checks whether a name is COALESCE, ISNULL, NVL or IFNULL, ignoring letter case; a null or empty
 * name never matches.
 */
using System;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST
{
	public static class SqlNullCoalescingFunctions
	{
		public static bool Matches(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}

			return Spellings.Contains(name);
		}

		private static readonly HashSet<string> Spellings = new(StringComparer.OrdinalIgnoreCase)
		{
			"COALESCE",
			"ISNULL",
			"NVL",
			"IFNULL"
		};
	}
}
