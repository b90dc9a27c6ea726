/*
 * Provides minimal implementations that let an orchestration conversion run without a real
 * assessment backend. NamedOrchestratorTask is an orchestrator that carries only a name and a
 * description. EtlAssessmentFileBuilder hands out a new PipelineAssessmentBuilder for each
 * pipeline element and discards every replatform and EWI entry. PackageConversionContext wires
 * that builder and a file system service into the base conversion context, then sets the
 * orchestrator name.
 */
using App.Resources;
using Miberia.Snow.Issues;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace AssessmentAdapters;

/// <summary>
/// GetLinks and GetInnerTasks both return empty arrays, so any traversal treats this orchestrator
/// as a leaf.
/// </summary>
internal sealed record NamedOrchestratorTask(string TaskName, string TaskDescription) : IEtlOrchestrator
{
	public string GetName() => TaskName;

	public string GetDescription() => TaskDescription;

	public IEnumerable<IEtlOrchestratorTaskLink> GetLinks() => Array.Empty<IEtlOrchestratorTaskLink>();

	public IEnumerable<IEtlOrchestratorTask> GetInnerTasks() => Array.Empty<IEtlOrchestratorTask>();
}

internal sealed class EtlAssessmentFileBuilder : IEtlAssessmentBuilderForFile
{
	/// <summary>
	/// The name and description are ignored, and each call returns a fresh builder.
	/// </summary>
	public IEtlAssessmentBuilderForPipelineContainer CreateBuilderForPipelineElement(string name, string description)
		=> new PipelineAssessmentBuilder();
	/// <summary>
	/// Returns without recording anything, so entries registered here never reach an assessment.
	/// </summary>
	public void RegisterReplatformEntry(string taskName, string taskType, string sourceName, Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus status, IssueName[] issues, string category = "N/A", string details = "", string? declarationName = null, string? displayName = null) { }
	public void RegisterEwiEntry(string taskName, IssueName issue, params object[] args) { }
}

internal sealed class PackageConversionContext : OrchestrationConversionContext
{
	/// <summary>
	/// The input directory is the package's parent directory, falling back to a string-table value
	/// when GetDirectoryName returns null, as it does for a root path.
	/// </summary>
	internal PackageConversionContext(string packagePath,
		string outputPath,
		string packageName,
		string orchestratorName)
		: base(packagePath,
			new MigrationPathInfo(Path.GetDirectoryName(packagePath) ?? StringTable.GetString206(), outputPath, packageName, false),
			new EtlAssessmentFileBuilder(),
			packageName,
			new Snowflake.SnowConvert.EtlToDbt.FileSystem.FileSystemService(),
			null)
	{
		// The base constructor takes no orchestrator name, so it can only be set once construction
		// has finished.
		SetOrchestratorName(orchestratorName);
	}
}
