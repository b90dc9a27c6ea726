using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// Processes PowerCenter repositories, folders, mappings, and sessions into dbt artifacts.
/// </summary>
public interface IInfPcRepositoryConverter
{
    /// <param name="source">The parsed PowerCenter source.</param>
    /// <param name="powerMart">The PowerMart instance containing the repositories.</param>
    /// <param name="outputDir">Target directory for generated files.</param>
    /// <returns>True if any folder contained sessions (regular packages mode), false otherwise (macro-only packages mode).</returns>
    bool ConvertRepositories(
        InfPcSource source,
        InfPcPowrmart powerMart,
        string outputDir,
        AstSourceBuilder builder
    );
}
