using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// Processes PowerCenter mapping DAGs into dbt artifacts.
/// </summary>
public interface IInfPcMappingProcessor
{
    /// <summary>
    /// Processes the DAG and produces dbt artifacts for the mapping.
    /// </summary>
    IEnumerable<IDbtArtifact> Process(InfPcMappingProcessRequest request);
}
