using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Detailed conversion entry information representing a top-level conversion element.
    /// </summary>
    public class DetailedConversionEntry : IDetailedConversionEntry
    {
        /// <summary>
        /// Sentinel value indicating that a lazily initialized field has not yet been computed.
        /// </summary>
        private const int Uninitialized = int.MinValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedConversionEntry"/> class.
        /// </summary>
        public DetailedConversionEntry()
        {
            NodeConversionSummary = new ConversionSummaryEntry();
            CategorizedCharacterDetails = new Dictionary<ConversionResult, CharacterConversionSummaryEntry>();
            CategorizedLineDetails = new Dictionary<ConversionResult, LineConversionSummaryEntry>();
            Scopes = new List<AssessmentScope>();
            IsEmbedded = false;
        }

        /// <summary>
        /// Gets the internal row identifier used by the store.
        /// </summary>
        internal int Id { get; set; }

        #region IDetailedConversionEntry

        /// <summary>
        /// Gets the store row identifier used to batch extended additional details.
        /// </summary>
        int IDetailedConversionEntry.StoreRowId => Id;

        /// <summary>
        /// Gets the node type.
        /// </summary>
        public string NodeType { get; internal set; } = default!;

        /// <summary>
        /// Gets a value indicating whether the node is embedded.
        /// </summary>
        public bool IsEmbedded { get; internal set; }

        /// <summary>
        /// Gets the conversion summary for the node.
        /// </summary>
        public ConversionSummaryEntry NodeConversionSummary { get; internal set; } = default!;

        /// <summary>
        /// Gets the number of parsing errors found in the conversion.
        /// </summary>
        public int ParsingErrors { get; internal set; }

        /// <summary>
        /// Gets the number of warnings found in the conversion.
        /// </summary>
        public int Warnings { get; internal set; }

        /// <summary>
        /// Gets the number of conversion errors found in the conversion.
        /// </summary>
        public int ConversionErrors { get; set; }

        /// <summary>
        /// Gets the total lines of code.
        /// </summary>
        public int TotalLoC => NodeConversionSummary.TotalLineCount;

        /// <summary>
        /// Gets a dictionary of conversion results and their corresponding character conversion summary entries.
        /// </summary>
        public Dictionary<ConversionResult, CharacterConversionSummaryEntry> CategorizedCharacterDetails { get; internal set; } = default!;

        /// <summary>
        /// Gets a dictionary of conversion results and their corresponding line conversion summary entries.
        /// </summary>
        public Dictionary<ConversionResult, LineConversionSummaryEntry> CategorizedLineDetails { get; internal set; } = default!;

        /// <summary>
        /// Gets additional details for the node.
        /// </summary>
        public AdditionalDetails AdditionalDetails { get; internal set; } = default!;

        /// <summary>
        /// Gets the list of scopes.
        /// </summary>
        public List<AssessmentScope> Scopes { get; internal set; } = default!;

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName { get; internal set; } = default!;

        /// <summary>
        /// Gets the code unit category.
        /// </summary>
        public string? CodeUnitCategory { get; set; }

        /// <summary>
        /// Gets the grammar element.
        /// </summary>
        public string GrammarElement { get; internal set; } = default!;

        /// <summary>
        /// The sentinel int.MinValue is stored in a double and compared exactly. This works because
        /// int.MinValue is exactly representable as a double, and a computed rate is never
        /// negative.
        /// </summary>
        private double characterConversionRate = Uninitialized;
        private double locConversionRate = Uninitialized;
        private int successLoC = Uninitialized;

        /// <summary>
        /// Gets the character conversion rate.
        /// </summary>
        public double CharacterConversionRate
        {
            get
            {
                // The rate is computed once on first read and cached. Later changes to the
                // summaries or the categorized details are not reflected.
                if (characterConversionRate == Uninitialized)
                {
                    characterConversionRate = GetCharacterConversionRate();
                }
                return characterConversionRate;
            }
        }

        /// <summary>
        /// Gets the lines of code conversion rate.
        /// </summary>
        public double LoCConversionRate
        {
            get
            {
                if (locConversionRate == Uninitialized)
                {
                    // Cached like the character rate, so it reflects the line details as they
                    // stood on the first read.
                    locConversionRate = GetLoCConversionRate();
                }
                return locConversionRate;
            }
        }

        /// <summary>
        /// Gets the number of lines of code successfully converted.
        /// </summary>
        public int SuccessLoC
        {
            get
            {
                if (successLoC == Uninitialized)
                {
                    // A missing Success bucket counts as zero converted lines.
                    successLoC = CategorizedLineDetails.TryGetValue(ConversionResult.Success, out var entry)
                        ? entry.TotalLineCount
                        : 0;
                }
                // Clamps to zero so that a negative count in the Success bucket never surfaces.
                return Math.Max(0, successLoC);
            }
        }

        /// <summary>
        /// Gets the conversion result.
        /// </summary>
        public ConversionResult ConversionResult =>
            NodeConversionSummary.ConversionResult != ConversionResult.Success && CategorizedCharacterDetails.TryGetValue(ConversionResult.Success, out var successEntry) && successEntry.TotalCharCount > 0
            ? ConversionResult.Partial
            : NodeConversionSummary.ConversionResult;

        #endregion

        #region Private helpers

        /// <summary>
        /// Calculates the character conversion rate as the proportion of characters that converted successfully.
        /// </summary>
        private double GetCharacterConversionRate()
        {
            // The node's own size counts toward successful conversion when the node itself converted successfully.
            var selfConvertedCharacters = NodeConversionSummary.SelfConversionResult == ConversionResult.Success ? NodeConversionSummary.SelfSizeCharCounts : 0;
            // Characters categorized as successfully converted.
            double convertedCharacters = GetCharsForConversionResult(ConversionResult.Success) + selfConvertedCharacters;
            // The denominator sums every ConversionResult bucket plus the node's own size. For
            // example, Success 60, Failed 30 and a successful self size of 10 give
            // (60+10)/(60+30+10) = 0.7.
            double totalCharacters = Enum.GetValues(typeof(ConversionResult)).Cast<ConversionResult>().Sum(GetCharsForConversionResult) + NodeConversionSummary.SelfSizeCharCounts;
            // An empty node yields 0 instead of dividing by zero.
            if (totalCharacters <= 0) return 0;
            return Math.Max(convertedCharacters / totalCharacters, 0);
        }

        private int GetCharsForConversionResult(ConversionResult conversionResult)
        {
            // An absent bucket contributes 0 characters.
            return CategorizedCharacterDetails.TryGetValue(conversionResult, out CharacterConversionSummaryEntry? entry) ? entry.TotalCharCount : default;
        }

        /// <summary>
        /// Calculates the lines of code conversion rate.
        /// </summary>
        private double GetLoCConversionRate()
        {
            // Fully converted trees need no per-line Success bucket: LoC rate is 1 by definition.
            if (NodeConversionSummary.ConversionResult == ConversionResult.Success)
                return 1;

            // Lines categorized as successfully converted.
            if (CategorizedLineDetails.TryGetValue(ConversionResult.Success, out var lines))
            {
                // A non-positive Success line count short-circuits to 0 before dividing.
                if (lines.TotalLineCount <= 0) return 0;
                // This is the share of the node's total lines. For example, 40 successful lines
                // out of 50 gives 0.8.
                return Math.Max((double)lines.TotalLineCount / NodeConversionSummary.TotalLineCount, 0);
            }

            // A node that did not fully succeed and has no Success line bucket has rate 0.
            return 0;
        }
        #endregion
    }
}
