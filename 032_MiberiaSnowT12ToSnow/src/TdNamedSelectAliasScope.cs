/*
 * Maps each alias from CastSpecificationUtils.NamedSelectAliases to its select-list position,
 * ignoring case, and fills the map as the columns of SelectBody are offered in order.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public sealed class TdNamedSelectAliasScope(SqlSelectBody selectBody)
{
    public SqlSelectBody SelectBody { get; } = selectBody;
    public Dictionary<string, int> Indexes { get; } = new(
        StringComparer.OrdinalIgnoreCase);
    private int nextIndex;

    /// <summary>
    /// Only the column at nextIndex counts, matched by reference, so offering columns 0 and then 2
    /// skips 2 because 1 never came; TryAdd keeps the first index for a repeated alias.
    /// </summary>
    public void TryAddColumn(SqlExpr column) {
        if (nextIndex >= SelectBody.Columns.Count
            || !ReferenceEquals(SelectBody.Columns[nextIndex], column)) {
            return;
        }

        var index = nextIndex;
        nextIndex++;
        AddAliases(column, index);
    }

    private void AddAliases(SqlExpr column, int index) {
        foreach (var (alias, _) in CastSpecificationUtils.NamedSelectAliases(column)) {
            Indexes.TryAdd(alias, index);
        }
    }
}
