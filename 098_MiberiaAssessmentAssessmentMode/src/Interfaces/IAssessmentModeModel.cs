/*
 * Holds the assessment results: code model reader and writer, detailed and per-node conversion
 * entries, the general summary and the elements inventory. Internal members add entries and
 * element rows with line counts and success flags, save conversion rate data, and roll back one
 * scope. Object summaries are built from a caller's key selector over detailed entries, and
 * additional details are changed through a caller-supplied action.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentModeModel
{
	ICodeModelReader CodeModelReader { get; }
	ICodeModelWriter CodeModelWriter { get; }
	IEnumerable<IDetailedConversionEntry> DetailedConversionEntries { get; }
	IEnumerable<IReadOnlyDictionary<string, string>> EnumeratePersistedAdditionalDetails();
	GeneralSummary GeneralSummary { get; }
	IEnumerable<NodeConversionEntry> ConversionEntries { get; }
	ElementsInventory ElementsInventory { get; }

	/// <summary>
	/// Internal members can be called only from within this assembly, so outside code reads the
	/// model but does not fill it.
	/// </summary>
	internal void SaveConversionRateInformation();

	internal void RollbackInformation(AssessmentScope scope);

	IEnumerable<ObjectSummary> GetObjectSummaryByCriteria(Func<IDetailedConversionEntry, object> keySelector);
	internal void AddDetailedConversionEntry(IDetailedConversionEntry detailedConversionEntry);
	internal void AddConversionEntry(NodeConversionEntry conversionEntry);
	internal void AddElementEntry(string grammarElement, string category, string topLevelObject, string fileType, int totalLoc, int notConvertedLoc, bool wasSuccessful, bool wasSuccessfulSelf, string fileId = "");
	void UpdateDetailedEntryAdditionalDetails(IDetailedConversionEntry entry, Action<AdditionalDetails> mutate);
}
