using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Scans the compounds of a query range for references to a shredded XML
/// rowset. A shredded column is read through an XML value() call on the
/// column, optionally qualified by the rowset's correlation name.
/// </summary>
public static class TSqlXmlShredReferenceScanner
{
    /// <summary>
    /// True when the receiver names the shredded column, either bare or qualified by exactly one
    /// name equal to the correlation; deeper qualification never matches.
    /// </summary>
    public static bool IsShreddedColumn(SqlExpr receiver, string columnName, string correlationName) =>
        receiver switch
        {
            TSqlSingleNameExpr simple
                => TSqlSystemTablesUtilities.IdentifierComparer.Equals(simple.GetName(), columnName),
            TSqlQualifiedNameExpr { Right: var right, Left: TSqlSingleNameExpr left }
                => TSqlSystemTablesUtilities.IdentifierComparer.Equals(right.GetName(), columnName)
                    && TSqlSystemTablesUtilities.IdentifierComparer.Equals(left.GetName(), correlationName),
            _ => false,
        };

    /// <summary>
    /// True for a value() call whose receiver is a shredded column.
    /// </summary>
    public static bool IsShreddedValueCall(SqlFunctionExpr call, string columnName, string correlationName) =>
        call.Name is TSqlQualifiedNameExpr { Right: var method, Left: var receiver }
        && method.GetName().Equals("value", StringComparison.OrdinalIgnoreCase)
        && IsShreddedColumn(receiver, columnName, correlationName);

    /// <summary>
    /// True when the type name is the uniqueidentifier type.
    /// </summary>
    public static bool IsUniqueIdentifierType(string typeName) =>
        typeName.Equals("UNIQUEIDENTIFIER", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True when <paramref name="scope"/> contains a name outside
    /// <paramref name="claimedRoots"/> that refers to the shredded rowset
    /// (its column or its correlation) and is not a table qualifier.
    /// </summary>
    public static bool HasUnclaimedReference(ICompound scope, IEnumerable<ICompound> claimedRoots, string columnName, string correlationName)
    {
        // Names inside claimed roots are already accounted for, so they are collected first and
        // skipped below; the roots themselves are not excluded.
        HashSet<Compound> claimed = claimedRoots.SelectMany(root => root.DescendentCompounds(includeSelf: false)).ToHashSet();
        List<Compound> compounds = scope.DescendentCompounds(includeSelf: false).ToList();
        List<SqlExprName> names = compounds.OfType<SqlExprName>().ToList();

        // The function name of a call expression is itself traversed as a
        // name, but it is call machinery: its qualifier is not a table
        // qualifier, so the call names are excluded.
        HashSet<SqlExprName> tableQualifiers = GetTableQualifiers(compounds, names);

        // A reference counts only if it is unclaimed, is not the left side of a qualified name,
        // and names the column or the correlation.
        return names.Any(name =>
            !claimed.Contains(name)
            && !tableQualifiers.Contains(name)
            && NamesShreddedRowset(name, columnName, correlationName));
    }

    /// <summary>
    /// Collects the left part of each two-part name that is not a call's function name, so "t.col"
    /// makes "t" a qualifier while "x.value(...)" leaves "x" as a possible reference.
    /// </summary>
    private static HashSet<SqlExprName> GetTableQualifiers(List<Compound> compounds, List<SqlExprName> names)
    {
        HashSet<SqlExpr> callNames = compounds.OfType<SqlFunctionExpr>()
            .Select(call => call.Name)
            .ToHashSet();
        HashSet<SqlExprName> tableQualifiers = [];
        foreach (SqlExprName name in names)
        {
            // Only a single-name qualifier is recorded; a qualified name with a multi-part left
            // side adds nothing.
            if (name is TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr qualifier }
                && !callNames.Contains(name))
            {
                tableQualifiers.Add(qualifier);
            }
        }

        return tableQualifiers;
    }

    /// <summary>
    /// True for a correlation or a shredded column of the surrounding rowset.
    /// </summary>
    private static bool NamesShreddedRowset(SqlExprName name, string columnName, string correlationName) =>
        name switch
        {
            TSqlQualifiedNameExpr { Left: TSqlSingleNameExpr qualifier }
                => correlationName.Length > 0
                    && TSqlSystemTablesUtilities.IdentifierComparer.Equals(qualifier.GetName(), correlationName),
            TSqlSingleNameExpr simple
                => TSqlSystemTablesUtilities.IdentifierComparer.Equals(simple.GetName(), columnName)
                    || (correlationName.Length > 0
                        && TSqlSystemTablesUtilities.IdentifierComparer.Equals(simple.GetName(), correlationName)),
            _ => false,
        };
}
