namespace Miberia.Snow.TSqlToSnow.SystemTables;

using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Resolution of the alias an <c>sys.extended_properties</c> factor is known by, and recognition of references naming the value the catalog stores in a
/// qualified designator.
/// </summary>
public static class ExtendedPropertiesAlias
{
    /// <summary>
    /// The column the catalog stores a property's value in, and the part of a qualified name a reference names the value by.
    /// </summary>
    private const string ValueColumn = "value";

    /// <summary>
    /// Gets the name a selected column list spells <paramref name="factor"/> by: its alias where the query gave one, else its table name.
    /// </summary>
    public static string Of(SqlTableOrQueryFactor factor)
    {
        // A declared alias wins, because once a factor is aliased a query must qualify its columns
        // by the alias.
        var explicitName = ExplicitOf(factor);
        if (!string.IsNullOrEmpty(explicitName))
        {
            return explicitName;
        }

        var computedName = factor.GetName()?.GetName(NameFormat.Definition);
        // Delimiters are stripped, so [ep] compares as ep. A factor with no name gives the empty
        // string, and IsPropertyValueReference never matches that.
        return string.IsNullOrEmpty(computedName) ? string.Empty : CommonUtils.StripIdentifierDelimiters(computedName);
    }

    /// <summary>
    /// Gets the alias <paramref name="factor"/> declares, or the empty string where it declares none.
    /// </summary>
    public static string ExplicitOf(SqlTableOrQueryFactor factor)
    {
        var explicitName = factor.GetTableAlias()?.GetName(NameFormat.Definition);
        return string.IsNullOrEmpty(explicitName) ? string.Empty : CommonUtils.StripIdentifierDelimiters(explicitName);
    }

    /// <summary>
    /// Gets whether <paramref name="node"/> names the value of the property the alias <paramref name="propertiesAlias"/> refers to.
    /// </summary>
    public static bool IsPropertyValueReference(TSqlQualifiedNameExpr node, string propertiesAlias)
        => !string.IsNullOrEmpty(propertiesAlias) && PartMatches(node.Left, propertiesAlias) && PartMatches(node.Right, ValueColumn);

    /// <summary>
    /// The comparison ignores case after stripping delimiters, so [Value] and VALUE both match
    /// value.
    /// </summary>
    private static bool PartMatches(SqlExprName part, string expected)
        => CommonUtils.StripIdentifierDelimiters(part.GetName(NameFormat.DefinitionAndDependencies)).Equals(expected, StringComparison.OrdinalIgnoreCase);
}
