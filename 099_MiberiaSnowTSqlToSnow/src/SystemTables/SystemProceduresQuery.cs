/*
 * Finds references into a lone sys.procedures source in a SELECT body: unqualified column names
 * that resolve to that catalog, and a single WHERE conjunct equating its type column with 'P'.
 * Both public methods first call TryGetProceduresSource, which needs exactly one direct FROM
 * source whose schema and object name match SYS.PROCEDURES, and which yields that source's alias.
 * Columns are matched through the IAnsiSymbolResolver, and a null resolver gives an empty or false
 * result.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

public static class SystemProceduresQuery
{
    /// <summary>
    /// Compared against schema + "." + object ignoring case, so "sys.procedures" matches.
    /// </summary>
    public const string ProceduresCatalogKey = "SYS.PROCEDURES";
    private const string TypeColumn = "type";
    /// <summary>
    /// Compared ordinally, so a lowercase 'p' literal is not treated as the procedure code.
    /// </summary>
    private const string ProcedureTypeCode = "P";

    /// <summary>
    /// The alias out value can be set even when an empty list is returned. A source with an empty
    /// alias also yields an empty list.
    /// </summary>
    public static IReadOnlyList<TSqlSingleNameExpr> UnqualifiedColumns(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver? symbolResolver,
        out string alias)
    {
        alias = string.Empty;
        // A single direct procedures source is required: a join or a nested query body is
        // ambiguous for a one-part name.
        if (symbolResolver is null
            || !TryGetProceduresSource(selectBody, symbolResolver, out _, out alias)
            || string.IsNullOrEmpty(alias)
            || (selectBody.FromClause?.Descendants(false).OfType<SqlTableOrQueryFactor>().Take(2).Count()
                ?? 0) >= 2
            || selectBody.Descendants(false).OfType<SqlSelectBody>()
                .Any(nested => nested != selectBody))
        {
            return [];
        }

        // Collect the clauses' own qualified column chains once; their leaf names are
        // alias references, and a function's name part is not a column.
        var qualifierParts = new HashSet<ICompound>();
        foreach (SqlQualifiedNameExprBase qualified in selectBody.DescendentCompounds(false).OfType<SqlQualifiedNameExprBase>())
        {
            foreach (var part in qualified.DescendentCompounds(false))
            {
                qualifierParts.Add(part);
            }
        }

        // Function names go in the same exclusion set, so a call such as OBJECT_ID(...) does not
        // count its name part as a column.
        foreach (SqlFunctionExpr function in selectBody.DescendentCompounds(false).OfType<SqlFunctionExpr>())
        {
            qualifierParts.Add(function.Name);
        }

        var columns = new List<TSqlSingleNameExpr>();
        // Scopes come in select-list, WHERE, ORDER BY order, so the result keeps that order.
        foreach (ICompound scope in ReferenceScopes(selectBody))
        {
            foreach (TSqlSingleNameExpr name in scope.DescendentCompounds(false).OfType<TSqlSingleNameExpr>())
            {
                if (!qualifierParts.Contains(name) && IsProceduresColumn(name, symbolResolver))
                {
                    columns.Add(name);
                }
            }
        }

        return columns;
    }

    // The select list, WHERE and ORDER BY; the ON condition is excluded (its columns may
    // belong to another source).
    private static IEnumerable<ICompound> ReferenceScopes(SqlSelectBody selectBody)
    {
        foreach (SqlExpr column in selectBody.Columns)
        {
            // For an aliased item only the expression is scanned, so the output alias name is
            // never taken as a column.
            if (column is SqlExprAliasBase aliased)
            {
                yield return aliased.Expr;
            }
            else
            {
                yield return column;
            }
        }

        if (selectBody.WhereClause is { } where)
        {
            yield return where;
        }

        if (selectBody.OrderByClause is { } orderBy)
        {
            yield return orderBy;
        }
    }

    /// <summary>
    /// Splits the WHERE condition into AND operands and keeps equalities of the type column with
    /// 'P' in either order. Exactly one match is needed: WHERE p.type = 'P' AND name LIKE 'x%'
    /// yields p.type = 'P', while zero or two matches fail.
    /// </summary>
    public static bool TryFindImpliedKindFilter(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver? symbolResolver,
        out SqlEql? filter)
    {
        filter = null;
        if (symbolResolver is null
            || !TryGetProceduresSource(selectBody, symbolResolver, out _, out string alias))
        {
            return false;
        }

        List<SqlEql> matches = SystemCatalogConjuncts.AndOperands(selectBody.WhereClause?.Condition)
            .OfType<SqlEql>()
            .Where(eql => IsProcedureKindFilter(eql, alias, symbolResolver))
            .ToList();
        if (matches.Count != 1)
        {
            return false;
        }

        filter = matches[0];
        return true;
    }

    /// <summary>
    /// Taking two candidates is enough to tell one source from several. On failure, source is null
    /// and must not be used. The alias is delimiter-stripped and empty when the factor has none.
    /// </summary>
    private static bool TryGetProceduresSource(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver symbolResolver,
        out SqlTableOrQueryFactor source,
        out string alias)
    {
        alias = string.Empty;
        var sources = SystemColumnSourceScope.DirectFromDdlFactors(selectBody, symbolResolver)
            .Where(candidate => (candidate.Object.SchemaName + "." + candidate.Object.ObjectName)
                .Equals(ProceduresCatalogKey, StringComparison.OrdinalIgnoreCase))
            .Select(candidate => candidate.Reference)
            .Take(2).ToList();
        source = null!;
        if (sources.Count != 1)
        {
            return false;
        }

        source = sources[0];
        alias = CommonUtils.StripIdentifierDelimiters(
            source.GetTableAlias()?.GetName(NameFormat.idCol) ?? string.Empty);
        return true;
    }

    private static bool IsProcedureKindFilter(
        SqlEql equality,
        string alias,
        IAnsiSymbolResolver symbolResolver)
        => (IsTypeColumn(equality.Left, alias, symbolResolver) && IsProcedureCode(equality.Right))
            || (IsTypeColumn(equality.Right, alias, symbolResolver) && IsProcedureCode(equality.Left));

    private static bool IsProcedureCode(SqlExpr operand)
        => TSqlSystemObjectKindPredicate.TryReadStringLiteral(operand, out string literal)
            && literal.Equals(ProcedureTypeCode, StringComparison.Ordinal);

    /// <summary>
    /// A bare type name must resolve through the symbol resolver to sys.procedures. A qualified
    /// name needs its qualifier to equal the alias, ignoring case, and is not looked up. With an
    /// empty alias, qualified names never match.
    /// </summary>
    private static bool IsTypeColumn(SqlExpr operand, string alias, IAnsiSymbolResolver symbolResolver)
    {
        switch (operand)
        {
            case TSqlSingleNameExpr single
                when CommonUtils.StripIdentifierDelimiters(single.GetName(NameFormat.CS_IDENTIFIER))
                    .Equals(TypeColumn, StringComparison.OrdinalIgnoreCase):
                return IsProceduresColumn(single, symbolResolver);
            case TSqlQualifiedNameExpr qualified when !string.IsNullOrEmpty(alias)
                && CommonUtils.StripIdentifierDelimiters(qualified.Left.GetName(NameFormat.CS_IDENTIFIER))
                    .Equals(alias, StringComparison.OrdinalIgnoreCase):
                return CommonUtils.StripIdentifierDelimiters(qualified.Right.GetName(NameFormat.CS_IDENTIFIER))
                    .Equals(TypeColumn, StringComparison.OrdinalIgnoreCase);
            default:
                return false;
        }
    }

    /// <summary>
    /// Looks the column up by its bare name, then compares the owner's schema.object with the
    /// catalog key ignoring case.
    /// </summary>
    private static bool IsProceduresColumn(TSqlSingleNameExpr name, IAnsiSymbolResolver symbolResolver)
        => symbolResolver.GetSymbol<IColumnSymbol>(name.GetName(NameFormat.CS_IDENTIFIER))?.Parent
            is IDdlSymbol owner
        && (owner.SchemaName + "." + owner.ObjectName)
            .Equals(ProceduresCatalogKey, StringComparison.OrdinalIgnoreCase);
}
