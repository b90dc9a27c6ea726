/*
 * Analyzes each IF statement with IfStatementPatternCheck and stores its variable names and
 * table-name manager as decorations. It then records, on the root of the current item's source,
 * variables that append to themselves in any branch body, and saves condition reads of the
 * variable under key 0. EnterNodeLogic and ExitNode keep a stack around HasCreateOrDrop, so each
 * IF sees only the create or drop statements found inside it, marks itself when it saw one, and
 * passes the flag outward to enclosing IFs.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Identifies and treat if statements that needs to be preprocessed to fix some patterns
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlIfStatementPreprocess : BaseSearchAstDelegate<SqlBaseIf, TSqlPreProcessContext>
{
    private static readonly IdentifierNameComparer NameComparer =
        new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance);

    protected override void EnterNodeLogic(SqlBaseIf node, TSqlPreProcessContext ctx)
    {
        // Saving the outer flag and resetting it means the value seen in ExitNode reflects only
        // this IF's subtree.
        ctx.EnclosingCreateOrDrop.Push(ctx.HasCreateOrDrop);
        ctx.HasCreateOrDrop = false;
        base.EnterNodeLogic(node, ctx);
    }

    protected override void Visit(SqlBaseIf node, TSqlPreProcessContext ctx)
    {
        //Set the information about the if statement
        var ifPatternAnalizer = new IfStatementPatternCheck(ctx);
        ifPatternAnalizer.AnalyzeIfStatement(node);
        TSqlDecorations.SetVariableName(node, ifPatternAnalizer.VariableNames, ctx.ItemInstance);
        TSqlDecorations.SetMultiLineNameManager(node, ifPatternAnalizer.TableNameManager, ctx.ItemInstance);
        RecordStatementVariableAssignments(node, ctx);

        // Only the entry under key 0 is used; when the analysis has none, no condition reads are
        // saved.
        if (ifPatternAnalizer.VariableNames.TryGetValue(0, out var setVariable))
        {
            SaveConditionReads(node, setVariable, ctx);
        }
    }

    /// <summary>
    ///     Records the variables assigned by appending to themselves in the IF, ELSE IF and ELSE bodies.
    /// </summary>
    private static void RecordStatementVariableAssignments(SqlBaseIf node, TSqlPreProcessContext ctx)
    {
        RecordAssignments(node.Statements, ctx);
        foreach (var elseIf in node.ElseIf)
        {
            RecordAssignments(elseIf.Statements, ctx);
        }

        if (node.Else is { HasValue: true, Value: var elseClause })
        {
            RecordAssignments(elseClause.Statements, ctx);
        }
    }

    private static void RecordAssignments(Sequence<ISqlStatement> statements, TSqlPreProcessContext ctx)
    {
        foreach (var statement in statements)
        {
            var nestedStatement = statement;
            // Unwrapping TSqlStat lets the assignment match whether or not it sits inside a
            // statement wrapper.
            if (nestedStatement is TSqlStat tsqlStatement && tsqlStatement.Stat != null)
            {
                nestedStatement = tsqlStatement.Stat;
            }

            if (nestedStatement is TSqlSetLocalVariableStatement { VariableName: not null } assignment)
            {
                // The normalized name is used both as the decoration key and in the self-reference
                // check.
                var target = TSqlRuntimeAssembledSqlPlanner.NormalizeName(
                    assignment.VariableName.GetName(NameFormat.NameWithoutQuotes));

                if (!AppendsToItself(assignment, target))
                {
                    continue;
                }

                // The decoration goes on the source root rather than the IF, so entries from all
                // IFs of the item collect in one place.
                TSqlDecorations.AddConditionallyAssignedStatementVariable(ctx.CurrentItem.SourceBuilder.Root, target, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    ///     True for compound assignments (<c>+=</c>) and plain assignments whose right-hand side
    ///     is a sum starting with the variable itself - <c>@v = @v + 1</c>.
    /// </summary>
    private static bool AppendsToItself(TSqlSetLocalVariableStatement assignment, string target)
    {
        // A compound += assignment counts whatever its right-hand side is.
        if (assignment.Operator is { HasValue: true } &&
            assignment.Operator.Value.Kind == Miberia.Transact.Sql.Ast.Operator.AddAssignment)
        {
            return true;
        }

        if (assignment.Expr is not { HasValue: true })
        {
            return false;
        }

        // Leftmost operand of the chain of additions.
        var firstToken = assignment.Expr.Value;
        // Walking left through SqlPlus nodes reaches the leftmost operand; for a left-nested (@v +
        // @x) + 1 it reaches @v.
        while (firstToken is SqlPlus plus)
        {
            firstToken = plus.Left;
        }

        // Requiring the walk to have moved excludes a bare @v = @v with no addition; names are
        // compared case-insensitively after normalizing.
        return !ReferenceEquals(firstToken, assignment.Expr.Value)
               && firstToken is TSqlAtNameExpr reference
               && string.Equals(
                   TSqlRuntimeAssembledSqlPlanner.NormalizeName(
                       reference.GetName(NameFormat.NameWithoutQuotes)), target,
                   StringComparison.OrdinalIgnoreCase);
    }

    protected override void ExitNode(SqlBaseIf node, TSqlPreProcessContext ctx)
    {
        if (ctx.HasCreateOrDrop)
        {
            TSqlDecorations.MarkWithCreateOrDropTable(node, ctx.ItemInstance);
        }

        // An empty stack counts as false; the outer flag is restored and ORed with this IF's, so
        // enclosing IFs also see a nested create or drop.
        var enclosing = ctx.EnclosingCreateOrDrop.Count > 0 && ctx.EnclosingCreateOrDrop.Pop();
        ctx.HasCreateOrDrop = enclosing || ctx.HasCreateOrDrop;

        base.ExitNode(node, ctx);
    }

    /// <summary>
    ///     Saves every <see cref="TSqlAtNameExpr"/> reading the given variable in the conditions
    ///     of the IF and its ELSE-IF clauses.
    /// </summary>
    private static void SaveConditionReads(SqlBaseIf node, string setVariable, TSqlPreProcessContext ctx)
    {
        var conditionReads = new List<TSqlAtNameExpr>();
        AddReads(node.ConditionalExpression, setVariable, conditionReads);
        foreach (var elseIf in node.ElseIf)
        {
            AddReads(elseIf.ConditionalExpression, setVariable, conditionReads);
        }

        if (conditionReads.Count > 0)
        {
            TSqlDecorations.SetConditionReadsOfSetVariable(node, conditionReads, ctx.ItemInstance);
        }
    }

    private static void AddReads(SqlExpr condition, string variable, List<TSqlAtNameExpr> reads)
    {
        // Prepending the condition itself catches a bare IF @v; matching uses the symbol-key name
        // comparer, not the ordinal comparison used for assignments.
        reads.AddRange(condition.Descendants().Prepend(condition)
            .OfType<TSqlAtNameExpr>()
            .Where(read => NameComparer.Equals(variable, read.GetName(NameFormat.AllWithoutQuotes))));
    }
}
