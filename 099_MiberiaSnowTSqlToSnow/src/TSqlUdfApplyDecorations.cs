/*
 * Stores what the APPLY-over-function rewrite needs on several node kinds. These are a true flag
 * on a substitutable CROSS or OUTER APPLY clause, lists of alias strings on a select body and on a
 * subquery, a true flag on a parenthesized expression, and an ordered list of lateral table
 * factors on a select body. The alias lists are stored as passed in. List getters return null when
 * nothing was set, and flag getters return false.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decorations for APPLY over user-defined functions: the substitutable APPLY
/// marker, inlined APPLY aliases, subquery read aliases, the VALUES row name
/// marker and the inlined lateral factors of a select body.
/// </summary>
public static class TSqlUdfApplyDecorations
{
    private const long SubstitutableApplyKey = 639700120000000001L;
    private const long InlinedApplyAliasesKey = 639700120000000002L;
    private const long CellSubQueryReadAliasesKey = 639700120000000003L;
    private const long ValuesRowReadsNameKey = 639700120000000004L;
    private const long InlinedLateralFactorsKey = 639700120000000005L;

    public static void SetSubstitutableApply(
        this TSqlCrossOuterApplyClause node,
        IDecorable instance)
        => node.SetDecoration(instance, SubstitutableApplyKey, true);

    public static bool IsSubstitutableApply(
        this TSqlCrossOuterApplyClause node,
        IDecorable instance)
        => node.GetDecoration(instance, SubstitutableApplyKey, false);

    public static void SetInlinedApplyAliases(
        this TSqlSelectBody node,
        IDecorable instance,
        List<string> aliases)
        => node.SetDecoration(instance, InlinedApplyAliasesKey, aliases);

    /// <summary>
    /// Returns null rather than an empty list when no aliases were set, so callers must check for
    /// null.
    /// </summary>
    public static List<string> GetInlinedApplyAliases(
        this TSqlSelectBody node,
        IDecorable instance)
        => node.GetDecoration<List<string>>(instance, InlinedApplyAliasesKey, null);

    public static void SetCellSubQueryReadAliases(
        this SqlSubQuery node,
        IDecorable instance,
        List<string> aliases)
        => node.SetDecoration(instance, CellSubQueryReadAliasesKey, aliases);

    public static List<string> GetCellSubQueryReadAliases(
        this SqlSubQuery node,
        IDecorable instance)
        => node.GetDecoration<List<string>>(instance, CellSubQueryReadAliasesKey, null);

    public static void SetValuesRowReadsName(
        this SqlParenthesizedExpr node,
        IDecorable instance)
        => node.SetDecoration(instance, ValuesRowReadsNameKey, true);

    public static bool ReadsValuesRowName(
        this SqlParenthesizedExpr node,
        IDecorable instance)
        => node.GetDecoration(instance, ValuesRowReadsNameKey, false);

    /// <summary>
    /// Appends a lateral factor to the select body's list, starting a new list when none is stored.
    /// The list is saved back each time, so factors read back in the order they were added.
    /// </summary>
    public static void RememberInlinedLateral(
        this TSqlSelectBody node,
        IDecorable instance,
        SqlLateralTableFactor lateral)
    {
        // The null case covers the first call, when GetInlinedLaterals finds nothing stored and
        // returns null.
        var laterals = node.GetInlinedLaterals(instance) ?? new List<SqlLateralTableFactor>();
        laterals.Add(lateral);
        node.SetDecoration(instance, InlinedLateralFactorsKey, laterals);
    }

    public static List<SqlLateralTableFactor> GetInlinedLaterals(
        this TSqlSelectBody node,
        IDecorable instance)
        => node.GetDecoration<List<SqlLateralTableFactor>>(instance, InlinedLateralFactorsKey, null);
}
