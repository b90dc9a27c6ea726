/*
 * Indexes Informatica PowerCenter folders into concurrent, case-insensitive per-folder stores of
 * mapping records, direct-copy plans, relational insert-select plans and the sessions that run
 * each mapping, then answers lookups against them. RecordFolder must run before a folder's lookups
 * can succeed. It extracts the per-mapping data into the folder's own bucket, then routes each
 * session to the bucket of the folder that owns its mapping, which differs when a shortcut points
 * elsewhere. Both plan lookups join a stored plan with that mapping's recorded sessions and accept
 * it only if some session has a workflow name and none is flagged with unsupported side effects.
 */
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.InfPc.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services
{
    /// <summary>
    /// Exported so composition supplies this instance wherever IInfPcMigrationRegistry is imported.
    /// </summary>
    [Export(typeof(IInfPcMigrationRegistry))]
    public sealed class InfPcMigrationRegistry : IInfPcMigrationRegistry
    {
        /// <summary>
        /// Taken from the loader at construction and handed to both plan extractors for every
        /// mapping that RecordFolder processes.
        /// </summary>
        private readonly IReadOnlyDictionary<string, (string EtlConnectionType, string DatabaseIdentifier)> connectionMappings;

        // Composite key of repository and folder name (see Utils.EtlCompositeIdentityKey.Join).
        // Folder names are not unique across repositories, so a flat `folderName` key would collide
        // as soon as a second repository is loaded.
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, SessionCollection>> byFolder =
            new(StringComparer.OrdinalIgnoreCase);

        // Per-folder mapping snapshot, keyed by mapping name.
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, InfPcMappingRecord>> mappingsByFolder =
            new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Holds only mappings for which the extractor returned a plan, so a missing entry means
        /// the mapping has no direct-copy candidate.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, InfPcDirectCopyPlan>> directCopyPlansByFolder =
            new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Same rule as the direct-copy store: an entry exists only when the extractor produced a
        /// plan.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, InfPcRelationalInsertSelectPlan>> relationalInsertPlansByFolder =
            new(StringComparer.OrdinalIgnoreCase);

        [ImportingConstructor]
        public InfPcMigrationRegistry(IInfPcConnectionMappingsLoader connectionMappingsLoader)
        {
            connectionMappings = connectionMappingsLoader.Result.Mappings;
        }

        /// <summary>
        /// Every store uses this key, so one (repository, folder) pair addresses the same bucket in
        /// all four dictionaries.
        /// </summary>
        private static string FolderKey(string? repositoryName, string? folderName) =>
            Utils.EtlCompositeIdentityKey.Join(repositoryName, folderName);

        public void RecordFolder(string repositoryName, InfPcFolder folder, IEnumerable<InfPcFolder>? allFolders = null)
        {
            // A null folder throws; a folder with a blank name returns early, so neither its
            // mappings nor its sessions are recorded.
            ArgumentNullException.ThrowIfNull(folder);

            string folderName = Utils.InfPcExtensionUtils.GetName(folder.Name);
            if (string.IsNullOrWhiteSpace(folderName))
            {
                return;
            }

            // A null repository name becomes the empty string, and the trimmed name is what all
            // extracted records and keys use.
            string resolvedRepositoryName = repositoryName?.Trim() ?? string.Empty;
            string folderKey = FolderKey(resolvedRepositoryName, folderName);
            // Created even when the folder has no sessions, so TryGetSessionsByMapping returns
            // true with an empty result for any recorded folder.
            byFolder.GetOrAdd(folderKey, _ => new ConcurrentDictionary<string, SessionCollection>(StringComparer.OrdinalIgnoreCase));
            var mappings = mappingsByFolder.GetOrAdd(folderKey, _ =>
                new ConcurrentDictionary<string, InfPcMappingRecord>(StringComparer.OrdinalIgnoreCase));
            var directCopyPlans = directCopyPlansByFolder.GetOrAdd(folderKey, _ =>
                new ConcurrentDictionary<string, InfPcDirectCopyPlan>(StringComparer.OrdinalIgnoreCase));
            var relationalInsertPlans = relationalInsertPlansByFolder.GetOrAdd(folderKey, _ =>
                new ConcurrentDictionary<string, InfPcRelationalInsertSelectPlan>(StringComparer.OrdinalIgnoreCase));

            foreach (var mapping in folder.Mappings)
            {
                var mappingName = Utils.InfPcExtensionUtils.GetName(mapping.Name);
                if (!string.IsNullOrWhiteSpace(mappingName))
                {
                    // TryAdd keeps the first record, so a repeated mapping name (compared
                    // case-insensitively) or a second RecordFolder call for the same folder leaves
                    // the earlier entry in place.
                    mappings.TryAdd(mappingName, InfPcMappingRecordExtractor.Extract(resolvedRepositoryName, folder, mapping, allFolders));
                    var directCopyPlan = InfPcDirectCopyPlanExtractor.Extract(resolvedRepositoryName, folder, mapping, connectionMappings);
                    if (directCopyPlan is not null) directCopyPlans.TryAdd(mappingName, directCopyPlan);
                    var relationalInsertPlan = InfPcRelationalInsertSelectPlanExtractor.Extract(
                        resolvedRepositoryName, folder, mapping, connectionMappings);
                    if (relationalInsertPlan is not null) relationalInsertPlans.TryAdd(mappingName, relationalInsertPlan);
                }
            }

            // Workflow sessions are recorded first, then folder-level sessions with no workflow;
            // duplicates are dropped by workflow name and session name inside Record.
            foreach (var workflow in folder.Workflows)
            {
                foreach (var session in workflow.Sessions)
                {
                    Record(resolvedRepositoryName, folder, session, workflow);
                }
            }

            foreach (var session in folder.Sessions)
            {
                Record(resolvedRepositoryName, folder, session, workflow: null);
            }
        }

        public bool TryGetMapping(string? repositoryName, string? folderName, string? mappingName, out InfPcMappingRecord mapping)
        {
            // Blank folder or mapping names return false without touching the stores; on false,
            // mapping is null.
            if (!string.IsNullOrWhiteSpace(folderName)
                && !string.IsNullOrWhiteSpace(mappingName)
                && mappingsByFolder.TryGetValue(FolderKey(repositoryName, folderName), out var mappings)
                && mappings.TryGetValue(mappingName, out var record))
            {
                mapping = record;
                return true;
            }
            mapping = null!;
            return false;
        }

        public bool TryGetDirectCopyPlan(
            string? repositoryName,
            string? folderName,
            string? mappingName,
            out InfPcDirectCopyPlan plan)
        {
            // Set first so that every false return leaves plan null. The plan is accepted only if
            // both the plan store and the session store have an entry for this mapping.
            plan = null!;
            var folderKey = FolderKey(repositoryName, folderName);
            if (!directCopyPlansByFolder.TryGetValue(folderKey, out var plans)
                || !plans.TryGetValue(mappingName!, out var candidate)
                || !byFolder.TryGetValue(folderKey, out var byMapping)
                || !byMapping.TryGetValue(mappingName!, out var sessions))
            {
                return false;
            }

            // Locked because Record may append to the same list from another thread while it is
            // being scanned.
            lock (sessions.SyncRoot)
            {
                // Example: one session from a workflow plus one flagged session rejects the plan;
                // one workflow session plus one unflagged folder-level session passes, because
                // only one session needs a workflow name.
                if (!sessions.Items.Any(session => !string.IsNullOrWhiteSpace(session.WorkflowName))
                    || sessions.Items.Any(session => session.HasUnsupportedDirectCopySideEffects))
                {
                    return false;
                }

                // The plan must pin a single static source file for its source instance; a blank
                // result rejects it.
                var sourceFileName = InfPcRecordedSessionExtractor.ResolveStaticSourceFileName(
                    sessions.Items,
                    candidate.SourceInstanceName);
                if (string.IsNullOrWhiteSpace(sourceFileName))
                {
                    return false;
                }

                // The plan returned carries the file name resolved from the sessions instead of
                // the stored candidate as is.
                plan = candidate.WithSourceFileName(sourceFileName);
            }

            return true;
        }

        public bool TryGetRelationalInsertSelectPlan(
            string? repositoryName,
            string? folderName,
            string? mappingName,
            out InfPcRelationalInsertSelectPlan plan)
        {
            plan = null!;
            var folderKey = FolderKey(repositoryName, folderName);
            if (!relationalInsertPlansByFolder.TryGetValue(folderKey, out var plans)
                || !plans.TryGetValue(mappingName!, out var candidate)
                || !byFolder.TryGetValue(folderKey, out var byMapping)
                || !byMapping.TryGetValue(mappingName!, out var sessions))
            {
                return false;
            }

            lock (sessions.SyncRoot)
            {
                // Same session gate as the direct-copy lookup, but no source file is needed, so
                // the stored plan is returned as is.
                if (!sessions.Items.Any(session => !string.IsNullOrWhiteSpace(session.WorkflowName))
                    || sessions.Items.Any(session => session.HasUnsupportedDirectCopySideEffects))
                {
                    return false;
                }

                plan = candidate;
            }

            return true;
        }

        public InfPcMappingRecord? ResolveMapping(
            string repositoryName,
            InfPcFolder folder,
            string mappingName,
            IEnumerable<InfPcFolder>? allFolders = null)
        {
            ArgumentNullException.ThrowIfNull(folder);

            // A mapping defined in this folder is extracted fresh from the AST rather than read
            // from the registry.
            var localMapping = Utilities.InfPcAstUtilities.FindMappingByName(folder, mappingName);
            if (localMapping is not null)
            {
                return InfPcMappingRecordExtractor.Extract(repositoryName?.Trim() ?? string.Empty, folder, localMapping, allFolders);
            }

            // Otherwise the name is treated as a shortcut and resolved to its origin folder and
            // mapping; an unresolved origin gives null.
            var (originFolderName, originMappingName) = Utils.InfPcShortcutResolver.ResolveMappingOrigin(folder, mappingName);
            if (string.IsNullOrWhiteSpace(originFolderName) || string.IsNullOrWhiteSpace(originMappingName))
            {
                return null;
            }

            // A record already stored for the origin folder is preferred over walking the AST
            // again.
            if (TryGetMapping(repositoryName, originFolderName, originMappingName, out var registered))
            {
                return registered;
            }

            // Cross-folder origin lacks a local mapping definition — fall back to live AST walk.
            return InfPcMappingRecordExtractor.ExtractFromOriginFolder(
                repositoryName?.Trim() ?? string.Empty,
                allFolders,
                originFolderName,
                originMappingName);
        }

        public bool TryGetSessionsByMapping(
            string repositoryName,
            string folderName,
            out IReadOnlyDictionary<string, IReadOnlyList<InfPcRecordedSession>> sessionsByMapping)
        {
            if (!string.IsNullOrWhiteSpace(folderName) && byFolder.TryGetValue(FolderKey(repositoryName, folderName), out var byMapping))
            {
                // Each list is copied under its lock, so later Record calls do not change what the
                // caller receives.
                sessionsByMapping = byMapping.ToDictionary(
                    kvp => kvp.Key,
                    kvp => kvp.Value.Snapshot(),
                    StringComparer.OrdinalIgnoreCase);
                return true;
            }

            // On false the caller gets an empty dictionary, never null.
            sessionsByMapping = new Dictionary<string, IReadOnlyList<InfPcRecordedSession>>(StringComparer.OrdinalIgnoreCase);
            return false;
        }


        private void Record(string repositoryName, InfPcFolder folder, InfPcSession session, InfPcWorkflow? workflow)
        {
            // Bucket by the folder that owns the mapping definition, NOT by the folder containing the
            // session. Sessions may reference mappings stored in another folder via a <SHORTCUT>; the
            // mapping origin is resolved so that such sessions are recorded under the origin folder.
            var rawMappingName = session.MappingName.Value.AsString()?.Trim();
            // Sessions with no mapping name are skipped, as are those whose origin cannot be
            // resolved.
            if (string.IsNullOrEmpty(rawMappingName))
            {
                return;
            }

            var (originFolderName, originMappingName) = Utils.InfPcShortcutResolver.ResolveMappingOrigin(folder, rawMappingName);
            if (string.IsNullOrWhiteSpace(originFolderName) || string.IsNullOrEmpty(originMappingName))
            {
                return;
            }

            // The origin folder's bucket is created here if needed, so sessions can be stored
            // before that folder itself is recorded; a later RecordFolder keeps this bucket
            // through GetOrAdd.
            var byMapping = byFolder.GetOrAdd(FolderKey(repositoryName, originFolderName), _ =>
                new ConcurrentDictionary<string, SessionCollection>(StringComparer.OrdinalIgnoreCase));

            var sessionsForMapping = byMapping.GetOrAdd(originMappingName, _ => new SessionCollection());
            // Extraction runs outside the lock; only the duplicate check and the add are
            // serialized, which keeps them atomic against concurrent Record calls.
            InfPcRecordedSession recordedSession = InfPcRecordedSessionExtractor.Extract(session, workflow);
            lock (sessionsForMapping.SyncRoot)
            {
                // Example: recording the same folder twice offers session S of workflow W again;
                // it matches the stored entry and is not added a second time.
                if (!sessionsForMapping.Items.Any(recorded => SameSessionIdentity(recorded, recordedSession)))
                {
                    sessionsForMapping.Items.Add(recordedSession);
                }
            }
        }

        /// <summary>
        /// Case-insensitive match on workflow name and session name; two null workflow names count
        /// as equal.
        /// </summary>
        private static bool SameSessionIdentity(InfPcRecordedSession recorded, InfPcRecordedSession candidate)
        {
            if (!string.Equals(recorded.WorkflowName, candidate.WorkflowName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return string.Equals(recorded.SessionName, candidate.SessionName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Wraps a mutable list with its own lock object; every read or write of Items in this
        /// class happens under SyncRoot.
        /// </summary>
        private sealed class SessionCollection
        {
            public object SyncRoot { get; } = new();
            public List<InfPcRecordedSession> Items { get; } = new();

            /// <summary>
            /// Returns a copy, so callers can enumerate it without holding the lock.
            /// </summary>
            public IReadOnlyList<InfPcRecordedSession> Snapshot()
            {
                lock (SyncRoot)
                {
                    return Items.ToList();
                }
            }
        }
    }
}
