/*
 * Loads mapping files from an optional custom folder and the default folder. Each mapping category
 * is attached to the rules that derived classes return. Package, type and function rules are then
 * composed into the MEF container under the migration contract name. Mappings are attached before
 * composition, so composed rules already carry their mappings. Any failure is logged and makes the
 * task return false.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO.Abstractions;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SparkCommon.MappingLoader.Delegate;
using Snowflake.SparkCommon.MappingLoader.Service;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;

using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.LoadMappings
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract class LoadMappingsTask : CustomTaskBase
    {
        /// <summary>
        /// Overwritten on every GetMigrationContract call; it only caches the latest lookup.
        /// </summary>
        private string contractNameExport = default!;
        private readonly string defaultContract = default!;
        [TaskParam(Required = true)]
        private readonly string customMapDirectoryPath = default!;
        /// <summary>
        /// Replaced by the dictionaries of the freshly loaded maps once loading succeeds.
        /// </summary>
        [TaskParam(Required = true)]
        private IMappingDictionaries mappingDictionaries;

        /// <summary>
        /// Called both when mappings are attached and when rules are collected for export.
        /// </summary>
        protected abstract ImmutableArray<IExtensibleAstDelegate> GetPackageRules();

        protected abstract ImmutableArray<IExtensibleAstDelegate> GetTypeRules();

        protected abstract ImmutableArray<IExtensibleAstDelegate> GetFieldRules();

        protected abstract ImmutableArray<IExtensibleAstDelegate> GetFunctionRules();

        protected LoadMappingsTask(string defaultContract = null)
         : base("Loading the mapping files")
        {
            this.defaultContract = defaultContract;
        }

        /// <summary>
        /// Composes into the container provided by the base task.
        /// </summary>
        public override bool ExecuteTask() => SetupMappingRules(Container);

        public bool SetupMappingRules(CompositionContainer container)
        {
            var fileSystem = new FileSystem();
            var customDirsList = new List<string>();
            if (!string.IsNullOrWhiteSpace(customMapDirectoryPath))
            {
                customDirsList.Add(customMapDirectoryPath);
            }

            try
            {
                // Custom folder first, then the default folder appended by GetMappings.
                var mapsToProcess = LoadMappings.GetMappings(fileSystem, customDirsList, Logger);
                mappingDictionaries = mapsToProcess.MappingDictionaries;
                // Exports are gathered in one batch and applied by the single Compose call after
                // all rules are added.
                CompositionBatch cb = new CompositionBatch();
                SetupMappingRules(GetPackageRules(), mapsToProcess.MappingDictionaries.PackageMaps);
                SetupMappingRules(GetTypeRules(), mapsToProcess.MappingDictionaries.TypeMaps);
                SetupMappingRules(GetFieldRules(), mapsToProcess.MappingDictionaries.FieldMaps);
                SetupMappingRules(GetFunctionRules(), mapsToProcess.MappingDictionaries.FunctionMaps);
                // GetAllRules collects package, type and function rules.
                AddRules(GetAllRules(), container, cb);
                container.Compose(cb);
                return true;
            }
            catch (System.Exception ex)
            {
                // Mappings already attached before the failure stay on their rules.
                Logger?.LogError(ex, "[SMA] An error occurred while setting the mapping rules.");
                return false;
            }
        }

        private ImmutableArray<IExtensibleAstDelegate> GetAllRules()
        {
            List<IExtensibleAstDelegate> rules = new();
            rules.AddRange(GetPackageRules());
            rules.AddRange(GetTypeRules());
            rules.AddRange(GetFunctionRules());
            // Distinct uses default equality, so a rule returned by more than one getter is
            // composed only once.
            return rules.Distinct().ToImmutableArray();
        }

        private void AddRules(ImmutableArray<IExtensibleAstDelegate> rules, CompositionContainer container, CompositionBatch cb)
        {
            //The use of this represents a bad practice, but right now we have no better way to do it. We should move away from composition.
            foreach (var rule in rules)
            {
                // Fills the rule's imports from the container, then registers the rule itself as
                // an export under the contract name.
                AttributedModelServices.SatisfyImportsOnce(container, rule);
                AttributedModelServices.AddExportedValue(cb, GetMigrationContract(container), rule);
            }
        }

        private void SetupMappingRules(ImmutableArray<IExtensibleAstDelegate> rules, IMappings mappings)
        {
            foreach (var mappingRule in rules)
            {
                // A rule that is not an IMapDelegateRule throws InvalidCastException here, which
                // makes the task fail through the catch in SetupMappingRules.
                var rule = (IMapDelegateRule)mappingRule;
                rule.RuleMappings.AddRange(mappings);
            }
        }

        private string GetMigrationContract(CompositionContainer container)
        {
            // Evaluated for every rule. When no "MainMigrationContract" string is exported, the
            // constructor's contract is used, and that may be null.
            contractNameExport = container.GetExportedValueOrDefault<string>("MainMigrationContract");
            if (contractNameExport == null)
            {
                contractNameExport = defaultContract;
            }
            return contractNameExport;
        }
    }
}
