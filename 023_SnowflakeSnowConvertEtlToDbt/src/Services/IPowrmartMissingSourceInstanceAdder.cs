/*
 * The mapping is passed by ref, so this may replace the caller's mapping variable.
 */
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IPowrmartMissingSourceInstanceAdder
{
    void AddMissingSourceInstances(InfPcFolder folder, ref InfPcMapping mapping);
}
