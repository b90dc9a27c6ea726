namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Oracle CALL dialect: procedures use the base <c>CALL proc(args)</c> rendering; a scalar function is
/// selected from <c>DUAL</c>, and a table function is read through <c>TABLE(…)</c>, since Oracle has
/// no FROM-less SELECT and no bare table-function reference.
/// </summary>
internal sealed class OracleCallDialect : CallStatementDialect
{
    protected override string RenderFunctionCall(ExecStatement statement) =>
        statement.Shape == ExecCallShape.TableFunction
            ? $"SELECT * FROM TABLE({ExecStatementDialectBase.RenderInvocation(statement)})"
            : $"SELECT {ExecStatementDialectBase.RenderInvocation(statement)} FROM DUAL";
}
