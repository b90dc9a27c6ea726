using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Snowflake CALL dialect: a table-valued function has no CALL form and becomes a <c>SELECT</c> over
/// <c>TABLE(…)</c> built on <see cref="ExecStatementDialectBase.RenderInvocation"/>; other calls use the base rendering.
/// </summary>
internal sealed class SnowflakeCallDialect : CallStatementDialect
{
    /// <summary>
    /// A table function has no CALL form, so it is wrapped as SELECT * FROM TABLE(...) around the
    /// shared invocation text.
    /// </summary>
    protected override string RenderFunctionCall(ExecStatement statement) =>
        statement.Shape == ExecCallShape.TableFunction
            ? $"SELECT * FROM TABLE({ExecStatementDialectBase.RenderInvocation(statement)})"
            : base.RenderFunctionCall(statement);
}

/// <summary>
/// SQL Server EXEC dialect: <c>EXEC proc</c>, or <c>EXEC proc p = 'v', o = NULL OUTPUT</c> for an
/// argumented call. OUTPUT args render as <c>NULL</c>.
/// </summary>
internal sealed class SqlServerExecDialect : ExecStatementDialectBase
{
    /// <summary>
    /// With no arguments only the target is emitted, avoiding a trailing space after the name.
    /// </summary>
    protected override string RenderProcedureCall(ExecStatement statement) =>
        statement.Args.Count == 0
            ? $"EXEC {statement.CallTarget}"
            : $"EXEC {statement.CallTarget} {string.Join(", ", statement.Args.Select(RenderArg))}";

    /// <summary>
    /// Output arguments pass NULL with the OUTPUT keyword instead of a scalar value, since the call
    /// supplies no input for them.
    /// </summary>
    private static string RenderArg(ExecArg arg) =>
        arg.Kind == ExecArgKind.Output
            ? $"{arg.Name} = NULL OUTPUT"
            : $"{arg.Name} = {ExecStatementDialectBase.RenderScalar(arg)}";
}
