/*
 * Builds an AssessmentSummary from an assessment model. It reads the AST conversion entries and
 * notifications from the model's code model reader and counts from its GeneralSummary. From these
 * it works out a character conversion rate and a lines-of-code rate, and it groups object
 * summaries with the setup's ObjectCriteria. The setup also decides whether comment lines count as
 * converted lines.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Assessment.AssessmentMode.Categorizers;

namespace Miberia.Assessment.AssessmentMode.Model
{
    [Export(typeof(IAssessmentSummarizer))]
    class AssessmentSummarizer : IAssessmentSummarizer
    {
        private readonly AssessmentSetup setup;
        [ImportingConstructor]
        public AssessmentSummarizer(AssessmentSetup setup)
        {
            this.setup = setup;
        }

        public AssessmentSummary GetConversionSummary(IAssessmentModeModel model)
        {
            // A null model or a model without a reader gives no summary at all.
            if (model?.CodeModelReader is null)
            {
                return null;
            }

            var conversionEntries = model.CodeModelReader.ReadAstConversions();

            int totalParsingErrors = model.GeneralSummary.TotalParsingErrorsCount;
            int totalNotifications = model.CodeModelReader.ReadNotifications().Count();
            // Conversion errors are the summed occurrences of entries whose result is Failed, not
            // the number of such entries.
            int totalConversionErrors = conversionEntries.Where(c => c.ConversionResult == ConversionResult.Failed).Sum(c => c.Occurrences);

            int totalConvertedCharacters;
            int totalCharacters;
            double cr = GetCharConversionRate(model, conversionEntries, out totalConvertedCharacters, out totalCharacters);

            int totalConvertedLines;
            int totalLines;
            double lr = GetLoCConversionRate(model, out totalConvertedLines, out totalLines);

            var passedConversionScopes = new List<ObjectSummary>(model.GetObjectSummaryByCriteria(setup.ObjectCriteria));

            return new AssessmentSummary(model)
            {                
                CharacterConversionRate = cr,
                LoCConversionRate = lr,
                TotalConversionErrors = totalConversionErrors,
                TotalWarnings = totalNotifications,
                TotalParsingErrors = totalParsingErrors,
                TotalConvertedCharacters = totalConvertedCharacters,
                TotalConvertedLines = totalConvertedLines,
                TotalCharacters = totalCharacters,
                TotalLines = totalLines,
                ObjectSummaries = passedConversionScopes.ToList()
            };
        }

        private static double GetCharConversionRate(IAssessmentModeModel assessmentModeModel, IEnumerable<AstConversionRateEntry> conversionEntries,
            out int totalConvertedCharacters, out int totalCharacters)
        {
            // The out totals stay 0 on the early return. A model with no characters or no
            // conversion entries has a rate of 0.
            totalConvertedCharacters = totalCharacters = 0;
            //if the code model reader does not have information then return 0
            if (assessmentModeModel == null || (assessmentModeModel != null && assessmentModeModel.GeneralSummary.TotalCharacters <= 0) ||
                conversionEntries == null || !conversionEntries.Any())
                return 0;

            //Calculate the total converted characters
            foreach (var typedEntry in conversionEntries)
            {
                if (typedEntry.ConversionResult == ConversionResult.Success)
                    totalConvertedCharacters = totalConvertedCharacters + typedEntry.CharCount;
            }

            //Character Conversion Index for the assessment summarry
            totalCharacters = assessmentModeModel.GeneralSummary.TotalCharacters;
            // Commented characters count as converted. For example, 600 successful characters plus
            // 100 commented characters over 1000 total gives 0.7.
            return ((totalConvertedCharacters + assessmentModeModel.GeneralSummary.TotalCommentedCharSize) / (double)totalCharacters);
        }
              
        private double GetLoCConversionRate(IAssessmentModeModel assessmentModeModel, out int totalConvertedLines, out int totalLines)
        {
            int totalNonBlank = assessmentModeModel.GeneralSummary.TotalNonBlankLines;
            int totalCommentedLines = assessmentModeModel.GeneralSummary.TotalCommentedLines;
            totalConvertedLines = 0;
            if (assessmentModeModel.GeneralSummary != null)
            {
                foreach (var ca in StatusCategoryDefinition.SuccessStates)
                {
                    // Converted lines are the line counts from GeneralSummary summed over every
                    // success state in StatusCategoryDefinition.
                    totalConvertedLines = totalConvertedLines + assessmentModeModel.GeneralSummary.GetLineInfo(ca).Count;
                }
            }
            if (!this.setup.IgnoreCommentsAsConvertedLines)
            {
                //On Miberia Report we consider the comments as successfully converted lines of code. To stay in the same criteria as the
                //report we account the comments on the code to give a more transparent conversion rate.
                totalConvertedLines = totalConvertedLines + totalCommentedLines;
            }
            // For example, with 200 non-blank lines, 20 commented and 150 converted: counting
            // comments gives 170/200 = 0.85; ignoring them gives 150/180 ≈ 0.833.
            totalLines = (setup.IgnoreCommentsAsConvertedLines) ? (totalNonBlank - totalCommentedLines) : totalNonBlank;
            // A zero line total returns 0 instead of dividing by zero.
            if (totalLines == 0) return 0;
            return (totalConvertedLines / (double)totalLines);
        }
    }
}
