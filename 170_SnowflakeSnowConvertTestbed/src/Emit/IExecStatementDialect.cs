/*
 * Renders an exec statement as text for one dialect.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public interface IExecStatementDialect
{
    string RenderStatement(ExecStatement statement);
}
