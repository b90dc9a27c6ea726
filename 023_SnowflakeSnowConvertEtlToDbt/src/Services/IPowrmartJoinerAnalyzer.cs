/*
 * Given a joiner instance, returns a named pair of master and detail transformation names.
 */
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IPowrmartJoinerAnalyzer
{
    (string MasterTransformation, string DetailTransformation) DetermineMasterAndDetailTransformations(
        InfPcInstanceElement joinerInstance);
}
