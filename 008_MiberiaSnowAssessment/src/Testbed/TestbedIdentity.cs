/*
 * Builds case-insensitive column sets, and joins a table and column into one key with a
 * control-character separator.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

internal static class TestbedIdentity {
	private const string KeySeparator = "\u0001";

	public static string ColumnKey(string table, string column) =>
		table + KeySeparator + column;

	public static HashSet<string> ColumnSet(IEnumerable<string> columns) =>
		new(columns, StringComparer.OrdinalIgnoreCase);
}
