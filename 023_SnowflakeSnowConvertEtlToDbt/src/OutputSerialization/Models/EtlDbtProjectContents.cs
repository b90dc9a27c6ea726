using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;

/// <summary>
/// ProjectHeaderComment defaults to empty; a null MartsOnSchemaChange leaves the setting
/// unspecified.
/// </summary>
public record EtlDbtProjectContents(IEnumerable<IDbtArtifact> DbtArtifacts, string ProjectHeaderComment = "", string? MartsOnSchemaChange = null)
{
    // No artifacts: the empty contents IDbtProjectStructureWriter creates a bare project with.
    public EtlDbtProjectContents() : this([]) { }
}
