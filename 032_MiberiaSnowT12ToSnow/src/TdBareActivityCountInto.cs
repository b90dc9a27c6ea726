using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Recognises the Teradata idiom <c>SELECT ACTIVITY_COUNT INTO x</c>, then
/// proves whether the count is observed before Teradata resets it.
/// </summary>
public static class TdBareActivityCountInto
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private enum CountWindow
    {
        /// <summary>Control flow may continue without reading or resetting the count.</summary>
        Transparent,

        /// <summary>The first counted effect reads <c>ACTIVITY_COUNT</c>.</summary>
        Observes,

        /// <summary>The first counted effect replaces the implicit count.</summary>
        Resets
    }

    /// <summary>
    /// Pre-process step: decorates the enclosing statement, the select body
    /// and the count column when the idiom is recognised, and marks the
    /// statement when a later read observes the count.
    /// </summary>
    public static void Decorate(TdSelectBody body, T12PreProcessContext context, TdBindingTransformer bindingTransformer)
    {
        // Decorations are placed only after all three checks succeed, so a half-recognised idiom
        // leaves no marks.
        var bareCountColumn = GetBareActivityCountColumn(body);
        if (bareCountColumn == null)
        {
            return;
        }

        var targetName = ReadTargetName(body, bindingTransformer);
        if (targetName == null)
        {
            return;
        }

        // The nearest enclosing TdStat carries the target and observed marks, because TryRead
        // looks them up on the statement node.
        var statement = context.GetParents().FirstOfType<TdStat>(context);
        if (statement == null)
        {
            return;
        }

        var itemInstance = context.ItemInstance;
        TdDecorations.SetBareActivityCountIntoTarget(statement, itemInstance, targetName);
        TdDecorations.SetBareActivityCountInto(body, itemInstance);
        TdDecorations.SetBareActivityCountInto(bareCountColumn, itemInstance);

        // The observed mark is optional: TryRead reports false for observed when the scan finds no
        // read before a reset.
        if (LaterReadObservesSelect(statement, context))
        {
            TdDecorations.SetBareActivityCountIntoObserved(statement, itemInstance);
        }
    }

    /// <summary>
    /// Replacer step: reads back the decorations the pre-process step placed
    /// on the same parse-tree nodes. Returns <c>false</c> when no bare
    /// activity-count idiom was recognised.
    /// </summary>
    public static bool TryRead(TdStat node, T12ToSnowReplacerContext context, out string targetName, out bool observed)
    {
        targetName = string.Empty;
        observed = false;

        // Returns false for non-script output even when the node was decorated.
        if (!context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        var decoratedTarget = TdDecorations.GetBareActivityCountIntoTarget(node, context.ItemInstance);
        // An empty target is treated the same as an undecorated node.
        if (string.IsNullOrEmpty(decoratedTarget))
        {
            return false;
        }

        targetName = decoratedTarget;
        observed = TdDecorations.IsBareActivityCountIntoObserved(node, context.ItemInstance);
        return true;
    }

    /// <summary>
    /// Builds <c>target := ACTIVITY_COUNT</c>.
    /// </summary>
    public static SfStat Build(string targetName)
    {
        var countExtendedFunction = Sf.AssignStat(
            Sql.SimpleName(targetName),
            Sql.SingleNameExpr("ACTIVITY_COUNT"),
            default);

        // The AssignStat is wrapped by Sf.Stat with a true flag before it is returned as a
        // statement.
        return Sf.Stat(countExtendedFunction, true);
    }

    /// <summary>
    /// <c>target</c> is a <c>SqlHostParameterName</c> when the script
    /// declares the variable (<c>DECLARE v INTEGER; SELECT ... INTO v;</c>):
    /// the same <c>SqlSingleNameExpr</c> identifier also tokenizes as a
    /// <c>BIND_NAME</c>, and bind reclassification swaps it wholesale. The
    /// bind name is resolved through the binding transformer.
    /// </summary>
    private static string ReadTargetName(TdSelectBody body, TdBindingTransformer bindingTransformer)
    {
        var targetArguments = body.IntoClause?.Arguments;
        // Exactly one INTO argument is accepted; zero or several targets yield null.
        if (targetArguments == null || targetArguments.Count != 1 || targetArguments[0] is not SqlArgument targetArgument)
        {
            return null;
        }

        switch (targetArgument.Expr)
        {
            case SqlSingleNameExpr targetName:
                return targetName.GetName();

            case SqlHostParameterName { Identifier: SqlSingleNameExpr bindName }:
                return bindingTransformer.GetParameterName(bindName);

            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the <c>ACTIVITY_COUNT</c> column when <paramref name="body"/>
    /// is the bare <c>SELECT ACTIVITY_COUNT INTO x</c> idiom: no FROM tables,
    /// a single column and a single assignable target.
    /// </summary>
    private static SqlSingleNameExpr GetBareActivityCountColumn(TdSelectBody body)
    {
        SqlSingleNameExpr column = null;

        // A FROM list, several columns, or a column other than ACTIVITY_COUNT all disqualify the
        // select.
        if (body.IntoClause?.Arguments != null
            && body.FromClause?.Tables == null
            && body.Columns != null
            && body.Columns.Count == 1
            && body.Columns[0] is SqlSingleNameExpr column0
            && column0.GetName(NameFormat.Exact).Equals("ACTIVITY_COUNT", StringComparison.OrdinalIgnoreCase))
        {
            column = column0;
        }

        if (column == null)
        {
            return null;
        }

        // The target is checked here too, so Decorate skips bodies whose INTO names something
        // other than a plain or host-parameter name.
        if (body.IntoClause.Arguments.Count != 1
            || body.IntoClause.Arguments[0] is not SqlArgument { Expr: { } targetExpr }
            || !IsAssignableTarget(targetExpr))
        {
            return null;
        }

        return column;
    }

    private static bool IsAssignableTarget(SqlExpr target)
    {
        // These are the same two shapes that ReadTargetName can resolve.
        return target is SqlSingleNameExpr
            or SqlHostParameterName { Identifier: SqlSingleNameExpr };
    }

    /// <summary>
    /// Walks outwards from the statement and returns true when the first
    /// counted effect after it reads the count. A reset stops the search;
    /// loop bodies observe through their back edge.
    /// </summary>
    private static bool LaterReadObservesSelect(TdStat statement, T12PreProcessContext context)
    {
        ISqlStatement origin = statement;
        foreach (var parent in context.GetParents())
        {
            // Parents that are not statements, such as expressions, are skipped.
            if (parent is not ISqlStatement current)
            {
                continue;
            }

            if (current is TdStat && TdCompoundLeaveSupport.Unwrap(current) is { } tdInner && ReferenceEquals(tdInner, origin))
            {
                origin = current;
            }

            var body = TdCompoundLeaveSupport.Unwrap(current) ?? current;
            var found = false;
            foreach (var sequence in TdCompoundLeaveSupport.GetDirectStatementLists(body))
            {
                if (!ListContains(sequence, origin))
                {
                    continue;
                }

                found = true;
                switch (EffectAfter(sequence, origin))
                {
                    case CountWindow.Observes:
                        return true;
                    case CountWindow.Resets:
                        return false;
                    default:
                        // The rest of this list leaves the count untouched, so a loop that owns
                        // the list can still carry it back to its own test or to earlier body
                        // statements.
                        if (LoopBackEdge(body, origin) == CountWindow.Observes)
                        {
                            return true;
                        }

                        break;
                }

                break;
            }

            // Only after the origin is located does the enclosing statement become the next
            // origin; levels that merely pass through keep the old one.
            if (found)
            {
                origin = current;
            }
        }

        // Running off the outermost parent with every level transparent means nothing is shown to
        // read the count, so the statement is not marked.
        return false;
    }

    /// <summary>
    /// Reference search: value equality could match a different statement
    /// that merely looks the same.
    /// </summary>
    private static bool ListContains(Sequence<ISqlStatement> statements, ISqlStatement origin)
    {
        foreach (var statement in statements)
        {
            if (ReferenceEquals(statement, origin))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first counted effect of the statements that follow
    /// <paramref name="origin"/> in the list.
    /// </summary>
    private static CountWindow EffectAfter(Sequence<ISqlStatement> statements, ISqlStatement origin)
    {
        var passedOrigin = false;
        foreach (var statement in statements)
        {
            if (!passedOrigin)
            {
                if (ReferenceEquals(statement, origin))
                {
                    passedOrigin = true;
                }

                continue;
            }

            var effect = Effect(statement);
            if (effect != CountWindow.Transparent)
            {
                return effect;
            }
        }

        return CountWindow.Transparent;
    }

    private static CountWindow LoopBackEdge(ISqlStatement owner, ISqlStatement origin)
    {
        if (owner is not (SqlWhile or SqlLoop or SqlForStatement or SqlRepeat))
        {
            return CountWindow.Transparent;
        }

        // A loop condition runs before the body next reaches the checkpoint.
        if (ReadsBuiltin(owner))
        {
            return CountWindow.Observes;
        }

        foreach (var body in TdCompoundLeaveSupport.GetDirectStatementLists(owner))
        {
            // The origin is reached again on the next pass; statements ahead of it in the body run
            // first, so only a reset there hides the count.
            if (ListContains(body, origin) && EffectBefore(body, origin) != CountWindow.Resets)
            {
                return CountWindow.Observes;
            }
        }

        return CountWindow.Transparent;
    }

    private static CountWindow EffectBefore(Sequence<ISqlStatement> statements, ISqlStatement origin)
    {
        foreach (var statement in statements)
        {
            if (ReferenceEquals(statement, origin))
            {
                // Stops at the origin: statements at and after it belong to the forward scan, not
                // the back edge.
                return CountWindow.Transparent;
            }

            var effect = Effect(statement);
            if (effect != CountWindow.Transparent)
            {
                return effect;
            }
        }

        return CountWindow.Transparent;
    }

    private static CountWindow EffectOfSequence(Sequence<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            var effect = Effect(statement);
            if (effect != CountWindow.Transparent)
            {
                return effect;
            }
        }

        return CountWindow.Transparent;
    }

    private static CountWindow Effect(ISqlStatement statement)
    {
        var node = TdCompoundLeaveSupport.Unwrap(statement) ?? statement;

        if (node is SqlCompoundStat compound)
        {
            return EffectOfSequence(compound.Statements);
        }

        if (node is SqlLabeledStat labeled && labeled.Statement is not null)
        {
            return Effect(labeled.Statement);
        }

        if (node is SqlBaseIf ifStatement)
        {
            if (ReadsBuiltin(ifStatement))
            {
                return CountWindow.Observes;
            }

            // Without an ELSE, no branch may run, so the count can pass through even when every
            // listed branch resets it.
            var passesThrough = !ifStatement.Else.HasValue;
            foreach (var branch in TdCompoundLeaveSupport.GetDirectStatementLists(ifStatement))
            {
                var branchEffect = EffectOfSequence(branch);
                if (branchEffect == CountWindow.Observes)
                {
                    return CountWindow.Observes;
                }

                if (branchEffect == CountWindow.Transparent)
                {
                    // One branch that neither reads nor resets is enough for the count to survive;
                    // only when every path resets does the whole IF reset.
                    passesThrough = true;
                }
            }

            // An IF with ELSE whose branches all reset counts as a reset, so the search stops
            // there.
            return passesThrough ? CountWindow.Transparent : CountWindow.Resets;
        }

        if (node is SqlCaseStatement caseStatement)
        {
            if (ReadsBuiltin(caseStatement))
            {
                return CountWindow.Observes;
            }

            // Same rule as IF: a CASE without ELSE may run no branch and so never resets on its
            // own.
            var passesThrough = !caseStatement.ElseCase.HasValue;
            foreach (var branch in TdCompoundLeaveSupport.GetDirectStatementLists(caseStatement))
            {
                var branchEffect = EffectOfSequence(branch);
                if (branchEffect == CountWindow.Observes)
                {
                    return CountWindow.Observes;
                }

                if (branchEffect == CountWindow.Transparent)
                {
                    passesThrough = true;
                }
            }

            return passesThrough ? CountWindow.Transparent : CountWindow.Resets;
        }

        // Iteration may run no statements, so a loop never resets the count;
        // it observes it when its test or one of its bodies reads it.
        if (node is SqlWhile or SqlLoop or SqlForStatement or SqlRepeat)
        {
            // A read in the loop test counts as a read even when the body might never run.
            if (ReadsBuiltin(node))
            {
                return CountWindow.Observes;
            }

            foreach (var body in TdCompoundLeaveSupport.GetDirectStatementLists(node))
            {
                if (EffectOfSequence(body) == CountWindow.Observes)
                {
                    return CountWindow.Observes;
                }
            }

            return CountWindow.Transparent;
        }

        // A select over tables replaces the count.
        if (node is SqlSelect { SelectBody.FromClause.Tables: not null } && !ReadsBuiltin(node))
        {
            return CountWindow.Resets;
        }

        if (ReadsBuiltin(node))
        {
            return CountWindow.Observes;
        }

        // Other data-manipulation statements replace the count; anything else, such as
        // declarations or assignments without the name, is transparent.
        return node is SqlDataManipulationLanguage
            ? CountWindow.Resets
            : CountWindow.Transparent;
    }

    private static bool ReadsBuiltin(ICompound node)
    {
        foreach (var child in node.Children(false))
        {
            if (child is null)
            {
                continue;
            }

            // Statement and body children are scanned by the enclosing
            // recursion; only the node's direct value operands are read here.
            if (child is TdStat or SqlCompoundStat or SqlBaseIf or SqlWhile or SqlLoop or SqlForStatement or SqlRepeat or SqlLabeledStat)
            {
                continue;
            }

            // The parent node is passed so that qualified or table-position names are rejected.
            if (child is SqlSingleNameExpr name && IsUnqualifiedBuiltin(name, node))
            {
                return true;
            }

            if (ReadsBuiltin(child))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsUnqualifiedBuiltin(SqlSingleNameExpr name, ICompound parent)
    {
        // `x.ACTIVITY_COUNT` and table identifiers naming a variable are
        // user symbols, not reads of the implicit counter.
        if (parent is SqlQualifiedExpression or SqlQualifiedNameExpr or SqlTableOrQueryFactor)
        {
            return false;
        }

        // Uses the exact spelling but compares case-insensitively, so activity_count and
        // ACTIVITY_COUNT both count as reads.
        return name.GetName(NameFormat.Exact).Equals("ACTIVITY_COUNT", StringComparison.OrdinalIgnoreCase);
    }
}
