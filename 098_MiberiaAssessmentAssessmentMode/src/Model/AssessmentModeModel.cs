/*
 * Keeps the conversion results of an assessment. Conversion and detailed entries are written to
 * the repository together with the ids of their scopes. Detailed entries are read back by
 * rebuilding each stored row into a DetailedConversionEntry and parsing its additional-details
 * JSON. An edit to additional details is written back only when it changed the key/value pairs.
 * GetObjectSummaryByCriteria groups the non-embedded rebuilt entries by a key the caller chooses
 * and adds up their counts. Element entries go to the in-memory ElementsInventory, and
 * SaveConversionRateInformation copies the repository's conversion entries into the code model
 * writer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using System.Reflection;
using System.Text.Json;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents the summary of the AssessmentMode
    /// </summary>
    [Export(typeof(IAssessmentModeModel))]
    public class AssessmentModeModel : IAssessmentModeModel, IDetailedEntriesWithAdditionalDetails
    {
        private readonly ILogger logger;
        private readonly ICodeModelWriter codeModelWriter;
        /// <summary>
        /// Every enumeration property below queries the repository again on each read, so each
        /// caller gets new objects rather than a shared cached set.
        /// </summary>
        private readonly IAssessmentModeRepository repository;

        /// <summary>
        /// Constructor used by MEF composition. Only the setup is null-checked. The logger is
        /// always called through ?., so it may be null. The repository is used without a check.
        /// </summary>
        [ImportingConstructor]
        public AssessmentModeModel(AssessmentSetup assessmentSetup, ILogger logger, IAssessmentModeRepository repository)
        {
            if (assessmentSetup == null) throw new ArgumentNullException(nameof(assessmentSetup));

            this.codeModelWriter = assessmentSetup.CodeModelWriter;
            this.CodeModelReader = assessmentSetup.CodeModelReader;
            this.logger = logger;
            this.repository = repository;
            ElementsInventory = new ElementsInventory(assessmentSetup.ElementsEntriesKeyParts);
            GeneralSummary = new GeneralSummary();
        }

        /// <summary>
        /// Constructor used for unit tests.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="repository"></param>
        public AssessmentModeModel(ICodeModelWriter writer, ICodeModelReader reader, ILogger logger, IAssessmentModeRepository repository)
        {
            this.codeModelWriter = writer;
            this.CodeModelReader = reader;
            this.logger = logger;
            this.repository = repository;
            // With no setup available, the inventory is built with ElementsEntryKeyParts.None
            // instead of the key parts the setup would supply.
            ElementsInventory = new ElementsInventory(ElementsEntryKeyParts.None);
            GeneralSummary = new GeneralSummary();
        }

        public ICodeModelWriter CodeModelWriter
        {
            get { return this.codeModelWriter; }
        }

        public ICodeModelReader CodeModelReader { get; }

        public IEnumerable<NodeConversionEntry> ConversionEntries
        {
            get
            {
                // These entries come straight from the repository and are not passed through
                // HydrateDetailedEntry.
                return repository.EnumerateConversionEntries();
            }
        }

        public IEnumerable<IDetailedConversionEntry> DetailedConversionEntries
        {
            get
            {
                // Select is deferred, so each enumeration rebuilds new entry objects from the
                // rows. Editing a returned entry does not reach storage unless it goes through
                // UpdateDetailedEntryAdditionalDetails.
                return repository.EnumerateDetailedEntries().Select(HydrateDetailedEntry);
            }
        }

        public IEnumerable<IDetailedConversionEntry> DetailedConversionEntriesWithAdditionalDetails
        {
            get
            {
                return repository.EnumerateDetailedEntriesWithAdditionalDetails().Select(HydrateDetailedEntry);
            }
        }

        public IEnumerable<IReadOnlyDictionary<string, string>> EnumeratePersistedAdditionalDetails()
        {
            return repository.EnumeratePersistedAdditionalDetails();
        }


        public ElementsInventory ElementsInventory { get; }

        public GeneralSummary GeneralSummary { get; }

        /// <summary>
        /// Only the repository is cleared here; ElementsInventory and GeneralSummary keep their
        /// contents.
        /// </summary>
        public void Clear()
        {
            repository.Clear();
        }

        void IAssessmentModeModel.AddConversionEntry(NodeConversionEntry conversionEntry)
        {
            // Scope ids are taken in order, with null scopes dropped, before the entry is handed
            // to the repository.
            var scopeIds = ExtractScopeIds(conversionEntry.Scopes);
            repository.AddConversionEntry(conversionEntry, scopeIds);
        }

        void IAssessmentModeModel.AddDetailedConversionEntry(IDetailedConversionEntry detailedConversionEntry)
        {
            var scopeIds = ExtractScopeIds(detailedConversionEntry.Scopes);
            repository.AddDetailedConversionEntry(detailedConversionEntry, scopeIds);
        }

        void IAssessmentModeModel.UpdateDetailedEntryAdditionalDetails(IDetailedConversionEntry entry, Action<AdditionalDetails> mutate)
        {
            // A null entry or mutator is ignored. When the details are null, a concrete
            // DetailedConversionEntry gets a new empty AdditionalDetails so the mutator has
            // something to work on. Any other entry type returns without calling the mutator.
            if (entry == null || mutate == null) return;

            var before = entry.AdditionalDetails;
            if (before == null)
            {
                if (entry is DetailedConversionEntry concrete)
                {
                    concrete.AdditionalDetails = new AdditionalDetails();
                    before = concrete.AdditionalDetails;
                }
                else
                {
                    return;
                }
            }

            // Take a pre-mutation snapshot so we can detect whether the mutator
            // actually changed anything before paying for a SQL roundtrip.
            var snapshot = SnapshotDetails(before);
            mutate(before);

            // An entry whose StoreRowId is 0 is changed in memory only and is never written. The
            // comparison is order-sensitive: the same pairs with keys in a new order still count
            // as a change and are persisted.
            if (entry.StoreRowId != 0 && !HasSameDetails(snapshot, before))
            {
                repository.UpdateAdditionalDetails(entry.StoreRowId, before);
            }
        }

        void IAssessmentModeModel.AddElementEntry(string grammarElement, string category, string topLevelObject, string fileType, int totalLoc, int notConvertedLoc, bool wasSuccessful, bool wasSuccessfulSelf, string fileId)
        {
            // The first two arguments are passed to AddEntry in swapped order, category first and
            // then grammarElement.
            this.ElementsInventory.AddEntry(category, grammarElement, topLevelObject, fileType, totalLoc, notConvertedLoc, wasSuccessful, wasSuccessfulSelf, fileId);
        }

        /// <summary>
        /// Rolls back the stored assessment data of the given scope.
        /// An InvalidOperationException from the repository is logged as an error.
        /// </summary>
        void IAssessmentModeModel.RollbackInformation(AssessmentScope scope)
        {
            // A null scope is ignored. Only InvalidOperationException is caught and logged; any
            // other exception from the repository propagates to the caller.
            if (scope == null) return;

            try
            {
                repository.RollbackScope(scope.Id);
            }
            catch (InvalidOperationException ex)
            {
                logger?.LogError(ex,
                    "Rollback aborted for scope {ScopeId}; downstream rates may be inaccurate.",
                    scope.Id);
            }
        }

        void IAssessmentModeModel.SaveConversionRateInformation()
        {
            try
            {
                // If enumeration throws partway through, the writer keeps the rate entries already
                // added before the failure.
                foreach (var conversionRateEntry in ConversionEntries)
                {
                    codeModelWriter.AddConversionRateEntry(
                        conversionRateEntry.NodeType,
                        conversionRateEntry.ConversionRateEntry.ConversionResult,
                        conversionRateEntry.ConversionRateEntry.CharCount,
                        conversionRateEntry.ConversionRateEntry.Occurrences);
                }
            }
            catch (InvalidOperationException ex)
            {
                logger?.LogError(ex, "Could not enumerate ConversionEntries while saving rate information; downstream code-model writer is incomplete.");
            }
        }


        /// <summary>
        /// Gets the ObjectSummary objects by criteria. IE GetObjectSummaryByCriteria(x=>x.FileName).
        /// Embedded entries are skipped.
        /// </summary>
        /// <param name="keySelector">The function generating the key of each summary</param>
        public IEnumerable<ObjectSummary> GetObjectSummaryByCriteria(Func<IDetailedConversionEntry, object> keySelector)
        {
            // Grouping relies on the key's Equals and GetHashCode. Anonymous types compare by
            // value, so x => new { x.FileName } puts all entries of one file in one group.
            Dictionary<object, ObjectSummaryAccumulator> objectSummaries = new Dictionary<object, ObjectSummaryAccumulator>();

            foreach (var detailedConversionEntry in DetailedConversionEntries)
            {
                if (detailedConversionEntry.IsEmbedded) continue;

                // A selector that returns null makes the Dictionary lookup throw
                // ArgumentNullException.
                object keyObject = keySelector(detailedConversionEntry);

                if (!objectSummaries.TryGetValue(keyObject, out var accumulator))
                {
                    accumulator = new ObjectSummaryAccumulator(CreateEmptyObjectSummary(keyObject));
                    objectSummaries[keyObject] = accumulator;
                }

                accumulator.Accumulate(detailedConversionEntry);
            }

            // As an iterator, this method does nothing until it is enumerated. Summaries are
            // yielded only after every entry has been accumulated, and Build fills in the success
            // counters.
            foreach (var objectSummary in objectSummaries.Values)
            {
                yield return objectSummary.Build();
            }
        }

        /// <summary>
        /// Snapshots a stored <see cref="DetailedConversionEntryRow"/> back into the
        /// public <see cref="IDetailedConversionEntry"/> shape. Deserializes the
        /// AdditionalDetailsJson on demand.
        /// </summary>
        private IDetailedConversionEntry HydrateDetailedEntry(DetailedConversionEntryRow row)
        {
            // Copies the row's scalar columns into a new entry. The categorized character and line
            // tables are filled in the two loops below.
            var entry = new DetailedConversionEntry
            {
                Id = row.Id,
                NodeType = row.NodeType,
                IsEmbedded = row.IsEmbedded,
                ParsingErrors = row.ParsingErrors,
                Warnings = row.Warnings,
                ConversionErrors = row.ConversionErrors,
                FileName = row.FileName,
                CodeUnitCategory = row.CodeUnitCategory,
                GrammarElement = row.GrammarElement,
                NodeConversionSummary = new ConversionSummaryEntry
                {
                    ConversionResult = row.ConversionResult,
                    SelfConversionResult = row.SelfConversionResult,
                    SelfSizeCharCounts = row.SelfSizeCharCounts,
                    TotalCharCount = row.TotalCharCount,
                    TotalLineCount = row.TotalLineCount,
                    Occurrences = row.Occurrences
                },
                CategorizedLineDetails = new Dictionary<ConversionResult, LineConversionSummaryEntry>()
            };

            foreach (var c in row.CategorizedChars)
            {
                // Writing through the indexer means that when rows share a ConversionResult, the
                // last one wins.
                entry.CategorizedCharacterDetails[c.ConversionResult] = new CharacterConversionSummaryEntry
                {
                    ConversionResult = c.ConversionResult,
                    TotalCharCount = c.TotalCharCount,
                    Occurrences = c.Occurrences
                };
            }
            foreach (var l in row.CategorizedLines)
            {
                // The row's TotalCharCount becomes TotalLineCharacters on the line entry.
                entry.CategorizedLineDetails[l.ConversionResult] = new LineConversionSummaryEntry
                {
                    ConversionResult = l.ConversionResult,
                    TotalLineCharacters = l.TotalCharCount,
                    TotalLineCount = l.TotalLineCount
                };
            }

            entry.AdditionalDetails = DeserializeAdditionalDetails(row);
            return entry;
        }

        private AdditionalDetails DeserializeAdditionalDetails(DetailedConversionEntryRow row)
        {
            // A null column, malformed JSON, or the JSON literal null each give null details. A
            // non-string value such as {"a":1} fails System.Text.Json's string conversion, raises
            // JsonException, and is handled as malformed.
            if (row.AdditionalDetailsJson == null) return null;

            Dictionary<string, string> dict;
            try
            {
                dict = JsonSerializer.Deserialize<Dictionary<string, string>>(row.AdditionalDetailsJson);
            }
            catch (JsonException ex)
            {
                // Corrupted or truncated JSON on disk; skip rather than blow up
                // the whole assessment.
                logger?.LogWarning(ex,
                    "Skipping malformed AdditionalDetails JSON for detailed entry id={EntryId} file={FileName}.",
                    row.Id, row.FileName);
                return null;
            }
            if (dict == null) return null;

            // For example, {"k":"v"} gives details holding a single pair, k=v. Keys arrive already
            // unique, so Add cannot see a duplicate here.
            var details = new AdditionalDetails();
            foreach (var kvp in dict)
            {
                details.Add(kvp.Key, kvp.Value);
            }
            return details;
        }

        /// <summary>Take a snapshot of an AdditionalDetails' keys and values for later comparison.</summary>
        private static (List<string> Keys, Dictionary<string, string> Values) SnapshotDetails(AdditionalDetails details)
        {
            // Copies the key order and the key/value pairs so that later changes to the live
            // object do not reach the snapshot. The cast requires AdditionalDetails to convert to
            // Dictionary<string,string>, or it throws InvalidCastException.
            var detailsDict = (Dictionary<string, string>)details;
            return (new List<string>(details.Keys), new Dictionary<string, string>(detailsDict));
        }

        /// <summary>True when a snapshot has the same keys, in the same order, and the same values as the live details object.</summary>
        private static bool HasSameDetails((List<string> Keys, Dictionary<string, string> Values) before, AdditionalDetails after)
        {
            var afterDict = (Dictionary<string, string>)after;
            // Keys are compared by ordinal, in order. For example, [a,b] before and [b,a] after
            // counts as different.
            if (!before.Keys.SequenceEqual(after.Keys, StringComparer.Ordinal)) return false;
            // The count check catches keys added by the mutator, which the loop over the old pairs
            // would miss.
            if (before.Values.Count != afterDict.Count) return false;
            foreach (var (k, v) in before.Values)
            {
                if (!afterDict.TryGetValue(k, out var current) || !string.Equals(current, v, StringComparison.Ordinal))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Converts an <see cref="AssessmentScope"/> collection into an ordered
        /// list of ids, skipping null scopes.
        /// </summary>
        private static List<string> ExtractScopeIds(IEnumerable<AssessmentScope> scopes)
        {
            var ids = new List<string>();
            // Null input gives an empty list. For example, scopes [A, null, {Id=null}] give ["A",
            // ""]: a null scope is skipped, and a null id becomes an empty string.
            if (scopes == null) return ids;
            foreach (var scope in scopes)
            {
                if (scope == null) continue;
                ids.Add(scope.Id ?? string.Empty);
            }
            return ids;
        }

        /// <summary>
        /// Builds the summary for one group in place. The success counters are kept apart from it
        /// and copied in only by Build.
        /// </summary>
        private sealed class ObjectSummaryAccumulator
        {
            private readonly ObjectSummary summary;
            private int successConvertedCharacters;
            private int successConvertedLines;

            public ObjectSummaryAccumulator(ObjectSummary summary)
            {
                this.summary = summary;
            }

            public void Accumulate(IDetailedConversionEntry entry)
            {
                var nodeSummary = entry.NodeConversionSummary;
                // The per-result bucket is created the first time a ConversionResult appears in
                // this group.
                if (!summary.ConversionSummaryEntries.TryGetValue(nodeSummary.ConversionResult, out var resultEntry))
                {
                    resultEntry = new ConversionSummaryEntry { ConversionResult = nodeSummary.ConversionResult };
                    summary.ConversionSummaryEntries.Add(nodeSummary.ConversionResult, resultEntry);
                }

                resultEntry.Occurrences += nodeSummary.Occurrences;
                resultEntry.TotalCharCount += nodeSummary.TotalCharCount;
                resultEntry.TotalLineCount += nodeSummary.TotalLineCount;

                summary.TotalOccurrences += nodeSummary.Occurrences;
                summary.TotalCharCount += nodeSummary.TotalCharCount;
                summary.TotalLineCount += nodeSummary.TotalLineCount;

                summary.ParsingErrors += entry.ParsingErrors;
                summary.Warnings += entry.Warnings;
                summary.ConversionErrors += entry.ConversionErrors;

                // Successful characters are the entry's categorized Success characters plus its
                // own self size when its self result is Success. For example, 120 + 30 gives 150.
                if (entry.CategorizedCharacterDetails.TryGetValue(ConversionResult.Success, out var characterSummary))
                {
                    successConvertedCharacters += characterSummary.TotalCharCount;
                }

                if (nodeSummary.SelfConversionResult == ConversionResult.Success)
                {
                    successConvertedCharacters += nodeSummary.SelfSizeCharCounts;
                }

                if (entry.CategorizedLineDetails.TryGetValue(ConversionResult.Success, out var lineSummary))
                {
                    successConvertedLines += lineSummary.TotalLineCount;
                }

                // Entries with null additional details add nothing to the list.
                if (entry.AdditionalDetails != null) summary.AdditionalDetails.Add(entry.AdditionalDetails);
            }

            public ObjectSummary Build()
            {
                // Build overwrites the counters rather than adding to them, so calling it twice
                // gives the same result.
                summary.SuccessConvertedCharacters = successConvertedCharacters;
                summary.SuccessConvertedLines = successConvertedLines;
                return summary;
            }
        }

        private static ObjectSummary CreateEmptyObjectSummary(object keyObject)
        {
            // The name joins the values of every public property, with no separator, in the order
            // GetProperties returns them. A null value adds nothing. For example, new { File =
            // "a.sql", Cat = "X" } gives "a.sqlX".
            PropertyInfo[] fieldCombo = keyObject.GetType().GetProperties();
            string name = string.Empty;
            foreach (PropertyInfo pi in fieldCombo)
            {
                name += pi.GetValue(keyObject)?.ToString();
            }
            return new ObjectSummary { Name = name, Key = keyObject };
        }
    }
}
