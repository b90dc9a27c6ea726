/*
 * Records one FunctionReferenceItem each time a node-replaced event arrives under one of the
 * listed contracts and the original node is a signature call. The handler is wired up when the
 * event aggregator is injected. For each call it resolves the function symbol to get a name and
 * category, works out a file id relative to the input path, and shifts the node's location by the
 * embedded code's start. The resulting items are stored in a concurrent bag, and
 * GetFunctionsReferences returns that bag to the report calculators.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Events;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Collector for function references during Snow AST processing.
    /// Handles the FunctionReplacedHandler event to collect function references.
    /// </summary>
    [Export(typeof(IFunctionsReferencesCollector))]
    public class FunctionsReferencesCollector : IFunctionsReferencesCollector
    {
        private readonly ILocationService locationService;
        private readonly IMigrationDataService migrationDataService;
        private readonly bool generateInventory;
        /// <summary>
        /// A ConcurrentBag lets handlers add items from concurrent callers. Its enumeration is a
        /// snapshot taken when it starts.
        /// </summary>
        private readonly ConcurrentBag<FunctionReferenceItem> functionReferences;

        /// <summary>
        /// Only events published under these contract names reach the handler.
        /// </summary>
        private static readonly string[] Contracts =
        {
            "BQ->Snow",
            "Db2->Snow",
            "Dbx->Snow",
            "Nz->Snow",
            "Pg->Snow",
            "RS->Snow",
            "Sy->Snow",
            "TSql->Snow",
            "Hv->Snow",
            "Ora->Snow",
            "T12->SqlSnow",
            "Spark->Snow",
            "Dbx->Snow",
            "GP->Snow",
            "Vt->Snow"
        };

        [ImportingConstructor]
        public FunctionsReferencesCollector(
            ILocationService locationService,
            IMigrationDataService migrationDataService)
        {
            this.locationService = locationService;
            this.migrationDataService = migrationDataService;
            this.functionReferences = new ConcurrentBag<FunctionReferenceItem>();
        }

        /// <summary>
        /// AllowDefault means the setter may receive null. Then nothing is subscribed and the bag
        /// stays empty.
        /// </summary>
        [Import(AllowDefault = true)]
        public EventAggregator Events
        {
            set
            {
                value?.Subscribe(new NodeReplaced(FunctionReplacedHandler), contracts: Contracts);
            }
        }

        public IEnumerable<FunctionReferenceItem> GetFunctionsReferences()
        {
            return functionReferences;
        }

        private void FunctionReplacedHandler(IExtensibleAstDelegate sender, in NodeReplacedEventArgs args)
        {
            var nodeReplacingContext = args.Context;
            // Ignores replacements unless the original node is a signature call and the context is
            // a SQL-to-Snow context.
            if (nodeReplacingContext.ReplaceState.OriginalNode is not ISqlNodeWithSignatureCall target ||
                nodeReplacingContext is not ISqlToSnowContext sqlToSnowContext)
            {
                return;
            }

            var functionSymbol = sqlToSnowContext.SymbolResolver.GetSymbol<IFunctionSymbol>(target.GetName());
            // Prefers the resolved symbol's object name and falls back to the full name written at
            // the call site.
            var functionName = functionSymbol?.ObjectName ?? target.GetName()?.GetName(NameFormat.Fullname);

            // Skips empty names and names matching the dynamic-SQL placeholder pattern, so these
            // never appear in the report.
            if (string.IsNullOrEmpty(functionName) ||
                ProcedureConstants.DynamicSqlPlaceholderPattern.IsMatch(functionName))
            {
                return;
            }

            // A resolved built-in symbol gives Built_In, a resolved non-built-in symbol gives
            // User_Defined, and an unresolved name gives Not_Categorized.
            var category = functionSymbol != null
                ? functionSymbol.IsBuiltInElement
                    ? FunctionCategoryKind.Built_In
                    : FunctionCategoryKind.User_Defined
                : FunctionCategoryKind.Not_Categorized;

            var sourceBuilder = nodeReplacingContext.CurrentItem.SourceBuilder;
            // Uses the decorated item name when present, otherwise the builder's name, made
            // relative to the input path.
            var fileId = AssessmentExtensions.GetRelativePath(
                migrationDataService.InputPath,
                AssessmentDecorations.GetItemName(sourceBuilder) ?? sourceBuilder.Name);

            var location = locationService.GetLocation(target, sqlToSnowContext);
            var line = sqlToSnowContext.EmbeddedCodeStartLine + location.Line;
            var column = location.Line > 1
                ? location.Column
                : sqlToSnowContext.EmbeddedCodeStartColumn + location.Column;

            var functionReference = new FunctionReferenceItem
            {
                Element = functionName,
                ProjectId = migrationDataService.ProjectName,
                FileId = fileId,
                Category = category.ToString(),
                MigrationStatus = AssessmentDecorations.GetMigrationStatus(target, nodeReplacingContext.CurrentItem.SourceBuilder).ToString(),
                CellId = sqlToSnowContext.CellId.ToString(),
                Line = line.ToString(),
                Column = column.ToString(),
            };

            functionReferences.Add(functionReference);
        }
    }
}
