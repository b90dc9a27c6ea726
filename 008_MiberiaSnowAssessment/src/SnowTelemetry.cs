/*
 * Gathers assessment metadata for upload after an assessment. AddReport records report paths under
 * the reports folder. SendInformation is skipped in the lightweight build; otherwise it merges
 * summary fields and per-node external rule counts into a concurrent map where the first value for
 * a key wins. It then copies the recorded reports that exist into the code model writer's folder
 * and hands the map to the writer as custom properties when the map is not empty.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using System.IO.Abstractions;

namespace Miberia.Snow.Assessment;

[Export(typeof(ISnowTelemetry))]
[Export(typeof(IDataRecipient))]
public class SnowTelemetry : ISnowTelemetry, IDataRecipient
{
	private readonly IAssessmentConfiguration configuration;
	private readonly IAssessmentWriterModel writerModel;
	private readonly ICodeModelWriter codeModelWriter;
	private readonly ILogger logger;
	private readonly IMigrationDataService migrationDataService;
	private readonly IFileSystem fileSystem;
	private readonly bool isLightWeightVersion;

	[ImportingConstructor]
	public SnowTelemetry(AssessmentSetup setup,
		ICodeModelWriter codeModelWriter,
		IAssessmentConfigurationProvider? configurationProvider,
		IAssessmentWriterModel writerModel,
		IMigrationDataService migrationDataService,
		ILogger logger,
		IFileSystem fileSystem,
		[Import("IsLightWeightVersion", AllowDefault = true)]
		bool isLightWeightVersion = false)
	{
		this.codeModelWriter = codeModelWriter;
		// Both a missing provider and a provider with no Configuration end construction with
		// ArgumentNullException.
		if (configurationProvider?.Configuration is not { } configuration)
		{
			throw new ArgumentNullException(nameof(configurationProvider));
		}
		this.configuration = configuration;
		this.writerModel = writerModel;
		this.logger = logger;
		ReportsToUpload = new List<(ReportKind, string)>();
		this.migrationDataService = migrationDataService;
		this.fileSystem = fileSystem;
		this.isLightWeightVersion = isLightWeightVersion;
		Data = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
	}

	private List<(ReportKind Report, string Path)> ReportsToUpload { get; }

	private System.Collections.Concurrent.ConcurrentDictionary<string, string> Data { get; }

	public void AddReport(ReportKind report, string reportName)
	{
		// The full path is fixed when the report is added, using the reports folder at that
		// moment.
		var reportPath = Path.Combine(migrationDataService.ReportsPath, reportName);
		ReportsToUpload.Add((report, reportPath));
	}

	public void SendInformation(IAssessmentModeModel model, IAssessmentSummary summary)
	{
		// Returns before logging, so the lightweight build gathers, copies and sends nothing.
		if (isLightWeightVersion) return;
		logger.LogInformation("Uploading metadata");
		AddSummaryData(summary);
		AddExternalRules(model);
		CopyReportsToAssessmentModelDirectory();

		var shouldSkipSendingData = Data.Count == 0;
		if (shouldSkipSendingData) return;
		codeModelWriter?.PostDisposeCodeModelWriter.AddCustomProperties(Data);
	}

	private void AddExternalRules(IAssessmentModeModel model)
	{
		var hasExternalRules = writerModel.TryEnumerateInventory<ExternalRuleInfo>(ReportKind.ExternalRules, model, out var externalRules);
		if (!hasExternalRules) return;

		foreach (var externalRule in externalRules)
		{
			var key = externalRule.NodeType;
			// Each node type adds two keys, and a repeated node type keeps the first rule's
			// values.
			Data.TryAdd($"{key}_ExternalRuleAmount", externalRule.Amount.ToString());
			Data.TryAdd($"{key}_ExternalRuleExecuted", externalRule.Executed.ToString());
		}
	}

	private void AddSummaryData(IAssessmentSummary summary)
	{
		writerModel.EnumerateInventory(summary, configuration.ReportFieldDefinition.CsvFields, (key, value) =>
		{
			Data.TryAdd(key.Key, value);
			// Intentional. We don't care above the result of the 'TryAdd',
			// this method is saturated and we can't track if there exists a key twice or more.
		});
	}

	private void CopyReportsToAssessmentModelDirectory()
	{
		foreach (var report in ReportsToUpload)
		{
			// Reports that are not on disk are skipped. The two-argument copy does not overwrite,
			// so a file with the same name already in the destination makes it throw.
			if (fileSystem.File.Exists(report.Path))
				fileSystem.File.Copy(report.Path, Path.Combine(codeModelWriter.Path, Path.GetFileName(report.Path)));
		}
	}
}
