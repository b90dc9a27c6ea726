/*
 * Resolves Teradata SQL symbols on top of the ANSI resolver, adding macros, a fixed list of
 * built-in schemas and an optional fallback for names written without a database or schema. When
 * ordinary child lookup fails and the fallback is on, GetChildSymbol takes the object name of an
 * unresolved, unqualified parent and asks ResolveUnboundTableAcrossDatabases for a table, then
 * looks the column up inside that table. That call builds, once per root scope, an index of user
 * tables and views by name and caches each name's outcome. A name with several candidates resolves
 * only when all of them reduce to tables with matching columns.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable
{
    public class TdSymbolResolver : AnsiSymbolResolver, ITdSymbolResolver
    {
        /// <summary>
        /// Keyed weakly by root scope, so resolvers over the same root share one index, and the
        /// index is released together with the root.
        /// </summary>
        private static readonly ConditionalWeakTable<IScope, TdCrossDatabaseIndex> 
            CrossDatabaseIndexesByRoot = new ConditionalWeakTable<IScope, TdCrossDatabaseIndex>();

        /// <summary>
        /// When false, GetChildSymbol returns exactly what the base resolver found and never
        /// touches the cross-database index.
        /// </summary>
        public bool ResolvesUnboundColumnsAcrossDatabases 
        { 
            get; 
            set; 
        }

        public TdSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, ILogger logger)
            : base(scope, repository, keyFactory, logger)
        {
        }

        /// <summary>
        /// A new list is built on each access, so changes one caller makes to it don't reach other
        /// callers.
        /// </summary>
        public override IEnumerable<string> BuiltInSchemas
            => new List<string>
            {
                "TDSTATS",
                "TD_SERVER_DB",
                "TDWM",
                "SYSLIB",
                "SYSSPATIAL",
                "TD_SYSFNLIB",
                "tapidb",
                "SYSUDTLIB",
                "SYSJDBC",
                "mldb",
                "val",
                "TDaaS_DB"
            };

        public override bool IsMacro(string name)
        {
            return IsType<MacroSymbol>(name);
        }

        /// <summary>
        /// Macros count as signature-named objects in addition to whatever the base resolver
        /// accepts.
        /// </summary>
        public override bool IsObjectWithSignatureName(string name)
        {
            return IsMacro(name) || base.IsObjectWithSignatureName(name);
        }

        /// <summary>
        /// Returns null for blank names, for names the key factory parses as qualified, and when
        /// there is no root scope.
        /// </summary>
        public override IDdlSymbol ResolveUnboundTableAcrossDatabases(string unqualifiedName)
        {
            if (string.IsNullOrWhiteSpace(unqualifiedName))
            {
                return null;
            }

            var key = KeyFactory.CreateKey(unqualifiedName);

            // Only resolve names that were genuinely unqualified in the source.
            if (key is IQualifiedSymbolKey)
            {
                return null;
            }

            var index = GetCrossDatabaseIndex();
            if (index == null)
            {
                return null;
            }

            // The index must be filled before lookup. Each result is cached per normalized key
            // inside a Resolution wrapper, so a name that found nothing is cached too and is not
            // searched again.
            EnsureCrossDatabaseIndex(index);
            return index.Resolved.GetOrAdd(
                key.Key,
                _ => new TdCrossDatabaseIndex.Resolution(FindAgreeingCandidate(index, key)))
                .Symbol;
        }

        protected override ISymbol GetChildSymbol(
            ISymbol parentSymbol,
            ISymbolKey symbolKey,
            SymbolResolutionContext context,
            ExceptionHandler exceptionHandler,
            CancellationToken cancellationToken)
        {
            // The cross-database fallback runs only after normal resolution returns nothing, so a
            // column the base resolver finds is never replaced.
            var resolvedSymbol = base.GetChildSymbol(parentSymbol, symbolKey, context, exceptionHandler, cancellationToken);
            if (resolvedSymbol != null || !ResolvesUnboundColumnsAcrossDatabases)
            {
                return resolvedSymbol;
            }

            // Example: in "SELECT amount FROM orders" with orders unbound, the parent yields
            // "orders", the fallback picks an agreeing orders table, and amount is looked up among
            // that table's own symbols.
            if (GetUnboundUnqualifiedObjectName(parentSymbol, context) is { } unqualifiedObjectName
                && ResolveUnboundTableAcrossDatabases(unqualifiedObjectName) is ISqlScope resolvedScope)
            {
                return resolvedScope.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            }

            return null;
        }

        /// <summary>
        /// Accepts a lazy scope or an alias pointing at one. Returns its object name only when no
        /// schema was written and the reference still resolves to nothing; otherwise returns null.
        /// </summary>
        private static string GetUnboundUnqualifiedObjectName(ISymbol parentSymbol, SymbolResolutionContext context)
        {
            var lazyScope = parentSymbol as ISqlLazyScope
                ?? (parentSymbol as IAliasSymbol)?.GetReference<ISqlLazyScope>(context);
            if (lazyScope == null
                || !string.IsNullOrEmpty(lazyScope.SchemaName)
                || lazyScope.GetSymbolReference(context) != null)
            {
                return null;
            }

            return lazyScope.ObjectName;
        }

        /// <summary>
        /// Joins the non-empty parts with dots, e.g. database "db1", empty schema and object
        /// "orders" give "db1.orders"; used as a sort key.
        /// </summary>
        private static string GetFullName(IDdlSymbol symbol)
        {
            string[] nameParts = { symbol.DatabaseName, symbol.SchemaName, symbol.ObjectName };
            return string.Join(".", nameParts.Where(part => !string.IsNullOrEmpty(part)));
        }

        /// <summary>
        /// Built-in elements are excluded, so only user tables and views become cross-database
        /// candidates.
        /// </summary>
        private static bool IsTableOrView(ISymbol symbol)
        {
            return symbol is IDdlSymbol ddlSymbol
                && !ddlSymbol.IsBuiltInElement
                && (ddlSymbol is ITableSymbol || ddlSymbol is IViewSymbol);
        }

        private TdCrossDatabaseIndex GetCrossDatabaseIndex()
        {
            var root = RootScope;
            return root == null
                ? null
                : CrossDatabaseIndexesByRoot.GetValue(root, _ => new TdCrossDatabaseIndex());
        }

        /// <summary>
        /// Double-checked locking: the unlocked check skips the lock once the index is built, and
        /// the second check inside the lock stops a waiting thread from rebuilding it. The map is
        /// assigned before Built is set.
        /// </summary>
        private void EnsureCrossDatabaseIndex(TdCrossDatabaseIndex index)
        {
            if (index.Built)
            {
                return;
            }

            lock (index.BuildGate)
            {
                if (index.Built)
                {
                    return;
                }

                var candidatesByName = new Dictionary<string, List<IDdlSymbol>>(StringComparer.Ordinal);
                foreach (var candidate in EnumerateTablesAndViews())
                {
                    // Grouping uses the key factory's normalized key with ordinal comparison, so
                    // names the factory normalizes alike share one list.
                    var candidateKey = KeyFactory.CreateKey(candidate.ObjectName).Key;
                    if (!candidatesByName.TryGetValue(candidateKey, out var candidates))
                    {
                        candidates = new List<IDdlSymbol>();
                        candidatesByName[candidateKey] = candidates;
                    }

                    candidates.Add(candidate);
                }

                index.CandidatesByName = candidatesByName;
                index.Built = true;
            }
        }

        /// <summary>
        /// Walks only schemas directly under the root and schemas directly under a database under
        /// the root; other root symbols are skipped.
        /// </summary>
        private IEnumerable<IDdlSymbol> EnumerateTablesAndViews()
        {
            if (RootScope == null)
            {
                yield break;
            }

            foreach (var namedSymbol in RootScope.NamedSymbols())
            {
                if (namedSymbol is DbSchemaSymbol schema)
                {
                    foreach (var ddlSymbol in TablesAndViews(schema))
                    {
                        yield return ddlSymbol;
                    }

                    continue;
                }

                if (namedSymbol is DatabaseSymbol database)
                {
                    foreach (var databaseSchema in database.NamedSymbols().OfType<DbSchemaSymbol>())
                    {
                        foreach (var ddlSymbol in TablesAndViews(databaseSchema))
                        {
                            yield return ddlSymbol;
                        }
                    }
                }
            }
        }

        private static IEnumerable<IDdlSymbol> TablesAndViews(IScope container)
        {
            foreach (var symbol in container.NamedSymbols())
            {
                if (IsTableOrView(symbol) && symbol is IDdlSymbol ddlSymbol)
                {
                    yield return ddlSymbol;
                }
            }
        }

        /// <summary>
        /// Candidates are de-duplicated and sorted by full name ignoring case, so when several
        /// agree, the table returned is the one reached from the first name in that order.
        /// </summary>
        private IDdlSymbol FindAgreeingCandidate(TdCrossDatabaseIndex index, ISymbolKey key)
        {
            if (!index.CandidatesByName.TryGetValue(key.Key, out var candidates))
            {
                return null;
            }

            var materialized = candidates
                .Distinct()
                .OrderBy(GetFullName, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // A lone candidate is returned as is, even a view, without any column check; no
            // candidates gives null.
            if (materialized.Count <= 1)
            {
                return materialized.FirstOrDefault();
            }

            // A name may be ambiguous without being unsafe. Accept only same-named candidates
            // that resolve to tables with the same columns.
            ITableSymbol agreedTable = null;
            // Example: db1.sales.orders is a table and db2.sales.orders is a view of SELECT * FROM
            // db1.sales.orders. Both reduce to the same table, its columns match itself, and that
            // table is returned. A candidate that reduces to nothing, or whose columns differ,
            // leaves the whole name unresolved.
            foreach (var candidate in materialized)
            {
                var candidateTable = GetAgreeingTable(candidate, key);
                if (candidateTable == null)
                {
                    return null;
                }

                if (agreedTable == null)
                {
                    agreedTable = candidateTable;
                    continue;
                }

                if (!HaveSameColumns(agreedTable, candidateTable))
                {
                    return null;
                }
            }

            return agreedTable;
        }

        /// <summary>
        /// Tables stand for themselves, views count only when they pass through to a table, and any
        /// other candidate kind yields null.
        /// </summary>
        private ITableSymbol GetAgreeingTable(IDdlSymbol candidate, ISymbolKey key)
        {
            return candidate switch
            {
                IViewSymbol view => GetPassThroughTable(view, key),
                ITableSymbol table => table,
                _ => null
            };
        }

        /// <summary>
        /// A view qualifies only if its query is SELECT *, its table references reach exactly one
        /// distinct object, and that object is a non-built-in table that is not itself a view. The
        /// table's name key must also equal the looked-up key, so a view named orders over a table
        /// named orders_base is rejected.
        /// </summary>
        private ITableSymbol GetPassThroughTable(IViewSymbol view, ISymbolKey key)
        {
            if (view.Query is not IQuerySymbol { SelectAll: true } query)
            {
                return null;
            }

            var references = query.NamedSymbols().OfType<ITableReferenceSymbol>().ToList();
            var referencedObjects = references.Select(GetReferencedDdl).Distinct().ToList();
            if (referencedObjects.Count != 1
                || referencedObjects[0] is not ITableSymbol table
                || table is IViewSymbol
                || !IsTableOrView(table))
            {
                return null;
            }

            // The physical table, not the view, supplies implicit SELECT columns.
            return KeyFactory.CreateKey(table.ObjectName).Equals(key) ? table : null;
        }

        private static IDdlSymbol GetReferencedDdl(ITableReferenceSymbol reference)
        {
            return reference is IAliasSymbol alias
                ? alias.GetReference<IDdlSymbol>()
                : reference as IDdlSymbol;
        }

        /// <summary>
        /// Column order is ignored: each left column is matched on the right by name key, then
        /// compared by type equality and by format value ignoring case. Tables without columns
        /// never agree, so two empty tables give false.
        /// </summary>
        private bool HaveSameColumns(ITableSymbol left, ITableSymbol right)
        {
            var leftColumns = left.Symbols.OfType<IColumnSymbol>().ToList();
            var rightColumns = right.Symbols.OfType<IColumnSymbol>().ToList();
            if (leftColumns.Count == 0 || leftColumns.Count != rightColumns.Count)
            {
                return false;
            }

            foreach (var column in leftColumns)
            {
                var columnKey = KeyFactory.CreateKey(column.Name);
                var otherColumn = rightColumns.FirstOrDefault(
                    candidate => KeyFactory.CreateKey(candidate.Name).Equals(columnKey));
                if (otherColumn == null
                    || !Equals(column.Type, otherColumn.Type)
                    || !string.Equals(column.ColumnFormatValue, otherColumn.ColumnFormatValue, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
