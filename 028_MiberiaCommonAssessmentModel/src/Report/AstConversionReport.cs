/*
 * Merges per-node-type conversion records into one row per node type and writes the rows as CSV.
 * GenerateReport passes each record to UpdateConversionRateEntries, which either creates a row
 * through SetValues or adds into the stored row through UpdateEntry. Both paths then apply the
 * record's accumulated result through SetAccumulatedValues. The rows live in a dictionary owned by
 * the instance, and the whole set goes to the CSV writer only after every record is merged.
 */
using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Miberia.Common.AssessmentModel.Report
{
    internal class AstConversionReport
    {
        /// <summary>
        /// Decides which columns reach the file; a null argument selects the converter that writes
        /// both the per-outcome and the accumulated columns.
        /// </summary>
        private readonly ITableRecordConverter<AstConversionRateReportEntry>? converter;

        public AstConversionReport(ITableRecordConverter<AstConversionRateReportEntry>? converter = null)
        {
            ConversionRateEntries = new ConcurrentDictionary<string, AstConversionRateReportEntry>();
            this.converter = converter ?? new AstConversionReportBothConverter();
        }

        /// <summary>
        /// Keyed by node type and never cleared, so a second GenerateReport call on the same
        /// instance adds onto the totals of the first and writes them all again.
        /// </summary>
        private ConcurrentDictionary<string, AstConversionRateReportEntry> ConversionRateEntries { get; }

        public void GenerateReport(IEnumerable<AstConversionRateEntry> entries, string outputFolder)
        {
            foreach (AstConversionRateEntry entry in entries)
            {
                UpdateConversionRateEntries(entry.NodeType, entry.ConversionResult, entry.Occurrences, entry.CharCount, entry.AccumulatedConversionResult, entry.AccumulatedCharCount);
            }

            // Rows come out in the dictionary's enumeration order, which need not follow the order
            // of the input records.
            CsvObjectWriter<AstConversionRateReportEntry>.WriteAll(outputFolder, converter, ConversionRateEntries.Values);
        }

        /// <summary>
        /// Adds an incoming accumulated character count onto a stored one that may be null. A null
        /// incoming count leaves the stored value as it is, so a row that never receives a count
        /// keeps null; otherwise a null stored value is taken as 0. Example: null then 40 gives 40,
        /// then null keeps 40, then 10 gives 50.
        /// </summary>
        private int? GetAccumulatedChars(int? entryAccumulatedCharCount, int? accumulatedCharCount)
        {
            if (accumulatedCharCount != null)
            {
                if (entryAccumulatedCharCount == null)
                {
                    entryAccumulatedCharCount = 0;
                }

                entryAccumulatedCharCount += accumulatedCharCount;
            }

            return entryAccumulatedCharCount;
        }

        private void UpdateConversionRateEntries(string nodeType, ConversionResult conversionResult, int occurrences, int charCount, ConversionResult? accumulatedResult, int? accumulatedCharCount)
        {
            // A record for a new node type builds a fresh row; one for a known node type mutates
            // the stored row in place and returns that same instance.
            ConversionRateEntries.AddOrUpdate(nodeType, (string key) =>
            {
                return SetValues(nodeType, conversionResult, occurrences, charCount, accumulatedResult, accumulatedCharCount);
            }, (string key, AstConversionRateReportEntry currentValue) =>
            {
                UpdateEntry(conversionResult, occurrences, charCount, accumulatedResult, accumulatedCharCount, currentValue);
                return currentValue;
            });
        }

        private void UpdateEntry(ConversionResult conversionResult, int occurrences, int charCount, ConversionResult? accumulatedResult, int? accumulatedCharCount, AstConversionRateReportEntry existingEntry)
        {
            // Only the pair of the record's own outcome grows; the other three pairs are left
            // unchanged.
            switch (conversionResult)
            {
                case ConversionResult.Success:
                    existingEntry.Success_Occurrences += occurrences;
                    existingEntry.Success_CharCount += charCount;
                    break;
                case ConversionResult.Failed:
                    existingEntry.Failed_Occurrences += occurrences;
                    existingEntry.Failed_CharCount += charCount;
                    break;
                case ConversionResult.Partial:
                    existingEntry.Partial_Occurrences += occurrences;
                    existingEntry.Partial_CharCount += charCount;
                    break;
                case ConversionResult.NotSupported:
                    existingEntry.NotSupported_Occurrences += occurrences;
                    existingEntry.NotSupported_CharCount += charCount;
                    break;
            }

            SetAccumulatedValues(existingEntry, accumulatedResult, accumulatedCharCount);
        }

        /// <summary>
        /// Builds the first row for a node type with just the record's outcome pair filled in and
        /// every other count at its constructor default.
        /// </summary>
        private AstConversionRateReportEntry SetValues(string nodeType, ConversionResult conversionResult, int occurrences, int charCount, ConversionResult? accumulatedResult, int? accumulatedCharCount)
        {
            switch (conversionResult)
            {
                case ConversionResult.Success:
                    var success = new AstConversionRateReportEntry(nodeType, success_Occurrences: occurrences, success_CharCount: charCount);
                    return SetAccumulatedValues(success, accumulatedResult, accumulatedCharCount);
                case ConversionResult.Failed:
                    var failed = new AstConversionRateReportEntry(nodeType, failed_Occurrences: occurrences, failed_CharCount: charCount);
                    return SetAccumulatedValues(failed, accumulatedResult, accumulatedCharCount);
                case ConversionResult.Partial:
                    var partial = new AstConversionRateReportEntry(nodeType, partial_Occurrences: occurrences, partial_CharCount: charCount);
                    return SetAccumulatedValues(partial, accumulatedResult, accumulatedCharCount);
                case ConversionResult.NotSupported:
                    var notSupported = new AstConversionRateReportEntry(nodeType, notSupported_Occurrences: occurrences, notSupported_CharCount: charCount);
                    return SetAccumulatedValues(notSupported, accumulatedResult, accumulatedCharCount);
                default: break;
            }
            return null;
        }

        /// <summary>
        /// Each record whose accumulated result is set adds one to that result's accumulated
        /// occurrence count, whatever its own occurrence count, and adds its accumulated character
        /// count. Example for node type X: (Success, 2, 30, Partial, 100) then (Failed, 1, 5,
        /// Partial, null) yields success 2/30, failed 1/5, accumulated partial occurrences 2 and
        /// accumulated partial characters 100.
        /// </summary>
        private AstConversionRateReportEntry SetAccumulatedValues(AstConversionRateReportEntry entry, ConversionResult? accumulatedResult, int? accumulatedCharCount)
        { 
            if (accumulatedResult != null)
            {
                switch (accumulatedResult)
                {
                    case ConversionResult.Success:
                        entry.AccumulatedSuccess_CharCount = GetAccumulatedChars(entry.AccumulatedSuccess_CharCount, accumulatedCharCount);
                        entry.AccumulatedSuccess_Occurrences++;
                        break;
                    case ConversionResult.Failed:
                        entry.AccumulatedFailed_CharCount = GetAccumulatedChars(entry.AccumulatedFailed_CharCount, accumulatedCharCount);
                        entry.AccumulatedFailed_Occurrences++;
                        break;
                    case ConversionResult.Partial:
                        entry.AccumulatedPartial_CharCount = GetAccumulatedChars(entry.AccumulatedPartial_CharCount, accumulatedCharCount);
                        entry.AccumulatedPartial_Occurrences++;
                        break;
                    case ConversionResult.NotSupported:
                        entry.AccumulatedNotSupported_CharCount = GetAccumulatedChars(entry.AccumulatedNotSupported_CharCount, accumulatedCharCount);
                        entry.AccumulatedNotSupported_Occurrences++;
                        break;
                }
            }
            return entry;
        }
    }
}
