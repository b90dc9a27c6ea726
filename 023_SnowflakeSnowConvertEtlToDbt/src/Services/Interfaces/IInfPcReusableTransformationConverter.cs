using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Converts reusable PowerCenter transformations. Dedup is driven by
/// <see cref="IInfPcReusableTransformationTracker"/>.
/// </summary>
public interface IInfPcReusableTransformationConverter
{
    /// <summary>
    /// Deduplication happens through the reusable transformation tracker, so repeated inputs emit
    /// one macro.
    /// </summary>
    void ConvertReusableTransformations(
        IEnumerable<InfPcTransformation> transformations,
        InfPcMappletConversionContext context);
}
