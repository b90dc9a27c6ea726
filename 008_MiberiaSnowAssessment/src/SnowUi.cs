/*
 * Forwards summary fields to the execution result under display names. SendInformation asks the
 * writer model to enumerate the summary for the keys listed in Keys. It adds each value under its
 * mapped name, or under the raw key name when no mapping matches.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Dictionary = Dictionary<IAssessmentKey, string>;

[Export(typeof(IDataRecipient))]
public class SnowUi : IDataRecipient
{
	private readonly IAssessmentWriterModel model;
	private readonly ISnowExecutionResult executionResult;
	private readonly IConversionRateModeSelector conversionRateModeSelector;

	[ImportingConstructor]
	public SnowUi(IAssessmentWriterModel model, ISnowExecutionResult executionResult,
		IConversionRateModeSelector conversionRateModeSelector)
	{
		this.model = model;
		this.executionResult = executionResult;
		this.conversionRateModeSelector = conversionRateModeSelector;
	}

	/// <summary>
	/// The map is built anew on each read, so the conversion-rate key name follows the selector's
	/// current ConversionRateKey, and each callback lookup builds another map.
	/// </summary>
	private Dictionary Keys => new()
	{
		{ new AssessmentKey("ConversionSpeed", "0"), "ExecutionSpeed" },
		{ new AssessmentKey("TotalFiles", "0"), "FilesCount" },
		{ new AssessmentKey("Total" + conversionRateModeSelector.ConversionRateKey, "0"), "LOCCoverage" },
		{ new AssessmentKey("TotalParsingErrors", "0"), "ParsingErrors" },
		{ new AssessmentKey("TotalErrors", "0"), "TotalErrors" },
		{ new AssessmentKey("TotalLinesOfCode", "0"), "TotalLOC" },
		{ new AssessmentKey("TotalSize", "0"), "TotalSize" },
		{ new AssessmentKey("ElapsedTime", "0"), "ExecutionTime" },
		{ new AssessmentKey("TotalIdentifiedObjects", "0"), "TotalObjects" },
		{ new AssessmentKey("ObjectConversionRate", "0"), "ObjectsCoverage" },
		{ new AssessmentKey("ExternalRulesCount", "0"), "ExternalRulesCount" },
		{ new AssessmentKey("ExternalRulesExecuted", "0"), "ExternalRulesExecuted" },
	};

	public void SendInformation(IAssessmentModeModel model, IAssessmentSummary summary)
	{
		this.model.EnumerateInventory(summary, Keys.Keys, (key, value) =>
		{
			// The mapped name is used only when the returned key compares equal to one built in
			// Keys.
			executionResult.Add(
				Keys.TryGetValue(key, out var reportKey) ? reportKey : key.Key,
				value
			);
		});
	}
}
