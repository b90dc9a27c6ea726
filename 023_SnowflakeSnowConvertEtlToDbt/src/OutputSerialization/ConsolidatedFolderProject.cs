using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>Generated artifacts for one folder dbt workspace.</summary>
public sealed class ConsolidatedFolderProject
{
    /// <summary>Generated projects by mapping name.</summary>
    public Dictionary<string, EtlDbtProjectContents> ArtifactsByMapping { get; } =
        new Dictionary<string, EtlDbtProjectContents>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Generated variables by mapping name.</summary>
    public Dictionary<string, IEnumerable<EtlVariableDefinition>> VariablesByMapping { get; } =
        new Dictionary<string, IEnumerable<EtlVariableDefinition>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Package dependencies consumed by generated mappings.</summary>
    public HashSet<string> PackageReferences { get; } =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Complete override mode and target overrides by mapping name.</summary>
    public Dictionary<string, MappingLocationOverrideMetadata> OverrideMetadataByMapping { get; } =
        new Dictionary<string, MappingLocationOverrideMetadata>(StringComparer.OrdinalIgnoreCase);
}
