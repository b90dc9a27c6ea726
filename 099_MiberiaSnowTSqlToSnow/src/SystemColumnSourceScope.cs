namespace Miberia.Snow.TSqlToSnow
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable.Interfaces;
    using Miberia.Snow.Common;

    internal static class SystemColumnSourceScope
    {
        /// <summary>
        /// Outcome of ResolveBinding for one column reference; IsClaimable folds it into a yes/no.
        /// </summary>
        public enum SystemColumnBinding
        {
            /// <summary>
            /// No enclosing SELECT queries a builtin source, and every projection examined was
            /// readable.
            /// </summary>
            None,
            /// <summary>
            /// The nearest enclosing block that queries a builtin source supplies the column; this
            /// is the only case that sets owningBlock.
            /// </summary>
            BuiltinSystemSource,
            /// <summary>
            /// A CTE, derived table or stored user table in scope provably supplies the name, or
            /// the alias correlates to an outer stored table, so the reference is not a catalog
            /// column.
            /// </summary>
            ProjectedRelation,
            /// <summary>
            /// Some source's projection could not be read before the search reached a decision, so
            /// neither binding can be proven.
            /// </summary>
            Unprovable
        }

        /// <summary>
        /// Unprovable is claimed like a proven builtin binding; only None and ProjectedRelation
        /// leave the reference alone.
        /// </summary>
        public static bool IsClaimable(SystemColumnBinding binding)
        {
            return binding == SystemColumnBinding.BuiltinSystemSource || binding == SystemColumnBinding.Unprovable;
        }

        /// <summary>
        /// Walks enclosing SELECT bodies nearest first and returns at the first block that either
        /// provably projects the name or queries a builtin source. Example: a block that reads a
        /// CTE projecting the name and also joins a catalog view returns ProjectedRelation, because
        /// the projection test comes before the builtin test in the same block.
        /// </summary>
        public static SystemColumnBinding ResolveBinding(TSqlToSnowContext ctx, ISystemCatalogMapper mapper, string alias, string columnName, out SqlSelectBody owningBlock)
        {
            owningBlock = null;
            bool unreadableOuterSource = false;

            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlSelectBody selectBody)
                {
                    continue;
                }

                // Reached only at the SELECT body after the one that set the flag, since that
                // block already passed its own builtin check.
                if (unreadableOuterSource)
                {
                    return SystemColumnBinding.Unprovable;
                }

                var projected = ClassifyProjectingSources(selectBody, ctx, alias, columnName);
                if (projected == SystemColumnBinding.ProjectedRelation)
                {
                    return SystemColumnBinding.ProjectedRelation;
                }

                // Does not return yet, so that a block which is both unreadable and builtin still
                // goes through the builtin check; the result is Unprovable either way.
                if (projected == SystemColumnBinding.Unprovable)
                {
                    unreadableOuterSource = true;
                }

                // Blocks that query no builtin source are passed over, so a reference inside a
                // plain subquery can still bind to a catalog query that encloses it.
                if (!QueriesBuiltinSource(selectBody, ctx, mapper))
                {
                    continue;
                }

                if (unreadableOuterSource)
                {
                    return SystemColumnBinding.Unprovable;
                }

                // The alias is not defined in this block but names a stored user table in an outer
                // block, so the reference is a correlation to that table, not a catalog column.
                if (CorrelatesToStoredTable(ctx, selectBody, alias, columnName))
                {
                    return SystemColumnBinding.ProjectedRelation;
                }

                owningBlock = selectBody;
                return SystemColumnBinding.BuiltinSystemSource;
            }

            return unreadableOuterSource ? SystemColumnBinding.Unprovable : SystemColumnBinding.None;
        }

        /// <summary>
        /// Folds the per-factor answers of one block: any true wins at once, even after an earlier
        /// null; otherwise any null gives Unprovable; a block with no FROM gives None.
        /// </summary>
        private static SystemColumnBinding ClassifyProjectingSources(SqlSelectBody selectBody, TSqlToSnowContext ctx, string alias, string columnName)
        {
            var sources = selectBody.FromClause?.Tables;
            if (sources == null)
            {
                return SystemColumnBinding.None;
            }

            bool unreadable = false;
            foreach (var factor in sources.OfType<SqlTableReference>().SelectMany(DirectFactors))
            {
                var binds = ProjectingSourceBinds(factor, ctx, alias, columnName);
                if (binds == true)
                {
                    return SystemColumnBinding.ProjectedRelation;
                }

                if (binds == null)
                {
                    unreadable = true;
                }
            }

            return unreadable ? SystemColumnBinding.Unprovable : SystemColumnBinding.None;
        }

        /// <summary>
        /// Three-valued per factor: true when the source provably supplies the name, false when it
        /// provably does not or the alias names another source, null when its projection cannot be
        /// read.
        /// </summary>
        private static bool? ProjectingSourceBinds(SqlTableFactor factor, TSqlToSnowContext ctx, string alias, string columnName)
        {
            switch (factor)
            {
                case SqlTableOrQueryFactor namedFactor:
                    // The CTE lookup comes first, so a CTE shadows any stored table of the same
                    // name and is judged by its projection instead of its symbol.
                    var cte = FindCommonTableExpression(namedFactor, ctx);
                    return cte == null
                        ? StoredTableBinds(namedFactor, ctx, alias, columnName)
                        : RelationBinds(factor, alias, columnName, TSqlDecorations.GetSystemProjectedColumns(cte, ctx.ItemInstance));

                case SqlDerivedTableFactor derived:
                    return RelationBinds(factor, alias, columnName, TSqlDecorations.GetSystemProjectedColumns(derived, ctx.ItemInstance));

                // Any other factor kind has no projection model, so RelationBinds receives null
                // and can only answer false (alias mismatch) or null.
                default:
                    return RelationBinds(factor, alias, columnName, null);
            }
        }

        /// <summary>
        /// True only when the alias is not defined in the given block and the nearest block outside
        /// it that defines the alias has a stored non-CTE user table under it that StoredTableBinds
        /// accepts.
        /// </summary>
        private static bool CorrelatesToStoredTable(TSqlToSnowContext ctx, SqlSelectBody block, string alias, string columnName)
        {
            // An empty alias cannot correlate, and an alias defined in the block itself binds
            // locally.
            if (string.IsNullOrEmpty(alias) || SourceNamedBy(block, alias) != null)
            {
                return false;
            }

            bool queriedBlock = false;
            // Ancestors nearer than the block are skipped; only blocks met after it, the outer
            // ones, are searched.
            foreach (var parent in ctx.GetParents())
            {
                if (ReferenceEquals(parent, block))
                {
                    queriedBlock = true;
                    continue;
                }

                // The first outer block that names the alias decides; a CTE or derived source
                // under that alias gives false instead of searching further out.
                if (queriedBlock && parent is SqlSelectBody enclosing
                    && SourceNamedBy(enclosing, alias) is SqlTableFactor enclosingSource)
                {
                    return enclosingSource is SqlTableOrQueryFactor enclosingTable
                        && FindCommonTableExpression(enclosingTable, ctx) == null
                        && StoredTableBinds(enclosingTable, ctx, alias, columnName);
                }
            }

            return false;
        }

        /// <summary>
        /// First direct factor whose alias matches, in left-to-right FROM order; null when the
        /// block has no FROM or no match.
        /// </summary>
        private static SqlTableFactor SourceNamedBy(SqlSelectBody block, string alias)
        {
            var sources = block.FromClause?.Tables;
            return sources?.OfType<SqlTableReference>().SelectMany(DirectFactors)
                .FirstOrDefault(factor => factor is ISqlTableReference named && FactorMatchesAlias(named, alias));
        }

        /// <summary>
        /// The factor must resolve to a non-builtin table symbol with a column list and, when an
        /// alias is given, carry that alias; the column then has to appear in that list with a
        /// builtin table or view as its Parent.
        /// </summary>
        private static bool StoredTableBinds(SqlTableOrQueryFactor factor, TSqlToSnowContext ctx, string alias, string columnName)
        {
            if (ResolveDdlSymbol(factor, ctx.SymbolResolver) is not ITableSymbol { IsBuiltInElement: false } table
                || table.Symbols is not { } columns
                || (!string.IsNullOrEmpty(alias) && !FactorMatchesAlias(factor, alias)))
            {
                return false;
            }

            // Both sides are delimiter-stripped and compared ignoring case.
            var target = CommonUtils.StripIdentifierDelimiters(columnName);
            return columns.OfType<IColumnSymbol>().Any(column =>
                CommonUtils.StripIdentifierDelimiters(column.Name).Equals(target, StringComparison.OrdinalIgnoreCase)
                && column.Parent is (ITableSymbol { IsBuiltInElement: true }
                    or IViewSymbol { IsBuiltInElement: true }));
        }

        /// <summary>
        /// With an alias, only a table-reference factor carrying that alias can supply the name;
        /// every other factor answers false at once.
        /// </summary>
        private static bool? RelationBinds(SqlTableFactor factor, string alias, string columnName, IReadOnlyDictionary<string, bool> projectedNames)
        {
            if (!string.IsNullOrEmpty(alias))
            {
                if (factor is not ISqlTableReference sourceReference)
                {
                    return false;
                }

                if (!FactorMatchesAlias(sourceReference, alias))
                {
                    return false;
                }

                // A qualified reference that the relation's projection does not list stays unknown
                // (null) instead of false.
                return ExposesStatedName(projectedNames, columnName, readByQualifier: true);
            }

            return ExposesStatedName(projectedNames, columnName, readByQualifier: false);
        }

        /// <summary>
        /// projectedNames maps delimiter-stripped, upper-cased names to a flag. Example: {"NAME":
        /// true} and "name" gives true; {"NAME": false} gives null; a missing name gives null when
        /// the reference is qualified and false when it is not; a null map gives null.
        /// </summary>
        private static bool? ExposesStatedName(IReadOnlyDictionary<string, bool> projectedNames, string columnName, bool readByQualifier)
        {
            if (projectedNames == null)
            {
                return null;
            }

            var normalizedColumnName = CommonUtils.StripIdentifierDelimiters(columnName).ToUpperInvariant();
            if (projectedNames.TryGetValue(normalizedColumnName, out var namedByNames))
            {
                return namedByNames ? true : null;
            }

            return readByQualifier ? null : false;
        }

        /// <summary>
        /// Searches every WITH clause among the ancestors, nearest first, and returns the first CTE
        /// whose delimiter-stripped name equals the factor's name ignoring case, so "Recent" finds
        /// a CTE named RECENT. A factor with no name gives null.
        /// </summary>
        public static SqlCommonTableExpression FindCommonTableExpression(
            SqlTableOrQueryFactor factor,
            TSqlToSnowContext ctx)
        {
            var tableName = factor.GetName()?.GetName(NameFormat.Default);
            if (string.IsNullOrEmpty(tableName))
            {
                return null;
            }

            var normalizedTableName = CommonUtils.StripIdentifierDelimiters(tableName);
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlWithCte withCte)
                {
                    continue;
                }

                foreach (var cte in withCte.CTEs.OfType<SqlCommonTableExpression>())
                {
                    var cteName = cte.QueryName.GetName(NameFormat.Default);
                    if (CommonUtils.StripIdentifierDelimiters(cteName)
                        .Equals(normalizedTableName, StringComparison.OrdinalIgnoreCase))
                    {
                        return cte;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A block already decorated with a builtin object key counts without looking at its FROM;
        /// otherwise any top-level table reference holding a builtin source counts.
        /// </summary>
        private static bool QueriesBuiltinSource(
            SqlSelectBody selectBody,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            if (!string.IsNullOrEmpty(Decorations.GetSourceSystemBuiltinObjectKey(selectBody, ctx.ItemInstance)))
            {
                return true;
            }

            var sources = selectBody.FromClause?.Tables;
            return sources?.OfType<SqlTableReference>()
                .Any(tableReference => HasBuiltinTableReference(tableReference, ctx, mapper)) == true;
        }

        /// <summary>
        /// The DDL objects the directly named FROM sources of a block resolve
        /// to; sources that resolve to nothing are skipped.
        /// </summary>
        public static IEnumerable<IDdlSymbol> DirectFromDdlSources(
            SqlSelectBody selectBody,
            IAnsiSymbolResolver symbolResolver)
        {
            // Keeps only the resolved symbol from DirectFromDdlFactors, so the order follows the
            // FROM clause left to right.
            return DirectFromDdlFactors(selectBody, symbolResolver).Select(source => source.Object);
        }

        /// <summary>
        /// True when every builtin source of the block that is not a reroute
        /// origin is the schema catalog.
        /// </summary>
        public static bool JoinsOnlySchemaCatalog(SqlSelectBody selectBody, IAnsiSymbolResolver symbolResolver, ISystemCatalogMapper mapper, Func<IDdlSymbol, bool> isRerouteOrigin)
        {
            // Compares SchemaName and ObjectName joined by a dot against SYS.SCHEMAS, ignoring
            // case. Because All is true on an empty sequence, a block whose builtin sources are
            // all reroute origins, or that has none, also returns true.
            return DirectFromDdlSources(selectBody, symbolResolver)
                .Where(source => mapper.IsBuiltinViewOrTable(source) && !isRerouteOrigin(source))
                .All(source => (source.SchemaName + "." + source.ObjectName).Equals("SYS.SCHEMAS", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// True when a builtin source of the block is the named catalog itself.
        /// </summary>
        public static bool ReadsCatalogDirectly(SqlSelectBody selectBody, string catalogName, IAnsiSymbolResolver symbolResolver)
        {
            // An empty catalog name never matches.
            if (string.IsNullOrEmpty(catalogName))
            {
                return false;
            }

            // Checks IsBuiltInElement on the symbol itself instead of asking the mapper, and
            // compares the catalog name that SystemObjectsCatalogUnion reports for the source.
            return DirectFromDdlSources(selectBody, symbolResolver)
                .Any(source => source.IsBuiltInElement
                    && SystemObjectsCatalogUnion.SourceObjectNameOf(source).Equals(catalogName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Pairs each named FROM factor with the symbol it resolves to and drops factors that
        /// resolve to nothing, for callers that need both the syntax node and the object.
        /// </summary>
        public static IEnumerable<(SqlTableOrQueryFactor Reference, IDdlSymbol Object)> DirectFromDdlFactors(
            SqlSelectBody selectBody,
            IAnsiSymbolResolver symbolResolver)
        {
            return DirectFromNamedFactors(selectBody)
                .Select(factor => (factor, ResolveDdlSymbol(factor, symbolResolver)))
                .Where(source => source.Item2 is not null)
                .Select(source => (source.factor, source.Item2));
        }

        /// <summary>
        /// The directly named FROM sources of a block.
        /// </summary>
        public static IEnumerable<SqlTableOrQueryFactor> DirectFromNamedFactors(SqlSelectBody selectBody)
        {
            // A null block or a block without FROM gives an empty sequence; derived tables and
            // other non-named leaves are dropped by the final OfType.
            var sources = selectBody?.FromClause?.Tables;
            return sources == null
                ? Array.Empty<SqlTableOrQueryFactor>()
                : sources.OfType<SqlTableReference>().SelectMany(DirectFactors).OfType<SqlTableOrQueryFactor>();
        }

        /// <summary>
        /// Looks only at the nearest enclosing SELECT body, not outer ones. A true result needs a
        /// source in its FROM, optionally under the given alias, that is the mapped source by name
        /// or by mapping target.
        /// </summary>
        public static bool QueriesMappedCatalogSource(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string mappedSourceName,
            string alias)
        {
            var sources = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables;
            return sources?.OfType<SqlTableReference>()
                .Any(tableReference => HasMappedCatalogReference(tableReference, mapper, mappedSourceName, alias, ctx.ItemInstance)) == true;
        }

        private static bool HasBuiltinTableReference(
            SqlTableReference tableReference,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            return tableReference switch
            {
                SqlDerivedTableFactor derived when IsStandInSource(derived, ctx.ItemInstance) => true,
                SqlTableOrQueryFactor factor => IsBuiltinFactor(factor, ctx, mapper),
                SqlParenthesizedJoinedTable parenthesized => HasBuiltinTableReference(parenthesized.Element, ctx, mapper),
                SqlJoinedTable joinedOuter => HasBuiltinTableReference(joinedOuter.TableReference, ctx, mapper)
                    || (joinedOuter.Join?.TableReference2.GetValueOrDefault() is { } secondSide && HasBuiltinTableReference(secondSide, ctx, mapper)),
                _ => false
            };
        }

        /// <summary>
        /// Same walk as HasBuiltinTableReference, but each leaf must also carry the alias, when one
        /// is given, and reach mappedSourceName.
        /// </summary>
        private static bool HasMappedCatalogReference(
            SqlTableReference tableReference,
            ISystemCatalogMapper mapper,
            string mappedSourceName,
            string alias,
            Zenletia.Common.AST.IDecorable instance)
        {
            return tableReference switch
            {
                SqlDerivedTableFactor derived when IsStandInSource(derived, instance) => StandInExposes(derived, mapper, mappedSourceName, alias, instance),
                SqlTableOrQueryFactor factor => IsMappedCatalogFactor(factor, mapper, mappedSourceName, alias),
                SqlParenthesizedJoinedTable parenthesized => HasMappedCatalogReference(parenthesized.Element, mapper, mappedSourceName, alias, instance),
                SqlJoinedTable joinedOuter => HasMappedCatalogReference(joinedOuter.TableReference, mapper, mappedSourceName, alias, instance)
                    || (joinedOuter.Join?.TableReference2.GetValueOrDefault() is { } secondSide && HasMappedCatalogReference(secondSide, mapper, mappedSourceName, alias, instance)),
                _ => false
            };
        }

        /// <summary>
        /// Flattens a join tree into its leaf factors, left side before right side. Example: "a
        /// JOIN (b JOIN c)" yields a, b, c. Reference kinds not handled here yield nothing.
        /// </summary>
        private static IEnumerable<SqlTableFactor> DirectFactors(SqlTableReference tableReference)
        {
            switch (tableReference)
            {
                case SqlParenthesizedJoinedTable parenthesized:
                    foreach (var factor in DirectFactors(parenthesized.Element))
                    {
                        yield return factor;
                    }

                    yield break;

                case SqlTableFactor factor:
                    yield return factor;
                    yield break;

                case SqlJoinedTable joined:
                    foreach (var factor in DirectFactors(joined.TableReference))
                    {
                        yield return factor;
                    }

                    if (joined.Join?.TableReference2.GetValueOrDefault() is { } joinedReference)
                    {
                        foreach (var factor in DirectFactors(joinedReference))
                        {
                            yield return factor;
                        }
                    }

                    yield break;
            }
        }

        /// <summary>
        /// The symbol a named factor resolves to, or null when the factor has
        /// no name.
        /// </summary>
        private static IDdlSymbol ResolveDdlSymbol(
            SqlTableOrQueryFactor factor,
            IAnsiSymbolResolver symbolResolver)
        {
            var factorName = factor.GetName()?.GetName(NameFormat.Default);
            return string.IsNullOrEmpty(factorName) ? null : symbolResolver.GetSymbol<IDdlSymbol>(factorName);
        }

        /// <summary>
        /// True when the derived source is decorated with the system-catalog
        /// source it stands in for.
        /// </summary>
        private static bool IsStandInSource(SqlDerivedTableFactor factor, Zenletia.Common.AST.IDecorable instance)
        {
            return !string.IsNullOrEmpty(TSqlDecorations.GetMappedSystemCatalogSource(factor, instance));
        }

        private static bool StandInExposes(
            SqlDerivedTableFactor factor,
            ISystemCatalogMapper mapper,
            string mappedSourceName,
            string alias,
            Zenletia.Common.AST.IDecorable instance)
        {
            if (!string.IsNullOrEmpty(alias) && !FactorMatchesAlias(factor, alias))
            {
                return false;
            }

            return mapper.TryGetMapping(TSqlDecorations.GetMappedSystemCatalogSource(factor, instance), out var mapping)
                && mapping is not null && mapping.TargetObject.Equals(mappedSourceName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Resolves the written name and lets the mapper decide; an unnamed factor is never
        /// builtin.
        /// </summary>
        private static bool IsBuiltinFactor(
            SqlTableOrQueryFactor factor,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper)
        {
            var factorName = factor.GetName()?.GetName(NameFormat.Default);
            if (string.IsNullOrEmpty(factorName))
            {
                return false;
            }

            var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factorName);
            return mapper.IsBuiltinViewOrTable(symbol);
        }

        /// <summary>
        /// A named factor matches when, after the alias filter, its written name is
        /// mappedSourceName or ends with "." plus it, or when the mapper maps the written name to
        /// it.
        /// </summary>
        private static bool IsMappedCatalogFactor(
            SqlTableOrQueryFactor factor,
            ISystemCatalogMapper mapper,
            string mappedSourceName,
            string alias)
        {
            if (!string.IsNullOrEmpty(alias) && !FactorMatchesAlias(factor, alias))
            {
                return false;
            }

            var factorName = factor.GetName()?.GetName(NameFormat.Default);
            if (string.IsNullOrEmpty(factorName))
            {
                return false;
            }

            // Example: for mappedSourceName "b", written names "b" and "a.b" match, but "ab" does
            // not, because of the dot.
            if (factorName.Equals(mappedSourceName, StringComparison.OrdinalIgnoreCase)
                || factorName.EndsWith("." + mappedSourceName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return mapper.TryGetMapping(factorName, out var mapping)
                && mapping is not null
                && mapping.TargetObject.Equals(mappedSourceName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the first builtin source with a mapping in the nearest block, searching the FROM
        /// tree left to right with no alias filter.
        /// </summary>
        public static bool TryGetFirstMappedBuiltinSource(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            out string sourceName)
        {
            return TryGetMappedBuiltinSourceCore(ctx, mapper, alias: null, requireMapping: true, out sourceName, out _);
        }

        public static bool TryGetSoleMappedBuiltinSource(
            SqlSelectBody selectBody,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            out ISystemCatalogMapper.ObjectMapping mapping)
        {
            mapping = null;
            var sources = selectBody.FromClause?.Tables;
            // Succeeds only when the FROM clause has exactly one top-level entry and that entry is
            // itself a named factor; a join, a comma list or a derived table returns false.
            if (sources == null || sources.Count != 1 || sources[0] is not SqlTableOrQueryFactor factor)
            {
                return false;
            }

            return TryGetMappedBuiltinFactor(factor, ctx, mapper, alias: null, requireMapping: true, out _, out mapping);
        }

        /// <summary>
        /// Finds, in the nearest block's FROM, the one named source whose symbol declares the
        /// column, and returns it only if it is a builtin view or table with a mapping.
        /// </summary>
        public static bool TryGetDeclaringBuiltinSource(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string columnName,
            out IDdlSymbol sourceSymbol)
        {
            sourceSymbol = null;
            var sources = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables;
            if (sources == null)
            {
                return false;
            }

            var declaring = new List<IDdlSymbol>();
            foreach (var tableReference in sources.OfType<SqlTableReference>())
            {
                CollectDeclaringSources(tableReference, ctx, columnName, declaring);
            }

            // Zero or several declaring sources give false. Example: a self-join of one catalog
            // view adds its symbol twice, so the count is 2 and the column is treated as
            // ambiguous.
            if (declaring.Count != 1)
            {
                return false;
            }

            var source = declaring[0];
            if (!mapper.IsBuiltinViewOrTable(source) || !mapper.TryGetMapping(source, out _))
            {
                return false;
            }

            sourceSymbol = source;
            return true;
        }

        /// <summary>
        /// Needs a non-empty alias and a source that has a mapping.
        /// </summary>
        public static bool TryGetMappedBuiltinSourceForAlias(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string alias,
            out string sourceName)
        {
            sourceName = string.Empty;
            return !string.IsNullOrEmpty(alias)
                && TryGetMappedBuiltinSourceCore(ctx, mapper, alias, requireMapping: true, out sourceName, out _);
        }

        public static bool IsBuiltinSourceForAlias(TSqlToSnowContext ctx, ISystemCatalogMapper mapper, string alias)
        {
            return TryGetBuiltinSourceForAlias(ctx, mapper, alias, out _);
        }

        /// <summary>
        /// Like TryGetMappedBuiltinSourceForAlias, but any builtin source carrying the alias
        /// qualifies, mapped or not.
        /// </summary>
        public static bool TryGetBuiltinSourceForAlias(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string alias,
            out string sourceName)
        {
            sourceName = string.Empty;
            return !string.IsNullOrEmpty(alias)
                && TryGetMappedBuiltinSourceCore(ctx, mapper, alias, requireMapping: false, out sourceName, out _);
        }

        /// <summary>
        /// True when a dotted name's qualifier names the one source an
        /// enclosing FROM exposes it through, or, when no enclosing FROM
        /// exposes it, when it names the target object.
        /// </summary>
        public static bool QualifierNamesEmittedSource(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            TSqlToSnowNameTransformer nameTransformer,
            string qualifier,
            string targetObject)
        {
            // An empty qualifier never names anything.
            if (string.IsNullOrEmpty(qualifier))
            {
                return false;
            }

            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlSelectBody { FromClause.Tables: { } sourceSequence })
                {
                    continue;
                }

                var sourceFactors = sourceSequence.OfType<SqlTableReference>().SelectMany(DirectFactors).ToList();
                // A block holding an unaliased non-reference source (for example a subquery with
                // no alias) has no emitted name this code can model, so the whole answer becomes
                // false instead of searching outer blocks.
                if (sourceFactors.Any(factor => !HasModeledEmittedName(factor)))
                {
                    return false;
                }

                var sourceExposing = sourceFactors.Where(factor => ExposesQualifier(factor, qualifier)).ToList();
                // Each source is checked twice: by the name written in the query and by the name
                // it will be emitted under, since renaming can make two sources collide or make
                // one disappear.
                var emittedExposing = sourceFactors.Where(factor => EmittedNameExposesQualifier(factor, ctx, mapper, nameTransformer, qualifier)).ToList();
                // A block where nothing exposes the qualifier is skipped, so an outer block can
                // match it.
                if (sourceExposing.Count == 0 && emittedExposing.Count == 0)
                {
                    continue;
                }

                // Only a single source exposing the qualifier, with no other
                // source emitted under the same name, makes the spelling
                // unambiguous.
                return sourceExposing.Count == 1
                    && !emittedExposing.Any(factor => !ReferenceEquals(factor, sourceExposing[0]))
                    && (sourceExposing[0] is { } exposed && IsExplicitlyAliased(exposed) || NamesTargetObject(qualifier, targetObject));
            }

            // No enclosing FROM exposes the qualifier, so only the target object's own name can.
            return NamesTargetObject(qualifier, targetObject);
        }

        /// <summary>
        /// False for an unaliased direct source that is not a table reference,
        /// such as a subquery or a table function.
        /// </summary>
        private static bool HasModeledEmittedName(SqlTableFactor factor)
        {
            // Table references always have a name to emit; any other source needs an explicit
            // alias.
            return factor is ISqlTableReference || !string.IsNullOrEmpty(ExplicitAlias(factor));
        }

        private static bool IsExplicitlyAliased(SqlTableFactor factor)
        {
            return !string.IsNullOrEmpty(ExplicitAlias(factor));
        }

        private static string ExplicitAlias(SqlTableFactor factor)
        {
            // Table references carry their alias through GetTableAlias; other factors carry it as
            // a SqlAsCorrelationName option. The simple name format is used either way.
            return (factor is ISqlTableReference reference ? reference.GetTableAlias() : factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value)?.GetName(NameFormat.Simple);
        }

        private static bool EmittedNameExposesQualifier(
            SqlTableFactor factor,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            TSqlToSnowNameTransformer nameTransformer,
            string qualifier)
        {
            // Only an unaliased table reference changes its exposed name on output; aliased
            // sources keep their alias, so their written and emitted names agree.
            if (!IsExplicitlyAliased(factor) && factor is ISqlTableReference reference)
            {
                return EndsWithParts(EmittedName(reference, ctx, mapper, nameTransformer), qualifier);
            }

            return ExposesQualifier(factor, qualifier);
        }

        /// <summary>
        /// The name a direct source emits as: its legacy catalog reroute
        /// target, else the mapped name of a builtin symbol, else the name the
        /// name provider gives it (or the written name when it cannot be
        /// renamed).
        /// </summary>
        private static string EmittedName(
            ISqlTableReference factor,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            TSqlToSnowNameTransformer nameTransformer)
        {
            // A reference with no written name, or one that is not a table-or-query factor, emits
            // its written name as is, which may be empty.
            var factorName = factor.GetName();
            var writtenName = factorName?.GetName(NameFormat.Default) ?? string.Empty;
            if (factorName is null || string.IsNullOrEmpty(writtenName) || factor is not SqlTableOrQueryFactor tableFactor)
            {
                return writtenName;
            }

            // A legacy catalog reroute recorded on the factor takes precedence over all other
            // naming.
            var legacyKey = Decorations.GetLegacyCatalogRerouteKey(tableFactor, ctx.ItemInstance);
            if (!string.IsNullOrEmpty(legacyKey) && mapper.TryToMapTable(legacyKey, out var reroutedName))
            {
                return reroutedName;
            }

            // The written name is resolved to a symbol; a builtin view or table emits under its
            // mapped table name when the mapper has one.
            var resolved = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(writtenName);
            if (mapper.IsBuiltinViewOrTable(resolved) && mapper.TryToMapTable(resolved, out var emittedName))
            {
                return emittedName;
            }

            // Built on every call from the context's schema, database and USE settings, so it
            // follows the context's current state.
            var nameProvider = new TSqlNameProvider(
                ctx.CustomSchemaName,
                ctx.CustomDatabaseName,
                string.Empty,
                ctx.UseExistingNameQualification,
                ctx.IsUsingDatabase,
                ctx.CurrentUseDatabaseName,
                null);
            // Starts from the written name, and replaces it only when the object part transforms
            // into a temporary table name.
            ISqlName emittedNameSource = factorName;
            if (TSqlNameProvider.GetObjectPart(factorName) is SqlSimpleName simpleName)
            {
                var transformedName = nameTransformer.Transform(simpleName);
                if (TSqlNameProvider.IsTemporaryTableName(transformedName))
                {
                    // A temporary table is named by its transformed name.
                    emittedNameSource = transformedName;
                }
            }

            return nameProvider.GetNewName(emittedNameSource, false).GetName(NameFormat.Default);
        }

        private static bool ExposesQualifier(SqlTableFactor factor, string qualifier)
        {
            // An aliased source is named only by its alias, so a multi-part qualifier never
            // matches it. Example: alias "t" matches qualifier "T" but not "dbo.t".
            var alias = ExplicitAlias(factor);
            if (!string.IsNullOrEmpty(alias))
            {
                return CommonUtils.SplitQualifiedName(qualifier).Count == 1
                    && CommonUtils.StripIdentifierDelimiters(alias).Equals(
                        CommonUtils.StripIdentifierDelimiters(qualifier),
                        StringComparison.OrdinalIgnoreCase);
            }

            // An unaliased reference matches when its written name ends with the qualifier's
            // parts, so "dbo.t" is matched by "t" and by "dbo.t" but not by "x.t".
            return factor is ISqlTableReference reference
                && EndsWithParts(reference.GetName()?.GetName(NameFormat.Default) ?? string.Empty, qualifier);
        }

        /// <summary>
        /// True when the target object's name ends with the dotted
        /// qualifier's parts.
        /// </summary>
        private static bool NamesTargetObject(string qualifier, string targetObject)
        {
            return EndsWithParts(targetObject, qualifier);
        }

        /// <summary>
        /// True when the spelled name ends with the dotted qualifier's parts,
        /// every part delimiter-stripped and case-insensitive.
        /// </summary>
        private static bool EndsWithParts(string name, string qualifier)
        {
            // Aligns the qualifier's parts with the last parts of the name. Example: name "a.b.c"
            // and qualifier "b.c" give offset 1, then b is compared with b and c with c, so the
            // result is true. A longer qualifier or an empty name gives false.
            var qualifierParts = CommonUtils.SplitQualifiedName(qualifier);
            var nameParts = CommonUtils.SplitQualifiedName(name);
            if (string.IsNullOrEmpty(name) || qualifierParts.Count > nameParts.Count)
            {
                return false;
            }

            var offset = nameParts.Count - qualifierParts.Count;
            return qualifierParts.Select((part, index) => CommonUtils.StripIdentifierDelimiters(part)
                .Equals(CommonUtils.StripIdentifierDelimiters(nameParts[offset + index]), StringComparison.OrdinalIgnoreCase))
                .All(matches => matches);
        }

        /// <summary>
        /// Resolves a qualifier to the system-catalog object of the innermost
        /// FROM entry it names. A block holding a source that is not a table
        /// reference ends the search when none of its entries match.
        /// </summary>
        public static bool TryGetAliasedBuiltinSourceForQualifier(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string qualifier,
            [NotNullWhen(true)] out IDdlSymbol source)
        {
            source = null;
            if (string.IsNullOrEmpty(qualifier))
            {
                return false;
            }

            // Works block by block, nearest first, and stops at the first block whose FROM names
            // the qualifier.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlSelectBody { FromClause.Tables: { } sourceSequence })
                {
                    continue;
                }

                bool opaqueSourcePresent = false;
                foreach (var factor in sourceSequence.OfType<SqlTableReference>().SelectMany(DirectFactors))
                {
                    if (factor is not ISqlTableReference named)
                    {
                        // A source that is not a table reference (such as a subquery) could be
                        // what the qualifier names, so the block is marked and the search cannot
                        // pass outward through it.
                        opaqueSourcePresent = true;
                        continue;
                    }

                    // The first match decides. If it is not a builtin source the result is false,
                    // even when an outer block has a builtin source under the same qualifier.
                    if (FactorMatchesAlias(named, qualifier))
                    {
                        return TryGetAliasedBuiltinSymbol(factor, ctx, mapper, out source);
                    }
                }

                if (opaqueSourcePresent)
                {
                    return false;
                }
            }

            return false;
        }

        private static bool TryGetAliasedBuiltinSymbol(
            SqlTableFactor factor,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            [NotNullWhen(true)] out IDdlSymbol source)
        {
            // Only an explicitly aliased, non-CTE named factor whose symbol is a builtin view or
            // table qualifies; an unaliased table or a CTE under the same name yields false.
            source = null;
            if (factor is not SqlTableOrQueryFactor named
                || string.IsNullOrEmpty(named.GetTableAlias()?.GetName(NameFormat.Simple))
                || FindCommonTableExpression(named, ctx) is not null)
            {
                return false;
            }

            var factorName = named.GetName()?.GetName(NameFormat.Default);
            if (string.IsNullOrEmpty(factorName))
            {
                return false;
            }

            var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factorName);
            if (symbol is null || !mapper.IsBuiltinViewOrTable(symbol))
            {
                return false;
            }

            source = symbol;
            return true;
        }

        /// <summary>
        /// Looks only at the nearest block's FROM and returns the first top-level entry, in order,
        /// that yields a builtin source. Outputs written by failed attempts are overwritten by
        /// later ones.
        /// </summary>
        private static bool TryGetMappedBuiltinSourceCore(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string alias,
            bool requireMapping,
            out string sourceName,
            out ISystemCatalogMapper.ObjectMapping mapping)
        {
            sourceName = string.Empty;
            mapping = null;

            var sources = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables;
            if (sources == null)
            {
                return false;
            }

            foreach (var tableReference in sources.OfType<SqlTableReference>())
            {
                if (TryGetMappedBuiltinReference(tableReference, ctx, mapper, alias, requireMapping, out sourceName, out mapping))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool TryGetMappedBuiltinReference(
            SqlTableReference tableReference,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string alias,
            bool requireMapping,
            out string sourceName,
            out ISystemCatalogMapper.ObjectMapping mapping)
        {
            sourceName = string.Empty;
            mapping = null;

            switch (tableReference)
            {
                case SqlDerivedTableFactor derived when IsStandInSource(derived, ctx.ItemInstance):
                    return TryGetStandInSource(derived, ctx, alias, out sourceName);

                case SqlTableOrQueryFactor factor:
                    return TryGetMappedBuiltinFactor(factor, ctx, mapper, alias, requireMapping, out sourceName, out mapping);

                case SqlParenthesizedJoinedTable parenthesized:
                    return TryGetMappedBuiltinReference(parenthesized.Element, ctx, mapper, alias, requireMapping, out sourceName, out mapping);

                case SqlJoinedTable joinedOuter:
                    return TryGetMappedBuiltinReference(joinedOuter.TableReference, ctx, mapper, alias, requireMapping, out sourceName, out mapping)
                        || (joinedOuter.Join?.TableReference2.GetValueOrDefault() is { } secondSide && TryGetMappedBuiltinReference(secondSide, ctx, mapper, alias, requireMapping, out sourceName, out mapping));
            }

            return false;
        }

        /// <summary>
        /// Filters by alias when one is given, then needs a named factor whose symbol is a builtin
        /// view or table. The mapping is required only when requireMapping is true.
        /// </summary>
        private static bool TryGetMappedBuiltinFactor(
            SqlTableOrQueryFactor factor,
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string alias,
            bool requireMapping,
            out string sourceName,
            out ISystemCatalogMapper.ObjectMapping mapping)
        {
            sourceName = string.Empty;
            mapping = null;

            if (!string.IsNullOrEmpty(alias) && !FactorMatchesAlias(factor, alias))
            {
                return false;
            }

            var factorName = factor.GetName()?.GetName(NameFormat.Default);
            if (string.IsNullOrEmpty(factorName))
            {
                return false;
            }

            var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factorName);
            if (symbol == null || !mapper.IsBuiltinViewOrTable(symbol))
            {
                return false;
            }

            // With requireMapping false the method returns true even when no mapping exists;
            // mapping then holds whatever TryGetMapping produced.
            if (!mapper.TryGetMapping(symbol, out mapping) && requireMapping)
            {
                return false;
            }

            // Reports the name as written in the query, not the mapped target name.
            sourceName = factorName;
            return true;
        }

        /// <summary>
        /// Walks the same join shapes as DirectFactors, but only named factors are checked, so
        /// derived tables never count as declaring.
        /// </summary>
        private static void CollectDeclaringSources(
            SqlTableReference tableReference,
            TSqlToSnowContext ctx,
            string columnName,
            List<IDdlSymbol> declaring)
        {
            switch (tableReference)
            {
                case SqlTableOrQueryFactor factor:
                    AddWhenDeclaringFactor(factor, ctx, columnName, declaring);
                    return;

                case SqlParenthesizedJoinedTable parenthesized:
                    CollectDeclaringSources(parenthesized.Element, ctx, columnName, declaring);
                    return;

                case SqlJoinedTable joined:
                    CollectDeclaringSources(joined.TableReference, ctx, columnName, declaring);
                    if (joined.Join?.TableReference2.GetValueOrDefault() is { } joinedReference)
                    {
                        CollectDeclaringSources(joinedReference, ctx, columnName, declaring);
                    }

                    return;
            }
        }

        private static void AddWhenDeclaringFactor(
            SqlTableOrQueryFactor factor,
            TSqlToSnowContext ctx,
            string columnName,
            List<IDdlSymbol> declaring)
        {
            // Unnamed factors and names that resolve to no symbol are skipped without adding
            // anything.
            var factorName = factor.GetName()?.GetName(NameFormat.Default);
            if (string.IsNullOrEmpty(factorName))
            {
                return;
            }

            var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factorName);
            if (symbol != null && DeclaresColumn(symbol, columnName))
            {
                declaring.Add(symbol);
            }
        }

        /// <summary>
        /// Succeeds only when the owner is a builtin view or table, its column maps to exactly one
        /// target, and that target has the column's own name. Example: "name" mapped to ["NAME"]
        /// succeeds; mapped to ["OBJECT_NAME"] or to two targets it fails and targets stays empty.
        /// </summary>
        public static bool TryMapUnderOwnName(
            ISystemCatalogMapper mapper,
            IDdlSymbol owner,
            string columnName,
            out IReadOnlyList<string> targets)
        {
            targets = Array.Empty<string>();
            if (owner == null
                || !mapper.IsBuiltinViewOrTable(owner)
                || !mapper.TryToMapColumn(owner, columnName, out _, out var ownerTargets)
                || ownerTargets.Count != 1
                || !CommonUtils.StripIdentifierDelimiters(ownerTargets[0])
                    .Equals(CommonUtils.StripIdentifierDelimiters(columnName), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            targets = ownerTargets;
            return true;
        }

        /// <summary>
        /// True when the nearest relation scope that names the relation under
        /// the stated name exposes that projection name — a purely syntactic
        /// predicate over the query's own projection list, for a source no
        /// name resolution can model (a subquery has no symbol).
        /// </summary>
        public static bool NearestRelationProjectsName(
            TSqlToSnowContext ctx,
            string alias,
            string columnName)
        {
            // The name is normalized the same way ExposesStatedName does, so it matches the keys
            // of the projected-column maps.
            var normalizedColumnName = CommonUtils.StripIdentifierDelimiters(columnName).ToUpperInvariant();
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlSelectBody { FromClause.Tables: { } sourceSequence })
                {
                    continue;
                }

                foreach (var factor in sourceSequence.OfType<SqlTableReference>().SelectMany(DirectFactors))
                {
                    // With an alias, factors that do not carry it are skipped; without one, every
                    // factor in the block is considered.
                    if (!string.IsNullOrEmpty(alias)
                        && !(factor is ISqlTableReference named && FactorMatchesAlias(named, alias)))
                    {
                        continue;
                    }

                    // A derived table uses its own projection decoration and a CTE uses the CTE's;
                    // a stored table gets an empty map because it projects nothing here, and any
                    // other factor kind gets null.
                    var projected = factor switch
                    {
                        SqlDerivedTableFactor derived => TSqlDecorations.GetSystemProjectedColumns(derived, ctx.ItemInstance),
                        SqlTableOrQueryFactor tableFactor
                            => FindCommonTableExpression(tableFactor, ctx) is { } projectedCte
                                ? TSqlDecorations.GetSystemProjectedColumns(projectedCte, ctx.ItemInstance)
                                : new System.Collections.Generic.Dictionary<string, bool>(),
                        _ => null
                    };

                    // A source whose projection cannot be read, or a derived table with no
                    // decoration, ends the search with false.
                    if (projected == null)
                    {
                        return false;
                    }

                    if (projected.ContainsKey(normalizedColumnName))
                    {
                        return true;
                    }

                    if (!string.IsNullOrEmpty(alias))
                    {
                        // A named scope under the stated name is the relation
                        // the reference binds to — it projected the name or
                        // nothing does.
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when, in the nearest relation scope with an unresolved
        /// source, every such source projects the name without naming it and
        /// reads the databases catalog.
        /// </summary>
        public static bool ReadsThroughOwnNameItem(TSqlToSnowContext ctx, string alias, string columnName)
        {
            // Per block, every factor whose binding is unknown must be a CTE or derived table that
            // lists the name with a false flag and is decorated as reading the databases catalog.
            // A single factor that binds, or an unknown factor failing these tests, gives false at
            // once.
            var normalizedColumnName = CommonUtils.StripIdentifierDelimiters(columnName).ToUpperInvariant();
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlSelectBody { FromClause.Tables: { } sourceSequence })
                {
                    continue;
                }

                var matchedFactors = false;
                foreach (var factor in sourceSequence.OfType<SqlTableReference>().SelectMany(DirectFactors))
                {
                    var binds = ProjectingSourceBinds(factor, ctx, alias, columnName);
                    if (binds == true)
                    {
                        return false;
                    }

                    // A factor that provably does not bind (false) is ignored; only unknown
                    // factors are tested.
                    if (binds != null)
                    {
                        continue;
                    }

                    if (ProjectingRelation(factor, ctx) is not { } projection
                        || TSqlDecorations.GetSystemProjectedColumns(projection, ctx.ItemInstance) is not { } projected
                        || !projected.TryGetValue(normalizedColumnName, out var namedByNames)
                        || namedByNames
                        || !TSqlDecorations.GetSystemProjectionReadsDatabasesCatalog(projection, ctx.ItemInstance))
                    {
                        return false;
                    }

                    matchedFactors = true;
                }

                // A block with no unknown factors says nothing either way, so the search moves to
                // the next enclosing block.
                if (matchedFactors)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The relation that carries projection decorations: the CTE a named factor refers to, or
        /// the derived table itself; null for a stored table or any other factor kind.
        /// </summary>
        private static Zenletia.Common.AST.ICompound ProjectingRelation(SqlTableFactor factor, TSqlToSnowContext ctx)
        {
            return factor switch
            {
                SqlTableOrQueryFactor named => FindCommonTableExpression(named, ctx),
                SqlDerivedTableFactor derived => derived,
                _ => null
            };
        }

        /// <summary>
        /// The builtin object a column with no qualifier belongs to: its bound
        /// column symbol's parent when that parent is a system item, otherwise
        /// a declaring source the caller scoped to it, otherwise the builtin
        /// source carrying the requested alias.
        /// </summary>
        public static IDdlSymbol BuiltinOwner(
            TSqlToSnowContext ctx,
            ISystemCatalogMapper mapper,
            string columnFullName,
            string alias,
            string declaringSourceName)
        {
            // The bound column symbol is tried first and wins only when its parent is a builtin
            // view or table.
            var declaringColumn = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnFullName);
            if (declaringColumn?.Parent is IDdlSymbol parentDdl && mapper.IsBuiltinViewOrTable(parentDdl))
            {
                return parentDdl;
            }

            if (!string.IsNullOrEmpty(declaringSourceName))
            {
                // The caller's declaring source name is resolved without a builtin check, so this
                // may return a non-builtin symbol or null.
                return ctx.SymbolResolver.GetSymbol<IDdlSymbol>(declaringSourceName);
            }

            // The last fallback needs a non-empty alias and returns null otherwise; the written
            // source name is resolved again to get its symbol.
            return TryGetBuiltinSourceForAlias(ctx, mapper, alias, out var sourceName)
                ? ctx.SymbolResolver.GetSymbol<IDdlSymbol>(sourceName)
                : null;
        }

        /// <summary>
        /// symbol must be non-null because its Symbols property is read; an empty column name or a
        /// symbol with no column list returns false.
        /// </summary>
        public static bool DeclaresColumn(IDdlSymbol symbol, string columnName)
        {
            var target = CommonUtils.StripIdentifierDelimiters(columnName);
            return !string.IsNullOrEmpty(target)
                && symbol.Symbols is { } symbols
                && symbols.OfType<IColumnSymbol>().Any(column =>
                    CommonUtils.StripIdentifierDelimiters(column.Name).Equals(target, StringComparison.OrdinalIgnoreCase));
        }

        private static bool TryGetStandInSource(
            SqlDerivedTableFactor factor,
            TSqlToSnowContext ctx,
            string alias,
            out string sourceName)
        {
            // After the alias check the decorated catalog source name is returned as is, so the
            // result depends on the decoration only.
            sourceName = string.Empty;
            if (!string.IsNullOrEmpty(alias) && !FactorMatchesAlias(factor, alias))
            {
                return false;
            }

            sourceName = TSqlDecorations.GetMappedSystemCatalogSource(factor, ctx.ItemInstance);
            return true;
        }

        /// <summary>
        /// Every alias comparison in this class goes through SystemCatalogSourceAlias.Matches, so
        /// they all follow one matching rule.
        /// </summary>
        private static bool FactorMatchesAlias(ISqlTableReference factor, string alias)
        {
            return SystemCatalogSourceAlias.Matches(factor, alias);
        }
    }
}
