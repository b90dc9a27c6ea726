/*
 * Builds the Transact-SQL symbol table on top of the ANSI one, and exports it under both the
 * Transact and AzureSynapse names. Init seeds a tempdb database holding a dbo schema under the
 * root scope. Scope loaders and resolvers created here get the same key factory, default schema
 * and tempdb name, and loaders also get the shared deferred wildcard queue. After loading,
 * CompleteLoading links local temporary tables from per-file tempdb schemas into tempdb.dbo. It
 * then retries the queued wildcard projections until a pass finishes none, and returns the rest to
 * the queue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.BuiltInSymbols;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable
{
    /// <summary>
    /// Represents the symbol table for Transact-SQL.
    /// </summary>
    [Export("Transact", typeof(ISqlSymbolTable))]
    [Export("AzureSynapse", typeof(ISqlSymbolTable))]
    public class TSqlSymbolTable : AnsiSymbolTable
    {
        #region Variables

        protected const string DefaultSchema = "dbo";
        protected const string TempDb = "tempdb";

        /// <summary>
        /// Every loader from CreateScopeLoader receives this queue, so projections queued while
        /// loading are drained later by CompleteWildcardProjections.
        /// </summary>
        private readonly DeferredWildcardProjectionQueue deferredWildcardProjections
            = new DeferredWildcardProjectionQueue(TSqlSymbolKeyFactory.Instance);

        protected override SqlSymbolKeyFactory KeyFactory { get; } = TSqlSymbolKeyFactory.Instance;

        #endregion

        #region Constructors and Destructors

        [ImportingConstructor]
        public TSqlSymbolTable(
            Repository repository,
            TSqlBuiltInSymbolFactory factory,
            TSqlUserProvidedSymbolFactory userProvidedLoader) : base(repository, factory, userProvidedLoader)
        {
        }

        #endregion

        #region Properties

        public override string Language => "Transact";

        protected override SqlTypeAnalyzer TypeAnalyzer => TSqlTypeAnalyzer.Instance;


        protected override AnsiTypeSolver TypeSolver => TSqlTypeSolver.Instance;

        /// <summary>
        /// Each read creates a new TSqlMappings instance, and LanguageMappings returns that same
        /// fresh object.
        /// </summary>
        protected override ILanguageMappings Mappings => new TSqlMappings();

        public ILanguageMappings LanguageMappings => Mappings;

        #endregion

        #region Methods

        public override IScopeLoader CreateScopeLoader()
                => new TSqlScopeLoader(
                    Repository,
                    RootScope,
                    KeyFactory,
                    DefaultSchema,
                    TempDb,
                    deferredWildcardProjections);

        public override ISymbolResolver CreateSymbolResolver() =>
            new TSqlSymbolResolver(
                RootScope,
                Repository,
                KeyFactory,
                DefaultSchema,
                TempDb,
                logger);

        public override void CompleteLoading()
        {
            // Linking runs first, so the resolvers created during wildcard completion see
            // tempdb.dbo already updated.
            LinkLocalTemporaryTables();
            CompleteWildcardProjections();
        }

        private void LinkLocalTemporaryTables()
        {
            // Returns early when tempdb or its dbo schema is absent, for example when Init has not
            // seeded them.
            if (RootScope.GetSymbol(KeyFactory.CreateKey(TempDb)) is not IScope tempDb
                || tempDb.GetSymbol(KeyFactory.CreateKey(DefaultSchema)) is not IScope dbo)
            {
                return;
            }

            // Groups local temporary tables from all per-file schemas by key; for example, two
            // files that each create #t produce one key holding two tables.
            var localTemporaryTables = new Dictionary<ISymbolKey, List<ISymbol>>();
            foreach (var schema in tempDb.NamedSymbols()
                .Where(schema => LocalTemporaryTableScope.IsFileSchemaName(schema.Key.Key))
                .OfType<IScope>())
            {
                foreach (var table in schema.NamedSymbols().OfType<ITableSymbol>()
                        .Where(table => LocalTemporaryTableScope.IsLocalTemporaryTableName(table.ObjectName)))
                {
                    if (!localTemporaryTables.TryGetValue(table.Key, out var tables))
                    {
                        tables = [];
                        localTemporaryTables[table.Key] = tables;
                    }

                    tables.Add(table);
                }
            }

            var globalDbo = dbo.ToBuilder(true);
            foreach (var (key, tables) in localTemporaryTables)
            {
                var visibleSymbol = dbo.GetSymbol(key);
                // A name created by exactly one file, and not already in dbo, is added so it is
                // visible through tempdb.dbo. When several files create it and dbo holds a local
                // temporary table under that key, that entry is removed so no single file's table
                // stands for the shared name.
                if (tables.Count == 1 && visibleSymbol is null)
                {
                    globalDbo.AddSymbol(tables[0], false);
                }
                else if (tables.Count > 1
                         && visibleSymbol is ITableSymbol table
                         && LocalTemporaryTableScope.IsLocalTemporaryTableName(table.ObjectName))
                {
                    globalDbo.RemoveSymbol(visibleSymbol);
                }
            }
        }

        private void CompleteWildcardProjections()
        {
            var pendingProjections = deferredWildcardProjections.TakeAll();
            var scopeLoader = CreateScopeLoader();
            var progress = true;

            // Keeps looping while the previous pass completed at least one projection. For
            // example, if projection A reads the target of projection B, the first pass finishes B
            // and the second finishes A. A pass that completes nothing ends the loop instead of
            // spinning on unresolvable entries.
            while (progress && pendingProjections.Any())
            {
                progress = pendingProjections.RemoveAll(projection =>
                    TryCompleteWildcardProjection(projection, scopeLoader)) > 0;
            }

            // Projections still unfinished go back to the queue for a later call.
            foreach (var projection in pendingProjections)
            {
                deferredWildcardProjections.Return(projection);
            }
        }

        private bool TryCompleteWildcardProjection(
            DeferredWildcardProjection projection,
            IScopeLoader scopeLoader)
        {
            // Tells ReadsPendingTarget whether the source object is a local temporary table
            // created in the projection's own file.
            var createsLocalTemporaryTable = CreatesLocalTemporaryTable(
                projection.FileName,
                projection.SourceObjectName);

            // Defers the projection when it reads a target still awaiting another projection, or
            // when the resolver is not an IAnsiSymbolResolver.
            if (deferredWildcardProjections.ReadsPendingTarget(projection, createsLocalTemporaryTable)
                || CreateSymbolResolver() is not IAnsiSymbolResolver symbolResolver)
            {
                return false;
            }

            // Setting the file name makes names resolve as they would in the file that declared
            // the projection.
            symbolResolver.SourceFileName = projection.FileName;
            var targetScope = symbolResolver.GetSymbol(KeyFactory.CreateKey(projection.TargetName)) as IScope;
            if (targetScope is null
                || symbolResolver.GetSymbol(KeyFactory.CreateKey(projection.SourceName)) is not ITableReferenceSymbol { TableReference: { } sourceReference })
            {
                return false;
            }

            // A source with no columns yet stays pending, so a later pass can retry once its own
            // wildcard has been filled.
            var sourceColumns = sourceReference.Symbols.OfType<IColumnSymbol>().ToList();
            if (!sourceColumns.Any())
            {
                return false;
            }

            var target = targetScope.ToBuilder(true);
            // Ignored columns are skipped, and columns already present in the target are not added
            // again, so existing definitions are kept.
            foreach (var column in sourceColumns.Where(column =>
                !projection.IgnoredColumns.Contains(column.Name)))
            {
                if (targetScope.GetSymbol(column.Key) is null)
                {
                    target.AddSymbol(column);
                }
            }

            // The target is persisted and the projection marked complete only after all its
            // columns are added.
            scopeLoader.PersistRevision(targetScope);
            deferredWildcardProjections.Complete(projection);
            return true;
        }

        /// <summary>
        /// Walks from tempdb to the file's schema, named by GetSchemaName, and then to the object;
        /// the result is false if any step is missing.
        /// </summary>
        private bool CreatesLocalTemporaryTable(string fileName, string objectName)
        {
            return RootScope.GetSymbol(KeyFactory.CreateKey(TempDb)) is IScope tempDb
                   && tempDb.GetSymbol(KeyFactory.CreateKey(LocalTemporaryTableScope.GetSchemaName(fileName))) is IScope schema
                   && schema.GetSymbol(KeyFactory.CreateKey(objectName)) is not null;
        }

        /// <inheritdoc />
        public override void Init()
        {
            // Base initialization runs first; tempdb is then added to the root scope it provides.
            base.Init();

            var tempDbSymbol = new DatabaseSymbol(KeyFactory.CreateKey(TempDb), TempDb);
            var dboSymbol = new DbSchemaSymbol(KeyFactory.CreateKey(DefaultSchema), DefaultSchema, TempDb);
            ((IRepositoryAwareObject)tempDbSymbol).SetRepository(Repository);
            ((IRepositoryAwareObject)dboSymbol).SetRepository(Repository);

            // dbo is placed inside tempdb before tempdb joins the root, so lookups of tempdb.dbo
            // succeed from the start.
            tempDbSymbol.ToBuilder(false)
                .AddSymbol(dboSymbol);

            RootScope.ToBuilder(true)
                .AddSymbol(tempDbSymbol);
        }

        #endregion
    }
}
