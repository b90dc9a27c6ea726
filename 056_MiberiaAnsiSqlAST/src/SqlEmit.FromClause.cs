/*
 * Builds a FROM clause from an optional FROM keyword and a comma-separated list of from elements.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFromClause FromClause(bool? from = null, Sequence<SqlFromElement, SqlComma> tables = null, Comments comments = default)
    {
        // A null from flag falls back to fromClauseFromDefaultValue, and only a true result
        // creates the FROM keyword. Null tables become the empty sequence.
        return CreateFromClause((from ?? fromClauseFromDefaultValue) ? Instance.Keyword(AST.Keyword.From, comments) : Option<SqlKeyword>.Empty, tables ?? Sequence<SqlFromElement, SqlComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlFromClause CreateFromClause(Option<SqlKeyword> from, Sequence<SqlFromElement, SqlComma> tables)
    {
        var location = default(LocationInfo);
        // With no keyword and no tables, the overload taking a default LocationInfo by reference
        // is chosen; otherwise the plain constructor is used.
        return !from.HasValue && tables.IsEmpty && tables.IsEmpty ? new SqlFromClause(from, tables, ref location) : new SqlFromClause(from, tables);
    }
}
