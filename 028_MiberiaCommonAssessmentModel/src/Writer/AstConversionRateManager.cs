using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Common.AssessmentModel.Writer
{
    /// <summary>
    /// Class with the goal to accumulate the statistics of a single execution and write them.
    /// </summary>
    internal class AstConversionRateManager : ManagerWithAdditionalPaths
    {
        /// <summary>
        /// One lock shared by every entry, so concurrent updates to different keys also wait on
        /// each other.
        /// </summary>
        private readonly object existingEntryLock = new object();

        public AstConversionRateManager(string path)
        {
            // Entries are keyed by node type, result and accumulated result together; the same
            // node type with a different result gets its own row.
            ConversionRateEntries = new ConcurrentDictionary<(string, ConversionResult, ConversionResult?), AstConversionRateEntry>();
            Path = path;
        }

        private string Path { get; set; }
        private ConcurrentDictionary<(string nodeType, ConversionResult conversionResult, ConversionResult? accumulatedResult), AstConversionRateEntry> ConversionRateEntries { get; }

        /// <summary>
        /// Updates the conversion rate entity and its statistics according to the input values
        /// </summary>
        public void UpdateConversionRateEntries(string nodeType,
            ConversionResult conversionResult,
            int charCount,
            int occurrences = 1,
            ConversionResult? accumulatedResult = null,
            int? accumulatedCharCount = null)
        {
            // AddOrUpdate can run the add factory more than once under contention, but only one
            // created entry is stored, so its first counts come from a single call.
            ConversionRateEntries.AddOrUpdate((
                    nodeType,
                    conversionResult,
                    accumulatedResult),
                key =>
                {
                    return new AstConversionRateEntry(
                        nodeType,
                        conversionResult,
                        occurrences,
                        charCount,
                        accumulatedResult,
                        accumulatedCharCount);
                },
                (key, currentValue) =>
                {
                    // The update delegate mutates the stored entry in place rather than replacing
                    // it, which is why the lock in UpdateEntry is required.
                    UpdateEntry(charCount, occurrences, accumulatedCharCount, currentValue);
                    return currentValue;
                });
        }

        [ExcludeFromCodeCoverage]
        public void PersistData()
        {
            // Stores the data in the original path
            CsvObjectWriter<AstConversionRateEntry>.WriteAll(Path, new AstConversionRateConverter(), ConversionRateEntries.Values);

            // Caches the data in all additional paths, if any
            ReplicateData();
        }

        /// <summary>
        /// Persists the data in a custom path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void PersistData(string outputPath)
        {
            // Stores the data in the provided output path
            CsvObjectWriter<AstConversionRateEntry>.WriteAll(outputPath, new AstConversionRateConverter(), ConversionRateEntries.Values);
        }

        public void UpdateEntry(int charCount,
            int occurrences,
            int? accumulatedCharCount,
            AstConversionRateEntry existingEntry)
        {
            /// Lock needed for case where multiple threads update the same value
            lock (existingEntryLock)
            {
                // With existing Occurrences 2 and CharCount 40, a call with occurrences 1 and
                // charCount 15 gives 3 and 55.
                existingEntry.Occurrences += occurrences;
                existingEntry.CharCount += charCount;
                // The accumulated count changes only when a value is supplied; if the stored value
                // is null, adding to it keeps it null.
                if (accumulatedCharCount.HasValue)
                {
                    existingEntry.AccumulatedCharCount = existingEntry.AccumulatedCharCount + accumulatedCharCount;
                }
            }
        }

        public bool HasEntries()
        {
            // True as soon as any key was added, even if its counts are zero.
            return ConversionRateEntries.Any();
        }

        [ExcludeFromCodeCoverage]
        public override void ReplicateData(object data = null)
        {
            // The same full snapshot is written to every additional path, overwriting or appending
            // as WriteAll does there.
            if (HasAdditionalPaths())
            {
                var paths = GetAdditioanlPaths();

                foreach (string path in paths)
                {
                    PersistData(path);
                }
            }
        }
    }
}
