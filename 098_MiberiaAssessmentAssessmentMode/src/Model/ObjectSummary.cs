using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Contains a summary for a given key.
    /// </summary>
    public class ObjectSummary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectSummary"/> class.
        /// </summary>
        public ObjectSummary()
        {
            // The entries start empty. The dictionary reference cannot be replaced from outside
            // the class.
            ConversionSummaryEntries = new Dictionary<ConversionResult, ConversionSummaryEntry>();
        }

        /// <summary>
        /// Gets or sets the total occurrences.
        /// </summary>
        public int TotalOccurrences { get; set; }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        public string Name { get; set; } = default!;

        /// <summary>
        /// Gets or sets the key of the category.
        /// </summary>
        public object Key { get; set; } = default!;

        /// <summary>
        /// Gets the conversion summary entries indexed by conversion result.
        /// </summary>
        public Dictionary<ConversionResult, ConversionSummaryEntry> ConversionSummaryEntries { get; private set; }

        /// <summary>
        /// Gets the character conversion rate.
        /// </summary>
        public double CharacterConversionRate
        {
            get
            {
                // A total of zero or less yields 0 instead of dividing.
                if (TotalCharCount <= 0) return 0;
                // For example, 750 of 1000 successful characters gives 0.75. A negative success
                // count clamps to 0.
                return Math.Max((double)SuccessConvertedCharacters / TotalCharCount, 0);
            }
        }

        /// <summary>
        /// Gets the line conversion rate.
        /// </summary>
        public double LineConversionRate
        {
            get
            {
                // A total of zero or less yields 0 instead of dividing.
                if (TotalLineCount <= 0) return 0;
                // For example, 30 of 40 successful lines gives 0.75. A negative success count
                // clamps to 0.
                return Math.Max((double)SuccessConvertedLines / TotalLineCount, 0);
            }
        }

        /// <summary>
        /// Gets or sets the number of lines that were successfully converted.
        /// </summary>
        public int SuccessConvertedLines { get; set; }

        /// <summary>
        /// Gets or sets the number of characters that were successfully converted.
        /// </summary>
        public int SuccessConvertedCharacters { get; set; }

        /// <summary>
        /// Gets or sets the total number of characters.
        /// </summary>
        public int TotalCharCount { get; set; }

        /// <summary>
        /// Gets or sets the total number of lines.
        /// </summary>
        public int TotalLineCount { get; set; }

        /// <summary>
        /// Gets or sets the number of parsing errors detected during analysis.
        /// </summary>
        public int ParsingErrors { get; set; }

        /// <summary>
        /// Gets or sets the number of error or exception parsing errors detected during analysis.
        /// </summary>
        public int ConversionErrors { get; set; }

        /// <summary>
        /// Gets or sets the number of warnings detected during analysis.
        /// </summary>
        public int Warnings { get; set; }

        /// <summary>
        /// Gets the list of AdditionalDetails attached to the results of the categories.
        /// </summary>
        public readonly IList<AdditionalDetails> AdditionalDetails = new List<AdditionalDetails>();
    }
}
