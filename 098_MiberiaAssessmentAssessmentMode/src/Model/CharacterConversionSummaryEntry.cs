using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents a summary entry for character conversions.
    /// </summary>
    public class CharacterConversionSummaryEntry : IConversionSummaryEntry
    {
        /// <summary>
        /// Gets or sets the conversion result associated with this entry.
        /// </summary>
        public ConversionResult ConversionResult { get; set; }

        /// <summary>
        /// Gets or sets the number of occurrences of this conversion result.
        /// </summary>
        public int Occurrences { get; set; }

        /// <summary>
        /// Gets or sets the total number of characters associated with a given conversion result.
        /// </summary>
        public int TotalCharCount { get; set; }

        /// <summary>
        /// Gets or sets the self node size in characters.
        /// </summary>
        public int SelfSizeCharCounts { get; set; }

        /// <summary>
        /// Gets or sets the conversion result grading only the self node size.
        /// </summary>
        public ConversionResult SelfConversionResult { get; set; }
    }
}
