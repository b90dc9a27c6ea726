using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

/// <summary>
/// This is a model entry containing the data for reporting
/// the status of a code transformation/conversion. For this we need "NodeType" which
/// is used to group all nodes of the same type and categorize them properly.
/// "Result" to see if the conversion of the specific node was successful or failed.
/// "Occurences" and "Char Count" are just two ways to
/// compute the amount of work done.
/// </summary>
public class AstConversionRateEntry
{
    /// <summary>
    /// By default an entry counts one occurrence with zero characters. The accumulated values stay
    /// null unless given.
    /// </summary>
    public AstConversionRateEntry(string nodeType, ConversionResult result, int occurrences = 1, int charCount = 0,
        ConversionResult? accumulatedConversionResult = null, int? accumulatedCharCount = null)
    {
        NodeType = nodeType;
        ConversionResult = result;
        AccumulatedConversionResult = accumulatedConversionResult;
        AccumulatedCharCount = accumulatedCharCount;
        Occurrences = occurrences;
        CharCount = charCount;
    }

    public string NodeType { get; set; }
    public ConversionResult ConversionResult { get; set; }
    /// <summary>
    /// Nullable so that entries without an accumulated result can be told apart from entries with
    /// one.
    /// </summary>
    public ConversionResult? AccumulatedConversionResult { get; set; }
    public int? AccumulatedCharCount { get; set; }
    /// <summary>
    /// Occurrences and CharCount are two separate measures of the same work; neither is derived
    /// from the other.
    /// </summary>
    public int Occurrences { get; set; }
    public int CharCount { get; set; }
}
