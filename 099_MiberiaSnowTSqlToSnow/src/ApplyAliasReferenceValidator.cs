using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Validator for T-SQL <c>OUTER APPLY</c>–driven correlation analysis.
/// Decides whether a subtree references any alias belonging to a specific
/// inner relation.
/// </summary>
internal static class ApplyAliasReferenceValidator
{
    /// <summary>
    /// Returns <c>true</c> when there is at least one qualified name in
    /// <paramref name="node"/> whose qualifier (left part) is contained in
    /// <paramref name="aliases"/>. The walk is recursive and treats every
    /// <see cref="SqlQualifiedNameExprBase"/> as a candidate.
    /// </summary>
    public static bool ReferencesAnyAlias(ICompound? node, ISet<string> aliases)
    {
        // A missing subtree references nothing.
        if (node == null)
            return false;

        if (node is SqlQualifiedNameExprBase qualified && IsKnownAlias(qualified, aliases))
            return true;

        foreach (var child in node.Children())
        {
            // Stops at the first match. Unqualified names and qualifiers outside the set never
            // count.
            if (child != null && ReferencesAnyAlias(child, aliases))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Inverse semantics: <c>true</c> only when EVERY qualified reference inside
    /// <paramref name="node"/> uses one of <paramref name="aliases"/>. Qualified
    /// references to other aliases cause this to return <c>false</c>.
    /// </summary>
    public static bool ReferencesOnlyAliases(ICompound? node, ISet<string> aliases)
    {
        // A missing subtree has no foreign references, so it passes. Expressions with no qualified
        // names, such as literals, also pass.
        if (node == null)
            return true;

        if (node is SqlQualifiedNameExprBase qualified)
        {
            // Names with no qualifier are not rejected. For example, with aliases {SRC}, "SRC.A =
            // 1 AND B = 2" passes, but "SRC.A = X.B" fails.
            var leftPart = qualified.GetLeftPart()?.GetName(NameFormat.NameFormatSimple);
            if (leftPart != null && !aliases.Contains(leftPart))
                return false;
        }

        foreach (var child in node.Children())
        {
            if (child != null && !ReferencesOnlyAliases(child, aliases))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Tries to match <c>expression</c> against the shape <c>innerAlias.column</c>
    /// where <c>innerAlias</c> is one of <paramref name="innerAliases"/>.
    /// Sets <paramref name="columnName"/> to the column name without qualifier.
    /// </summary>
    public static bool TryGetInnerColumnName(SqlExpr? expression, ISet<string> innerAliases, out string columnName)
    {
        // On failure the out value stays null; read it only when the method returns true.
        columnName = default!;

        if (expression is not SqlQualifiedNameExprBase qualified)
            return false;

        if (!IsKnownAlias(qualified, innerAliases))
            return false;

        var rightPart = qualified.GetRightPart();
        if (rightPart == null)
            return false;

        columnName = rightPart.GetName(NameFormat.NameFormatSimple);
        // An empty column name counts as no match.
        return !string.IsNullOrEmpty(columnName);
    }

    private static bool IsKnownAlias(SqlQualifiedNameExprBase qualified, ISet<string> aliases)
    {
        var leftPart = qualified.GetLeftPart()?.GetName(NameFormat.NameFormatSimple);
        return leftPart != null && aliases.Contains(leftPart);
    }
}
