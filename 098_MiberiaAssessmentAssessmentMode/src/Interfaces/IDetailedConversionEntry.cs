/*
 * Read view of one assessed object: type, embedding, error and warning counts, character and line
 * details per conversion result, scopes, file, rates and grammar classification. Only
 * ConversionErrors and CodeUnitCategory are writable.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IDetailedConversionEntry
{
	/// <summary>
	/// Default interface member: an implementation that does not define it reports 0.
	/// </summary>
	int StoreRowId => 0;
	string NodeType { get; }
	bool IsEmbedded { get; }
	ConversionSummaryEntry NodeConversionSummary { get; }
	int ParsingErrors { get; }
	int Warnings { get; }
	int ConversionErrors { get; set; }
	Dictionary<ConversionResult, CharacterConversionSummaryEntry> CategorizedCharacterDetails { get; }
	Dictionary<ConversionResult, LineConversionSummaryEntry> CategorizedLineDetails { get; }
	AdditionalDetails AdditionalDetails { get; }
	List<AssessmentScope> Scopes { get; }
	string FileName { get; }
	double CharacterConversionRate { get; }
	double LoCConversionRate { get; }
	ConversionResult ConversionResult { get; }
	int SuccessLoC { get; }
	string CodeUnitCategory { get; set; }
	string GrammarElement { get; }
}
