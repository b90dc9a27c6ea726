/*
 * Turns one Informatica PowerCenter session instance from a workflow DAG into an orchestrator
 * task. CreateAndConfigure looks up the session definition by name and resolves its mapping,
 * following shortcuts when the context has a folder. It then gathers variable assignments,
 * commands, SQL overrides, built-in and set-variable usage, target load order and location seeds
 * into one InfPcDataPipelineTask, and wraps that task when the instance is disabled. Mapping
 * records come from the optional migration registry when one is imported; otherwise each helper
 * rebuilds them from the folder AST. Most helpers return empty results when the context has no
 * folder, and the method may set a flag on the shared conversion context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.Informatica
{
    /// <summary>
    /// Exported through MEF under the generic configurator interface, so the composition container
    /// can discover it next to the configurators for other task types.
    /// </summary>
    [Export(typeof(IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>))]
    public class InfPcSessionTaskConfigurator : IOrchestratorTaskConfigurator<InfPcTaskInstance, InfPcWorkflowDagProjectionContext>
    {
        private readonly IPowrmartWorkflowLookupServiceFactory lookupServiceFactory;
        private readonly IEtlVariableReferenceExtractionService variableReferenceService;
        private readonly ILogger logger;
        private readonly IInfPcMappingSessionOverrideService overrideService;
        private readonly Snowflake.SnowConvert.EtlToDbt.Bindings.IDbtOutputBindingsResolver bindingsResolver;
        private readonly IInfPcSessionLocationSeedApplier locationSeedApplier;
        /// <summary>
        /// Null when composition supplies no registry; every mapping lookup below then falls back
        /// to one of the static Resolve...Locally helpers.
        /// </summary>
        private readonly IInfPcMigrationRegistry? migrationRegistry;

        /// <summary>
        /// The variable-reference service is imported by the named contract
        /// "InfPcToDbtAndSnowflakeScripting". AllowDefault lets composition succeed without a
        /// registry, which leaves the last parameter null.
        /// </summary>
        [ImportingConstructor]
        public InfPcSessionTaskConfigurator(IPowrmartWorkflowLookupServiceFactory lookupServiceFactory,
            [Import("InfPcToDbtAndSnowflakeScripting")] IEtlVariableReferenceExtractionService variableReferenceService,
            ILogger logger,
            IInfPcMappingSessionOverrideService overrideService,
            Snowflake.SnowConvert.EtlToDbt.Bindings.IDbtOutputBindingsResolver bindingsResolver,
            IInfPcSessionLocationSeedApplier locationSeedApplier,
            [Import(AllowDefault = true)] IInfPcMigrationRegistry? migrationRegistry = null)
        {
            this.lookupServiceFactory = lookupServiceFactory;
            this.variableReferenceService = variableReferenceService;
            this.logger = logger;
            this.overrideService = overrideService;
            this.bindingsResolver = bindingsResolver;
            this.locationSeedApplier = locationSeedApplier;
            this.migrationRegistry = migrationRegistry;
        }

        /// <summary>
        /// The task type string this configurator reports through the interface.
        /// </summary>
        public string TaskType => "SESSION";

        /// <summary>
        /// Runs every extraction against the same session definition and mapping name, then copies
        /// the results into the task's init-only properties. Order matters in two places: the
        /// session definition must be looked up before anything reads its mapping, and per-session
        /// file seeds are appended after the mapping-level seeds.
        /// </summary>
        public IOrchestratorTask CreateAndConfigure(InfPcTaskInstance pipelineElement, InfPcWorkflowDagProjectionContext context)
        {
            var lookupService = lookupServiceFactory.Create(context);
            var instanceName = pipelineElement.GetName();
            // The Value! dereference assumes every session instance carries a task name; a missing
            // one throws here.
            var sessionName = pipelineElement.TaskName.Value!.Text.RemoveMultipleQuotes();
            var sessionDefinition = lookupService.GetSessionByName(sessionName);
            // The mapping name from the session definition is the lookup name passed to every
            // registry and local mapping resolution below.
            var mappingName = sessionDefinition.MappingName.Value!.Text.RemoveMultipleQuotes();
            // With a folder, the first item of the shortcut resolver's tuple replaces the raw
            // name. That value keys the override metadata and the per-session seeds and is stored
            // on the task. Without a folder the raw mapping name is used unchanged.
            var mappingSourceFolder = context.Folder != null
                ? InfPcShortcutResolver.Resolve(context.Folder, mappingName, InfPcShortcutResolver.IsMappingShortcut).Item1
                : mappingName;

            // A session without a description gets an empty string rather than null.
            var description = sessionDefinition.Description.HasValue
                ? sessionDefinition.Description.Value.Value!.Text.RemoveMultipleQuotes()
                : string.Empty;
            // Sessions projected without a folder are labelled "UNKNOWN_FOLDER" instead of
            // failing.
            var folder = context.Folder?.Name.Value.AsString() ?? "UNKNOWN_FOLDER";
            var repositoryName = context.RepositoryName;
            var orchestratorName = context.Orchestrator.GetName();
            var (preSessionReferences, variableReferenceExtractionFailed) = ExtractPreSessionAssignments(sessionDefinition, context);
            var postSessionAssignments = ExtractPostSessionSuccessAssignments(sessionDefinition);
            // Command extraction combines the components of the session definition with those on
            // this instance. Command task names are resolved through FindCommandTask, which logs
            // each name it cannot find and returns null for it.
            var sessionCommands = InfPcSessionCommandExtractor.Extract(
                sessionDefinition.SessionComponents,
                pipelineElement.SessionComponents,
                taskName => FindCommandTask(lookupService, taskName, instanceName));
            var sqOverrides = ExtractSessionSqOverrides(sessionDefinition);
            var targetOverrides = ExtractSessionTargetOverrides(sessionDefinition);
            var referencedBuiltIns = DetectReferencedBuiltInVariables(repositoryName, context.Folder, context.AllFolders, mappingName);
            // The shared control scope defaults to this orchestrator's name and is replaced by the
            // conversion context's orchestrator name when a conversion context is present.
            var sharedControlScope = orchestratorName;
            if (context.ConversionContext is not null)
            {
                sharedControlScope = context.ConversionContext.OrchestratorName;
                // The set uses OrdinalIgnoreCase, so any casing of PMWORKFLOWRUNID in the mapping
                // turns on workflow-run-id seeding. This is a side effect on the shared conversion
                // context, not on the task.
                if (referencedBuiltIns.Contains("PMWORKFLOWRUNID"))
                {
                    context.ConversionContext.SeedWorkflowRunId = true;
                }
            }
            var parameterFileName = InfPcParameterFileUtils.ExtractParameterFileAttribute(sessionDefinition.Attributes);
            var setVariableUsages = ExtractSetVariableUsages(repositoryName, context.Folder, context.AllFolders, mappingName);
            var orderedTargetInstanceNames = ExtractOrderedTargetSelectorInstanceNames(repositoryName, context.Folder, context.AllFolders, mappingName);
            // Argument order matters: the shortcut-resolved name fills the mappingName parameter
            // (the override metadata key) and the raw name fills mappingLookupName (used for
            // registry and local resolution).
            var (locationSeeds, connectionOverrideInfo) = ExtractSessionLocationOverrides(repositoryName, context.Folder, context.AllFolders, mappingSourceFolder, mappingName, sessionDefinition);
            var perSessionSourceFileSeeds = ExtractPerSessionSourceFileSeeds(repositoryName, context, mappingSourceFolder, sessionDefinition);
            // Concat keeps the mapping-level seeds first and the per-session file seeds after
            // them. The list is only rebuilt when there is something to add.
            if (perSessionSourceFileSeeds.Count > 0)
            {
                locationSeeds = locationSeeds.Concat(perSessionSourceFileSeeds).ToList();
            }

            var enabled = new InfPcDataPipelineTask(instanceName,
                folder,
                description,
                mappingSourceFolder,
                orchestratorName,
                preSessionReferences)
            {
                PostSessionSuccessAssignments = postSessionAssignments,
                SessionSqOverrides = sqOverrides,
                SessionTargetOverrides = targetOverrides,
                ReferencedBuiltInVariables = referencedBuiltIns,
                SharedControlScope = sharedControlScope,
                ParameterFileName = parameterFileName,
                SetVariableUsages = setVariableUsages,
                OrderedTargetInstanceNames = orderedTargetInstanceNames,
                SessionLocationSeeds = locationSeeds,
                ConnectionOverrideInfo = connectionOverrideInfo,
                SessionCommands = sessionCommands,
                VariableReferenceExtractionFailed = variableReferenceExtractionFailed,
            };

            // Returns the built task directly when the instance is enabled; otherwise
            // WrapIfDisabled decides the wrapper from the instance.
            return enabled.WrapIfDisabled(pipelineElement);
        }

        /// <summary>
        /// Yields the target instance names in the mapping's target load order. The list is empty
        /// when there is no folder or no mapping record can be resolved.
        /// </summary>
        private IReadOnlyList<string> ExtractOrderedTargetSelectorInstanceNames(
            string repositoryName,
            InfPcFolder? folder,
            IEnumerable<InfPcFolder> allFolders,
            string mappingLookupName)
        {
            if (folder is null)
            {
                return Array.Empty<string>();
            }

            var mapping = migrationRegistry is not null
                ? migrationRegistry.ResolveMapping(repositoryName, folder, mappingLookupName, allFolders)
                : ResolveMappingRecordLocally(repositoryName, folder, allFolders, mappingLookupName);
            if (mapping is null)
            {
                return Array.Empty<string>();
            }

            // Entries that name a target instance absent from the mapping are logged as warnings
            // through the callback.
            return InfPcAstUtilities.ExtractOrderedTargetSelectorInstanceNames(
                mapping,
                instanceName =>
                    LoggerExtensions.LogWarning(
                        logger,
                        "TARGETLOADORDER references target instance '{TargetInstance}' that is not present in mapping '{MappingName}'; skipping the per-target dbt selector for this entry.",
                        instanceName,
                        mapping.MappingName));
        }

        /// <summary>
        /// References are always returned, even when extraction reports failure. The failure flag
        /// is only set when the result is an EtlVariableReferenceExtractionResult with Failed true
        /// and the session really has pre-session assignments. A failure on a session without such
        /// assignments therefore does not mark the task.
        /// </summary>
        private (IReadOnlyList<EtlVariableReference> References, bool ExtractionFailed) ExtractPreSessionAssignments(InfPcSession sessionDefinition, InfPcWorkflowDagProjectionContext context)
        {
            var compoundWrapper = new InfPcCompoundWrapper(sessionDefinition);
            var references = variableReferenceService
                .FindVariableReferences(compoundWrapper, context.AllDefinitions, sessionDefinition.Name.Value.AsString() ?? "UnknownSession");
            var extractionFailed = references is EtlVariableReferenceExtractionResult { Failed: true }
                && HasPreSessionVariableAssignments(sessionDefinition);

            return (references.ToList(), extractionFailed);
        }

        /// <summary>
        /// True when at least one component of type "Pre-session variable assignment" (compared
        /// case-insensitively) holds a value pair whose name and value are both non-empty.
        /// </summary>
        private static bool HasPreSessionVariableAssignments(InfPcSession session)
        {
            return session.SessionComponents.Any(component =>
                string.Equals(component.Type.Value?.AsString(), "Pre-session variable assignment", StringComparison.OrdinalIgnoreCase)
                && component.ValuePairs.Any(valuePair =>
                    !string.IsNullOrEmpty(valuePair.Name.Value?.AsString())
                    && !string.IsNullOrEmpty(valuePair.Value.Value?.AsString())));
        }

        /// <summary>
        /// Collects post-session success assignments in execution order. Pairs marked as reverse
        /// assignments (ReverseAssignment "YES") and pairs with an empty name or value are skipped,
        /// and both sides have their variable prefix stripped.
        /// </summary>
        private static IReadOnlyList<InfPcPostSessionVariableAssignment> ExtractPostSessionSuccessAssignments(InfPcSession sessionDefinition)
        {
            var assignments = new List<(int Order, int Sequence, InfPcPostSessionVariableAssignment Assignment)>();
            // Sequence counts only the pairs that are kept, across all matching components, so
            // ties are broken by document order.
            var sequence = 0;
            foreach (var component in sessionDefinition.SessionComponents)
            {
                if (!string.Equals(component.Type.Value?.AsString(), "Post-session success variable assignment", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                foreach (var valuePair in component.ValuePairs)
                {
                    var reverseAssignment = valuePair.ReverseAssignment.HasValue
                        ? valuePair.ReverseAssignment.Value.Value?.AsString()
                        : null;
                    if (string.Equals(reverseAssignment, "YES", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    var rawVariable = valuePair.Name.Value?.AsString();
                    var rawValue = valuePair.Value.Value?.AsString();
                    if (string.IsNullOrEmpty(rawVariable) || string.IsNullOrEmpty(rawValue))
                    {
                        continue;
                    }

                    var execOrder = valuePair.ExecOrder.HasValue
                        ? valuePair.ExecOrder.Value.Value?.AsString()
                        : null;
                    // A missing or unparsable exec order becomes int.MaxValue, so those pairs sort
                    // after all numbered ones. For example, exec orders "2", "1" and missing get
                    // sequences 0, 1, 2 and are emitted as the "1" pair, the "2" pair, then the
                    // unnumbered one.
                    int order = int.TryParse(execOrder, out var parsed)
                        ? parsed
                        : int.MaxValue;
                    assignments.Add((order, sequence++, new InfPcPostSessionVariableAssignment(
                        rawVariable.StripVariablePrefix(),
                        rawValue.StripVariablePrefix())));
                }
            }

            return assignments
                .OrderBy(o => o.Order)
                .ThenBy(o => o.Sequence)
                .Select(o => o.Assignment)
                .ToList();
        }

        /// <summary>
        /// Callback for the session command extractor. It returns null instead of throwing so that
        /// a missing command task only costs its command text.
        /// </summary>
        private InfPcTask? FindCommandTask(IPowrmartWorkflowLookupService lookupService, string taskName, string sessionInstanceName)
        {
            if (lookupService.TryGetTaskDefinitionByName(taskName, out var taskDefinition))
            {
                return taskDefinition;
            }

            LoggerExtensions.LogWarning(
                logger,
                "Command task '{TaskName}' referenced by session '{SessionName}' was not found; its command text is not available.",
                taskName,
                sessionInstanceName);
            return null;
        }

        /// <summary>
        /// Collects Source Qualifier instances whose session attributes set a SQL query, pre-SQL or
        /// post-SQL. The type check is an exact, case-sensitive match on "Source Qualifier".
        /// </summary>
        private static IReadOnlyList<SessionTransformationOverride> ExtractSessionSqOverrides(Snowflake.SnowConvert.InfPc.AST.InfPcSession session)
        {
            var result = new List<SessionTransformationOverride>();
            foreach (var sqInst in session.SessTransformationInsts)
            {
                if (sqInst.TransformationType?.Value?.AsString() != "Source Qualifier")
                {
                    continue;
                }

                // The instance name is trimmed, and an instance without a name is recorded under
                // an empty string.
                var instanceName = sqInst.SInstanceName?.Value?.AsString()?.Trim() ?? string.Empty;
                // Attributes tied to a partition are excluded, leaving session-level values.
                // ToDictionary throws ArgumentException if two remaining attributes share a name.
                var attrDict = sqInst.Attributes
                    .Where(a => a.Name?.Value?.AsString() != null && !a.PartitionName.HasValue)
                    .ToDictionary(a => a.Name.Value.AsString() ?? string.Empty, a => a.Value?.Value?.AsString() ?? string.Empty);

                var sqlOverride = attrDict.GetValueOrDefault("Sql Query", string.Empty);
                var preSql = attrDict.GetValueOrDefault("Pre SQL", string.Empty);
                var postSql = attrDict.GetValueOrDefault("Post SQL", string.Empty);

                // An instance is recorded only when at least one of the three values is non-empty;
                // missing attributes count as empty strings.
                if (!string.IsNullOrEmpty(sqlOverride) || !string.IsNullOrEmpty(preSql) || !string.IsNullOrEmpty(postSql))
                {
                    result.Add(new SessionTransformationOverride(
                        instanceName,
                        sqlOverride,
                        preSql,
                        postSql));
                }
            }
            return result;
        }

        /// <summary>
        /// Same attribute filtering as for Source Qualifiers, but only for "Target Definition"
        /// instances and only for pre- and post-SQL. The SQL override slot is always passed as
        /// null.
        /// </summary>
        private static IReadOnlyList<SessionTransformationOverride> ExtractSessionTargetOverrides(InfPcSession session)
        {
            var result = new List<SessionTransformationOverride>();
            foreach (var tgtInst in session.SessTransformationInsts.Where(s => s.TransformationType?.Value?.AsString() == "Target Definition"))
            {
                var instanceName = tgtInst.SInstanceName?.Value?.AsString()?.Trim() ?? string.Empty;
                var attrDict = tgtInst.Attributes
                    .Where(a => a.Name?.Value?.AsString() != null && !a.PartitionName.HasValue)
                    .ToDictionary(a => a.Name.Value.AsString() ?? string.Empty, a => a.Value?.Value?.AsString() ?? string.Empty);

                var preSql = attrDict.GetValueOrDefault("Pre SQL", string.Empty);
                var postSql = attrDict.GetValueOrDefault("Post SQL", string.Empty);

                if (!string.IsNullOrEmpty(preSql) || !string.IsNullOrEmpty(postSql))
                {
                    result.Add(new SessionTransformationOverride(
                        instanceName,
                        null,
                        preSql,
                        postSql));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the built-in variable names the mapping record lists, in a case-insensitive set.
        /// The set is empty when there is no folder or no record can be resolved.
        /// </summary>
        private IReadOnlySet<string> DetectReferencedBuiltInVariables(string repositoryName, Snowflake.SnowConvert.InfPc.AST.InfPcFolder? folder, IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcFolder> allFolders, string mappingName)
        {
            var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (folder is null)
            {
                return result;
            }

            var migrationRecord = migrationRegistry is not null
                ? migrationRegistry.ResolveMapping(repositoryName, folder, mappingName, allFolders)
                : ResolveBuiltInVariableRecordLocally(repositoryName, folder, allFolders, mappingName);
            var referenced = migrationRecord?.ReferencedBuiltInVariables ?? Array.Empty<string>();
            foreach (var name in referenced)
            {
                result.Add(name);
            }

            return result;
        }

        /// <summary>
        /// First looks for the mapping directly in the folder. If it is not there, the name is
        /// treated as a shortcut: its origin is resolved and the record is built from the origin
        /// folder.
        /// </summary>
        private static InfPcMappingRecord? ResolveBuiltInVariableRecordLocally(
            string repositoryName,
            Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
            IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcFolder> allFolders,
            string mappingName)
        {
            var mappingDefinition = InfPcAstUtilities.FindMappingByName(folder, mappingName);
            if (mappingDefinition is not null)
            {
                return InfPcMappingRecordExtractor.Extract(repositoryName, folder, mappingDefinition, allFolders);
            }

            var (foundInFolder, foundInOriginFolder) = Utils.InfPcShortcutResolver.ResolveMappingOrigin(folder, mappingName);
            return InfPcMappingRecordExtractor.ExtractFromOriginFolder(repositoryName, allFolders, foundInFolder, foundInOriginFolder);
        }

        /// <summary>
        /// Returns no seeds and no connection info in any of three cases: no folder, no override
        /// metadata for the mapping, or metadata whose IsOverrideMapping is false. It also returns
        /// nothing when no mapping record resolves. Override metadata for the whole folder is
        /// rebuilt on every call.
        /// </summary>
        private (IReadOnlyList<SessionLocationSeed> Seeds, SessionConnectionOverrideInfo? ConnectionInfo) ExtractSessionLocationOverrides(
            string repositoryName,
            Snowflake.SnowConvert.InfPc.AST.InfPcFolder? folder,
            IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcFolder> allFolders,
            string mappingName,
            string mappingLookupName,
            InfPcSession sessionDefinition)
        {
            if (folder is null)
            {
                return (Array.Empty<SessionLocationSeed>(), null);
            }

            var metadataByMapping = overrideService.BuildOverrideMetadataByMapping(repositoryName, folder, allFolders);
            if (!metadataByMapping.TryGetValue(mappingName, out var metadata)
                || !metadata.IsOverrideMapping)
            {
                return (Array.Empty<SessionLocationSeed>(), null);
            }

            var migrationRecord = migrationRegistry is not null
                ? migrationRegistry.ResolveMapping(repositoryName, folder, mappingLookupName, allFolders)
                : ResolveMappingRecordLocally(repositoryName, folder, allFolders, mappingLookupName);
            if (migrationRecord is null)
            {
                return (Array.Empty<SessionLocationSeed>(), null);
            }

            // The database from the mapping's dbt output binding is passed to the seed applier
            // together with the override metadata, the session and the mapping record.
            var binding = bindingsResolver.Resolve(mappingName);
            var result = locationSeedApplier.Apply(metadata, sessionDefinition, migrationRecord, binding.Database);
            return (result.Seeds, result.ConnectionInfo);
        }

        /// <summary>
        /// Builds static source-file seeds for this session from the other recorded sessions that
        /// use the same mapping. The list is empty when there is no folder or no such session.
        /// </summary>
        private IReadOnlyList<SessionLocationSeed> ExtractPerSessionSourceFileSeeds(
            string repositoryName,
            InfPcWorkflowDagProjectionContext context,
            string mappingName,
            InfPcSession sessionDefinition)
        {
            var affectingSessions = SessionsForMapping(repositoryName, context, mappingName);
            if (affectingSessions.Count == 0)
            {
                return Array.Empty<SessionLocationSeed>();
            }

            var recordedSession = InfPcRecordedSessionExtractor.Extract(sessionDefinition, null);
            // Each tuple from PerSessionStaticFileSeeds maps positionally to the two
            // SessionLocationSeed constructor arguments.
            return InfPcRecordedSessionExtractor.PerSessionStaticFileSeeds(affectingSessions, recordedSession, mappingName)
                .Select(seed => new SessionLocationSeed(seed.Item1, seed.Item2))
                .ToList();
        }

        /// <summary>
        /// Asks the override service for the recorded sessions of the mapping in the context
        /// folder, or returns an empty list when the context has no folder.
        /// </summary>
        private IReadOnlyList<InfPcRecordedSession> SessionsForMapping(
            string repositoryName,
            InfPcWorkflowDagProjectionContext context,
            string mappingName)
        {
            if (context.Folder is null)
            {
                return Array.Empty<InfPcRecordedSession>();
            }
            return overrideService.GetSessionsForMapping(repositoryName, context.Folder, mappingName);
        }

        /// <summary>
        /// Same direct-then-shortcut resolution as ResolveBuiltInVariableRecordLocally. It is used
        /// for target load order and location overrides.
        /// </summary>
        private static InfPcMappingRecord? ResolveMappingRecordLocally(
            string repositoryName,
            Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
            IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcFolder> allFolders,
            string mappingLookupName)
        {
            var mappingDefinition = InfPcAstUtilities.FindMappingByName(folder, mappingLookupName);
            if (mappingDefinition is not null)
            {
                return InfPcMappingRecordExtractor.Extract(repositoryName, folder, mappingDefinition, allFolders);
            }

            var (foundInFolder, foundInOriginFolder) = Utils.InfPcShortcutResolver.ResolveMappingOrigin(folder, mappingLookupName);
            return InfPcMappingRecordExtractor.ExtractFromOriginFolder(repositoryName, allFolders, foundInFolder, foundInOriginFolder);
        }

        /// <summary>
        /// Returns the set-variable usages from the resolved mapping record, or an empty list when
        /// there is no folder or no record.
        /// </summary>
        private IReadOnlyList<InfPcSetVariableUsage> ExtractSetVariableUsages(
            string repositoryName,
            Snowflake.SnowConvert.InfPc.AST.InfPcFolder? folder,
            IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcFolder> allFolders,
            string mappingName)
        {
            if (folder is null)
            {
                return Array.Empty<InfPcSetVariableUsage>();
            }

            var migrationRecord = migrationRegistry is not null
                ? migrationRegistry.ResolveMapping(repositoryName, folder, mappingName, allFolders)
                : ResolveSetVariableRecordLocally(repositoryName, folder, allFolders, mappingName, logger);
            return migrationRecord?.SetVariableUsages ?? Array.Empty<InfPcSetVariableUsage>();
        }

        /// <summary>
        /// For a shortcut, the origin-folder record is returned as it is. For a mapping found
        /// directly, the record is extracted without the folder list. Its SetVariableUsages are
        /// then replaced, through a with-copy, by usages computed across all folders, with problems
        /// logged through the passed logger.
        /// </summary>
        private static InfPcMappingRecord? ResolveSetVariableRecordLocally(
            string repositoryName,
            Snowflake.SnowConvert.InfPc.AST.InfPcFolder folder,
            IEnumerable<Snowflake.SnowConvert.InfPc.AST.InfPcFolder> allFolders,
            string mappingName,
            ILogger logger)
        {
            var mappingDefinition = InfPcAstUtilities.FindMappingByName(folder, mappingName);
            if (mappingDefinition is null)
            {
                var (foundInFolder, foundInOriginFolder) = Utils.InfPcShortcutResolver.ResolveMappingOrigin(folder, mappingName);
                return InfPcMappingRecordExtractor.ExtractFromOriginFolder(repositoryName, allFolders, foundInFolder, foundInOriginFolder);
            }

            var record = InfPcMappingRecordExtractor.Extract(repositoryName, folder, mappingDefinition, null);
            return record with { SetVariableUsages = InfPcSetVariableUsageExtractor.Extract(allFolders, folder, mappingDefinition, logger) };
        }
    }
}
