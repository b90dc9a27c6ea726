using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using SelveDor.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;


namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    /// <summary>
    /// Workspace task that stamps embedded-SQL fragments with lineage markers.
    /// Every registered <see cref="IEmbeddedSqlLineageEmitter"/> knows where
    /// the SQL lives in its kind of item; the task just drives the loop,
    /// invokes the SQL processor's
    /// <see cref="IEtlSqlProcessor.TransformSqlQueryForLineageOnly"/>,
    /// and runs the lineage and mining collector visitors.
    /// </summary>
    public class EtlEmbeddedSqlLineageStampingTask : WorkspaceTask
    {
        /// <summary>
        /// Fixed at construction; passed to every fragment's enumeration and decides which
        /// fragments an emitter yields.
        /// </summary>
        private readonly TransformationVisitors transformationVisitors;
        private readonly string language;
        private readonly bool isParseAndAssess;

        private IEtlSqlProcessor? sqlProcessor;
        private IMultiDialectEtlSqlProcessor? multiDialectSqlProcessor;
        private ISqlSymbolTable? symbolTable;
        private IList<IEmbeddedSqlLineageEmitter>? emitters;
        private ILogger? logger;
        /// <summary>
        /// Separate flag because a null logger is a valid result; without it the container would be
        /// queried on every access.
        /// </summary>
        private bool loggerResolved;
        private ITestbedMiningStore? miningStore;
        /// <summary>
        /// Same pattern as the logger: null means no store is registered, so the flag keeps the
        /// lookup to once.
        /// </summary>
        private bool miningStoreResolved;
        private IInfPcCodeUnitInventory? infPcInventory;
        /// <summary>
        /// Records that the inventory lookup ran, so a missing inventory is not re-queried per
        /// fragment.
        /// </summary>
        private bool infPcInventoryResolved;
        /// <summary>
        /// Built lazily on first lookup and then reused for the task's lifetime, so inventory
        /// changes after that are not seen.
        /// </summary>
        private IReadOnlyDictionary<string, string>? mappingKeysBySourceName;

        /// <summary>
        /// Creates a new instance of the lineage stamping task.
        /// </summary>
        public EtlEmbeddedSqlLineageStampingTask(
            TransformationVisitors transformationVisitors,
            string language,
            bool isParseAndAssess = true)
        {
            this.transformationVisitors = transformationVisitors;
            this.language = language;
            this.isParseAndAssess = isParseAndAssess;
        }

        private IEtlSqlProcessor SqlProcessor =>
            sqlProcessor ??= Container.GetExportedValue<IEtlSqlProcessor>();

        /// <summary>
        /// Resolved optionally. When null every fragment falls back to
        /// <see cref="SqlProcessor"/>.
        /// </summary>
        private IMultiDialectEtlSqlProcessor? MultiDialectSqlProcessor =>
            multiDialectSqlProcessor ??= Container.GetExportedValueOrDefault<IMultiDialectEtlSqlProcessor>();

        /// <summary>
        /// Resolved by the workspace language as contract name; the null-forgiving operator assumes
        /// a symbol table is registered for it.
        /// </summary>
        private ISqlSymbolTable SymbolTable =>
            symbolTable ??= Container.GetExportedValueOrDefault<ISqlSymbolTable>(language)!;

        private IList<IEmbeddedSqlLineageEmitter> Emitters =>
            emitters ??= Container.GetExportedValues<IEmbeddedSqlLineageEmitter>().ToList();

        /// <summary>
        /// Optional logger (null when nothing is wired). The lookup is
        /// memoized so the container is queried only once.
        /// </summary>
        private ILogger? Logger
        {
            get
            {
                if (!loggerResolved)
                {
                    logger = Container.GetExportedValueOrDefault<ILogger>();
                    loggerResolved = true;
                }
                return logger;
            }
        }

        private ITestbedMiningStore? MiningStore
        {
            get
            {
                if (!miningStoreResolved)
                {
                    miningStore = Container.GetExportedValueOrDefault<ITestbedMiningStore>();
                    miningStoreResolved = true;
                }
                return miningStore;
            }
        }

        /// <summary>
        /// DI-resolved inventory of file mappings. Used to bridge the
        /// SSIS <c>LineageId</c> (e.g. <c>package_dtsx.400</c>) to the
        /// inventory's <c>SourceName</c> so each mined node can be
        /// stamped with its mapping key.
        /// </summary>
        private IInfPcCodeUnitInventory? InfPcInventory
        {
            get
            {
                if (!infPcInventoryResolved)
                {
                    infPcInventory = Container.GetExportedValueOrDefault<IInfPcCodeUnitInventory>();
                    infPcInventoryResolved = true;
                }
                return infPcInventory;
            }
        }

        /// <inheritdoc />
        protected override async Task<bool> BeforeProcessingAsync()
        {
            // When a lineage checkpoint was already loaded, returning false skips this task's
            // processing entirely.
            if (Container.GetExportedValueOrDefault<bool>("LineageCheckpointLoaded"))
            {
                return false;
            }
            // Connection managers must be loaded before any fragment is stamped so emitters and
            // resolvers can look them up.
            Services.SsisConnectionManagerLoader.LoadFromContainer(Container, Logger);
            return await base.BeforeProcessingAsync();
        }

        /// <summary>
        /// For each row, find the first registered emitter that handles
        /// the row's content; ask it to enumerate the embedded-SQL fragments
        /// and stamp each one with its lineage id. Each fragment is processed
        /// independently so a failure on one fragment does not prevent
        /// emission for siblings.
        /// </summary>
        protected override Task<RepositoryItemBuilder> UpdateItemAsync(ContainerTask.Row itemRow, IAstSource item)
        {
            // Only the first matching emitter is used; order of registration decides which one
            // wins when several match.
            var emitter = Emitters.FirstOrDefault(e => e.CanEmit(item));

            if (emitter is null)
            {
                // Nothing to do for this item.
                return Task.FromResult((RepositoryItemBuilder)((AstSource)item).ToBuilder());
            }

            int emittedCount = 0;

            // Each fragment has its own try blocks, so a stamping failure skips only that fragment
            // and a lineage failure still lets mining run.
            foreach (var fragment in emitter.EnumerateEmbeddedSql(item, isParseAndAssess))
            {
                AstSource? stamped;
                try
                {
                    stamped = StampFragment(fragment);
                }
                catch (Exception ex)
                {
                    Logger?.LogWarning(ex,
                        "[Embedded SQL Lineage] Failed to stamp fragment {LineageId}; skipping.",
                        fragment.LineageId);
                    continue;
                }

                // A null result means the processor produced nothing to visit; the fragment is
                // skipped without logging.
                if (stamped is null)
                {
                    continue;
                }

                try
                {
                    RunLineageVisitor(stamped);
                    // Counts only fragments whose lineage visitor completed; mining failures do
                    // not affect the count.
                    emittedCount++;
                }
                catch (Exception ex)
                {
                    Logger?.LogWarning(ex,
                        "[Embedded SQL Lineage] Failed to emit lineage for {LineageId}",
                        fragment.LineageId);
                }

                try
                {
                    RunMiningVisitor(stamped, fragment);
                }
                catch (Exception ex)
                {
                    Logger?.LogWarning(ex,
                        "[Embedded SQL Testbed] Failed to mine fragment {LineageId}",
                        fragment.LineageId);
                }
            }

            // The log message is emitted only when at least one fragment produced lineage.
            if (emittedCount > 0 && item is AstSource createdTask)
            {
                Logger?.LogInformation(
                    "[Embedded SQL Lineage] Emitted lineage for {Count} embedded-SQL fragments in {File}.",
                    emittedCount,
                    createdTask.GetItemName());
            }

            // The item itself is returned unchanged; stamping only feeds the lineage and mining
            // collectors.
            return Task.FromResult((RepositoryItemBuilder)((AstSource)item).ToBuilder());
        }

        /// <summary>
        /// Picks the processor instance for this fragment. When the
        /// fragment requests a non-default dialect and the multi-dialect
        /// processor has a converter for it, the fragment is processed
        /// with that dialect. Otherwise falls back to the workspace
        /// <see cref="SqlProcessor"/>.
        /// </summary>
        private AstSource? StampFragment(EmbeddedSqlFragment fragment)
        {
            // The multi-dialect path is tried only when the fragment names its own dialect;
            // otherwise the workspace processor is used directly.
            if (fragment.OverrideDialect is { } overrideDialect)
            {
                var multi = MultiDialectSqlProcessor;
                if (multi is not null)
                {
                    try
                    {
                        return multi.TransformSqlQueryForLineageOnly(
                            fragment.Sql,
                            fragment.FileName,
                            overrideDialect,
                            fragment.LineageId,
                            fragment.ImplicitScope);
                    }
                    catch (InvalidOperationException ex)
                    {
                        // No converter registered for the requested dialect.
                        Logger?.LogInformation(
                            "[Embedded SQL Lineage] No converter registered for {Dialect} for fragment {LineageId}; falling back to workspace main dialect. ({Reason})",
                            overrideDialect,
                            fragment.LineageId,
                            ex.Message);
                    }
                }
                else
                {
                    Logger?.LogInformation(
                        "[Embedded SQL Lineage] IMultiDialectEtlSqlProcessor not registered; falling back to workspace main dialect for fragment {LineageId}.",
                        fragment.LineageId);
                }
            }

            return SqlProcessor.TransformSqlQueryForLineageOnly(
                fragment.Sql,
                fragment.FileName,
                fragment.LineageId,
                fragment.ImplicitScope);
        }

        private void RunLineageVisitor(AstSource stamped)
        {
            var astBuilder = stamped.ToBuilder();
            var symbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver();
            var lineageContext = new LineageContext(
                astBuilder,
                symbolResolver,
                stamped.GetLocatorToken(),
                new System.Collections.Concurrent.ConcurrentBag<(string ChildId, string ParentId, string Arc)>(),
                null);
            // Parent tracking is enabled before the visitor runs so child-parent arcs are recorded
            // in the bag.
            lineageContext.EnableParentTracking();

            // Post-order traversal visits children before their parents.
            transformationVisitors.GetCollector<LineageContext>("Lineage", Traversal.PostOrder)
                .Execute(astBuilder, lineageContext);
        }

        private void RunMiningVisitor(AstSource stamped, EmbeddedSqlFragment fragment)
        {
            if (MiningStore is null)
            {
                return;
            }

            // Mining needs a mapping key to attribute the nodes; fragments without one are not
            // mined at all.
            var objectKey = ResolveMappingKey(fragment);
            if (objectKey is null)
            {
                // No inventory mapping for this fragment; skip mining.
                return;
            }

            var astBuilder = stamped.ToBuilder();
            var symbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver();
            // Open the fragment's implicit scope so unqualified table
            // references resolve against it. A scope stamped onto the
            // converted root takes precedence over the one supplied by
            // the fragment.
            var openedImplicitScope = fragment.ImplicitScope;
            var stampedImplicitScope = AssessmentDecorations.GetImplicitScope(stamped);
            if (stampedImplicitScope is not null)
            {
                openedImplicitScope = stampedImplicitScope;
            }
            if (openedImplicitScope is not null)
            {
                symbolResolver.OpenScope(openedImplicitScope);
            }
            var preConversionContext = new PreConversionAssessmentContext(astBuilder, symbolResolver)
            {
                IsMineableObjectScope = true,
            };
            // The key pushed here tags every node the collector mines; it is popped after the run.
            preConversionContext.PushObjectKey(objectKey);

            EtlCollectorRunner.Run(transformationVisitors, "PreConversionAssessmentContract ", astBuilder, preConversionContext);
            // Not reached if the collector throws; the context is local to this call, so the
            // pushed key is discarded with it.
            preConversionContext.PopObjectKey();
        }

        /// <summary>
        /// Translates the SSIS-side <see cref="EmbeddedSqlFragment.LineageId"/>
        /// (e.g. <c>package_dtsx.400</c>) into the inventory mapping key
        /// (the mapping's relative file path), looked up by the inventory's
        /// <c>SourceName</c>. Returns null when there is no inventory or it
        /// doesn't know about this source name.
        /// </summary>
        private string? ResolveMappingKey(EmbeddedSqlFragment fragment)
        {
            var inventory = InfPcInventory;
            if (inventory is null || string.IsNullOrEmpty(fragment.LineageId))
            {
                return null;
            }

            // Source names are compared case-insensitively; when several mappings share a source
            // name, the first one's path wins.
            mappingKeysBySourceName ??= inventory.GetAllMappings().Values
                .GroupBy(mapping => mapping.SourceName, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(
                    group => group.Key,
                    group => group.First().RelativeFilePath,
                    StringComparer.OrdinalIgnoreCase);

            return ResolveMappingKey(mappingKeysBySourceName, fragment.LineageId);
        }

        /// <summary>
        /// Static, container-free core of the <c>LineageId</c> -> inventory
        /// mapping key translation.
        /// </summary>
        internal static string? ResolveMappingKey(
            IReadOnlyDictionary<string, string> mappingKeysBySourceName,
            string lineageId)
        {
            if (string.IsNullOrEmpty(lineageId))
            {
                return null;
            }

            // The source name is made of the first two dot-separated segments.
            var firstDot = lineageId.IndexOf('.');
            // An id with no dot yields no source name and so no mapping key.
            if (firstDot < 0)
            {
                return null;
            }
            var secondDot = lineageId.IndexOf('.', firstDot + 1);
            // For "package_dtsx.400" the second dot is missing, so the whole id is used; for
            // "a.b.c" the source name is "a.b".
            var sourceName = secondDot > 0 ? lineageId[..secondDot] : lineageId;

            return mappingKeysBySourceName.TryGetValue(sourceName, out var mappingKey)
                ? mappingKey
                : null;
        }

    }
}
