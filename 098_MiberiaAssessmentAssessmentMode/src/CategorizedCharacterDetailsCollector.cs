/*
 * Builds character summary entries per conversion result. It sums the inner-category count and
 * size over every status mapped to a result, then adds those sums to that result's entry, creating
 * the entry on first use.
 */
using static Zenletia.Common.AST.Summary;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode
{
    public class CategorizedCharacterDetailsCollector : CategorizedDetailsCollector<CharacterConversionSummaryEntry>
    {
        /// <summary>
        /// Repeated calls for the same result accumulate rather than overwrite. For example, count
        /// 3 with size 40 followed by count 2 with size 10 gives Occurrences 5 and TotalCharCount
        /// 50.
        /// </summary>
        public override void FillEntryValues(Dictionary<ConversionResult, CharacterConversionSummaryEntry> details,
            ConversionResult conversionResult, uint count, uint size)
        {
            if (!details.TryGetValue(conversionResult, out var value))
            {
                value = new CharacterConversionSummaryEntry
                {
                    ConversionResult = conversionResult
                };
                details.Add(conversionResult, value);
            }

            value.TotalCharCount += (int)size;
            value.Occurrences += (int)count;
        }

        /// <summary>
        /// Both outputs start at zero, so an empty state list yields count 0 and size 0. Each state
        /// is narrowed to short before it is looked up.
        /// </summary>
        public override void GetSummarizedCounts(Item item,
            out uint count, out uint size, IEnumerable<int> states)
        {
            count = 0;
            size = 0;
            foreach (var state in states)
            {
                var innerCategory = item.GetInnerCategory((short)state);
                count += innerCategory.Count;
                size += innerCategory.Size;
            }
        }
    }
}
