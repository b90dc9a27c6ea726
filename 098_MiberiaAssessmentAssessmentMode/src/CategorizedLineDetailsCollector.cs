/*
 * Builds line summary entries per conversion result. It sums line count and character size over
 * every status mapped to a result, then adds those sums to that result's entry, creating the entry
 * on first use.
 */
using static Zenletia.Common.AST.Summary;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode
{
    public class CategorizedLineDetailsCollector : CategorizedDetailsCollector<LineConversionSummaryEntry>
    {
        /// <summary>
        /// Calls for an existing result add to its totals. For example, 10 lines with 300
        /// characters followed by 5 lines with 100 characters gives TotalLineCount 15 and
        /// TotalLineCharacters 400.
        /// </summary>
        public override void FillEntryValues(Dictionary<ConversionResult, LineConversionSummaryEntry> details, 
            ConversionResult conversionResult, uint lines, uint characters)
        {
            if (!details.TryGetValue(conversionResult, out var value))
            {
                value = new LineConversionSummaryEntry
                {
                    ConversionResult = conversionResult
                };
                details.Add(conversionResult, value);
            }

            value.TotalLineCount += (int)lines;
            value.TotalLineCharacters += (int)characters;
        }

        /// <summary>
        /// The totals start at zero, so an empty state list yields 0 lines and 0 characters. The
        /// line info for each state, narrowed to short, adds its Count and Size.
        /// </summary>
        public override void GetSummarizedCounts(Item item,
            out uint lines, out uint characters, IEnumerable<int> states)
        {
            lines = 0; 
            characters = 0;
            foreach (var state in states)
            {
                var lineInfo = item.GetLineInfo((short)state);
                lines += lineInfo.Count;
                characters += lineInfo.Size;
            }
        }
    }
}
