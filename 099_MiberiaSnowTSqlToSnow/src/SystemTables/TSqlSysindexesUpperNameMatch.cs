using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Builds the folded name comparison
/// <c>UPPER(&lt;qualifier&gt;.&lt;column&gt;) = '&lt;NAME&gt;'</c>.
/// </summary>
public static class TSqlSysindexesUpperNameMatch
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Creates the predicate for one column reference; the column is qualified only when
    /// <paramref name="qualifier"/> is not empty, and the name is upper-cased.
    /// </summary>
    public static SqlExpr Create(string qualifier, string column, string name)
    {
        // Unqualified by default: an empty or null qualifier yields a bare column reference.
        SqlExpr symbolAccess = Sql.SingleNameExpr(column);
        if (!string.IsNullOrEmpty(qualifier))
        {
            symbolAccess = Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr(column));
        }

        var functionArguments = new List<SqlArgumentBase>
        {
            Sql.Argument(symbolAccess)
        };
        SqlFunctionExpr upperFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("UPPER"),
            Sql.ArgumentList(functionArguments));

        // Only the literal is upper-cased here in C#; the column is wrapped in UPPER so both sides
        // compare in one case. Example: name "sysObjects" gives UPPER(t.name) = 'SYSOBJECTS'.
        return Sql.Eql(upperFunctionExpr, Sql.LiteralExpr(Sql.Literal(name.ToUpperInvariant())));
    }
}
