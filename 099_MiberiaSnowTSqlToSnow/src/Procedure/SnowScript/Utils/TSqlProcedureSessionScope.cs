using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Keeps the caller's values of session parameters (<c>LOCK_TIMEOUT</c>,
/// <c>DATE_INPUT_FORMAT</c>) across a migrated procedure body. Before the body
/// each value is read with <c>SHOW PARAMETERS</c> and saved in a variable. It is
/// set back after the body, before each <c>RETURN</c> that leaves the procedure,
/// and in a <c>WHEN OTHER</c> handler that re-raises the error:
///
/// <code>
/// EXECUTE IMMEDIATE 'SHOW PARAMETERS LIKE ''&lt;name&gt;'' IN SESSION';
/// LET &lt;variable&gt; VARCHAR := (SELECT "value" FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())));
/// BEGIN
///     &lt;compiled body&gt;
/// EXCEPTION
///     WHEN OTHER THEN
///         EXECUTE IMMEDIATE 'ALTER SESSION SET &lt;name&gt; = ' || &lt;variable&gt;;
///         RAISE;
/// END;
/// EXECUTE IMMEDIATE 'ALTER SESSION SET &lt;name&gt; = ' || &lt;variable&gt;;
/// </code>
///
/// A text value is quoted in the restoring statement. A returned value that the
/// restore could change is spilled into a variable before the restore.
/// </summary>
public static class TSqlProcedureSessionScope
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// The name is quoted so it matches the lower-case column that SHOW PARAMETERS returns.
    /// </summary>
    private const string ShowValueColumn = "\"value\"";
    /// <summary>
    /// This name is shared by every spilled return value.
    /// </summary>
    private const string ReturnValueVariable = "SSC_RETURN_VALUE";

    public const string LockTimeoutParameterName = "LOCK_TIMEOUT";
    public const string DateInputFormatParameterName = "DATE_INPUT_FORMAT";

    private static readonly ScopedParameter LockTimeout = new(
        LockTimeoutParameterName, "SSC_CALLER_LOCK_TIMEOUT", IsText: false);

    private static readonly ScopedParameter DateInputFormat = new(
        DateInputFormatParameterName, "SSC_CALLER_DATE_INPUT_FORMAT", IsText: true);

    /// <summary>
    /// Whether the current procedure's body is wrapped. The procedure must be
    /// migrated to Snowflake Scripting, contain no <c>GOTO</c>, and not run as
    /// owner. It must also declare either no <c>EXECUTE AS</c> clause or
    /// <c>EXECUTE AS CALLER</c>.
    /// </summary>
    public static bool IsAdmitted(TSqlToSnowContext context)
    {
        // A null context is never admitted.
        return context is not null
            && context.IsInsideProcedure
            && context.ShouldMigrateToSnowScript
            && !context.IsInsideProcedureWithAnyGoto
            && !context.ProcedureExecutedAsOwner
            && (!context.ProcedureHasExecuteAsClause || context.ProcedureExecutedAsCaller);
    }

    /// <summary>
    /// Whether every <c>EXECUTE AS</c> clause the procedure declares is
    /// <c>CALLER</c>. This covers clauses given directly and those in a
    /// <c>WITH</c> option list.
    /// </summary>
    public static bool AdmitsExecuteAs(SqlCreateProcedure procedure)
    {
        foreach (var characteristic in procedure.RoutineCharacteristics)
        {
            if (characteristic is TSqlWithProcedureOption withOptions)
            {
                foreach (var option in withOptions.ProcedureOption)
                {
                    if (!IsCallerOrNotExecuteAs(option))
                        return false;
                }
                // An option list is judged only by its members and is not checked again as a
                // characteristic itself.
                continue;
            }

            if (!IsCallerOrNotExecuteAs(characteristic))
                return false;
        }

        // A procedure with no characteristics is admitted.
        return true;
    }

    private static bool IsCallerOrNotExecuteAs(ISqlRoutineCharacteristic characteristic)
    {
        // The && binds tighter than ||. A characteristic passes if it is not an EXECUTE option, or
        // if its clause is a single name equal to Caller in any letter case.
        return characteristic is not TSqlExecuteOption executeOption
            || executeOption.Clause is TSqlSingleNameExpr clause
            && clause.GetName(NameFormat.Populate)
                .Equals("Caller", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Wraps a procedure body, restoring the session before each return it
    /// contains that leaves the procedure.
    /// </summary>
    public static SfCompoundStat Wrap(SfCompoundStat body, bool lockTimeout, bool dateInputFormat)
    {
        var parameters = new List<ScopedParameter>();

        if (lockTimeout)
            parameters.Add(LockTimeout);

        if (dateInputFormat)
            parameters.Add(DateInputFormat);

        // When no parameter is requested, the body is returned unchanged and gets no save, restore
        // or handler.
        if (parameters.Count == 0)
            return body;

        // A body with its own handler is nested, so the restoring handler also
        // catches what that handler raises.
        var block = body.Exception.HasValue
            ? Sf.CompoundStat(
                null,
                Sequence.Create<ISqlStatement>(Sf.Stat(Sf.CompoundStat(null, body.Statements, body.Exception.Value, null), true)),
                RestoreAndRaiseSection(parameters),
                null)
            : Sf.CompoundStat(null, body.Statements, RestoreAndRaiseSection(parameters), null);

        // Returns get their restore after the handler is attached. The handler and the trailing
        // restore contain no RETURN, so only returns from the body are rewritten.
        block = RestoreBeforeEachReturn(block, parameters);

        var result = new List<ISqlStatement>();

        // Each SHOW is immediately followed by its save. LAST_QUERY_ID refers to the latest query,
        // so running both SHOWs before either save would read the wrong result.
        foreach (var parameter in parameters)
        {
            result.Add(ShowParameterStatement(parameter));
            result.Add(SaveCallerValueStatement(parameter));
        }

        result.Add(Sf.Stat(block, true));
        result.AddRange(RestoreStatements(parameters));

        // The declare section and end label stay on the outer block. The original handler, if any,
        // now lives inside the nested block, so the outer block has none.
        return Sf.CompoundStat(
            body.DeclareSection.Value,
            Sequence.Create<ISqlStatement>(result),
            null,
            body.EndLabelName.Value);
    }

    /// <summary>
    /// Puts the restore before each <c>RETURN</c> in the block. A return inside
    /// an <c>EXECUTE</c> or a nested procedure definition does not leave the
    /// procedure and is left as it is.
    /// </summary>
    private static SfCompoundStat RestoreBeforeEachReturn(
        SfCompoundStat block, IReadOnlyList<ScopedParameter> parameters)
    {
        var visitor = new ReplaceSearcher();

        visitor.Spec =
            RSpec<ReplaceState>.New((TSqlStat statement, ReplaceState state) =>
                RestoreBeforeWrapped(statement, statement, state, parameters))
            | RSpec<ReplaceState>.New((SfStat statement, ReplaceState state) =>
                RestoreBeforeWrapped(statement, statement, state, parameters))
            | RSpec<ReplaceState>.New((SqlReturnStatement statement, ReplaceState state) =>
                RestoreBeforeUnwrapped(statement, state, parameters));

        // Post-order visits a wrapper after the RETURN it holds. The unwrapped handler leaves such
        // a return unchanged so the restore is inserted only once, by the wrapper.
        visitor.Execute(ref block, Traversal.PostOrder);

        return block;
    }

    private static SqlStat[] RestoreBeforeWrapped(
        SqlStat statement,
        ISqlStatementWithTermination wrapper,
        ReplaceState state,
        IReadOnlyList<ScopedParameter> parameters)
    {
        return wrapper.GetStatement() is SqlReturnStatement returnStatement && LeavesTheProcedure(state)
            ? RestoreBeforeReturn(statement, returnStatement, parameters)
            : [statement];
    }

    /// <summary>
    /// A return directly inside a statement wrapper is handled when the wrapper
    /// is visited.
    /// </summary>
    private static SqlStat[] RestoreBeforeUnwrapped(
        SqlReturnStatement statement,
        ReplaceState state,
        IReadOnlyList<ScopedParameter> parameters)
    {
        var parent = state.Parent;

        // A return held by a wrapper is skipped here, because RestoreBeforeWrapped handles it and
        // a second insertion would duplicate the restore.
        return parent is TSqlStat or SfStat || !LeavesTheProcedure(state)
            ? [statement]
            : RestoreBeforeReturn(statement, statement, parameters);
    }

    private static SqlStat[] RestoreBeforeReturn(
        SqlStat statement,
        SqlReturnStatement returnStatement,
        IReadOnlyList<ScopedParameter> parameters)
    {
        // A value the restore cannot change is returned as it is; any other value
        // is spilled into a variable before the restore.
        if (returnStatement.ReturnValue.Value is not SqlExpr value || IsComputed(value))
            return [..RestoreStatements(parameters), statement];

        var localVariableAssignExpression = Sql.LocalVariableAssignExpression(
            assignment: Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            value: value);

        // VARIANT lets the spill variable hold a return value of any type.
        var localVariableDeclare = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(ReturnValueVariable) }),
            Sql.DataTypeAttribute(Sql.VariantType()),
            localVariableAssignExpression);

        var statements = new List<ISqlStatement>
        {
            Sf.Stat(Sf.InlineDeclaration(localVariableDeclare), true),
        };

        statements.AddRange(RestoreStatements(parameters));

        statements.Add(Sf.Stat(Sql.ReturnStatement(Sql.SingleNameExpr(ReturnValueVariable)), true));

        // Each spill gets its own block, so reusing the same variable name for several returns
        // does not produce duplicate declarations in one scope.
        var block = Sf.CompoundStat(
            null,
            Sequence.Create<ISqlStatement>(statements),
            null,
            null);

        // The original statement's comments move to the block that replaces it.
        return
        [
            Sf.Stat(block, true).AddOriginalComments(
                statement.CopyNodeComments(EmbeddedCommentsBehavior.All)),
        ];
    }

    private static bool LeavesTheProcedure(ReplaceState state)
    {
        // A return inside an EXECUTE or a nested procedure definition does not
        // leave this procedure.
        foreach (var parent in state.GetParents())
        {
            // Any ancestor of either kind counts, however deeply the return is nested within it.
            if (parent is SqlExecute or SfNestedProcedureDefinition)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Whether the returned value is not affected by the restore: a literal, a
    /// name, a host parameter, or <c>TABLE</c> over a single name.
    /// </summary>
    private static bool IsComputed(SqlExpr value)
    {
        // Literals, names, host parameters and TABLE over a single name are returned without a
        // spill. Every other expression is spilled.
        switch (value)
        {
            case ISqlLiteral or SqlSingleNameExpr or SqlHostParameterName:
                return true;
            case SqlFunctionExpr function:
                // TABLE qualifies only with exactly one argument, and only when that argument is a
                // regular one holding a single name.
                return Miberia.Snow.Common.FunctionArgumentUtils.CompareFunctionName(function, "TABLE", StringComparison.OrdinalIgnoreCase)
                    && function.ArgumentList.Arguments is { Count: 1 } arguments
                    && Miberia.Snow.Common.FunctionArgumentUtils.ToRegularArgument(arguments[0])?.Expr is SqlSingleNameExpr;
            default:
                return false;
        }
    }

    private static SqlExceptionHandlerSection RestoreAndRaiseSection(
        IReadOnlyList<ScopedParameter> parameters)
    {
        var statements = new List<ISqlStatement>();

        statements.AddRange(RestoreStatements(parameters));
        // RAISE with no argument re-raises the caught error, so the caller still sees the original
        // failure after the session is restored.
        statements.Add(Sf.Stat(Sf.Raise(), true));

        return Sql.ExceptionHandlerSection(
            DeclareOrExceptionKeyword.Exception,
            exceptionHandlers:
            [
                Sql.ExceptionHandler(
                    when: true,
                    Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()),
                    then: true,
                    Sequence.Create<ISqlStatement>(statements)),
            ]);
    }

    private static SfStat ShowParameterStatement(ScopedParameter parameter)
    {
        // The statement text is a string literal, so its quotes are doubled.
        var query = $"SHOW PARAMETERS LIKE ''{parameter.Name}'' IN SESSION";

        var execute = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(Sql.LiteralExpr(query)));

        return Sf.Stat(execute, true);
    }

    private static SfStat SaveCallerValueStatement(ScopedParameter parameter)
    {
        var showColumn = Sql.SingleNameExpr(ShowValueColumn);
        var lastQueryId = Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), argumentList: null);

        var resultScan = Sql.FunctionExpr(
            Sql.SingleNameExpr("RESULT_SCAN"),
            Sql.ArgumentList([Sql.Argument(lastQueryId)]));

        var fromClause = Sql.FromClause(
            from: true,
            Sequence.Create<SqlFromElement, SqlComma>(
                Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"), Sql.ArgumentList([Sql.Argument(resultScan)]))));

        var q = Sql.Select(Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(showColumn),
            Sequence.Create<SqlSelectBodyClause>(fromClause)));

        var storage = Sql.LocalVariableAssignExpression(
            assignment: Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            value: Sql.SubQuery(q, true, true));

        var localVariableDeclare = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(parameter.CallerValueVariable) }),
            Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
            storage);

        return Sf.Stat(Sf.InlineDeclaration(localVariableDeclare), true);
    }

    private static IEnumerable<SfStat> RestoreStatements(IReadOnlyList<ScopedParameter> parameters)
    {
        foreach (var parameter in parameters)
            yield return RestoreStatement(parameter);
    }

    private static SfStat RestoreStatement(ScopedParameter parameter)
    {
        // The restore is built as run-time concatenation because the saved value is known only
        // when the procedure runs. The SQL literal text uses doubled quotes.
        var prefix = $"ALTER SESSION SET {parameter.Name} = ";

        // A text value is wrapped in quotes and a numeric one is not. For example, a saved format
        // YYYY-MM-DD yields ALTER SESSION SET DATE_INPUT_FORMAT = 'YYYY-MM-DD', while a saved
        // timeout 43200 yields ALTER SESSION SET LOCK_TIMEOUT = 43200.
        var value = parameter.IsText
            ? Sql.Concatenation(
                Sql.Concatenation(Sql.LiteralExpr($"{prefix}''"), Sql.SingleNameExpr(parameter.CallerValueVariable)),
                Sql.LiteralExpr("''"))
            : Sql.Concatenation(Sql.LiteralExpr(prefix), Sql.SingleNameExpr(parameter.CallerValueVariable));

        var execute = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(value));

        return Sf.Stat(execute, true);
    }

    private sealed record ScopedParameter(string Name, string CallerValueVariable, bool IsText);
}
