using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.Bindings;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Gets the dbt project naming conventions used when the consolidated workload shape is active.
/// </summary>
[Export(typeof(IWorkloadDbtProjectNameProvider))]
public class WorkloadDbtProjectNameProvider : IWorkloadDbtProjectNameProvider
{
    /// <inheritdoc />
    public string ProjectFolderName => WorkloadDbtProjectNaming.FolderName;
}
