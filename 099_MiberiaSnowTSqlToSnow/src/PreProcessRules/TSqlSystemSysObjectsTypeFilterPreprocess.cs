/*
 * Finds a kind-column comparison against literals in the WHERE clause of a query block that reads
 * one of three built-in object catalogs. When a route for those literals resolves, it decorates
 * the block so that later steps read it from the route's catalog instead. EnterNodeLogic runs
 * symbol, source, alias, WHERE-shape and route checks in turn. Once the block is rerouted, the
 * comparison is marked for removal unless the route keeps a negated kind predicate. Category zero
 * tests are also dropped for the legacy catalog, and parent_object_id correlations to grouped
 * comparands are recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Recognizes object-kind filters on SQL Server system object catalogs and marks the
    /// enclosing query so that it is rerouted to the matching built-in catalog.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemSysObjectsTypeFilterPreprocess : BaseSearchAstDelegate<TSqlSingleNameExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// Decides which DDL symbols are built-in views or tables; every catalog check here and the
        /// correlated-comparand lookup go through it.
        /// </summary>
        internal readonly ISystemCatalogMapper SystemCatalogMapper;

        [ImportingConstructor]
        public TSqlSystemSysObjectsTypeFilterPreprocess([Import(AllowDefault = true)] ISystemCatalogMapper systemCatalogMapper)
        {
            SystemCatalogMapper = systemCatalogMapper;
        }

        /// <summary>
        /// Every early return comes before the first decoration is written, so a partial match
        /// leaves the tree unchanged.
        /// </summary>
        protected override void EnterNodeLogic(TSqlSingleNameExpr node, TSqlPreProcessContext ctx)
        {
            /* A qualified kind column is handled only when the visited name is its right part. */
            TSqlQualifiedNameExpr qualifiedKindColumn = null;
            // For an unqualified name, the resolvable column and the comparison are the name
            // itself and its direct parent; the qualified branch below replaces them with the
            // qualified expression and that expression's own parent.
            SqlExpr resolvableKindColumn = node;
            string resolvableName = node.GetName(NameFormat.DecoratedQuotedName);
            Compound comparison = ctx.Parent;
            TSqlQualifiedNameExpr qualifiedParent = ctx.Parent as TSqlQualifiedNameExpr;
            if (qualifiedParent != null)
            {
                // Only the right part is the column, so the qualifier part of alias.column, which
                // is also visited, is rejected here.
                if (!ReferenceEquals(qualifiedParent.Right, node))
                {
                    return;
                }
                var qualifiedParentComparison = ParentOf(qualifiedParent, ctx);
                if (qualifiedParentComparison == null)
                {
                    return;
                }
                qualifiedKindColumn = qualifiedParent;
                resolvableKindColumn = qualifiedParent;
                resolvableName = qualifiedParent.GetName(NameFormat.DecoratedQuotedName);
                comparison = qualifiedParentComparison;
            }

            // The bare name decides whether this is a kind column, while resolvableName, qualified
            // when applicable, is what the symbol resolver looks up.
            if (!IsKindColumnInSystemObjects(node, resolvableName, ctx, out var originObjectKey))
            {
                return;
            }

            if (comparison is not SqlEql && comparison is not SqlInPredicate)
            {
                /* An upper-case fold of the catalog column lifts the comparison one level. */
                var comparisonCast = ctx.GetParents().FirstOfType<SqlFunctionExpr>(ctx);
                // The fold must wrap this very column node, checked by reference, and the
                // comparison moves up only when the fold has a parent among the ancestors.
                if (
                    comparisonCast != null
                    && TSqlSystemObjectKindPredicate.TryGetUpperCaseFoldedColumn(comparisonCast, out var foldedColumn)
                    && ReferenceEquals(foldedColumn, resolvableKindColumn)
                )
                {
                    var castComparison = ParentOf(comparisonCast, ctx);
                    if (castComparison != null)
                    {
                        comparison = castComparison;
                    }
                }
            }

            var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            if (selectBody == null)
            {
                return;
            }

            /* Exactly one direct source of the block may be a system objects catalog. */
            var source = GetSoleSystemObjectsSource(selectBody, ctx);
            // Null covers both the case of no matching source and the case of two or more.
            if (source == null)
            {
                return;
            }

            string systemObjectsAlias = string.Empty;
            // A qualified column must name the catalog source by its alias, the block may join
            // nothing but a schema catalog, and no other kind-column name may appear in the block;
            // an unqualified column skips all three checks and leaves the alias empty.
            if (qualifiedKindColumn != null
                && (!TryGetSourceAlias(qualifiedKindColumn, source, out systemObjectsAlias)
                    || !JoinsOnlySchemaCatalog(selectBody, ctx)
                    || !IsSoleKindColumnReference(selectBody, node)))
            {
                return;
            }

            var whereClause = selectBody.WhereClause;
            if (whereClause is not { } || comparison is not SqlExpr comparisonExpr)
            {
                return;
            }

            // TryRead yields the compared operand, the literal list and whether the test is
            // negated. The operand must be the same node as the resolved column, so a comparison
            // where the column sits inside some other expression is rejected.
            if (!TSqlSystemObjectKindPredicate.TryRead(comparisonExpr, out var relationalOperand, out var literals, out var isNegated, true)
                || !ReferenceEquals(relationalOperand, resolvableKindColumn))
            {
                return;
            }

            // The comparison is used only when IsMandatoryConjunct finds it required by the whole
            // WHERE condition.
            if (!TSqlSystemObjectKindPredicate.IsMandatoryConjunct(whereClause.Condition, comparisonExpr))
            {
                return;
            }

            // A route that needs declared name lookups is taken only when NameLookupsAreExact
            // accepts every name lookup in the condition.
            if (!TSqlSystemObjectKindRoute.TryResolve(literals, out var route)
                || route is null
                || (route.RequiresDeclaredNameLookup
                    && !TSqlSystemObjectKindPredicate.NameLookupsAreExact(whereClause.Condition)))
            {
                return;
            }

            // The block records the new source catalog, the upper-cased origin key, and the source
            // alias stripped of delimiters, or an empty string when the source has no alias.
            Decorations.SetSourceSystemBuiltinObjectKey(selectBody, route.SourceCatalogKey, ctx.ItemInstance);
            TSqlDecorations.SetSystemCatalogRerouteOrigin(selectBody, originObjectKey, ctx.ItemInstance);
            TSqlDecorations.SetSystemCatalogRerouteSourceAlias(
                selectBody,
                (source.GetTableAlias()?.GetName(NameFormat.UndelimitedName) ?? string.Empty).StripIdentifierDelimiters(),
                ctx.ItemInstance);
            // There are three outcomes. A non-retaining route removes the comparison. A retaining
            // route with a positive test also removes it, but records the first label for the
            // literals and the alias qualifier on the WHERE clause. A retaining route with a
            // negated test keeps the comparison as written.
            if (!route.RetainsKindPredicate || !isNegated)
            {
                Decorations.SetShouldBeRemoved(comparisonExpr, ctx.ItemInstance);
                if (route.RetainsKindPredicate)
                {
                    Decorations.SetSystemCatalogRetainedKindLabel(whereClause, route.LabelsFor(literals)[0], ctx.ItemInstance);
                    TSqlDecorations.SetSystemCatalogRetainedKindQualifier(whereClause, systemObjectsAlias, ctx.ItemInstance);
                }
            }
            // Both passes run whatever happened to the comparison above.
            DropUncategorizedTests(whereClause, source, originObjectKey, route, selectBody, ctx);
            MarkParentIdentityCorrelations(whereClause.Condition, source, selectBody, ctx);
        }

        /// <summary>
        /// Scans required equality conjuncts in which one side is this source's parent_object_id
        /// and the other is a qualified name, trying the left side as parent_object_id first. For
        /// each pair that passes the identity checks, the operand gets the comparand's catalog key,
        /// the comparison is flagged, and each grouping key of the comparand block is marked.
        /// </summary>
        private void MarkParentIdentityCorrelations(
            SqlExpr condition,
            SqlTableOrQueryFactor source,
            SqlSelectBody selectBody,
            TSqlPreProcessContext ctx
        )
        {
            List<Compound> ancestors = null;
            foreach (var conjunct in TSqlSystemObjectCategoryColumn.MandatoryConjuncts(condition))
            {
                if (conjunct is not SqlEql comparison)
                {
                    continue;
                }

                SqlExpr parentObjectIdOperand;
                TSqlQualifiedNameExpr qualifiedParentId;
                if (comparison.Right is TSqlQualifiedNameExpr right
                    && IsSourceParentObjectId(comparison.Left, source, selectBody, ctx))
                {
                    parentObjectIdOperand = comparison.Left;
                    qualifiedParentId = right;
                }
                else if (comparison.Left is TSqlQualifiedNameExpr left
                    && IsSourceParentObjectId(comparison.Right, source, selectBody, ctx))
                {
                    parentObjectIdOperand = comparison.Right;
                    qualifiedParentId = left;
                }
                else
                {
                    continue;
                }

                // The ancestor chain is copied once, on the first candidate equality, and reused
                // for later conjuncts.
                if (ancestors == null)
                {
                    var parents = ctx.GetParents();
                    ancestors = new List<Compound>(parents.Count);
                    foreach (var parent in parents)
                    {
                        ancestors.Add(parent);
                    }
                }
                // The other side must pass IsAliasedObjectIdReference, have no delimited
                // qualifier, resolve to a correlated comparand block with a catalog key, and yield
                // grouping keys from that block.
                if (!TSqlSystemObjectKindIdentityOperand.IsAliasedObjectIdReference(qualifiedParentId)
                    || TSqlSystemObjectKindIdentityOperand.HasDelimitedQualifier(qualifiedParentId)
                    || !TSqlSystemObjectKindIdentityOperand.TryGetCorrelatedComparand(
                        qualifiedParentId, ancestors, selectBody, SystemCatalogMapper, out var comparandCatalogKey, out var comparandBody)
                    || !TryGetGroupingKeys(comparandBody, qualifiedParentId, out var groupingKeys))
                {
                    continue;
                }

                /* Record the validated correlation with its catalog comparand and its grouping keys. */
                TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityComparandCatalog(
                    parentObjectIdOperand,
                    ctx.ItemInstance,
                    comparandCatalogKey);
                TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityComparison(comparison, ctx.ItemInstance);
                foreach (var key in groupingKeys)
                {
                    TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityGroupingKey(key, ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Collects the GROUP BY elements that name an object id on the same qualifier as the
        /// comparand; qualifiers match without delimiters and ignoring case, so t matches T. Having
        /// no GROUP BY succeeds with an empty list. A grouping strategy, a non-plain element, or a
        /// matching key with a delimited qualifier fails, and otherwise at least one key must
        /// match.
        /// </summary>
        private static bool TryGetGroupingKeys(
            SqlSelectBody comparandBody,
            TSqlQualifiedNameExpr comparand,
            out List<SqlGroupingElement> keys)
        {
            keys = new List<SqlGroupingElement>();
            var groupByClause = comparandBody.GroupByClause;
            if (groupByClause is null)
            {
                return true;
            }
            if (groupByClause.Strategy.HasValue)
            {
                return false;
            }

            string localKey = comparand.Left.GetName(NameFormat.UndelimitedName).StripIdentifierDelimiters();
            foreach (var element in groupByClause.Columns)
            {
                if (element is not SqlGroupingExpr grouping)
                {
                    return false;
                }
                if (grouping.Expr is TSqlQualifiedNameExpr groupingName
                    && TSqlSystemObjectKindIdentityOperand.IsAliasedObjectIdReference(groupingName)
                    && groupingName.Left.GetName(NameFormat.UndelimitedName).StripIdentifierDelimiters()
                        .Equals(localKey, StringComparison.OrdinalIgnoreCase))
                {
                    if (TSqlSystemObjectKindIdentityOperand.HasDelimitedQualifier(groupingName))
                    {
                        return false;
                    }
                    keys.Add(grouping);
                }
            }

            return keys.Count > 0;
        }

        /// <summary>
        /// A qualified operand must use the source alias, while an unqualified one is accepted only
        /// when the FROM list holds exactly this source. Either way, the name must then resolve to
        /// a column of a built-in system objects catalog.
        /// </summary>
        private bool IsSourceParentObjectId(
            SqlExpr operand,
            SqlTableOrQueryFactor source,
            SqlSelectBody selectBody,
            TSqlPreProcessContext ctx)
        {
            if (!TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand).Equals("parent_object_id", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            string referenceName;
            switch (operand)
            {
                case TSqlQualifiedNameExpr qualifiedReference when TryGetSourceAlias(qualifiedReference, source, out _):
                    referenceName = qualifiedReference.GetName(NameFormat.DecoratedQuotedName);
                    break;
                case TSqlSingleNameExpr unqualifiedReference
                    when selectBody.FromClause?.Tables is { Count: 1 } tables
                        && ReferenceEquals(tables[0], source):
                    referenceName = unqualifiedReference.GetName(NameFormat.DecoratedQuotedName);
                    break;
                default:
                    return false;
            }

            var owner = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(referenceName)?.Parent as IDdlSymbol;
            return owner != null && SystemCatalogMapper.IsBuiltinViewOrTable(owner) && IsSystemObjectsTable(owner);
        }

        /// <summary>
        /// Applies only when the query started on SYS.SYSOBJECTS and the route does not lead to
        /// SYS.VIEWS. Each required conjunct that tests a category column of this source against
        /// zero is marked for removal. If any is removed, the conjunctions left empty are marked
        /// and SetCategoryZeroIncludesPublished is applied to the block.
        /// </summary>
        private void DropUncategorizedTests(
            SqlWhereClause whereClause,
            SqlTableOrQueryFactor source,
            string originObjectKey,
            TSqlSystemObjectKindRoute route,
            SqlSelectBody selectBody,
            TSqlPreProcessContext ctx)
        {
            if (!originObjectKey.Equals("SYS.SYSOBJECTS", StringComparison.OrdinalIgnoreCase)
                || route.SourceCatalogKey.Equals("SYS.VIEWS", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            bool sawZeroTest = false;
            foreach (var conjunct in TSqlSystemObjectCategoryColumn.MandatoryConjuncts(whereClause.Condition))
            {
                if (TSqlSystemObjectCategoryColumn.TryReadZeroTest(conjunct, out var column)
                    && column is not null
                    && IsRerouteSourceCategory(column, source, ctx))
                {
                    Decorations.SetShouldBeRemoved(conjunct, ctx.ItemInstance);
                    sawZeroTest = true;
                }
            }

            if (sawZeroTest)
            {
                TSqlSystemObjectCategoryColumn.MarkEmptiedConjunctions(whereClause.Condition, ctx.ItemInstance);
                TSqlDecorations.SetCategoryZeroIncludesPublished(selectBody, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Accepts any unqualified reference, unlike IsSourceParentObjectId, and requires the
        /// owning catalog to be SYS.SYSOBJECTS itself rather than either of the other two object
        /// catalogs.
        /// </summary>
        private bool IsRerouteSourceCategory(SqlExpr column, SqlTableOrQueryFactor source, TSqlPreProcessContext ctx)
        {
            string referenceName = column switch
            {
                TSqlQualifiedNameExpr qualifiedReference when TryGetSourceAlias(qualifiedReference, source, out _) => qualifiedReference.GetName(NameFormat.DecoratedQuotedName),
                TSqlSingleNameExpr unqualifiedReference => unqualifiedReference.GetName(NameFormat.DecoratedQuotedName),
                _ => null,
            };
            if (referenceName is null)
            {
                return false;
            }
            var owner = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(referenceName)?.Parent as IDdlSymbol;
            return owner != null
                && SystemCatalogMapper.IsBuiltinViewOrTable(owner)
                && $"{owner.SchemaName}.{owner.ObjectName}".Equals("SYS.SYSOBJECTS", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the first ancestor, other than child itself, that holds child as a direct child,
        /// or null when none does.
        /// </summary>
        private static Compound ParentOf(Compound child, TSqlPreProcessContext ctx)
        {
            foreach (var parent in ctx.GetParents())
            {
                if (!ReferenceEquals(parent, child) && parent.Children().Any(c => ReferenceEquals(c, child)))
                {
                    return parent;
                }
            }

            return null;
        }

        /// <summary>
        /// The out alias is set to the qualifier text even when the result is false. A source
        /// without an alias never matches; qualifier [o] matches alias O once delimiters are
        /// stripped and case is ignored.
        /// </summary>
        private static bool TryGetSourceAlias(TSqlQualifiedNameExpr kindColumn, SqlTableOrQueryFactor source, out string alias)
        {
            alias = kindColumn.Left.GetName(NameFormat.DecoratedQuotedName);
            string sourceAlias = source.GetTableAlias()?.GetName(NameFormat.UndelimitedName);
            return !string.IsNullOrEmpty(sourceAlias)
                && sourceAlias.StripIdentifierDelimiters().Equals(alias.StripIdentifierDelimiters(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when every single-part name in the block is either this node or not a kind-column
        /// name, so any second mention of the kind column blocks the reroute.
        /// </summary>
        private static bool IsSoleKindColumnReference(SqlSelectBody selectBody, TSqlSingleNameExpr kindColumn)
        {
            return selectBody.Descendants().OfType<TSqlSingleNameExpr>().All(reference =>
                ReferenceEquals(reference, kindColumn) || !TSqlSystemObjectKindPredicate.IsKindColumn(reference.GetName(NameFormat.DecoratedQuotedName)));
        }

        private bool IsKindColumnInSystemObjects(TSqlSingleNameExpr node, string resolvableName, TSqlPreProcessContext ctx, out string originObjectKey)
        {
            originObjectKey = string.Empty;
            if (!TSqlSystemObjectKindPredicate.IsKindColumn(node.GetName(NameFormat.DecoratedQuotedName)))
            {
                return false;
            }

            /* The column must belong to a built-in system objects catalog. */
            var symbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(resolvableName);
            if (symbol?.Parent is not IDdlSymbol owner
                || !SystemCatalogMapper.IsBuiltinViewOrTable(owner)
                || !IsSystemObjectsTable(owner))
            {
                return false;
            }

            // The key is upper-cased, so sys.objects becomes SYS.OBJECTS.
            originObjectKey = $"{owner.SchemaName}.{owner.ObjectName}".ToUpperInvariant();
            return true;
        }

        private SqlTableOrQueryFactor GetSoleSystemObjectsSource(SqlSelectBody selectBody, TSqlPreProcessContext ctx)
        {
            /* Only the direct FROM list of the block is considered. */
            var systemCatalogSources = SystemColumnSourceScope.DirectFromDdlFactors(selectBody, ctx.SymbolResolver)
                .Where(candidate => SystemCatalogMapper.IsBuiltinViewOrTable(candidate.Item2) && IsSystemObjectsTable(candidate.Item2))
                .Select(candidate => candidate.Item1)
                .Take(2)
                .ToList();
            // Take(2) is enough to tell one match from several, and zero or multiple matching
            // sources give null.
            return systemCatalogSources.Count == 1 ? systemCatalogSources[0] : null;
        }

        private bool JoinsOnlySchemaCatalog(SqlSelectBody selectBody, TSqlPreProcessContext ctx)
        {
            return SystemColumnSourceScope.JoinsOnlySchemaCatalog(
                selectBody, ctx.SymbolResolver, SystemCatalogMapper, IsSystemObjectsTable);
        }

        private static bool IsSystemObjectsTable(IDdlSymbol table)
        {
            if (table is null)
            {
                return false;
            }
            // Only the three object catalogs match, compared by schema and object name while
            // ignoring case.
            string qualifiedName = $"{table.SchemaName}.{table.ObjectName}";
            return qualifiedName.Equals("SYS.SYSOBJECTS", StringComparison.OrdinalIgnoreCase)
                || qualifiedName.Equals("SYS.OBJECTS", StringComparison.OrdinalIgnoreCase)
                || qualifiedName.Equals("SYS.ALL_OBJECTS", StringComparison.OrdinalIgnoreCase);
        }
    }
}
