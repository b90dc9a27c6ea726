/*
 * Lineage is a workspace task that, for each repository item, turns the item's AST into a builder
 * and runs the collectors exported under "Lineage" over it in post-order. They share one
 * LineageContext, which holds the builder, a symbol resolver made from the language's symbol
 * table, the item's locator and the shared exception bag. Optional start and end messages are
 * logged around processing. Unless one is passed in, the symbol table is looked up by language
 * name on first use and then reused for later items.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace SelveDor.Lineage
{
    public class Lineage : WorkspaceTask
    {
        private readonly TransformationVisitors transformationVisitors;
        private readonly string startMessage;
        private readonly string endMessage;
        private readonly string language;
        /// <summary>
        /// Cache for the SymbolTable property; it stays null until first use when the constructor
        /// gets none.
        /// </summary>
        private ISqlSymbolTable? symbolTable;
        /// <summary>
        /// One bag is handed to every item's context, so errors from all items collect in the same
        /// place.
        /// </summary>
        private ConcurrentBag<(string database, string configuration, string message)> exceptions;

        public Lineage(TransformationVisitors transformationVisitors,
                       string language,
                       ConcurrentBag<(string database, string configuration, string message)> exceptions,
                       string startMessage = "",
                       string endMessage = "",
                       ISqlSymbolTable? symbolTable = null)
        {
            this.transformationVisitors = transformationVisitors;
            this.language = language;
            this.exceptions = exceptions;
            this.startMessage = startMessage;
            this.endMessage = endMessage;
            this.symbolTable = symbolTable;
        }

        /// <summary>
        /// The composition lookup runs only while the cached value is null, so a table found once
        /// is reused for every later item.
        /// </summary>
        private ISqlSymbolTable SymbolTable =>
            symbolTable ??= Container.GetExportedValueOrDefault<ISqlSymbolTable>(language);

        protected override Task<bool> BeforeProcessingAsync()
        {
            if (!string.IsNullOrEmpty(startMessage))
            {
                Logger?.LogInformation(startMessage);
            }

            return base.BeforeProcessingAsync();
        }

        protected override Task<bool> AfterProcessingAsync()
        {
            if (!string.IsNullOrEmpty(endMessage))
            {
                Logger?.LogInformation(endMessage);
            }

            return base.AfterProcessingAsync();
        }

        protected override Task<RepositoryItemBuilder> UpdateItemAsync(Row itemRow, IAstSource item)
        {
            var source = (AstSource)item;
            var builder = source.ToBuilder();

            // A new resolver is made on each call, so every item is resolved with its own
            // resolver.
            var symbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver();
            var ctx = new LineageContext(builder, symbolResolver, source.GetLocatorToken(), exceptions);
            // Parent tracking must be on before the collectors run, since reference collectors
            // read ctx.GetParents() and ctx.Parent to find enclosing WITH clauses and ALTER INDEX
            // statements.
            ctx.EnableParentTracking();
            // Collectors run in sibling order, which lets USE statements set the scope seen by
            // later statements; a node is visited after its children, so a caller's Visit hands on
            // the references its children recorded on the tracker.
            transformationVisitors.GetCollector<LineageContext>("Lineage", Traversal.PostOrder).Execute(builder, ctx);

            // The builder the collectors changed is returned as the item's result.
            return Task.FromResult<RepositoryItemBuilder>(builder);
        }
    }
}
