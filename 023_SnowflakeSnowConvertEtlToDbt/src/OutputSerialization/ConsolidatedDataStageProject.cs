using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>Artifacts and parameters for one DataStage package project.</summary>
public sealed class ConsolidatedDataStageProject
{
    /// <summary>Generated projects by job name.</summary>
    public Dictionary<string, EtlDbtProjectContents> ArtifactsByJob { get; } =
        new Dictionary<string, EtlDbtProjectContents>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Parameters per job.</summary>
    public Dictionary<string, List<EtlVariableDefinition>> VariablesByJob { get; } =
        new Dictionary<string, List<EtlVariableDefinition>>(StringComparer.OrdinalIgnoreCase);
}
