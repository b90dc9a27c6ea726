using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The Teradata catalog view DBC.PartitioningConstraintsV.
/// </summary>
public static class TdPartitioningConstraintsCatalogView
{
    /// <summary>The unqualified view name, compared case-insensitively wherever the view is referenced.</summary>
    public const string ViewName = "PartitioningConstraintsV";

    /// <summary>
    /// True when the factor references the Teradata catalog view DBC.PartitioningConstraintsV:
    /// a two-part name whose parts, stripped of identifier delimiters, match the database and
    /// the view name case-insensitively.
    /// </summary>
    public static bool IsViewReference(SqlTableOrQueryFactor factor)
    {
        // Error factors are never treated as the view.
        if (factor.IsError)
        {
            return false;
        }

        var qualifiedName = factor.TableOrQuery.Names.Select(CommonUtils.StripIdentifierDelimiters).ToList();
        // Only exactly two parts match; a bare or three-part name does not.
        return qualifiedName.Count == 2 && IsViewName(qualifiedName[0], qualifiedName[1]);
    }

    /// <summary>
    /// True when the factor references the view and is decorated to keep the view's column names.
    /// </summary>
    public static bool IsAdmittedViewReference(SqlTableOrQueryFactor factor, IDecorable instance)
    {
        return IsViewReference(factor) && TdDecorations.KeepsPartitioningConstraintsColumnNames(factor, instance);
    }

    /// <summary>
    /// True when the statement contains no rename hazard: no table factor other than the view that is
    /// not kept as written, no DBC-qualified column and no DBC-qualified star.
    /// </summary>
    public static bool KeepsColumnNames(ICompound statement)
    {
        // A single hazardous descendant anywhere in the statement is enough to rule out keeping
        // the names.
        return !statement.Descendants().Any(IsRenameHazard);
    }

    private static bool IsRenameHazard(IAst descendant)
    {
        return descendant switch
        {
            SqlTableOrQueryFactor factor => !IsViewReference(factor) && !IsKeptAsWritten(factor),
            SqlExprName expressionName => IsDbcQualifiedColumn(expressionName),
            SqlAsteriskedIdentifierChain starQualifier => IsDbcQualifiedStar(starQualifier),
            _ => false,
        };
    }

    /// <summary>
    /// True when the table name does not start with "dbc" or names a preserved DBC object.
    /// </summary>
    private static bool IsKeptAsWritten(SqlTableOrQueryFactor factor)
    {
        var unqualifiedName = factor.TableOrQuery.GetName(NameFormat.None);
        // The prefix test also catches names such as dbcFoo that merely begin with "dbc".
        return !unqualifiedName.StartsWith("dbc", StringComparison.OrdinalIgnoreCase) || T12DbcInventory.IsPreservedDbcObject(unqualifiedName);
    }

    private static bool IsDbcQualifiedColumn(SqlExprName name)
    {
        var namePath = name.Names.ToList();
        // A single-part name cannot carry a DBC qualifier.
        return namePath.Count >= 2 && IsDbc(namePath[0]);
    }

    private static bool IsDbcQualifiedStar(SqlAsteriskedIdentifierChain starQualifier)
    {
        return IsDbc(starQualifier.AsteristkedIdentifier.Ident.Text);
    }

    private static bool IsDbc(string identifier)
    {
        return CommonUtils.StripIdentifierDelimiters(identifier).Equals("dbc", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsViewName(string database, string view)
    {
        return IsDbc(database) && view.Equals(ViewName, StringComparison.OrdinalIgnoreCase);
    }
}
