/*
 * Gives access to a target symbol table. It decides whether symbols are collected from the AST,
 * and it resolves source symbol keys through a resolver built from the provider's table. All three
 * dependencies are optional imports. The provider and logger are reached through null-conditional
 * calls, while ShouldCollectFromAst requires a migration data service.
 */
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Provides target symbol table operations including registry caching,
    /// source-to-target transformations, and resolver creation.
    /// </summary>
    [Export(typeof(ITargetSymbolTableService))]
    public class TargetSymbolTableService : ITargetSymbolTableService
    {
        private readonly ITargetSymbolTableProvider targetSymbolTableProvider;
        private readonly ILogger logger;
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TargetSymbolTableService(
            [Import(AllowDefault = true)] ITargetSymbolTableProvider targetSymbolTableProvider,
            [Import(AllowDefault = true)] ILogger logger,
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.targetSymbolTableProvider = targetSymbolTableProvider;
            this.logger = logger;
            this.migrationDataService = migrationDataService;
        }

        /// <inheritdoc/>
        public bool ShouldCollectFromAst()
        {
            // Collection happens only in regular conversion or parse-and-assess workflows, and
            // only when a project path is set and the registry is not disabled. For example, a
            // regular conversion with an empty project path returns false.
            return (migrationDataService.EngineWorkFlow == EngineWorkFlow.RegularConversion || migrationDataService.EngineWorkFlow == EngineWorkFlow.ParseAndAssess)
                && !string.IsNullOrEmpty(migrationDataService.ProjectPath)
                && !migrationDataService.DisableRegistry;
        }

        /// <inheritdoc/>
        public ISymbol GetTargetSymbol(ISymbolKey sourceSymbolKey)
        {
            try
            {
                var targetResolver = CreateTargetResolver();
                // Returns null when there is no provider, table or resolver. It also returns null
                // when resolution throws, after logging the error at debug level if a logger
                // exists.
                return targetResolver?.GetSymbol(sourceSymbolKey);
            }
            catch (Exception ex)
            {
                logger?.LogDebug("Failed to resolve target symbol for source key {0}: {1}", sourceSymbolKey, ex.Message);
                return null;
            }
        }

        /// <inheritdoc/>
        public ISymbolResolver CreateTargetResolver()
        {
            // Each call asks the provider for its table and builds a fresh resolver. A missing
            // provider or table gives null.
            return targetSymbolTableProvider?.GetSymbolTable()?.CreateSymbolResolver();
        }
    }
}
