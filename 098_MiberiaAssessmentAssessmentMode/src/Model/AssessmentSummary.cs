/*
 * Holds the totals and rates that AssessmentSummarizer works out, plus a reference to the model
 * they came from. Its constructor is internal, so it is created inside this assembly and filled in
 * through its setters.
 */
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Provides a summary of the assessment
    /// </summary>
    public class AssessmentSummary : IAssessmentSummary
    {
        internal AssessmentSummary(IAssessmentModeModel model)
        {
            this.Model = model;
        }

        public int TotalConversionErrors { get; set; }

        public int TotalParsingErrors { get; set; }

        public int TotalWarnings { get; set; }

        public int TotalConvertedLines { get; set; }

        public int TotalConvertedCharacters { get; set; }

        public double CharacterConversionRate { get; set; }

        public double LoCConversionRate { get; set; }

        public int TotalCharacters { get; set; }

        public int TotalLines { get; set; }

        public IList<ObjectSummary> ObjectSummaries { get; set; }

        public IAssessmentModeModel Model { get; }
    }
}
