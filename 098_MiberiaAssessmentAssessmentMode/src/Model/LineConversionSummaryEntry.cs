using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents a summary entry for line conversions.
    /// </summary>
    public class LineConversionSummaryEntry : IConversionSummaryEntry
    {
        /// <summary>
        /// Gets or sets the conversion result associated with this entry.
        /// </summary>
        public ConversionResult ConversionResult { get; set; }

        /// <summary>
        /// Gets or sets the total number of lines
        /// </summary>
        public int TotalLineCount { get; set; }

        /// <summary>
        /// Gets or sets the total number of characters across the lines
        /// </summary>
        public int TotalLineCharacters { get; set; }
    }
}
