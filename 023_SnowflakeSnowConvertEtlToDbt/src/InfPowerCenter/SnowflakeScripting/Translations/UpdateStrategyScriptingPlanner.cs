using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Scripting helpers for update strategy transformations: the operation set of an update
/// strategy expression, the conventional <see cref="ControlColumnName"/> column and the
/// builtin values for each operation.
/// </summary>
internal static class UpdateStrategyScriptingPlanner
{
    /// <summary>
    /// Column name the control-column dispatch reads; the double trailing underscore keeps it apart
    /// from ordinary mapping port names.
    /// </summary>
    public const string ControlColumnName = "etl_dml_operation__";

    /// <summary>
    /// Returns the operation flags an update strategy expression can yield; a null, empty or
    /// whitespace expression counts as INSERT only.
    /// </summary>
    public static UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations AnalyzeOperations(string expression)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            return UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Insert;
        }

        // The analyzer counts a two-argument IIF's implicit else as INSERT.
        return UpdateStrategyExpressionAnalyzer.AnalyzeExpression(expression);
    }

    public static bool IsControlColumnDispatch(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations)
        => InfPcUpdateStrategyTranslatorBase.IsControlColumnDispatch(operations);

    /// <summary>
    /// Update plus reject with no insert or delete. For example Update|Reject gives true, while
    /// Update|Insert|Reject gives false.
    /// </summary>
    public static bool IsRejectControlColumnDispatch(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations)
    {
        // True when the only operations are update and reject.
        return operations.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject)
            && (operations & ~UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject)
                == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update;
    }

    /// <summary>
    /// True when deletes are combined with other operations, but not with both inserts and
    /// updates (for example <c>IIF(cond, DD_DELETE)</c>, whose implicit else is an insert).
    /// </summary>
    public static bool IsUnsupportedDeleteCombination(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations)
    {
        // Reject is removed first so it never affects which delete combinations count as
        // unsupported.
        var strategyOnly = operations & ~UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject;

        // Delete alone is allowed, and so is delete with both insert and update. Delete|Insert or
        // Delete|Update is unsupported, with or without reject.
        return strategyOnly.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Delete)
            && strategyOnly != UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Delete
            && (!strategyOnly.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Insert)
                || !strategyOnly.HasFlag(UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update));
    }

    public static SqlExpr UpdateBuiltin() => UpdateStrategyHelper.GetUpdateBuiltinExpression();

    public static SqlExpr InsertBuiltin() => UpdateStrategyHelper.GetInsertBuiltinExpression();

    public static SqlExpr DeleteBuiltin() => UpdateStrategyHelper.GetDeleteBuiltinExpression();

    /// <summary>
    /// A new literal 3 tagged with a REJECT block comment. Each call builds a new node, so the
    /// comment is never shared between expressions.
    /// </summary>
    public static SqlExpr FreshRejectBuiltin()
    {
        return SqlEmit.Instance.LiteralExpr(3)
            .ApplyToComments(null, null, c => c.Add(SqlEmit.Instance.BlockComment("REJECT")));
    }

    /// <summary>
    /// Normalizes a translated control-column expression. A three-argument <c>IFF</c> becomes a
    /// <c>CASE</c> (a bare port condition becomes <c>port &lt;&gt; 0</c>, a <c>NULL</c> else becomes
    /// INSERT). A <c>DECODE</c> is rebuilt without opcode comments, with an INSERT default appended
    /// when its argument count is odd.
    /// </summary>
    public static SqlExpr NormalizeControlColumnCase(SqlExpr translatedExpression)
    {
        // Expressions that are not function calls, such as a bare literal opcode, are returned as
        // they are.
        if (translatedExpression is not SqlFunctionExpr function)
        {
            return translatedExpression;
        }

        var functionName = function.GetNodeName();
        if ("IFF".Equals(functionName, StringComparison.OrdinalIgnoreCase))
        {
            // Arguments are unwrapped so the NULL check and the bare-port check see the inner
            // expression and not the argument wrapper.
            var args = function.GetArguments().Select(UnwrapArgument).ToList();
            // IFF calls with any other argument count fall through and are returned unchanged.
            if (args.Count == 3)
            {
                var condition = CoerceBarePortCondition(args[0]);
                var thenValue = args[1];
                // A NULL else would leave the control column NULL, so it becomes INSERT, matching
                // the implicit-insert rule in AnalyzeOperations.
                var elseValue = IsNullLiteral(args[2]) ? InsertBuiltin() : args[2];
                return SqlEmit.Instance.CaseExpr(
                    null,
                    new SqlCaseOption[]
                    {
                        SqlEmit.Instance.CaseWhen(condition, thenValue),
                        SqlEmit.Instance.CaseElse(elseValue),
                    });
            }
        }
        else if ("DECODE".Equals(functionName, StringComparison.OrdinalIgnoreCase))
        {
            // An odd argument count means selector plus search/result pairs with no default, e.g.
            // DECODE(x, 1, a, 2, b) has 5 arguments, so INSERT is appended as the default.
            var isOracleSelector = function.GetArguments().Count() % 2 == 1;
            return StripOpcodeComments(function, appendInsertDefault: isOracleSelector);
        }

        return translatedExpression;
    }

    /// <summary>
    /// Coerces a bare PowerCenter port name (which SQL has no boolean semantics for) into
    /// <c>port &lt;&gt; 0</c>, matching PowerCenter's truthy-non-zero evaluation. Non-bare-port
    /// conditions (real <c>=</c>, <c>AND</c>, <c>IN</c>, etc.) pass through unchanged.
    /// </summary>
    private static SqlExpr CoerceBarePortCondition(SqlExpr condition)
    {
        // Only a single bare name is coerced; qualified names and compound expressions pass
        // through.
        if (condition is not SqlSingleNameExpr)
        {
            return condition;
        }

        return SqlEmit.Instance.Different(
            condition,
            SqlEmit.Instance.LiteralExpr(0));
    }

    private static SqlExpr UnwrapArgument(SqlExpr expr)
    {
        // Anything that is not an SqlArgument is returned as it is.
        return expr is SqlArgument argument ? argument.Expr : expr;
    }

    private static bool IsNullLiteral(SqlExpr expr)
    {
        // A literal whose token is missing does not count as NULL.
        return expr is SqlLiteralExpr literal
            && "NULL".Equals(literal.Literal?.Text, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Rebuilds the function with the same name and arguments, recreating every integer literal
    /// argument so the per-arm opcode comments attached to it are dropped. Other arguments pass
    /// through unchanged.
    ///
    /// When <paramref name="appendInsertDefault"/> is true, an INSERT builtin is appended as the
    /// trailing default argument.
    /// </summary>
    private static SqlExpr StripOpcodeComments(SqlFunctionExpr decode, bool appendInsertDefault)
    {
        // Arguments are unwrapped here and wrapped again below, because FunctionExpr takes an
        // argument list of SqlArgument nodes.
        var args = decode.GetArguments()
            .Select(UnwrapArgument)
            .ToList();

        // The default is appended before the rewrite below, so the INSERT builtin, if it is an
        // integer literal, also loses its comment.
        if (appendInsertDefault)
        {
            args.Add(InsertBuiltin());
        }

        // Recreate integer literals so their opcode comments are not carried over.
        var shiftedArgs = args
            .Select(arg => arg is SqlLiteralExpr literal && int.TryParse(literal.Literal?.Text, out var value)
                ? SqlEmit.Instance.LiteralExpr(value)
                : arg)
            .Select(expr => SqlEmit.Instance.Argument(expr))
            .ToArray();

        // A new function node is built, so the original DECODE node is left untouched.
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr(decode.GetNodeName()),
            SqlEmit.Instance.ArgumentList(shiftedArgs));
    }
}
