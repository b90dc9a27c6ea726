namespace Miberia.Snow.HvToSnow;

/// <summary>
/// Report Field Key constants.
/// </summary>
public static class ReportFieldKey
{
	/// <summary>
	/// AnalyzeTableCharacterConversionRate
	/// </summary>
	public const string AnalyzeTableCharacterConversionRate = "AnalyzeTableCharacterConversionRate";
	/// <summary>
	/// AnalyzeTableFullyConvertedOccurrences
	/// </summary>
	public const string AnalyzeTableFullyConvertedOccurrences = "AnalyzeTableFullyConvertedOccurrences";
	/// <summary>
	/// AnalyzeTableLoCConversionRate
	/// </summary>
	public const string AnalyzeTableLoCConversionRate = "AnalyzeTableLoCConversionRate";
	/// <summary>
	/// AnalyzeTableObjectConversionRate
	/// </summary>
	public const string AnalyzeTableObjectConversionRate = "AnalyzeTableObjectConversionRate";
	/// <summary>
	/// AnalyzeTableTotalCharacters
	/// </summary>
	public const string AnalyzeTableTotalCharacters = "AnalyzeTableTotalCharacters";
	/// <summary>
	/// AnalyzeTableTotalConversionErrors
	/// </summary>
	public const string AnalyzeTableTotalConversionErrors = "AnalyzeTableTotalConversionErrors";
	/// <summary>
	/// AnalyzeTableTotalLinesOfCode
	/// </summary>
	public const string AnalyzeTableTotalLinesOfCode = "AnalyzeTableTotalLinesOfCode";
	/// <summary>
	/// AnalyzeTableTotalOccurrences
	/// </summary>
	public const string AnalyzeTableTotalOccurrences = "AnalyzeTableTotalOccurrences";
	/// <summary>
	/// AnalyzeTableTotalParsingErrors
	/// </summary>
	public const string AnalyzeTableTotalParsingErrors = "AnalyzeTableTotalParsingErrors";
	/// <summary>
	/// AnalyzeTableTotalWarnings
	/// </summary>
	public const string AnalyzeTableTotalWarnings = "AnalyzeTableTotalWarnings";
	/// <summary>
	/// ExternalTableCharacterConversionRate
	/// </summary>
	public const string ExternalTableCharacterConversionRate = "ExternalTableCharacterConversionRate";
	/// <summary>
	/// ExternalTableFullyConvertedOccurrences
	/// </summary>
	public const string ExternalTableFullyConvertedOccurrences = "ExternalTableFullyConvertedOccurrences";
	/// <summary>
	/// ExternalTableLoCConversionRate
	/// </summary>
	public const string ExternalTableLoCConversionRate = "ExternalTableLoCConversionRate";
	/// <summary>
	/// ExternalTableObjectConversionRate
	/// </summary>
	public const string ExternalTableObjectConversionRate = "ExternalTableObjectConversionRate";
	/// <summary>
	/// ExternalTableTotalCharacters
	/// </summary>
	public const string ExternalTableTotalCharacters = "ExternalTableTotalCharacters";
	/// <summary>
	/// ExternalTableTotalConversionErrors
	/// </summary>
	public const string ExternalTableTotalConversionErrors = "ExternalTableTotalConversionErrors";
	/// <summary>
	/// ExternalTableTotalLinesOfCode
	/// </summary>
	public const string ExternalTableTotalLinesOfCode = "ExternalTableTotalLinesOfCode";
	/// <summary>
	/// ExternalTableTotalOccurrences
	/// </summary>
	public const string ExternalTableTotalOccurrences = "ExternalTableTotalOccurrences";
	/// <summary>
	/// ExternalTableTotalParsingErrors
	/// </summary>
	public const string ExternalTableTotalParsingErrors = "ExternalTableTotalParsingErrors";
	/// <summary>
	/// ExternalTableTotalWarnings
	/// </summary>
	public const string ExternalTableTotalWarnings = "ExternalTableTotalWarnings";
	/// <summary>
	/// HybridSecondaryIndexesGenerated
	/// </summary>
	public const string HybridSecondaryIndexesGenerated = "HybridSecondaryIndexesGenerated";
	/// <summary>
	/// HybridTablesEvaluated
	/// </summary>
	public const string HybridTablesEvaluated = "HybridTablesEvaluated";
	/// <summary>
	/// HybridTablesSelected
	/// </summary>
	public const string HybridTablesSelected = "HybridTablesSelected";
	/// <summary>
	/// HybridTablesSkipped
	/// </summary>
	public const string HybridTablesSkipped = "HybridTablesSkipped";
	/// <summary>
	/// HybridTablesSkippedAnalyticalNamePattern
	/// </summary>
	public const string HybridTablesSkippedAnalyticalNamePattern = "HybridTablesSkippedAnalyticalNamePattern";
	/// <summary>
	/// HybridTablesSkippedExcludedByPattern
	/// </summary>
	public const string HybridTablesSkippedExcludedByPattern = "HybridTablesSkippedExcludedByPattern";
	/// <summary>
	/// HybridTablesSkippedMissingPrimaryKey
	/// </summary>
	public const string HybridTablesSkippedMissingPrimaryKey = "HybridTablesSkippedMissingPrimaryKey";
	/// <summary>
	/// HybridTablesSkippedModeDisabled
	/// </summary>
	public const string HybridTablesSkippedModeDisabled = "HybridTablesSkippedModeDisabled";
	/// <summary>
	/// HybridTablesSkippedNoMatchingCriterion
	/// </summary>
	public const string HybridTablesSkippedNoMatchingCriterion = "HybridTablesSkippedNoMatchingCriterion";
	/// <summary>
	/// HybridTablesSkippedOther
	/// </summary>
	public const string HybridTablesSkippedOther = "HybridTablesSkippedOther";
	/// <summary>
	/// HybridTablesSkippedSizeLimitExceeded
	/// </summary>
	public const string HybridTablesSkippedSizeLimitExceeded = "HybridTablesSkippedSizeLimitExceeded";
	/// <summary>
	/// HybridTablesSkippedUnsupportedIndexedDataType
	/// </summary>
	public const string HybridTablesSkippedUnsupportedIndexedDataType = "HybridTablesSkippedUnsupportedIndexedDataType";
	/// <summary>
	/// HybridTablesWithSecondaryIndexesGenerated
	/// </summary>
	public const string HybridTablesWithSecondaryIndexesGenerated = "HybridTablesWithSecondaryIndexesGenerated";
	/// <summary>
	/// LoCConversionRate
	/// </summary>
	public const string LoCConversionRate = "LoCConversionRate";
	/// <summary>
	/// MaterializedViewCharacterConversionRate
	/// </summary>
	public const string MaterializedViewCharacterConversionRate = "MaterializedViewCharacterConversionRate";
	/// <summary>
	/// MaterializedViewFullyConvertedOccurrences
	/// </summary>
	public const string MaterializedViewFullyConvertedOccurrences = "MaterializedViewFullyConvertedOccurrences";
	/// <summary>
	/// MaterializedViewLoCConversionRate
	/// </summary>
	public const string MaterializedViewLoCConversionRate = "MaterializedViewLoCConversionRate";
	/// <summary>
	/// MaterializedViewObjectConversionRate
	/// </summary>
	public const string MaterializedViewObjectConversionRate = "MaterializedViewObjectConversionRate";
	/// <summary>
	/// MaterializedViewTotalCharacters
	/// </summary>
	public const string MaterializedViewTotalCharacters = "MaterializedViewTotalCharacters";
	/// <summary>
	/// MaterializedViewTotalConversionErrors
	/// </summary>
	public const string MaterializedViewTotalConversionErrors = "MaterializedViewTotalConversionErrors";
	/// <summary>
	/// MaterializedViewTotalLinesOfCode
	/// </summary>
	public const string MaterializedViewTotalLinesOfCode = "MaterializedViewTotalLinesOfCode";
	/// <summary>
	/// MaterializedViewTotalOccurrences
	/// </summary>
	public const string MaterializedViewTotalOccurrences = "MaterializedViewTotalOccurrences";
	/// <summary>
	/// MaterializedViewTotalParsingErrors
	/// </summary>
	public const string MaterializedViewTotalParsingErrors = "MaterializedViewTotalParsingErrors";
	/// <summary>
	/// MaterializedViewTotalWarnings
	/// </summary>
	public const string MaterializedViewTotalWarnings = "MaterializedViewTotalWarnings";
}
