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
}
