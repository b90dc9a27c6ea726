using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt
{
    /// <summary>
    /// Builds one dbt project from the artifacts of several packages. Each package keeps its
    /// own data flows as separate model folders. Sources, variables, bindings and macros are
    /// consolidated in memory across the packages before anything is written to disk, so every
    /// write happens once with the fully merged set.
    /// </summary>
    [Export(typeof(IWorkloadDbtProjectGenerator))]
    public class WorkloadDbtProjectGenerator : IWorkloadDbtProjectGenerator
    {
        readonly IDbtWorkloadProjectStructureWriter structureWriter;
        readonly IDbtSourceSpecWriter sourceSpecWriter;
        readonly IDbtModelsWriter modelsWriter;
        readonly IDbtMacroWriter macroWriter;
        readonly IDbtPackagesSpecWriter packagesSpecWriter;
        readonly IWorkloadSessionOverrides sessionOverrides;
        readonly IDbtOutputBindingsResolver bindingsResolver;
        readonly IEtlEwiService etlEwiService;
        readonly ILogger logger;

        readonly DbtBindingsValidationIssueReporter bindingsValidationIssueReporter = new();

        [ImportingConstructor]
        public WorkloadDbtProjectGenerator(
            IDbtWorkloadProjectStructureWriter structureWriter,
            IDbtSourceSpecWriter sourceSpecWriter,
            IDbtModelsWriter modelsWriter,
            IDbtMacroWriter macroWriter,
            IDbtPackagesSpecWriter packagesSpecWriter,
            IWorkloadSessionOverrides sessionOverrides,
            IDbtOutputBindingsResolver bindingsResolver,
            IEtlEwiService etlEwiService,
            ILogger logger)
        {
            this.structureWriter = structureWriter;
            this.sourceSpecWriter = sourceSpecWriter;
            this.modelsWriter = modelsWriter;
            this.macroWriter = macroWriter;
            this.packagesSpecWriter = packagesSpecWriter;
            this.sessionOverrides = sessionOverrides;
            this.bindingsResolver = bindingsResolver;
            this.etlEwiService = etlEwiService;
            this.logger = logger;
        }

        /// <inheritdoc />
        public bool AddWorkloadArtifacts(
            IReadOnlyList<WorkloadPackageArtifacts> packages,
            string workloadProjectName,
            string outputPath,
            string etlBasePath)
        {
            try
            {
                logger.LogInformation(
                    "Building workload dbt project '{WorkloadProjectName}' from {PackageCount} package(s) in {OutputPath}",
                    workloadProjectName,
                    packages.Count,
                    outputPath);

                // Packages with the same name share one folder and tag prefix below, so fold
                // them together before the rest of the consolidation.
                var orderedPackages = MergePackagesWithTheSameName(packages
                    .OrderBy(package => package.PackageName, StringComparer.OrdinalIgnoreCase)
                    .ToList());

                // Every artifact the merge below needs, found once by its package-unique
                // data-flow key instead of being rescanned for each model or macro.
                var dataFlowSettingsByKey = orderedPackages
                    .SelectMany(package => package.ArtifactsByDataFlow.Select(entry => (
                        Key: DataFlowKey(package.PackageName, entry.Key),
                        Artifacts: entry.Value)))
                    .ToDictionary(entry => entry.Key, entry => entry.Artifacts);

                var dataFlows = BuildDataFlows(orderedPackages);

                foreach (var dataFlow in dataFlows)
                {
                    // Every model produced by this data flow carries its package folder prefix
                    // in its tag, so a selector can pick the whole data flow.
                    var packageTag = WorkloadDbtProjectNaming.DataFlowTag(dataFlow.PackageName, dataFlow.DataFlowName);
                    foreach (var dbtModel in dataFlow.Models.OfType<DbtModel>())
                    {
                        dbtModel.AddTag(packageTag);
                    }

                    // Mart models are additionally tagged by target only when the data flow asks for it.
                    if (!dataFlowSettingsByKey[DataFlowKey(dataFlow)].TagMartsByTarget)
                    {
                        continue;
                    }

                    foreach (var martModel in dataFlow.Models.OfType<DbtMartModel>())
                    {
                        martModel.AddTag(WorkloadDbtProjectNaming.TargetTag(
                            dataFlow.PackageName,
                            dataFlow.DataFlowName,
                            martModel.Name));
                    }
                }

                // Renames are computed before target collisions are resolved. Models those later
                // steps drop can still show up here, so the list is filtered against the names
                // actually written further down.
                var modelRenames = WorkloadDbtModelNameResolver.Resolve(dataFlows);
                var dataFlowKeys = dataFlows.Select(DataFlowKey).ToList();
                var modelsByDataFlowKey = dataFlows.ToDictionary(
                    DataFlowKey,
                    dataFlow => (List<IDbtModel>)dataFlow.Models);
                var strategyAwareReplayByKey = dataFlows.ToDictionary(
                    DataFlowKey,
                    dataFlow => dataFlowSettingsByKey[DataFlowKey(dataFlow)].StrategyAwareReplay);

                // This step may add or remove entries in the model lists, because it gets the same
                // list instances that each data flow holds. The later name set, clash report and
                // model writes all see its result.
                DbtConsolidatedTargetCollisionResolver.Resolve(
                    dataFlowKeys,
                    modelsByDataFlowKey,
                    logger,
                    key => strategyAwareReplayByKey[key]);

                // Only renames of models that are actually written need to be reported.
                var writtenNames = dataFlows
                    .SelectMany(dataFlow => dataFlow.Models)
                    .Select(model => model.Name)
                    .ToHashSet(StringComparer.Ordinal);
                var resolvedRenames = modelRenames
                    .Where(rename => writtenNames.Contains(rename.NewModelName))
                    .ToList();

                foreach (var rename in resolvedRenames)
                {
                    logger.LogInformation(
                        "Renamed model '{OriginalModelName}' from package '{PackageName}' data flow '{DataFlowName}' to '{NewModelName}' to keep model names unique across the workload dbt project",
                        rename.OriginalModelName,
                        rename.PackageName,
                        rename.DataFlowName,
                        rename.NewModelName);
                }

                DbtConsolidatedModelNameClashReporter.Report(
                    dataFlowKeys,
                    modelsByDataFlowKey.ToDictionary(entry => entry.Key, entry => (IReadOnlyList<DbtModel>)entry.Value.OfType<DbtModel>().ToList()),
                    logger);

                WarnAboutConflictingVariableDefaults(orderedPackages);

                // Bindings must be resolved before the override variables are built, because
                // session overrides take the per data flow resolutions as input.
                var resolutions = ResolveBindings(dataFlows);
                var bindingModels = resolutions.Binding;
                var bindingsResolutions = resolutions.BindingsResolutions;

                var variables = orderedPackages.SelectMany(package => package.Variables).ToList();

                var overrideVariables = sessionOverrides.BuildProjectVariables(
                    orderedPackages.SelectMany(package => package.ArtifactsByDataFlow.Select(entry => (
                        Key: DataFlowKey(package.PackageName, entry.Key),
                        Artifacts: (IReadOnlyList<IDbtArtifact>)entry.Value.DbtArtifacts.ToList()))).ToDictionary(entry => entry.Key, entry => entry.Artifacts),
                    bindingsResolutions).ToList();

                // This check runs before the override variables are appended, so the package
                // variables come first and their defaults win over an override with the same
                // reference.
                WarnAboutConflictingOverrideDefaults(variables, overrideVariables);

                variables.AddRange(overrideVariables);

                var success = structureWriter.InitializeProjectStructure(
                    outputPath,
                    workloadProjectName,
                    orderedPackages,
                    variables,
                    resolvedRenames,
                    bindingModels);

                var allArtifacts = orderedPackages.SelectMany(package => package.ArtifactsByDataFlow.Values)
                    .SelectMany(contents => contents.DbtArtifacts)
                    .ToList();

                var mergedSourceEntries = GetMergedSourceEntries(orderedPackages, allArtifacts).ToList();

                var sourceSpecOverridden = sessionOverrides.TryWriteSourceSpec(
                    allArtifacts,
                    mergedSourceEntries,
                    outputPath,
                    bindingModels.Binding);

                if (!sourceSpecOverridden)
                {
                    sourceSpecWriter.WriteSourceSpec(
                        mergedSourceEntries,
                        outputPath,
                        bindingModels.Binding,
                        bindingModels.ValidationError);
                }

                // The success flag is combined after each call, so every writer still runs after
                // an earlier one fails and the overall result is false if any one of them failed.
                success = WritePackagesSpecification(orderedPackages, outputPath, etlBasePath) && success;

                foreach (var dataFlow in dataFlows)
                {
                    success = modelsWriter.WriteModels(
                        dataFlow.Models,
                        outputPath,
                        WorkloadDbtProjectNaming.ModelFolderPrefix(dataFlow.PackageName, dataFlow.DataFlowName)) && success;
                }

                var allMacros = DbtMacroDeduplicator.Deduplicate(
                    orderedPackages.SelectMany(package => package.ArtifactsByDataFlow.SelectMany(entry =>
                        entry.Value.DbtArtifacts.OfType<DbtMacro>().Select(
                            macro => (Key: DataFlowKey(package.PackageName, entry.Key), Macro: macro)))),
                    logger);

                // Explicit location macros are added when a session override wrote the source spec
                // or a model needs absolute schema macros. Missing ones are only appended, so
                // existing macros are kept as they are.
                if (sourceSpecOverridden || allArtifacts.OfType<DbtModel>().Any(model => model.RequiresAbsoluteSchemaMacros))
                {
                    allMacros = DbtExplicitLocationMacros.AppendMissing(allMacros);
                }

                success = macroWriter.WriteMacros(allMacros, outputPath) && success;

                if (success)
                {
                    logger.LogInformation(
                        "Successfully built workload dbt project '{WorkloadProjectName}' in {OutputPath}",
                        workloadProjectName,
                        outputPath);
                }

                return success;
            }
            catch (Exception ex)
            {
                logger.LogError(
                    ex,
                    "Unexpected error when building workload dbt project '{WorkloadProjectName}': {Message}",
                    workloadProjectName,
                    ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Key that separates packages which reuse the same data flow name, so the folder and model
        /// names of one cannot be confused with the other's.
        /// </summary>
        static string DataFlowKey(WorkloadDataFlowModels dataFlow) =>
            DataFlowKey(dataFlow.PackageName, dataFlow.DataFlowName);

        /// <summary>
        /// With package "Sales" and data flow "Load", the key is "Sales/Load". A name that itself
        /// contains '/' can make two different pairs produce the same key, and ToDictionary then
        /// throws.
        /// </summary>
        static string DataFlowKey(string packageName, string dataFlowName) =>
            $"{packageName}/{dataFlowName}";

        static List<WorkloadDataFlowModels> BuildDataFlows(IEnumerable<WorkloadPackageArtifacts> orderedPackages)
        {
            var dataFlows = new List<WorkloadDataFlowModels>();

            foreach (var package in orderedPackages)
            {
                foreach (var (dataFlowName, dataFlowArtifacts) in package.ArtifactsByDataFlow)
                {
                    var modelsForDataFlow = dataFlowArtifacts.DbtArtifacts.OfType<IDbtModel>().ToList();
                    dataFlows.Add(new WorkloadDataFlowModels(package.PackageName, dataFlowName, modelsForDataFlow));
                }
            }

            return dataFlows;
        }

        /// <summary>
        /// Two objects collide only when they resolve to the same dbt source — the same group,
        /// database, schema and identifier. Differing locations are independent sources, and
        /// dbt allows the same table name to be declared in several groups of one project.
        /// </summary>
        static bool SameLocation(DbtSourceEntry first, DbtSourceEntry second) =>
            string.Equals(first.Database, second.Database, StringComparison.OrdinalIgnoreCase)
            && string.Equals(first.Schema, second.Schema, StringComparison.OrdinalIgnoreCase)
            && string.Equals(first.Identifier, second.Identifier, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Merges duplicate input entries (same <c>PackageName</c>) into a single
        /// <see cref="WorkloadPackageArtifacts"/>, so a duplicated input yields one merged data
        /// flow in the workload dbt project while every data flow of the duplicated input is kept.
        /// </summary>
        /// <remarks>
        /// Until this point every downstream structure is keyed per package name — the artifacts
        /// dictionary, the variables list, the package references, the models folder and the tag
        /// prefix — so two entries sharing a name would otherwise silently overwrite each other's
        /// artifacts and variables (last write wins).
        /// </remarks>
        List<WorkloadPackageArtifacts> MergePackagesWithTheSameName(List<WorkloadPackageArtifacts> orderedPackages)
        {
            List<WorkloadPackageArtifacts> mergedPackages = new();

            foreach (var package in orderedPackages)
            {
                // The match ignores case, so "Sales" and "SALES" merge into one package that takes
                // the name of the first one. Sorting by the same comparer beforehand puts such
                // names next to each other. The linear search is quadratic in the number of
                // packages.
                var existingIndex = mergedPackages.FindIndex(
                    candidate => string.Equals(candidate.PackageName, package.PackageName, StringComparison.OrdinalIgnoreCase));

                if (existingIndex < 0)
                {
                    mergedPackages.Add(package);
                    continue;
                }

                var existing = mergedPackages[existingIndex];

                logger.LogWarning(
                    "More than one input is named '{PackageName}'; their data flows share one folder and one tag prefix in the workload dbt project",
                    package.PackageName);

                // Keep the first definition of a data flow name; a repeated name is flagged.
                var artifactsByDataFlow = existing.ArtifactsByDataFlow.ToDictionary(entry => entry.Key, entry => entry.Value);

                foreach (var (dataFlowName, dataFlowArtifacts) in package.ArtifactsByDataFlow)
                {
                    if (!artifactsByDataFlow.TryAdd(dataFlowName, dataFlowArtifacts))
                    {
                        logger.LogWarning(
                            "Data flow '{DataFlowName}' is defined by more than one input named '{PackageName}'; keeping the first definition",
                            dataFlowName,
                            package.PackageName);
                    }
                }

                // Distinct entries so none is written into the project more than once.
                var variables = existing.Variables.Concat(package.Variables).Distinct().ToArray();
                // A null reference list is treated as empty. References are compared without
                // regard to case, and the first spelling is kept.
                var packageReferences = (existing.PackageReferences ?? []).Concat(package.PackageReferences ?? []).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();

                mergedPackages[existingIndex] = existing with
                {
                    ArtifactsByDataFlow = artifactsByDataFlow,
                    Variables = variables,
                    PackageReferences = packageReferences,
                };
            }

            return mergedPackages;
        }

        /// <summary>
        /// Resolves the output bindings of every data flow. The common binding is used when every
        /// data flow resolves the same, and the placeholders remain otherwise.
        /// </summary>
        (WorkloadProfileBinding Binding, IReadOnlyDictionary<string, DbtBindingResolution> BindingsResolutions) ResolveBindings(
            IReadOnlyList<WorkloadDataFlowModels> dataFlows)
        {
            // A binding resolution is keyed per package and data flow, but it is resolved by data
            // flow name only. Two packages with the same data flow name get the same resolution.
            var bindingsResolutions = dataFlows.ToDictionary(DataFlowKey, dataFlow => bindingsResolver.Resolve(dataFlow.DataFlowName));
            var commonBinding = DbtCommonBindingResolver.GetCommonBinding(bindingsResolutions.Values);

            // With no data flows there is nothing to compare, so the missing common binding is not
            // reported.
            if (bindingsResolutions.Count > 0 && commonBinding is null)
            {
                logger.LogWarning(
                    "The data flows of the workload dbt project resolve to different database and schema bindings; profiles.yml and sources.yml keep the placeholders. "
                    + "Review dbt-output-bindings.json");
            }

            var validationError = bindingsResolver.ValidationError;
            // The reporter is an instance field, so repeated calls on this generator report a
            // validation error only once.
            bindingsValidationIssueReporter.RegisterOnce(validationError, etlEwiService, logger);

            return (
                new WorkloadProfileBinding(commonBinding, bindingsResolver.User, validationError),
                bindingsResolutions);
        }

        bool WritePackagesSpecification(
            IEnumerable<WorkloadPackageArtifacts> orderedPackages,
            string outputPath,
            string etlBasePath)
        {
            var packageReferences = orderedPackages
                .SelectMany(package => package.PackageReferences ?? [])
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // The packages spec is only written when there is a reference and a base path.
            // Skipping it counts as success.
            if (packageReferences.Count is 0 || string.IsNullOrWhiteSpace(etlBasePath))
            {
                return true;
            }

            return packagesSpecWriter.WritePackagesSpecification(outputPath, packageReferences, etlBasePath);
        }

        IEnumerable<DbtSourceEntry> GetMergedSourceEntries(
            IReadOnlyList<WorkloadPackageArtifacts> orderedPackages,
            IReadOnlyList<IDbtArtifact> allArtifacts)
        {
            // The first package in sorted order owns each group and name. Later packages only add
            // a conflict warning when they point to a different location.
            var entriesByName = new Dictionary<(string Group, string Name), (string PackageName, DbtSourceEntry Entry)>();
            // Entries are compared by reference, so only the exact entries that lost a conflict
            // are filtered out. An equal-valued entry from the winning package is kept.
            var discarded = new HashSet<DbtSourceEntry>(ReferenceEqualityComparer.Instance);

            foreach (var package in orderedPackages)
            {
                var artifactsForPackage = package.ArtifactsByDataFlow.Values.SelectMany(contents => contents.DbtArtifacts);

                foreach (var sourceEntry in DbtSourceEntryResolver.GetSourceEntries(artifactsForPackage))
                {
                    var key = (sourceEntry.Group, sourceEntry.Name);

                    if (!entriesByName.TryGetValue(key, out var existing))
                    {
                        entriesByName[key] = (package.PackageName, sourceEntry);
                        continue;
                    }

                    // Only sources at a different location (database, schema, or identifier)
                    // collide, because the merged `sources.yml` keys sources by name and group
                    // alone. Identical sources from several packages stay deduplicated.
                    if (SameLocation(existing.Entry, sourceEntry))
                    {
                        // Same location: this is the same source declared again, so nothing is
                        // discarded or reported.
                        continue;
                    }

                    discarded.Add(sourceEntry);
                    logger.LogWarning(
                        "Source '{SourceName}' in group '{SourceGroup}' is defined differently by package '{FirstPackageName}' and package '{PackageName}'; keeping the definition from '{FirstPackageName}'. Review the merged sources.yml",
                        sourceEntry.Name,
                        sourceEntry.Group,
                        existing.PackageName,
                        package.PackageName,
                        existing.PackageName);
                }
            }

            // Entries are taken again from all artifacts, so removing duplicates at the same
            // location is left to the resolver. The result is lazy, and the caller materializes it
            // once.
            return DbtSourceEntryResolver.GetSourceEntries(allArtifacts).Where(entry => !discarded.Contains(entry));
        }

        /// <summary>
        /// A session override shares its instance name across every location override in one
        /// mapping, so two mappings can legitimately disagree on a default. <c>dbt_project.yml</c>
        /// holds one value per instance; the first default wins, and a conflict is surfaced.
        /// </summary>
        void WarnAboutConflictingOverrideDefaults(
            IReadOnlyList<EtlVariableDefinition> variables,
            IReadOnlyList<EtlVariableDefinition> overrideVariables)
        {
            var defaultsByKey = new Dictionary<string, string?>(StringComparer.Ordinal);

            // Package variables come before override variables, so a package default is stored
            // first and an override that differs from it is reported.
            foreach (var variable in variables.Concat(overrideVariables).Where(v => v.IsEmittedAsProjectVar()))
            {
                // Values are compared as rendered, so defaults that render to the same text do not
                // count as a conflict. A null rendering becomes an empty string.
                var renderedValue = DbtProjectVarsBuilder.RenderVariableValue(variable).ToString() ?? string.Empty;

                if (!defaultsByKey.TryGetValue(variable.ConstantReference, out var firstValue))
                {
                    defaultsByKey[variable.ConstantReference] = renderedValue;
                    continue;
                }

                // Only a conflict involving an override variable is flagged; conflicting
                // package variables are reported separately.
                if (!string.Equals(firstValue, renderedValue, StringComparison.Ordinal) && overrideVariables.Contains(variable))
                {
                    logger.LogWarning(
                        "Session location override variable '{VariableKey}' has default '{FirstValue}' and '{Value}' in different mappings; dbt_project.yml keeps the first default. "
                        + "Review the location overrides of the mappings that share this instance name",
                        variable.ConstantReference,
                        firstValue,
                        renderedValue);
                }
            }
        }

        void WarnAboutConflictingVariableDefaults(IReadOnlyList<WorkloadPackageArtifacts> orderedPackages)
        {
            var defaultsByKey = new Dictionary<string, (string PackageName, string? Value)>(StringComparer.Ordinal);

            foreach (var package in orderedPackages)
            {
                // Only the variables that compile to `var()` can collide in dbt_project.yml.
                foreach (var variable in package.Variables.Where(v => v.IsEmittedAsProjectVar()))
                {
                    var renderedValue = DbtProjectVarsBuilder.RenderVariableValue(variable).ToString() ?? string.Empty;

                    if (!defaultsByKey.TryGetValue(variable.ConstantReference, out var first))
                    {
                        defaultsByKey[variable.ConstantReference] = (package.PackageName, renderedValue);
                        continue;
                    }

                    // Only the first default is stored, so a third package differing from the
                    // second but matching the first is not reported.
                    if (!string.Equals(first.Value, renderedValue, StringComparison.Ordinal))
                    {
                        logger.LogWarning(
                            "Variable '{VariableKey}' has default '{FirstValue}' in package '{FirstPackageName}' and '{Value}' in package '{PackageName}'; dbt_project.yml keeps the first default",
                            variable.ConstantReference,
                            first.Value,
                            first.PackageName,
                            renderedValue,
                            package.PackageName);
                    }
                }
            }
        }
    }
}
