/*
 * Handles SET ANSI_NULLS OFF. Inside a procedure body the SET is only tagged with an issue.
 * Elsewhere, if its always-reached root can be proven safe, the SET is tagged and every equality
 * comparison the option changes is marked for a null-safe rewrite. TryCollectAffectedComparisons
 * scans the root and gives up on any construct it can't reason about, and ClassifyReach and
 * ClassifyOperand decide whether a comparison can meet a NULL. If any check fails, nothing is
 * decorated.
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
public class TSqlSetAnsiNullsOffPreprocess : BaseSearchAstDelegate<TSqlSimpleSetStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// Classifies a comparison: InReach when an operand may be NULL so the option changes the
    /// result, OutOfReach when neither can be, and Unknown when this can't be decided.
    /// </summary>
    private enum OptionReach
    {
        InReach,
        OutOfReach,
        Unknown
    }

    protected override void Visit(TSqlSimpleSetStatement node, TSqlPreProcessContext ctx)
    {
        if (!TSqlSimpleSetStatementUtils.IsOption(node, "ANSI_NULLS") || !TSqlSimpleSetStatementUtils.IsArgumentOff(node))
        {
            return;
        }

        var parents = ctx.GetParents();
        if (TSqlSessionOptionRewriteAdmission.IsInsideAProcedureBody(parents))
        {
            Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.SetAnsiNullsOffNotConvertedInsideProcedure, "ANSI_NULLS", "OFF");
            return;
        }

        if (TSqlSessionOptionRewriteAdmission.GetAlwaysReachedRoot(parents) is not { } root)
        {
            return;
        }

        // Comparisons are decorated only after the whole scan succeeds, so a failure partway
        // through leaves no partial marks.
        var comparisons = new List<SqlComparisonOperation>();
        if (!TryCollectAffectedComparisons(node, root, comparisons))
        {
            return;
        }

        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.SetAnsiNullsOffNoSafeEqualityEquivalent, "ANSI_NULLS", "OFF");
        foreach (var comparison in comparisons)
        {
            TSqlDecorations.SetNullSafeEquality(comparison, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Walks the root's descendants in the order DescendentCompounds yields them. It fails on a
    /// second batch, constructs that hide effects or equalities, jumps, another SET of ANSI_NULLS,
    /// non-rewritable comparisons, and operands of unknown reach. It also fails when an in-reach
    /// comparison appears before the SET, because that comparison runs with the option still on. It
    /// returns false if the SET itself was never met.
    /// </summary>
    private static bool TryCollectAffectedComparisons(TSqlSimpleSetStatement node, Compound root, List<SqlComparisonOperation> comparisons)
    {
        var foundNode = false;
        var batches = 0;
        foreach (var descendant in root.DescendentCompounds(false))
        {
            if (ReferenceEquals(descendant, node))
            {
                foundNode = true;
                continue;
            }

            if (descendant is TSqlsBatch && ++batches > 1)
            {
                return false;
            }

            if (TSqlSessionOptionRewriteAdmission.HidesAnUnconvertedEffect(descendant) || HidesAnEquality(descendant) || TSqlSessionOptionRewriteAdmission.JumpsOverStatements(descendant))
            {
                return false;
            }

            if (descendant is TSqlSimpleSetStatement otherSet && TSqlSessionOptionRewriteAdmission.ChangesTheOptionAgain(otherSet, "ANSI_NULLS"))
            {
                return false;
            }

            if (descendant is SqlComparisonOperation comparison && !IsUnaffectedByTheOption(comparison))
            {
                if (!IsRewritableEquality(comparison))
                {
                    return false;
                }

                var reach = ClassifyReach(comparison);
                if (reach == OptionReach.Unknown)
                {
                    return false;
                }

                // A comparison with no NULL literal or @ variable operand, for example a = b,
                // keeps the same result either way, so it needs no rewrite.
                if (reach == OptionReach.OutOfReach)
                {
                    continue;
                }

                if (!foundNode)
                {
                    return false;
                }

                comparisons.Add(comparison);
            }
        }

        return foundNode;
    }

    /// <summary>
    /// These constructs compare values implicitly (IN lists, PIVOT, simple CASE WHEN value,
    /// NULLIF), so no explicit equality node exists to rewrite.
    /// </summary>
    private static bool HidesAnEquality(Compound node)
        => node switch
        {
            SqlInPredicate or SqlPivotForClause or SqlCaseStatement => true,
            SqlCaseExpr caseExpr => caseExpr.Expr.HasValue,
            SqlFunctionExpr function => function.GetNodeName().Equals("NULLIF", StringComparison.OrdinalIgnoreCase),
            _ => false
        };

    /// <summary>
    /// Ordering comparisons are skipped only without an alias. An aliased one falls through to
    /// IsRewritableEquality, which rejects it and aborts the scan.
    /// </summary>
    private static bool IsUnaffectedByTheOption(SqlComparisonOperation node)
        => node is SqlLt or SqlGt or SqlLtEq or SqlGtEq
            ? !node.Alias.HasValue
            : false;

    private static bool IsRewritableEquality(SqlComparisonOperation node)
        => node is SqlEql or SqlDifferent or SqlNotEq
            ? !node.Alias.HasValue
            : false;

    private static OptionReach ClassifyReach(SqlComparisonOperation node)
    {
        var left = ClassifyOperand(node.Left);
        var right = ClassifyOperand(node.Right);
        // Unknown on either side wins. For example, @x = @@ROWCOUNT is Unknown and aborts, while a
        // = NULL is InReach because of its right side.
        if (left == OptionReach.Unknown || right == OptionReach.Unknown)
        {
            return OptionReach.Unknown;
        }

        return left == OptionReach.InReach || right == OptionReach.InReach
            ? OptionReach.InReach
            : OptionReach.OutOfReach;
    }

    private static OptionReach ClassifyOperand(SqlExpr expr)
    {
        // Parentheses are stripped first, so (NULL) and (@v) classify like NULL and @v.
        expr = TSqlSessionOptionRewriteAdmission.Unparenthesize(expr);

        if (expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
        {
            return OptionReach.InReach;
        }

        if (expr.TryGetName(NameFormat.FinalKeyName, out var name) && name.StartsWith('@'))
        {
            // A variable may already hold NULL when the block starts; a system variable may have been
            // assigned inside the block by an operation the analysis does not model.
            return name.StartsWith("@@", StringComparison.Ordinal) ? OptionReach.Unknown : OptionReach.InReach;
        }

        return OptionReach.OutOfReach;
    }
}
