using Zenletia.Common.AST;
using static Zenletia.Common.AST.Summary;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using System;
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Categorizers;

namespace Miberia.Assessment.AssessmentMode
{
    /// <summary>
    /// This base class fixes the algorithm: each result maps to its states, those states are
    /// summed, and the sums go into one entry per result. Subclasses decide which pair of counts is
    /// read and how it is stored.
    /// </summary>
    public abstract class CategorizedDetailsCollector<TSummaryEntry> : ICategorizedDetailsCollector<TSummaryEntry>
    {
        public abstract void GetSummarizedCounts(Item item, out uint value1, out uint value2, IEnumerable<int> states);

        public abstract void FillEntryValues(Dictionary<ConversionResult, TSummaryEntry> details, ConversionResult conversionResult, uint value1, uint value2);

        /// <summary>
        /// Gets the complete details list for the list of categories 
        /// </summary>
        /// <param name="item">Source code stats information</param>
        /// <returns>Conversion summary details list</returns>
        public Dictionary<ConversionResult, TSummaryEntry> GetDetails(Item item)
        {
            var details = new Dictionary<ConversionResult, TSummaryEntry>();
            // Every enum value is visited, so the dictionary holds an entry for each result, even
            // one with zero counts.
            foreach (ConversionResult conversionResult in Enum.GetValues(typeof(ConversionResult)))
            {
                FillCategorizedDetails(details, item, conversionResult);
            }

            return details;
        }

        /// <summary>
        /// Filling into a dictionary all the details grouped by the conversion result
        /// </summary>
        /// <param name="details">Report Details to Fill</param>
        /// <param name="item">Stats Item to retrieve the info</param>
        /// <param name="conversionResult">Conversion result kind to combine</param>
        public void FillCategorizedDetails(
            Dictionary<ConversionResult, TSummaryEntry> details, Item item, ConversionResult conversionResult)
        {
            // A null dictionary or item leaves the dictionary unchanged, so no entry is created
            // for that result.
            if (details == null || item == null)
            {
                return;
            }

            var conversionResultAssessmentStates 
                = StatusCategoryDefinition.GetConversionResultAssessmentStates(conversionResult);

            GetSummarizedCounts(item, out uint value1, out uint value2, conversionResultAssessmentStates);
            FillEntryValues(details, conversionResult, value1, value2);
        }
    }
}
