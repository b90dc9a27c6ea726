/*
 * Collects SQL object rows in a repository, pairs each object id with source and target symbol
 * keys, and reports registry problems as text. Rows arrive through AddObjectItem, which creates
 * the id's key entry and keeps its first source key. Target keys arrive later through
 * NotifySymbolKey and are stored only for ids already registered; otherwise they are forwarded to
 * an optional package member calculator. Items and EnumerateRows read distinct repository rows and
 * copy the stored keys onto them. Validate builds error text from duplicate objects and shared
 * source files, plus separate warning text for duplicates whose database is unresolved in an ETL
 * replatform run.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Threading;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.Assessment
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [Export(typeof(IAssessmentDynamicCalculator))]
    [Export(typeof(IObjectsCalculator))]
    [Export(typeof(ISymbolKeyUpdater))]
    public class SqlObjectsCalculator : AssessmentDynamicCalculator, IObjectsCalculator, ISymbolKeyUpdater
    {
        private readonly IUdfsInventory udfsInventory;
        private readonly IGeneratedViewsInventory generatedViewsInventory;
        private readonly ISqlObjectRepository repository;
        private readonly IPackageMemberCalculator? packageMemberCalculator;
        private readonly IMigrationDataService migrationDataService;
        /// <summary>
        /// Keyed by object id using ordinal, case-sensitive comparison. Entries are shared
        /// references, so later writes to Source or Target reach every reader without storing the
        /// entry again.
        /// </summary>
        private readonly ConcurrentDictionary<string, SymbolKeyRefs> symbolKeys = new();
        private static readonly string[] DuplicateErrorHeader =
        [
            "Duplicate objects were detected. Verify the objects you are trying to add are not duplicated.",
            "Each qualified name may appear only once per object type. Registry operations will be skipped.",
        ];
        private static readonly string[] UnresolvedDatabaseHeader =
        [
            "Unresolved database. These objects share a schema and name, but no database was resolved for them.",
            "Confirm the database for each object. Registry operations will continue.",
        ];

        [ImportingConstructor]
        public SqlObjectsCalculator(
            IUdfsInventory udfsInventory,
            IGeneratedViewsInventory generatedViewsInventory,
            ISqlObjectRepository repository,
            IMigrationDataService migrationDataService,
            [Import(AllowDefault = true)]
            IPackageMemberCalculator? packageMemberCalculator = null)
        {
            this.udfsInventory = udfsInventory;
            this.generatedViewsInventory = generatedViewsInventory;
            this.repository = repository;
            this.migrationDataService = migrationDataService;
            this.packageMemberCalculator = packageMemberCalculator;
        }

        public override ReportKind Kind => ReportKind.SqlObjects;
        protected override bool DisableFieldGeneration => true;

        public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        {
            // Union drops any field equal to one already yielded, so a UDF or generated view that
            // equals a repository row appears once.
            return repository.EnumerateDistinct()
                .Select(Hydrate)
                .Union(udfsInventory.GetUsedUdfs())
                .Union(generatedViewsInventory.GeneratedViews);
        }

        /// <summary>
        /// Builds a new array on each read, so callers get a snapshot with the keys as they stood
        /// at that moment.
        /// </summary>
        public IReadOnlyCollection<SqlObjectItem> Items =>
            repository.EnumerateDistinct().Select(Hydrate).ToArray();

        /// <summary>
        /// Registers an object row and the source symbol key carried on <see cref="SqlObjectItem"/>.
        /// </summary>
        public void AddObjectItem(SqlObjectItem item)
        {
            // The entry is created even when the item has no source key, so a target key recorded
            // later for this id is kept rather than forwarded.
            var entry = symbolKeys.GetOrAdd(item.SQLObjectId, _ => new SymbolKeyRefs());
            if (item.SourceSymbolKey != null)
            {
                // Sets Source only while it is still null, so when two items share an id the first
                // non-null source key wins, even across threads.
                Interlocked.CompareExchange(ref entry.Source, item.SourceSymbolKey, null);
            }
            repository.Add(item);
        }

        public RegistryValidationResult Validate()
        {
            var errors = new List<string>();
            var (duplicateErrorSection, duplicateWarningSection) = BuildDuplicateObjectsMessage();
            if (duplicateErrorSection is not null)
            {
                errors.Add(duplicateErrorSection);
            }
            var sharedFileMessage = BuildSharedSourceFileMessage();
            if (sharedFileMessage is not null)
            {
                errors.Add(sharedFileMessage);
            }
            string? validationError = null;
            if (errors.Count > 0)
            {
                // The duplicate and shared-file texts are separated by one blank line. The warning
                // text is passed on separately and never joins the error text.
                validationError = string.Join($"{Environment.NewLine}{Environment.NewLine}", errors);
            }
            return RegistryValidationResult.From(validationError, duplicateWarningSection);
        }

        public override void Clear()
        {
            symbolKeys.Clear();
            repository.Clear();
        }

        public void NotifySymbolKey(ICompound node, AstSourceBuilder itemInstance, ISymbolKey symbolKey)
        {
            // Nodes whose code unit id is null or empty are skipped.
            var objectId = AssessmentDecorations.GetCodeUnitId(node, itemInstance);
            if (string.IsNullOrEmpty(objectId)) return;
            RecordTargetSymbolKey(objectId, symbolKey);
        }

        internal void RecordTargetSymbolKey(string objectId, ISymbolKey symbolKey)
        {
            if (symbolKeys.TryGetValue(objectId, out var entry))
            {
                // Plain assignment, so the last target key recorded for an id replaces any earlier
                // one.
                entry.Target = symbolKey;
                return;
            }
            // With no entry and no package member calculator, the key is dropped.
            if (packageMemberCalculator is not null)
            {
                packageMemberCalculator.RecordTargetSymbolKey(objectId, symbolKey);

                return;
            }
        }

        private SqlObjectItem Hydrate(SqlObjectItem row)
        {
            if (symbolKeys.TryGetValue(row.SQLObjectId, out var entry))
            {
                // Both keys are overwritten from the entry, even with null, while rows whose id
                // has no entry come back unchanged.
                row.SourceSymbolKey = entry.Source;
                row.TargetSymbolKey = entry.Target;
            }
            return row;
        }

        private (string? ErrorValue, string? WarningValue) BuildDuplicateObjectsMessage()
        {
            var errorSections = new Dictionary<string, Dictionary<string, List<string>>>(StringComparer.Ordinal);
            var warningSections = new Dictionary<string, Dictionary<string, List<string>>>(StringComparer.Ordinal);

            // Groups by the raw type and id, so types that differ only in case or spacing form
            // separate groups here but merge into one section once normalized.
            var submissionGroups = repository.QueryDuplicateSubmissions()
                .GroupBy(row => (SqlObjectType: row.SqlObjectType, SqlObjectId: row.SqlObjectId));
            foreach (var group in submissionGroups)
            {
                var sections = errorSections;
                // A group becomes a warning only in an ETL run and only when every row lacks a
                // database. For example, two TABLE rows that both have "n/a" produce a warning,
                // but if one of them names a database the group is an error.
                if (IsEtlReplatformRun &&
                    group.All(row => IsUnresolvedDatabase(row.SourceDatabase)))
                {
                    sections = warningSections;
                }

                foreach (var row in group)
                {
                    AddDuplicatePath(sections, row);
                }
            }

            return (
                FormatDuplicateSections(errorSections, DuplicateErrorHeader),
                FormatDuplicateSections(warningSections, UnresolvedDatabaseHeader));
        }

        /// <summary>
        /// An ETL run is one where EtlInputPath is neither null nor empty.
        /// </summary>
        private bool IsEtlReplatformRun => !string.IsNullOrEmpty(migrationDataService.EtlInputPath);

        private static bool IsUnresolvedDatabase(string? database)
        {
            // Null, empty, whitespace or N/A in any letter case all count as unresolved.
            if (string.IsNullOrWhiteSpace(database))
            {
                return true;
            }
            return string.Equals(database, "N/A", StringComparison.OrdinalIgnoreCase);
        }

        private static void AddDuplicatePath(
            Dictionary<string, Dictionary<string, List<string>>> sections,
            Store.DuplicateObjectRow row)
        {
            // Builds a map from type to id to paths, creating each level on first use. Rows with
            // an empty path still register the id but add no path.
            var normalizedType = NormalizeSqlObjectTypeKey(row.SqlObjectType);
            if (!sections.TryGetValue(normalizedType, out var byQualifiedName))
            {
                byQualifiedName = new Dictionary<string, List<string>>(StringComparer.Ordinal);
                sections[normalizedType] = byQualifiedName;
            }
            if (!byQualifiedName.TryGetValue(row.SqlObjectId, out var paths))
            {
                paths = [];
                byQualifiedName[row.SqlObjectId] = paths;
            }
            if (!string.IsNullOrEmpty(row.FilePath))
            {
                paths.Add(row.FilePath);
            }
        }

        private static string? FormatDuplicateSections(
            Dictionary<string, Dictionary<string, List<string>>> sections,
            string[] headerLines)
        {
            if (sections.Count == 0)
            {
                return null;
            }

            var sb = new StringBuilder();
            foreach (var line in headerLines)
            {
                sb.AppendLine(line);
            }
            foreach (var sectionPair in SortSections(sections))
            {
                sb.AppendLine($"{FormatSectionHeading(sectionPair.Key)}:");
                foreach (var objectPair in sectionPair.Value.OrderBy(kv => kv.Key, StringComparer.Ordinal))
                {
                    // The count is taken before repeats are removed, so it counts every non-empty
                    // path submitted, and an id with no paths still shows as 1 occurrence. For
                    // example, the paths a.sql, A.sql and b.sql print "3 occurrences" but list
                    // only a.sql and b.sql.
                    var occurrenceCount = objectPair.Value.Count;
                    if (occurrenceCount == 0)
                    {
                        occurrenceCount = 1;
                    }
                    var occurrenceText = occurrenceCount == 1 ? "occurrence" : "occurrences";
                    sb.AppendLine($"- {objectPair.Key} ({occurrenceCount} {occurrenceText})");
                    // Distinct ignores case and keeps the first spelling, and the remaining paths
                    // are then sorted ordinally.
                    foreach (var path in objectPair.Value.Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(p => p, StringComparer.Ordinal))
                    {
                        sb.AppendLine($"  → {path}");
                    }
                }
                // Each section ends with a blank line, and TrimEnd below removes the last one
                // along with the final newline.
                sb.AppendLine();
            }

            return sb.ToString().TrimEnd();
        }

        private string? BuildSharedSourceFileMessage()
        {
            // Paths that differ only in case fall into one group, whose key is the first spelling
            // seen, and groups are listed in ordinal order.
            var grouped = repository.QuerySharedFilePaths()
                .GroupBy(r => r.FilePath, StringComparer.OrdinalIgnoreCase)
                .OrderBy(g => g.Key, StringComparer.Ordinal);

            var sb = new StringBuilder();
            var wroteHeader = false;
            foreach (var group in grouped)
            {
                // The header is written once, before the first group, so the result stays null
                // when the repository reports no shared paths.
                if (!wroteHeader)
                {
                    sb.AppendLine("Multiple objects share the same source file. Each source file must map to a single code unit.");
                    sb.AppendLine("Split the objects into separate files. Registry operations will be skipped.");
                    wroteHeader = true;
                }

                // Counts every row of the group, so an id listed twice is counted twice.
                var ids = group.Select(r => r.SqlObjectId).OrderBy(i => i, StringComparer.Ordinal).ToList();
                sb.AppendLine($"- {group.Key} ({ids.Count} objects)");
                foreach (var id in ids)
                {
                    sb.AppendLine($"  → {id}");
                }
            }

            return wroteHeader ? sb.ToString().TrimEnd() : null;
        }

        private static string NormalizeSqlObjectTypeKey(string? sqlObjectType)
        {
            if (!string.IsNullOrWhiteSpace(sqlObjectType))
            {
                // For example, " view " becomes "VIEW", while null or blank types map to the empty
                // key, which is shown under Unknown.
                return sqlObjectType.Trim().ToUpperInvariant();
            }
            return string.Empty;
        }

        private static IEnumerable<KeyValuePair<string, Dictionary<string, List<string>>>> SortSections(
            Dictionary<string, Dictionary<string, List<string>>> sections)
        {
            // Known types come first by priority, other named types come next, and the empty key
            // comes last, with ties broken by ordinal key order. For example, VIEW, PACKAGE, empty
            // and TABLE sort as TABLE, VIEW, PACKAGE, empty.
            return sections
                .OrderBy(kv => GetSectionSortPriority(kv.Key))
                .ThenBy(kv => kv.Key, StringComparer.Ordinal);
        }

        private static int GetSectionSortPriority(string normalizedTypeKey)
        {
            if (normalizedTypeKey.Length == 0)
            {
                return 9999;
            }
            return normalizedTypeKey switch
            {
                "TABLE" => 10,
                "MATERIALIZED VIEW" => 15,
                "VIEW" => 20,
                "PROCEDURE" => 30,
                "FUNCTION" => 40,
                "INDEX" => 50,
                "TRIGGER" => 60,
                "SEQUENCE" => 70,
                "SYNONYM" => 80,
                _ => 500,
            };
        }

        private static string FormatSectionHeading(string normalizedTypeKey)
        {
            if (normalizedTypeKey.Length == 0)
            {
                return "Unknown";
            }
            // Unlisted types are shown as their normalized uppercase key.
            return normalizedTypeKey switch
            {
                "TABLE" => "Tables",
                "VIEW" => "Views",
                "MATERIALIZED VIEW" => "Materialized views",
                "PROCEDURE" => "Procedures",
                "FUNCTION" => "Functions",
                "INDEX" => "Indexes",
                "TRIGGER" => "Triggers",
                "SEQUENCE" => "Sequences",
                "SYNONYM" => "Synonyms",
                _ => normalizedTypeKey,
            };
        }
    }

    /// <summary>
    /// Plain fields rather than properties, because Interlocked.CompareExchange needs a ref to
    /// Source.
    /// </summary>
    internal sealed class SymbolKeyRefs
    {
        public ISymbolKey? Source;
        public ISymbolKey? Target;
    }
}
