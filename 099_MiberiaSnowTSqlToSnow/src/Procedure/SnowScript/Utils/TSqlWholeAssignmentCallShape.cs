using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Recognized shapes for TSQL whole-assignment calls — <c>SET /
/// SELECT @target = f(args)</c> — and the helpers that turn them
/// into call statements.
/// </summary>
public static class TSqlWholeAssignmentCallShape
{
    /// <summary>
    /// Detail text used for the marker of calls made inside queries.
    /// </summary>
    public const string InsideQueryMarkerDetail =
        "CALLING PROCEDURES INSIDE QUERIES";

    /// <summary>
    /// Recognizes the <c>SetLocalVariableStatement</c> shape —
    /// <c>SET @target = f(args)</c> where RHS is a SqlFunctionExpr
    /// (covers both <c>FunctionCallExpr</c> and
    /// <c>ProcedureCallExpr</c> subclasses).
    /// </summary>
    public static bool TryRecognize(
        TSqlSetLocalVariableStatement? node,
        [NotNullWhen(true)] out SqlFunctionExpr? call)
    {
        // Only the plain `=` assignment qualifies; compound forms such as
        // `SET @x += f(args)` combine the call with the previous value.
        call = null;
        // The variable must be a single @name with no right-hand part, and both operator and
        // expression must be present before their values are read.
        if (node is { } setStmt
            && setStmt.VariableName is TSqlAtName atName
            && !atName.RightName.HasValue
            && setStmt.Operator.HasValue
            && setStmt.Expr.HasValue
            && setStmt.Operator.Value.Kind == Operator.Assignment
            && setStmt.Expr.Value is SqlFunctionExpr funcCall)
        {
            call = funcCall;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recognizes the <c>SelectStatement</c> shape whose SELECT
    /// names exactly one column carrying a variable assignment whose
    /// RHS is a SqlFunctionExpr (covers both
    /// <c>FunctionCallExpr</c> and <c>ProcedureCallExpr</c>).
    /// </summary>
    public static bool TryRecognize(
        TSqlStat? node,
        [NotNullWhen(true)] out SqlFunctionExpr? call)
    {
        call = null;
        // TryGetSelect unwraps the statement to its SELECT; a statement that is not a SELECT fails
        // here and leaves call null.
        return TSqlSelectVariableAssignExpressionReplacer
                .TryGetSelect(node, out var select)
            && TryRecognizeSelect(select, out call);
    }

    /// <summary>
    /// Recognizes the script <c>TSqlsStat</c> wrapper whose
    /// <c>Statement</c> slot is a <c>SqlSelect</c> carrying a
    /// single <c>TSqlLocalVariableAssignExpression</c> column whose
    /// RHS is a SqlFunctionExpr.
    /// </summary>
    public static bool TryRecognize(
        TSqlsStat? node,
        [NotNullWhen(true)] out SqlFunctionExpr? call)
    {
        call = null;
        // Unlike the other overloads this one dereferences node without a null check, so callers
        // must pass a non-null wrapper.
        return node.Statement is SqlSelect select
            && TryRecognizeSelect(select, out call);
    }

    /// <summary>
    /// A whole-assignment call can be marked only outside functions.
    /// </summary>
    public static bool IsMarkable(PreProcessContext ctx)
    {
        return !ctx.IsInsideFunction;
    }

    /// <summary>
    /// Decides whether the call is converted: it must be a whole
    /// assignment call, the code must migrate to Snowflake Scripting
    /// inside a script node, and the function dependencies graph must
    /// target the call for a call statement.
    /// </summary>
    public static bool IsAdmitted(
        SqlFunctionExpr originalCall,
        TSqlToSnowContext ctx)
    {
        // Every condition must hold; a call the dependencies graph marks for any other pattern
        // stays as an expression, as does any call outside a script node.
        return TSqlDecorations.IsWholeAssignmentCall(
                originalCall, ctx.ItemInstance)
            && ctx.ShouldMigrateToSnowScript
            && ctx.IsInsideScriptNode()
            && ctx.FunctionDependenciesGraph is { } graph
            && graph.GetPattern(SqlSymbolKeyFactory.Instance.CreateKey(
                   originalCall)) ==
                FunctionTargetTransformation.TargetedByCallStatement;
    }

    /// <summary>
    /// Builds the resulting <c>SfCall</c> from the already-transformed
    /// value and target. Fails when the value is not a function call,
    /// the target is missing, the original name is not a plain name or
    /// an argument is the DEFAULT keyword.
    /// </summary>
    public static bool TryBuildCall(
        SqlFunctionExpr originalCall,
        ICompound? transformedValue,
        SqlExpr? transformedTarget,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)]
        out SfCall? callStatement)
    {
        callStatement = null;
        // DEFAULT arguments are rejected because a call statement has no positional way to express
        // them.
        if (transformedValue is not SqlFunctionExpr transformedCall
            || transformedTarget is null
            || originalCall.Name is not SqlExprName originalName
            || HasDefaultKeywordArgument(transformedCall))
        {
            return false;
        }

        // The routine name goes through GetNewName so the call uses the migrated name, while the
        // arguments come from the already-transformed call; the target becomes the single output
        // argument.
        callStatement = SfEmit.Instance.Call(
            SqlEmit.Instance.RoutineInvocation(
                ctx.GetNewName(originalName), transformedCall.ArgumentList),
            (Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { transformedTarget });
        return true;
    }

    /// <summary>
    /// Recovers the value and target from the transformed SELECT via
    /// <see cref="ReadSelectInto(SqlSelect, out SqlExpr?, out SqlExpr?)"/>
    /// and builds the call statement with
    /// <see cref="BuildSelectCall(SqlSelect,SqlFunctionExpr,TSqlToSnowContext)"/>.
    /// </summary>
    public static SfCall? TryBuildSelectCall(
        TSqlStat? node,
        TSqlToSnowContext ctx)
    {
        // Pulls the SELECT out of the transformed node, which has already become SELECT value INTO
        // target.
        TSqlSelectVariableAssignExpressionReplacer
            .TryGetSelect(node, out var transformedSelect);
        // Recognition runs on the original node when available, because the transformed SELECT no
        // longer carries the @var = f(args) column.
        TryRecognize(
            ctx.OriginalNode is TSqlStat originalStat
            ? originalStat
            : node,
            out var originalCall);
        // A null transformed SELECT or unrecognized original call makes the result null rather
        // than throwing.
        return BuildSelectCall(transformedSelect, originalCall, ctx);
    }

    public static SfCall? TryBuildSelectCall(
        TSqlsStat? node,
        TSqlToSnowContext ctx)
    {
        // Same rule as the TSqlStat overload: recognize on the original wrapper, since the
        // transformed one holds SELECT INTO.
        TryRecognize(
            ctx.OriginalNode is TSqlsStat originalStat
            ? originalStat
            : node,
            out var originalCall);
        return BuildSelectCall(
            node.Statement as SqlSelect, originalCall, ctx);
    }

    /// <summary>
    /// Reads the value and target out of the transformed
    /// <c>SELECT value INTO target</c>. Yields <c>(null, null)</c>
    /// when the shape doesn't match.
    /// </summary>
    private static void ReadSelectInto(
        SqlSelect transformedSelect,
        out SqlExpr? value,
        out SqlExpr? target)
    {
        value = null;
        target = null;
        var body = transformedSelect.SelectBody;
        // Exactly one column and one clause, the INTO, are expected; anything extra means the
        // SELECT is not the shape this helper produced.
        if (body.Columns.Count != 1 ||
            body.SelectBodyClauses.Count != 1)
        {
            return;
        }
        if (body.SelectBodyClauses[0] is not SqlInto intoClause ||
            intoClause.Arguments is not { Count: 1 })
        {
            return;
        }
        value = body.Columns[0];
        // The target is read only when the INTO argument is a regular argument; otherwise it stays
        // null and TryBuildCall fails.
        target = FunctionArgumentUtils.ToRegularArgument(
            intoClause.Arguments[0])?.Expr;
    }

    private static SfCall? BuildSelectCall(
        SqlSelect? transformedSelect,
        SqlFunctionExpr? originalCall,
        TSqlToSnowContext ctx)
    {
        if (transformedSelect is null || originalCall is null)
        {
            return null;
        }

        ReadSelectInto(
            transformedSelect, out var value, out var target);
        // Failure at any step yields null so the caller can keep the statement unchanged.
        return TryBuildCall(
            originalCall, value, target, ctx,
            out var callStatement)
            ? callStatement
            : null;
    }

    private static bool HasDefaultKeywordArgument(SqlFunctionExpr call)
    {
        // One DEFAULT argument anywhere is enough to reject the whole call.
        foreach (var arg in call.ArgumentList.Arguments)
        {
            if (TSqlExecuteProcedureUtilities.IsDefaultKeywordArgument(arg))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A SELECT qualifies when it has no start options and no body
    /// clauses, and its single column is a
    /// <c>TSqlLocalVariableAssignExpression</c> whose variable is a
    /// <c>TSqlAtNameExpr</c>, whose operator is <c>=</c> and whose
    /// expression is a SqlFunctionExpr.
    /// </summary>
    private static bool TryRecognizeSelect(
        SqlSelect select,
        [NotNullWhen(true)] out SqlFunctionExpr? call)
    {
        call = null;
        // Start options such as DISTINCT or TOP, or any clause like FROM or WHERE, would change
        // what the assignment means, so only the bare SELECT @x = f(args) qualifies.
        if (select.SelectBody is not { } body ||
            body.StartOptions is not { Count: 0 } ||
            body.SelectBodyClauses is not { Count: 0 } ||
            body.Columns is not { Count: 1 } ||
            body.Columns[0] is not TSqlLocalVariableAssignExpression
                {
                    Variable: TSqlAtNameExpr,
                    Operator: { Kind: Operator.Assignment },
                    Expression: SqlFunctionExpr funcCall,
                })
        {
            return false;
        }
        call = funcCall;
        return true;
    }
}
