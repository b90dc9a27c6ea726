using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Keeps a rerouted system column under its source name as an alias, so a projection that is read
/// by name still exposes the column the T-SQL script selected.
/// </summary>
public static class SystemColumnProjectedName
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Aliases only when the nearest parent is a select body whose projection is exposed outward;
    /// otherwise the rewritten expression is returned unchanged.
    /// </summary>
    public static SqlExpr KeepWhenProjectedOutward(SqlExpr rewritten, string sourceColumnName, TSqlToSnowContext ctx)
    {
        var parents = ctx.GetParents();
        if (parents.FirstOrDefault() is not SqlSelectBody)
        {
            return rewritten;
        }
        if (!ProjectsOutward(parents, ctx))
        {
            return rewritten;
        }
        return ProjectUnder(rewritten, sourceColumnName);
    }

    /// <summary>
    /// Like KeepWhenProjectedOutward but aliases in any select body, whether or not the projection
    /// is seen outside it.
    /// </summary>
    public static SqlExpr KeepWhenProjected(SqlExpr rewritten, string sourceColumnName, TSqlToSnowContext ctx)
    {
        if (ctx.GetParents().FirstOrDefault() is not SqlSelectBody)
        {
            return rewritten;
        }

        return ProjectUnder(rewritten, sourceColumnName);
    }

    public static bool IsReprojectedUnderOwnName(ISystemCatalogMapper mapper, IDdlSymbol owner, string sourceColumnName) =>
        SystemCatalogJsonKeyColumn.IsJsonKey(mapper, owner, sourceColumnName) ||
            SystemCatalogDerivedColumn.IsDerived(mapper, owner, sourceColumnName);

    private static SqlExpr ProjectUnder(SqlExpr rewritten, string sourceColumnName)
    {
        // Strip the identifier delimiters but keep the source column's spelling as the alias.
        var projectedName = CommonUtils.StripIdentifierDelimiters(sourceColumnName);
        // An empty name after stripping delimiters leaves nothing to alias under, so the
        // expression stays bare.
        if (string.IsNullOrEmpty(projectedName))
        {
            return rewritten;
        }
        // A reserved keyword is quoted in upper case so the alias still parses.
        if (TSqlToSnowNameTransformer.IsAnyReservedKeyword(projectedName))
        {
            projectedName = '"' + projectedName.ToUpperInvariant() + '"';
        }
        return Sql.ExprAlias(rewritten, Sql.AsClause(Sql.SimpleName(projectedName), true));
    }

    // The projection is exposed outward when its select body has an INTO clause, when it is a cursor
    // record's named projection, or when a derived table, CTE or view encloses it before any other
    // select body does.
    private static bool ProjectsOutward(ArrayList<Compound>.Array parents, TSqlToSnowContext ctx)
    {
        if (parents[0] is SqlSelectBody { IntoClause: not null })
        {
            return true;
        }
        if (TSqlDecorations.IsCursorRecordNamedProjection(parents[0], ctx.ItemInstance))
        {
            return true;
        }
        // Index 0 is the select body itself, so the scan starts at 1; the first enclosing select
        // body ends the search because its own projection then decides the visible names.
        for (var i = 1; i < parents.Count; i++)
        {
            switch (parents[i])
            {
                case SqlDerivedTableFactor:
                case SqlWithElement:
                case SqlCreateView:
                    return true;
                case SqlSelectBody:
                    return false;
            }
        }
        return false;
    }
}
