/*
 * Handles a SET ANSI_WARNINGS OFF and SET ARITHABORT OFF pair. When either SET is visited, the
 * always-reached root is scanned for exactly one OFF of each option in a single batch. Divisions
 * may appear only after both SETs, and the only other expressions allowed are small non-negative
 * numeric literals, parentheses and aliases. On success both SETs get an issue comment and each
 * division is marked for rewriting; otherwise nothing changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

#nullable disable
namespace Miberia.Snow.TSqlToSnow.PreProcessRules;
#nullable enable

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetAnsiWarningsOffArithabortOffPreprocess : BaseSearchAstDelegate<TSqlSimpleSetStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// A literal may have at most nine digits.
    /// </summary>
    private const int MaximumProvableDigits = 9;

    // The tree's numeric literal kinds: tiny, small and big integers are Integer, money and SQL decimals Decimal,
    // SQL real and float Real.
    private static readonly HashSet<LiteralKind> NumericLiteralKinds =
    [
        LiteralKind.Decimal,
        LiteralKind.Float,
        LiteralKind.Int,
        LiteralKind.Integer,
        LiteralKind.Numeric,
        LiteralKind.Real,
        LiteralKind.Double
    ];

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
    {
        // A SET already carrying this issue code is skipped. The second SET of a pair, decorated
        // while the first was visited, is therefore not processed again.
        if (!IsPairPolarity(node) ||
            Decorations.GetIssueCodeForComment(node, ctx.ItemInstance) == IssueName.SetAnsiNullsOffNoSafeEqualityEquivalent)
        {
            return;
        }

        if (TSqlSessionOptionRewriteAdmission.GetAlwaysReachedRoot(ctx.GetParents()) is not { } root)
        {
            return;
        }

        // Divisions and SET comments are applied only after TryCollectDivisions succeeds as a
        // whole.
        var divisions = new List<SqlDiv>();
        if (!TryCollectDivisions(root, divisions, out var ansiWarningsSet, out var arithabortSet) ||
            ansiWarningsSet is null || arithabortSet is null)
        {
            return;
        }

        CommentApplied(ansiWarningsSet, ctx, "ANSI_WARNINGS");
        CommentApplied(arithabortSet, ctx, "ARITHABORT");
        foreach (var division in divisions)
        {
            TSqlDecorations.SetArithabortAnsiWarningsOffDiv(division, ctx.ItemInstance);
        }
    }

    private static bool IsPairPolarity(TSqlSimpleSetStatement node)
        => (TSqlSimpleSetStatementUtils.IsOption(node, "ANSI_WARNINGS") ||
            TSqlSimpleSetStatementUtils.IsOption(node, "ARITHABORT")) &&
           TSqlSimpleSetStatementUtils.IsArgumentOff(node);

    private static void CommentApplied(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx, string option)
    {
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.SetAnsiNullsOffNoSafeEqualityEquivalent,
            option, "OFF");
    }

    /// <summary>
    /// Scans the root once and returns the two OFF statements through the out parameters. Any
    /// unproven construct makes it return false with nothing applied. Example: SET ANSI_WARNINGS
    /// OFF; SET ARITHABORT OFF; SELECT 10 / 4 collects one division. Putting the SELECT first,
    /// using a column operand, or writing 10 / 4 / 2 each fail.
    /// </summary>
    private static bool TryCollectDivisions(
        Compound root,
        List<SqlDiv> divisions,
        out TSqlSimpleSetStatement? ansiWarningsOff,
        out TSqlSimpleSetStatement? arithabortOff)
    {
        ansiWarningsOff = null;
        arithabortOff = null;
        var ansiWarningsFound = false;
        var arithabortFound = false;
        var batches = 0;
        var alwaysRunSets = TSqlSessionOptionRewriteAdmission.CollectSetStatementInteriors(root);
        foreach (var descendant in root.DescendentCompounds(false))
        {
            // Nodes inside SET statements gathered by CollectSetStatementInteriors are ignored.
            if (alwaysRunSets.Contains(descendant))
            {
                continue;
            }

            if (descendant is TSqlsBatch && ++batches > 1)
            {
                return false;
            }

            if (TSqlSessionOptionRewriteAdmission.HidesAnUnconvertedEffect(descendant) ||
                TSqlSessionOptionRewriteAdmission.JumpsOverStatements(descendant))
            {
                return false;
            }

            if (descendant is TSqlSimpleSetStatement set)
            {
                if (TSqlSessionOptionRewriteAdmission.SuppressesOrGroupsAnsiOptions(set))
                {
                    return false;
                }

                if (TSqlSimpleSetStatementUtils.IsOption(set, "ANSI_WARNINGS"))
                {
                    // A repeated SET of the same option, or one that turns it ON, means the span
                    // is not a single OFF region.
                    if (!TSqlSimpleSetStatementUtils.IsArgumentOff(set) || ansiWarningsFound)
                    {
                        return false;
                    }

                    ansiWarningsOff = set;
                    ansiWarningsFound = true;
                    continue;
                }

                if (TSqlSimpleSetStatementUtils.IsOption(set, "ARITHABORT"))
                {
                    if (!TSqlSimpleSetStatementUtils.IsArgumentOff(set) || arithabortFound)
                    {
                        return false;
                    }

                    arithabortOff = set;
                    arithabortFound = true;
                    continue;
                }
            }

            if (descendant is not SqlExpr expr)
            {
                // Non-expression nodes are allowed when they always run what they hold, or when
                // they contain no SET of either option. A conditional block holding such a SET (ON
                // or OFF) aborts.
                if (TSqlSessionOptionRewriteAdmission.AlwaysRunsTheStatementsItHolds(descendant) ||
                    !HoldsAPairSet(descendant))
                {
                    continue;
                }

                return false;
            }

            if (expr is SqlLiteralExpr literal)
            {
                if (IsSmallNonNegativeNumericLiteral(literal))
                {
                    continue;
                }

                return false;
            }

            if (expr is SqlParenthesizedExpr or SqlExprAlias)
            {
                continue;
            }

            // Any expression other than a literal, parenthesis, alias or division aborts, column
            // references included. A division whose direct operand, after removing parentheses, is
            // another division is rejected too.
            if (expr is not SqlDiv division || HasADivisionOperand(division))
            {
                return false;
            }

            if (!ansiWarningsFound || !arithabortFound)
            {
                // The division does not lie between the two SET statements inside this script, so the
                // pair does not bracket the option's scope.
                return false;
            }

            divisions.Add(division);
        }

        // At least one division is required; a pair with nothing to rewrite is left alone.
        return ansiWarningsFound && arithabortFound && divisions.Count > 0;
    }

    /// <summary>
    /// Matches a SET of either option anywhere below, whatever its argument.
    /// </summary>
    private static bool HoldsAPairSet(Compound compound)
    {
        foreach (var descendant in compound.DescendentCompounds(false))
        {
            if (descendant is TSqlSimpleSetStatement set &&
                (TSqlSimpleSetStatementUtils.IsOption(set, "ANSI_WARNINGS") ||
                 TSqlSimpleSetStatementUtils.IsOption(set, "ARITHABORT")))
            {
                return true;
            }
        }

        return false;
    }

    private static bool HasADivisionOperand(SqlDiv division)
        => TSqlSessionOptionRewriteAdmission.Unparenthesize(division.Left) is SqlDiv
            || TSqlSessionOptionRewriteAdmission.Unparenthesize(division.Right) is SqlDiv;

    /// <summary>
    /// Accepts only ASCII digits and at most one '.', so signs, exponents and currency symbols
    /// fail. For example, "12.5" passes with 3 digits. "1.2.3" fails at the second dot, "1E5" fails
    /// at E, "." has no digits, and a 10-digit number exceeds the limit.
    /// </summary>
    private static bool IsSmallNonNegativeNumericLiteral(SqlLiteralExpr literal)
    {
        if (!NumericLiteralKinds.Contains(literal.Literal.Kind))
        {
            return false;
        }

        var digits = 0;
        var separators = 0;
        foreach (var character in literal.Literal.Text)
        {
            if (char.IsAsciiDigit(character))
            {
                digits++;
            }
            else if (character == '.' && separators++ == 0)
            {
                continue;
            }
            else
            {
                return false;
            }
        }

        return digits > 0 && digits <= MaximumProvableDigits;
    }
}
