using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Tells whether a query declares a catalog source - sys.objects, say - that
/// an unqualified column reference resolves against.
/// </summary>
public static class SystemCatalogSourceDeclaration
{
    /// <summary>
    /// Whether the query declares the source reached through the column's
    /// qualifier, or, with no qualifier, has a source of that object.
    /// </summary>
    public static bool DeclaresSource(
        SqlSelectBody? selectBody,
        string sourceObjectName,
        string? columnQualifier,
        IAnsiSymbolResolver resolver)
    {
        // An empty object name or a body without FROM tables declares nothing.
        if (string.IsNullOrEmpty(sourceObjectName) || selectBody?.FromClause?.Tables is null)
        {
            return false;
        }

        // Only table references are searched; any other FROM element is not a source.
        return selectBody.FromClause.Tables.OfType<SqlTableReference>()
            .Any(tableReference => DeclaresSource(tableReference, sourceObjectName, columnQualifier, resolver));
    }

    /// <summary>
    /// The declaration of one FROM item, parentheses and join included.
    /// </summary>
    private static bool DeclaresSource(
        SqlTableReference tableReference,
        string sourceObjectName,
        string? columnQualifier,
        IAnsiSymbolResolver resolver)
    {
        // A join declares the source when either side does, searched recursively through nested
        // parentheses and joins.
        return tableReference switch
        {
            SqlTableOrQueryFactor factor => IsSource(factor, sourceObjectName, columnQualifier, resolver),
            SqlParenthesizedJoinedTable parenthesized => DeclaresSource(parenthesized.Element, sourceObjectName, columnQualifier, resolver),
            SqlJoinedTable joined => DeclaresSource(joined.TableReference, sourceObjectName, columnQualifier, resolver)
                || (joined.Join?.TableReference2 is { HasValue: true } joinedTo && DeclaresSource(joinedTo.Value, sourceObjectName, columnQualifier, resolver)),
            _ => false
        };
    }

    /// <summary>
    /// Whether a FROM item is the catalog source: the qualifier, when there is
    /// one, is this source's own name, and the object behind the item is it.
    /// </summary>
    private static bool IsSource(SqlTableOrQueryFactor factor, string sourceObjectName, string? columnQualifier, IAnsiSymbolResolver resolver)
    {
        // A qualifier that names another source rules this item out before its object is looked
        // up.
        if (!string.IsNullOrEmpty(columnQualifier) && !SystemCatalogSourceAlias.Matches(factor, columnQualifier!))
        {
            return false;
        }

        // The full name resolves the symbol, whose source object name must equal the one sought,
        // ignoring case.
        var name = factor.GetName()?.GetName(NameFormat.FullFormat);
        return !string.IsNullOrEmpty(name)
            && SystemObjectsCatalogUnion.SourceObjectNameOf(resolver.GetSymbol<IDdlSymbol>(name!)).Equals(sourceObjectName, StringComparison.OrdinalIgnoreCase);
    }
}
