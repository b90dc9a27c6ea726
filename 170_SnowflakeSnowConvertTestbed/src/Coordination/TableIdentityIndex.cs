using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Testbed-side counterpart to <see cref="KeyBoundCoherenceSource.BuildObjectNameIndex"/>.
/// The base distribution family split a (parsed-)object-name index out of the
/// shared lookup construction so the dml-domains consumer could build the
/// would-be (db, schema, table) index from a <see cref="SchemaTableColumn"/>
/// list without rebuilding the table-registry <see cref="Dictionary{TKey, TValue}"/> chain
/// the testbed holds — its tables live in <c>tablesByObject</c> (per-schema).
/// Both shapes key on <c>Object</c> with <see cref="StringComparer.OrdinalIgnoreCase"/>.
/// </summary>
internal static class TableIdentityIndex
  {
  /// <summary>
  /// Builds the per-table object-name lookup the qualifier-bound and
  /// identity-join sources need from the testbed's accumulated tables. Prefers
  /// the first table per object name (duplicates from distinct sources
  /// collapse). Includes TABLE rows only — VIEWS and CTEs aren't keyless
  /// candidates in the enrichment-input contract.
  /// </summary>
  internal static Dictionary<string, TestbedTableState> ByObjectName(
    IReadOnlyList<TestbedTableState> tables)
    {
    // Case-insensitive keys mean "Orders" and "ORDERS" collapse to one entry.
    var index = new Dictionary<string, TestbedTableState>(StringComparer.OrdinalIgnoreCase);
    foreach (var table in tables)
      {
      // Rows whose object type is anything other than TABLE, in any casing, never enter the index.
      if (!string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
        {
        continue;
        }

      // TryAdd keeps the first table seen for a name and silently ignores later duplicates, so
      // input order decides which state wins.
      index.TryAdd(table.Object, table);
      }

    return index;
    }
  }
