/*
 * Extends the projection context with the PowerCenter folder being projected.
 */
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

public interface IInfPcDagProjectionContext : IDagProjectionContext
{
    InfPcFolder Folder { get; }
}
