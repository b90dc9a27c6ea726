/*
 * Replaces a T-SQL SELECT that assigns variables row by row with a Snowflake Scripting block made
 * of a RESULTSET holding the projected values, a cursor over it, and a FOR loop whose body
 * performs the assignments. The replacer applies only in statement positions of a Snowflake
 * Scripting migration, and only to selects the analysis has decorated as row-dependent with no
 * accumulation kind. EnterNode opens a scope for the select, and NewNode or HandleException closes
 * it, so the scope is closed on both the success and the failure path. BuildLoop drives the
 * conversion. BuildLoopColumns decides for each target whether its value is projected into the
 * result set or rebuilt as an expression in the loop body, and HostInLoopBody and its helpers
 * project column references through a shared LoopProjection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using static Miberia.AnsiSql.AST.SqlEmitExt;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites a T-SQL SELECT variable assignment whose value depends on each
/// source row into a result set and a FOR loop that applies the assignments
/// row by row. An ADD assignment (+= / &amp;=) is re-expressed as an
/// accumulation inside the loop.
/// <code>
/// Input:  SELECT @X = @X + T.Col FROM T
///
/// Output: LET T_RESULTSET_n := (SELECT T.Col AS T_VALUE FROM T);
///         FOR T_ROW_n IN T_RESULTSET_n DO
///             @X := @X + T_ROW_n.T_VALUE;
///         END FOR;
/// </code>
/// When a @@ROWCOUNT row counter is attached to the select, the loop body
/// also increments that counter.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSRowDependentSelectAssignReplacer : TSqlSingleReplaceAstDelegate<SqlSelect, ISqlStatement, TSqlToSnowContext>
{
    private const string ResultSetSuffix = "_RESULTSET_";

    private const string RecordSuffix = "_ROW_";

    private const string CursorSuffix = "_CURSOR_";

    /// <summary>
    /// Appended to a target name to form a result-set column alias; repeats get a numeric tail from
    /// NextAlias.
    /// </summary>
    private const string AliasSuffix = "_VALUE";

    /// <summary>
    /// Alias of the constant column used when the result set would otherwise have no columns.
    /// </summary>
    private const string RowPlaceholderAlias = "ROW_PRESENT";

    /// <summary>
    /// Functions whose arguments may be rebuilt inside the loop body; matched case-insensitively
    /// against the function name.
    /// </summary>
    private static readonly HashSet<string> HostableFunctionNames =
        new(StringComparer.OrdinalIgnoreCase) { "COALESCE", "IFF", "IFNULL", "NULLIF", "NVL", "TRUNC" };

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// True only when Snowflake Scripting output is on and the select sits where a statement can be
    /// replaced. Inside a dynamic SQL string block a TSqlsStat parent also qualifies; outside one,
    /// a string meant for EXECUTE never qualifies.
    /// </summary>
    protected static bool IsSnowScriptStatementSlot(TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript)
        {
            return false;
        }

        if (context.IsInsideDynamicSqlStringBlock)
        {
            return context.Parent is TSqlsStat || HoldsStatements(context.Parent);
        }

        return !context.IsStringForExecuteStatement && HoldsStatements(context.Parent);
    }

    protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext context)
    {
        // All four checks must pass. A select with an accumulation kind decoration is left to
        // other handling, since the kind must be null here.
        return IsSnowScriptStatementSlot(context) &&
               TSqlRowDependentSelectAssignAnalysis.IsAssignmentFromSource(node) &&
               TSqlDecorations.IsRowDependentSelectAssignment(node, context.ItemInstance) &&
               TSqlDecorations.GetSelectAccumulationKind(node, context.ItemInstance) == null;
    }

    protected override void AfterChildren(SqlSelect node, TSqlToSnowContext ctx)
    {
        base.AfterChildren(node, ctx);
        // The analysis decorates selects whose own scope must be skipped; the skip is registered
        // only after the children have been visited.
        if (TSqlDecorations.RowDependentSelectAssignmentPassesOverOwnScope(node, ctx.ItemInstance))
        {
            TSqlSkippedSubtreeScopes.PassOverNextScope(ctx);
        }
    }

    public static bool HoldsStatements(ICompound owner)
    {
        // A routine body or any non-DML statement can contain a statement, so a select inside a
        // DML statement is not replaced.
        return owner is TSqlRoutineBody || (owner is ISqlStatement statement && owner is not ISqlDml);
    }

    protected override void EnterNode(SqlSelect node, TSqlToSnowContext ctx)
    {
        // The scope is opened before the base visit so the children are processed inside it.
        ctx.TryOpenScope(node);
        base.EnterNode(node, ctx);
    }

    protected override bool HandleException(IAst node, TSqlToSnowContext ctx, string methodName, Exception exception)
    {
        // Closes the scope opened in EnterNode before the exception is handled, so a failure does
        // not leave it open.
        CloseSelectScope(ctx);
        return base.HandleException(node, ctx, methodName, exception);
    }

    protected override ISqlStatement? NewNode(SqlSelect node, TSqlToSnowContext ctx)
    {
        // BuildLoop may return null, which the base class receives as the result; the scope is
        // closed either way.
        var replacement = BuildLoop(node, ctx);
        CloseSelectScope(ctx);
        return replacement;
    }

    private static void CloseSelectScope(TSqlToSnowContext ctx)
    {
        // The scope is closed on the original select, found through the context, rather than on
        // the node passed in.
        if (ctx.OriginalNode is ICompound original)
        {
            ctx.TryCloseScope(original);
        }
    }

    private SfStat? BuildLoop(SqlSelect node, TSqlToSnowContext ctx)
    {
        var selectBody = node.SelectBody;
        var into = selectBody.SelectBodyClauses.OfType<SqlInto>().FirstOrDefault();
        // Without an INTO clause the select assigns nothing, so no replacement is built.
        if (into == null)
        {
            return null;
        }

        var targets = new List<string>();
        foreach (var argument in into.Arguments)
        {
            // Each INTO argument must be a named SqlArgument; one unnamed argument aborts the
            // whole conversion.
            var name = (argument as SqlArgument)?.GetName();
            if (name == null)
            {
                return null;
            }

            targets.Add(name.GetName(NameFormat.VarOriginalCase));
        }

        // Targets pair with columns by position, so there must be at least one target and no more
        // targets than select columns.
        if (targets.Count == 0 || targets.Count > selectBody.Columns.Count)
        {
            return null;
        }

        var originalNode = ctx.OriginalNode as SqlSelect ?? node;
        var readsTarget = TSqlDecorations.RowDependentSelectAssignmentReadsTarget(originalNode, ctx.ItemInstance);
        var originalColumns = ResolveOriginalColumns(ctx);
        // The counter is only read here and is committed after the loop columns succeed, so a
        // failed attempt does not use up a number. With a counter of 0 and first target @X, the
        // names are @X_RESULTSET_1 and @X_ROW_1.
        var counterNumber = ctx.RowDependentAssignCursorCounter + 1;
        var counterText = counterNumber.ToString();
        var recordTypeName = Sql.SimpleName(targets[0] + ResultSetSuffix + counterText);
        var recordName = Sql.SimpleName(targets[0] + RecordSuffix + counterText);

        // The first pass hosts per-row expressions only when the select does not read its own
        // target. If hosting fails, a second pass projects every value, and readsTarget is forced
        // on so the result gets the issue decoration.
        var loop = BuildLoopColumns(selectBody, targets, originalColumns, recordName, !readsTarget, ctx);
        if (loop == null)
        {
            readsTarget = true;
            loop = BuildLoopColumns(selectBody, targets, originalColumns, recordName, false, ctx);
        }
        if (loop == null)
        {
            return null;
        }

        // Advanced only after a successful build, so the generated names stay unique within the
        // context.
        ctx.RowDependentAssignCursorCounter += 1;

        // The INTO clause is dropped from the result-set query; the outer
        // query's ORDER BY / OFFSET / FETCH stay on the copied select.
        var bodyClauses = selectBody.SelectBodyClauses.ToBuilder();
        // Columns are replaced by the loop columns, so the copied select yields only the projected
        // values and the placeholder column if one was added.
        bodyClauses.Remove(into);
        var resultSet = node.Copy(
            selectBody: selectBody.Copy(columns: loop.Columns, selectBodyClauses: bodyClauses.Build(), trackerTokenSource: ctx),
            trackerTokenSource: ctx);
        var resultSetLet = Sf.Stat(
            Sf.InlineDeclaration(
                Sf.ResultsetDeclaration(recordTypeName, Sf.ColonAssign(), Sql.NestedQuery(resultSet))), true);
        // Snowflake Scripting iterates a RESULTSET through a cursor declared for it.
        var cursorName = Sql.SimpleName(targets[0] + CursorSuffix + counterText);
        var cursorLet = Sf.Stat(Sf.InlineDeclaration(
            Sf.CursorDeclaration(cursorName, Sql.CursorSetQueryOrName((Choice<ISqlQuery, SqlName>)recordTypeName))), true);

        var body = BuildAssignments(loop.Assignments);
        // When a @@ROWCOUNT counter is attached, its increment runs as the last statement of each
        // iteration, and the counter is recorded in the context as emitted.
        var rowCounter = GetRowCounter(node, ctx);
        if (rowCounter != null)
        {
            body.Add(BuildCounterIncrement(rowCounter));
            ctx.EmittedRowcountRowCounters.Add(rowCounter);
        }
        // The loop reads the cursor, and each row is bound to the record name whose fields the
        // assignments reference.
        var loopHeader = Sql.ForStatement(
            AsInKeyword.In,
            Sf.ForCursorBody(cursorName),
            Sql.ForDoLoopBody(body.ToArray(), end_: true),
            Sql.NameList(Sequence.Create<SqlName, SqlComma>(recordName)));
        // The declarations and the loop are combined into one statement that takes the place of
        // the select.
        var replacement = Sf.Stat(Sf.ForWithDeclarationStat(resultSetLet, loopHeader, cursorLet), false);
        // An ADD assignment whose expansion was not found, or a select that reads its own target,
        // is flagged with an issue decoration, while the converted loop is still returned.
        if (loop.UnaccumulatedAddAssignment || readsTarget)
        {
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.ASTElementNotConfigured, args: "SELECT");
        }
        return replacement;
    }

    /// <summary>
    /// Projects a column reference used by a hosted expression into the
    /// result set and reads it back as a field of the loop record.
    /// </summary>
    private sealed class LoopProjection
    {
        private string target;
        private Dictionary<string, int> aliases;
        private SequenceBuilder<SqlExpr, SqlComma> columns;
        private SqlName recordName;

        public LoopProjection(string target, Dictionary<string, int> aliases, SequenceBuilder<SqlExpr, SqlComma> columns, SqlName recordName)
        {
            this.target = target;
            this.aliases = aliases;
            this.columns = columns;
            this.recordName = recordName;
        }

        public SqlExpr Project(SqlExpr reference)
        {
            var referenceAlias = NextAlias(aliases, target);
            columns.Add(
                Sql.ExprAlias(
                    reference,
                    Sql.AsClause(Sql.SimpleName(referenceAlias))));
            return RecordField(recordName, referenceAlias);
        }
    }

    /// <summary>
    /// Builds the result-set columns and the per-row assignments of the loop
    /// body. Returns null when an expression evaluated per row cannot be
    /// hosted in the loop body.
    /// </summary>
    private static LoopColumns? BuildLoopColumns(
        SqlSelectBody selectBody,
        List<string> targets,
        Sequence<SqlExpr, SqlComma>? originalColumns,
        SqlName recordName,
        bool evaluatesPerRow,
        TSqlToSnowContext ctx)
    {
        // Without original columns the add-assignment operators cannot be seen, so the result is
        // marked unaccumulated from the start.
        var unaccumulatedAddAssignment = originalColumns == null;
        var aliases = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var selects = new SequenceBuilder<SqlExpr, SqlComma>();
        var assignments = new List<LoopAssignment>();
        // Columns are paired with targets by index; the caller has already ensured there are no
        // more targets than columns.
        for (var index = 0; index < selectBody.Columns.Count; index++)
        {
            var selected = selectBody.Columns[index];
            if (index >= targets.Count)
            {
                // Unassigned column: carried to the result set as-is.
                selects.Add(selected);
                continue;
            }

            // Per-row values are rebuilt as whole expressions in the loop body, and only their
            // column references go into the result set.
            if (evaluatesPerRow && IsEvaluatedPerRow(originalColumns, index, ctx))
            {
                var projection = new LoopProjection(targets[index], aliases, selects, recordName);
                // Any unsupported node makes the whole build fail. Columns already appended by the
                // projection are discarded with this builder, since the caller starts over.
                var hosted = HostInLoopBody(selected, projection, ctx);
                if (hosted == null)
                {
                    return null;
                }
                assignments.Add(new LoopAssignment(targets[index], hosted));
                continue;
            }

            // An ADD assignment arrives expanded as target + value; only the
            // value is projected and the accumulation is reapplied in the loop.
            SqlCalculationOperation? addExpansion = null;
            // For @X += T.Col the column arrives as @X + T.Col. Only T.Col is projected as
            // @X_VALUE, and Accumulate rebuilds @X := @X + @X_ROW_1.@X_VALUE.
            if (IsAddAssignment(originalColumns, index))
            {
                addExpansion = FindAddAssignmentExpansion(selected, targets[index]);
                // An ADD assignment with no matching expansion is projected whole without
                // accumulation and marks the result for an issue decoration.
                unaccumulatedAddAssignment |= addExpansion == null;
            }
            if (addExpansion != null)
            {
                selected = addExpansion.Right;
            }

            // Accumulation is reapplied on both passes. A stripped expansion's right side is
            // projected and added back onto the target in the loop body.
            var accumulation = addExpansion;
            var alias = NextAlias(aliases, targets[index]);
            selects.Add(Sql.ExprAlias(selected, Sql.AsClause(Sql.SimpleName(alias))));
            assignments.Add(new LoopAssignment(
                targets[index],
                Accumulate(RecordField(recordName, alias), targets[index], accumulation, ctx)));
        }

        // A result set needs at least one column, so a constant placeholder
        // keeps one row per source row.
        if (selects.Count == 0)
        {
            // Reached when no column carries over and every hosted expression used only literals
            // or host parameters.
            selects.Add(Sql.ExprAlias(Sql.LiteralExpr(Sql.Literal("1", LiteralKind.Integer)), Sql.AsClause(Sql.SimpleName(RowPlaceholderAlias))));
        }

        return new LoopColumns(selects.Build(), assignments, unaccumulatedAddAssignment);
    }

    /// <summary>
    /// Rebuilds an expression for the loop body bottom-up. Literals and host parameters stay as
    /// they are, and name references are projected into the result set. Any node kind not listed,
    /// or any failing child, makes the whole expression return null.
    /// </summary>
    private static SqlExpr? HostInLoopBody(SqlExpr expression, LoopProjection projection, TSqlToSnowContext ctx)
    {
        switch (expression)
        {
            case SqlHostParameterName:
            case SqlLiteralExpr:
                return expression;
            case SqlSingleNameExpr:
            case TSqlSingleNameExpr:
            case SqlQualifiedNameExprBase:
                return projection.Project(expression);
            case SqlParenthesizedExpr parenthesized:
            {
                var items = new SequenceBuilder<SqlExpr, SqlComma>();
                // Items are hosted in order, and one failure abandons the whole list.
                foreach (var item in parenthesized.Expr)
                {
                    var hosted = HostInLoopBody(item, projection, ctx);
                    if (hosted == null)
                    {
                        return null;
                    }
                    items.Add(hosted);
                }
                return parenthesized.Copy(items.Build(), ctx);
            }
            case SqlBinaryOperation binary:
            {
                var left = HostInLoopBody(binary.Left, projection, ctx);
                // The right operand is hosted only when the left one succeeded, so projection
                // stops at the first failure.
                var right = left == null ? null : HostInLoopBody(binary.Right, projection, ctx);
                return right == null ? null : binary.Copy(left, right, ctx);
            }
            case TSqlIs unaryPredicate:
            {
                var inner = HostInLoopBody(unaryPredicate.Left, projection, ctx);
                var unknown = inner == null ? null : HostInLoopBody(unaryPredicate.Right, projection, ctx);
                // Rebuilt from the two hosted operands.
                return unknown == null ? null : unaryPredicate.Copy(inner, null, unknown, ctx);
            }
            case SqlUnaryExpr unary:
            {
                var operand = HostInLoopBody(unary.Expr, projection, ctx);
                return operand == null ? null : unary.Copy(operand, ctx);
            }
            case SqlNullPredicate nullPredicate:
            {
                var value = HostInLoopBody(nullPredicate.RowValuePredicand, projection, ctx);
                return value == null ? null : nullPredicate.Copy(value, null, ctx);
            }
            case SqlCaseExpr caseExpression:
                return HostCaseInLoopBody(caseExpression, projection, ctx);
            case SqlFunctionExpr function when IsHostableFunction(function):
                return HostFunctionInLoopBody(function, projection, ctx);
            default:
                return null;
        }
    }

    /// <summary>
    /// The optional base of a simple CASE, each WHEN condition and result, and the ELSE result are
    /// hosted in order. Any other option kind returns null.
    /// </summary>
    private static SqlExpr? HostCaseInLoopBody(SqlCaseExpr caseExpression, LoopProjection projection, TSqlToSnowContext ctx)
    {
        Option<SqlExpr> hostedBase = default;
        if (caseExpression.Expr.HasValue)
        {
            var hosted = HostInLoopBody(caseExpression.Expr.Value, projection, ctx);
            if (hosted == null)
            {
                return null;
            }
            hostedBase = (Option<SqlExpr>)hosted;
        }
        var options = new List<SqlCaseOption>();
        foreach (var option in caseExpression.CaseOption)
        {
            switch (option)
            {
                case SqlCaseWhen when_:
                {
                    var condition = HostInLoopBody(when_.Condition, projection, ctx);
                    // The result is hosted only when the condition succeeded, so a null result
                    // covers both failures.
                    var result = condition == null ? null : HostInLoopBody(when_.Expr, projection, ctx);
                    if (result == null)
                    {
                        return null;
                    }
                    options.Add(when_.Copy(condition!, result, ctx));
                    break;
                }
                case SqlCaseElse else_:
                {
                    var result = HostInLoopBody(else_.Expr, projection, ctx);
                    if (result == null)
                    {
                        return null;
                    }
                    options.Add(else_.Copy(result, ctx));
                    break;
                }
                default:
                    return null;
            }
        }
        return caseExpression.Copy(hostedBase, Sequence.Create(options), ctx);
    }

    private static SqlExpr? HostFunctionInLoopBody(SqlFunctionExpr function, LoopProjection projection, TSqlToSnowContext ctx)
    {
        var arguments = new SequenceBuilder<SqlArgumentBase, SqlComma>();
        foreach (var argumentBase in function.ArgumentList.Arguments)
        {
            // Only SqlArgument values without a colon can be hosted. Any other argument, or an
            // argument whose expression cannot be hosted, rejects the call.
            if (argumentBase is not SqlArgument argument
                || argument.Colon.HasValue
                || HostInLoopBody(argument.Expr, projection, ctx) is not { } hosted)
            {
                return null;
            }
            arguments.Add(argument.Copy(null, hosted, ctx));
        }
        return function.Copy(null, function.ArgumentList.Copy(arguments.Build(), ctx), ctx);
    }

    private static bool IsHostableFunction(SqlFunctionExpr function)
        => function.GetName()?.GetName(NameFormat.VarOriginalCase) is { } name
           && HostableFunctionNames.Contains(name);

    /// <summary>
    /// Requires an original column at this index that is a variable assignment carrying the per-row
    /// decoration. Without original columns nothing is hosted per row.
    /// </summary>
    private static bool IsEvaluatedPerRow(Sequence<SqlExpr, SqlComma>? originalColumns, int index, TSqlToSnowContext ctx)
    {
        return originalColumns != null
               && index < originalColumns.Count
               && originalColumns[index] is TSqlLocalVariableAssignExpression assignExpression
               && TSqlDecorations.IsSelectAssignmentEvaluatedPerRow(assignExpression, ctx.ItemInstance);
    }

    private static SqlExpr RecordField(SqlName recordName, string alias)
    {
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(recordName.GetName(NameFormat.VarOriginalCase)),
            Sql.SingleNameExpr(alias));
    }

    /// <summary>
    /// Rebuilds the accumulation as variable + value or variable concatenated with value; with no
    /// accumulation the value is assigned directly.
    /// </summary>
    private static SqlExpr Accumulate(SqlExpr value, string variable, SqlCalculationOperation? accumulation, TSqlToSnowContext ctx)
    {
        return accumulation switch
        {
            SqlPlus plus => plus.Copy(Sql.SingleNameExpr(variable), value, ctx),
            SqlConcatenation concatenation => concatenation.Copy(Sql.SingleNameExpr(variable), value, ctx),
            _ => value
        };
    }

    /// <summary>
    /// The original columns still carry the assignment operators, such as +=.
    /// </summary>
    private static Sequence<SqlExpr, SqlComma>? ResolveOriginalColumns(TSqlToSnowContext ctx)
    {
        // Null when the context's original node is not a select.
        return (ctx.OriginalNode as SqlSelect)?.SelectBody?.Columns;
    }

    private static bool IsAddAssignment(Sequence<SqlExpr, SqlComma>? originalColumns, int index)
    {
        return originalColumns != null
               && index < originalColumns.Count
               && originalColumns[index] is TSqlLocalVariableAssignExpression assignExpression
               && assignExpression.Operator.Kind == Miberia.Transact.Sql.Ast.Operator.AddAssignment;
    }

    /// <summary>
    /// Finds the target + value (or concatenation) expansion of an ADD
    /// assignment whose left operand names the target.
    /// </summary>
    private static SqlCalculationOperation? FindAddAssignmentExpansion(SqlExpr column, string target)
    {
        // The left operand must be a name equal to the target, compared case-insensitively.
        // Otherwise the plus or concatenation is an ordinary expression and is not stripped.
        if (column is SqlPlus or SqlConcatenation
               && column is SqlCalculationOperation accumulation
               && accumulation.Left is ISqlName left
               && string.Equals(left.GetName(NameFormat.VarOriginalCase), target, StringComparison.OrdinalIgnoreCase))
        {
            return accumulation;
        }

        return null;
    }

    private static List<ISqlStatement> BuildAssignments(List<LoopAssignment> assignments)
    {
        // Each assignment becomes one statement, kept in the column order of the select.
        return assignments.Select(assignment => (ISqlStatement)Sf.Stat(
            Sf.AssignStat(Sql.SimpleName(assignment.Variable), assignment.Value), true)).ToList();
    }

    private static string? GetRowCounter(SqlSelect node, TSqlToSnowContext ctx)
    {
        // The counter is looked up on the original select first, then on the
        // current node.
        if (ctx.OriginalNode is SqlSelect original && TSqlDecorations.GetRowcountRowCounter(original, ctx.ItemInstance) is { } counter)
        {
            return counter;
        }
        // Falls back to the current node when the original select has no counter decoration or is
        // not a select.
        return TSqlDecorations.GetRowcountRowCounter(node, ctx.ItemInstance);
    }

    private static ISqlStatement BuildCounterIncrement(string counter)
    {
        // Produces counter := counter + 1, and the counter is read through the same reference
        // builder used for @@ROWCOUNT handling.
        var increment = Sql.Plus(TSqlSetRowcountUtils.BuildVariableReference(counter), Sql.LiteralExpr(1));
        return Sf.Stat(Sf.AssignStat(Sql.SimpleName(counter), increment), true);
    }

    /// <summary>
    /// Names are disambiguated per target name rather than globally, so the
    /// converted statement keeps the original identifiers readable while the
    /// record field names stay unique.
    /// </summary>
    private static string NextAlias(Dictionary<string, int> aliases, string variableName)
    {
        // For @X the first alias is @X_VALUE, the second @X_VALUE_2 and the third @X_VALUE_3.
        // Counts are kept per target name, case-insensitively.
        if (!aliases.TryGetValue(variableName, out var count))
        {
            aliases[variableName] = 1;
            return variableName + AliasSuffix;
        }
        aliases[variableName] = count + 1;
        return variableName + AliasSuffix + "_" + (count + 1);
    }

    /// <summary>
    /// One assignment of the loop body: the variable name as written and the expression assigned to
    /// it on each row.
    /// </summary>
    private sealed record LoopAssignment(string Variable, SqlExpr Value);

    /// <summary>
    /// The result-set columns, the loop assignments, and whether an ADD assignment lost its
    /// accumulation.
    /// </summary>
    private sealed record LoopColumns(
        Sequence<SqlExpr, SqlComma> Columns,
        List<LoopAssignment> Assignments,
        bool UnaccumulatedAddAssignment);
}
