namespace Miberia.Snow.HvToSnow;

/// <summary>
/// Docx Code constants.
/// </summary>
public static class DocxCode
{
	/// <summary>
	/// @At01
	/// </summary>
	public const string AnalyzeTableObjectConversionRate = "@At01";
	/// <summary>
	/// @At02
	/// </summary>
	public const string AnalyzeTableLoCConversionRate = "@At02";
	/// <summary>
	/// @At03
	/// </summary>
	public const string AnalyzeTableTotalLinesOfCode = "@At03";
	/// <summary>
	/// @At04
	/// </summary>
	public const string AnalyzeTableFullyConvertedOccurrences = "@At04";
	/// <summary>
	/// @At05
	/// </summary>
	public const string AnalyzeTableTotalParsingErrors = "@At05";
}
