/*
 * Picks the exec statement dialect for a source dialect, which may be null.
 */
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Emit;

public interface IExecStatementDialectResolver
{
    IExecStatementDialect Resolve(SourceDialect? sourceDialect);
}
