namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// A conversion summary entry
    /// </summary>
    public class ConversionSummaryEntry : CharacterConversionSummaryEntry
    {
        /// <summary>
        /// Gets or sets the total number of lines.
        /// </summary>
        public int TotalLineCount { get; set; }
    }
}
