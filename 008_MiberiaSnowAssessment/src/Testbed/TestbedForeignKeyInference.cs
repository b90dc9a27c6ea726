/*
 * Infers foreign keys from join edges between two different tables. Each table's key is its
 * declared primary key, or its single identity column when none is declared, and the key decides
 * which side is the parent. The first pass takes edges that match the key on both sides. The
 * second takes edges that match it on exactly one side, and the other side becomes the child. A
 * candidate is skipped if it would make a table its own ancestor or if it repeats a child column
 * set already recorded for that table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

internal static class TestbedForeignKeyInference {
	public static IReadOnlyDictionary<string, IReadOnlyList<TestbedForeignKey>> Infer(
		IReadOnlyDictionary<string, MiningObjectRecord> allRecords,
		IReadOnlyList<JoinEdgeRecord> edges,
		ICompositeKeyColumns compositeKeyColumns) {
		var primaryKeys = BuildPrimaryKeyIndex(allRecords);
		var byChild = new Dictionary<string, List<TestbedForeignKey>>(StringComparer.OrdinalIgnoreCase);
		var parentsByChild = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

		foreach (var (left, right, edge) in CrossTableEdges(edges)) {
			if (IsPrimaryKey(primaryKeys, right, edge.RightColumns) &&
				IsPrimaryKey(primaryKeys, left, edge.LeftColumns)) {
				// Both sides are keys, so the table that sorts first ignoring case becomes the
				// parent: with left A and right B, B is the child referencing A.
				if (string.Compare(left, right, StringComparison.OrdinalIgnoreCase) <= 0) {
					AddForeignKeys(byChild, parentsByChild, right, left, edge.RightColumns, edge.LeftColumns, compositeKeyColumns);
				} else {
					AddForeignKeys(byChild, parentsByChild, left, right, edge.LeftColumns, edge.RightColumns, compositeKeyColumns);
				}
			}
		}

		// Because the key-to-key links are already recorded, they take part in this pass's cycle
		// and duplicate checks; edges matching a key on neither side add nothing.
		foreach (var (left, right, edge) in CrossTableEdges(edges)) {
			var rightIsPrimaryKey = IsPrimaryKey(primaryKeys, right, edge.RightColumns);
			var leftIsPrimaryKey = IsPrimaryKey(primaryKeys, left, edge.LeftColumns);
			if (rightIsPrimaryKey && !leftIsPrimaryKey) {
				AddForeignKeys(byChild, parentsByChild, left, right, edge.LeftColumns, edge.RightColumns, compositeKeyColumns);
			} else if (leftIsPrimaryKey && !rightIsPrimaryKey) {
				AddForeignKeys(byChild, parentsByChild, right, left, edge.RightColumns, edge.LeftColumns, compositeKeyColumns);
			}
		}

		return byChild.ToDictionary(
			entry => entry.Key,
			entry => (IReadOnlyList<TestbedForeignKey>)entry.Value,
			StringComparer.OrdinalIgnoreCase);
	}

	private static void AddForeignKeys(
		Dictionary<string, List<TestbedForeignKey>> byChild,
		Dictionary<string, HashSet<string>> parentsByChild,
		string child,
		string parent,
		IReadOnlyList<string> childColumns,
		IReadOnlyList<string> parentColumns,
		ICompositeKeyColumns compositeKeyColumns) {
		// Each aligned column group becomes its own foreign key, so one edge may yield several.
		foreach (var group in compositeKeyColumns.AlignedGroups(childColumns, parentColumns)) {
			TryAddForeignKey(
				byChild,
				parentsByChild,
				child,
				parent,
				new TestbedForeignKey(group.First, parent, group.Second));
		}
	}

	/// <summary>
	/// True only for a non-empty key whose columns equal the join columns as a case-insensitive
	/// set, so a join on part of a composite key does not count.
	/// </summary>
	private static bool IsPrimaryKey(
		IReadOnlyDictionary<string, HashSet<string>> primaryKeys,
		string table,
		IEnumerable<string> joinColumns) =>
		primaryKeys.TryGetValue(table, out var keyColumns) &&
		keyColumns.Count > 0 &&
		keyColumns.SetEquals(TestbedIdentity.ColumnSet(joinColumns));

	private static IEnumerable<(string Left, string Right, JoinEdgeRecord Edge)> CrossTableEdges(
		IReadOnlyList<JoinEdgeRecord> edges) {
		foreach (var edge in edges) {
			var left = edge.LeftTable;
			var right = edge.RightTable;
			// Self-joins and edges missing either table name are skipped.
			if (left != null && right != null && !string.Equals(left, right, StringComparison.OrdinalIgnoreCase)) {
				yield return (left, right, edge);
			}
		}
	}

	private static void TryAddForeignKey(
		Dictionary<string, List<TestbedForeignKey>> byChild,
		Dictionary<string, HashSet<string>> parentsByChild,
		string child,
		string parent,
		TestbedForeignKey foreignKey) {
		if (WouldCloseCycle(parentsByChild, child, parent)) {
			return;
		}

		// The parent link is recorded only when the key was added, so a rejected duplicate leaves
		// the parent graph unchanged.
		if (Add(byChild, child, foreignKey)) {
			if (!parentsByChild.TryGetValue(child, out var parents)) {
				parents = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				parentsByChild[child] = parents;
			}

			parents.Add(parent);
		}
	}

	/// <summary>
	/// Walks up from the proposed parent through recorded parent links; reaching the child means a
	/// cycle, e.g. with B already referencing A, a link from A to B is refused.
	/// </summary>
	private static bool WouldCloseCycle(
		IReadOnlyDictionary<string, HashSet<string>> parentsByChild,
		string child,
		string parent) {
		var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		var stack = new Stack<string>();
		stack.Push(parent);
		while (stack.Count > 0) {
			var table = stack.Pop();
			if (string.Equals(table, child, StringComparison.OrdinalIgnoreCase)) {
				return true;
			}

			if (!visited.Add(table) ||
				!parentsByChild.TryGetValue(table, out var parents)) {
				continue;
			}

			foreach (var next in parents) {
				stack.Push(next);
			}
		}

		return false;
	}

	private static bool Add(
		Dictionary<string, List<TestbedForeignKey>> byChild,
		string childTable,
		TestbedForeignKey foreignKey) {
		if (!byChild.TryGetValue(childTable, out var foreignKeys)) {
			foreignKeys = new List<TestbedForeignKey>();
			byChild[childTable] = foreignKeys;
		}

		var childColumns = TestbedIdentity.ColumnSet(foreignKey.ChildColumns);
		// Duplicates are judged by child column set alone, whatever the parent, so the first key
		// for a column set wins.
		if (foreignKeys.Any(existing =>
			TestbedIdentity.ColumnSet(existing.ChildColumns).SetEquals(childColumns))) {
			return false;
		}

		foreignKeys.Add(foreignKey);
		return true;
	}

	private static IReadOnlyDictionary<string, HashSet<string>> BuildPrimaryKeyIndex(
		IReadOnlyDictionary<string, MiningObjectRecord> allRecords) {
		var result = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
		foreach (var record in allRecords.Values) {
			if (record.Table is { } table) {
				result[table.Object] = TestbedIdentity.ColumnSet(KeyColumns(table));
			}
		}

		return result;
	}

	private static IEnumerable<string> KeyColumns(TestbedTable table) {
		if (table.PrimaryKey.Any()) {
			return table.PrimaryKey;
		}

		// Taking two is enough to tell one identity column from several; several, like none, give
		// an empty key, which IsPrimaryKey never matches.
		var identity = table.Columns.Where(column => column.IsIdentity).Take(2).ToList();
		return identity.Count == 1 ? [identity[0].Name] : Array.Empty<string>();
	}
}
