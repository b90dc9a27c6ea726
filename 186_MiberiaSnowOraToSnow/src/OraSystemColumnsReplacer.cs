/*
 * Rewrites or flags column names that appear in queries over Oracle built-in catalog views and
 * tables that have a mapping. IsApplicable decides this from the node's parent chain, symbol
 * resolution and the FROM clause of the nearest enclosing select body. NewNode then either swaps
 * in the single mapped column name, optionally aliased back to the old name, or returns the node
 * unchanged with an issue decoration attached. Nearly every helper starts from the first
 * SqlSelectBody among the context's parents and inspects its FROM tables, so the same query scope
 * drives both the decision and the rewrite. A column reached through a qualified member access is
 * only ever decorated here, never renamed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow",
                        typeof(IExtensibleAstDelegate))]
    public class OraSystemColumnsReplacer : OraSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Columns treated as belonging to the tables dictionary view even when no column symbol
        /// resolves. The comparison ignores case, so num_rows matches. In NewNode, membership
        /// selects the inline restriction decoration instead of the definition-error decoration.
        /// </summary>
        private static readonly HashSet<string> TablesDictionaryColumns = new HashSet<string>(
            StringComparer.OrdinalIgnoreCase)
        {
            "AVG_ROW_LEN",
            "BLOCKS",
            "COMPRESSION",
            "DEGREE",
            "EMPTY_BLOCKS",
            "IOT_TYPE",
            "LAST_ANALYZED",
            "LOGGING",
            "NUM_ROWS",
            "OWNER",
            "PARTITIONED",
            "PCT_FREE",
            "TABLE_NAME",
            "TABLESPACE_NAME",
        };

        /// <summary>
        /// Set once from the singleton in the constructor. The static helpers cannot see this field
        /// and use OraSystemCatalogMapper.Instance directly.
        /// </summary>
        private readonly ISystemCatalogMapper mapper;
        /// <summary>
        /// A column with this name, once mapped, also gets the OraBitFieldChanged decoration.
        /// </summary>
        private const string DataLengthColumnName = "DATA_LENGTH";

        public OraSystemColumnsReplacer()
        {
            mapper = OraSystemCatalogMapper.Instance;
        }

        /// <summary>
        /// The checks run in order and the first decisive one wins. A name that is a call target,
        /// or one under a member access, never reaches the unqualified checks below.
        /// </summary>
        protected override bool IsApplicable(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            // The node is the name of a function call, not a column.
            if (ctx.Parent is SqlFunctionExpr parentFunc && parentFunc.Name == node)
            {
                return false;
            }

            // For qualified forms the answer depends only on the qualified path, even when that
            // path returns false.
            if (ctx.Parent is SqlMemberAccessExpr)
            {
                var qualifiedReference = GetQualifiedColumnReference(node, ctx);
                return qualifiedReference != null
                    && IsUntranslatableQualifiedColumn(qualifiedReference, ctx);
            }

            // Resolved column on a mapped builtin such as ALL_TABLES.
            var resolvedColumnSymbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(node.GetName(NameFormat.Original));
            var resolvedOwner = (resolvedColumnSymbol as ISymbolWithParent)?.Parent as IDdlSymbol;
            // The column resolved to a mapped builtin. The query must read that builtin through
            // its FROM clause, and no other FROM source may be able to supply the same name.
            if (resolvedOwner != null
                && mapper.IsBuiltinViewOrTable(resolvedOwner)
                && mapper.EquivalenceMapping.ContainsKey(resolvedOwner.ObjectName)
                && QueriesMappedBuiltinDirectly(ctx)
                && NoFromSourceCanOwnTheName(node, ctx))
            {
                return true;
            }

            // Delimiters are stripped so that a quoted "NUM_ROWS" still matches the set.
            var columnName = CommonUtils.StripIdentifierDelimiters(node.GetName(NameFormat.Identifier));
            // Known dictionary columns need three things: the select body's decoration naming the
            // tables dictionary view, exactly one FROM source with no joins, and a mapped builtin
            // in FROM.
            if (TablesDictionaryColumns.Contains(columnName)
                && TryGetDecoratedTablesDictionaryView(ctx, out _)
                && QueriesSingleSource(ctx)
                && QueriesMappedBuiltinDirectly(ctx))
            {
                return true;
            }

            // Last chance: a name that resolves to nothing in a query over a mapped builtin.
            return IsUnresolvedColumnOfMappedBuiltin(node, ctx);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            // The decoration's spelling is empty when there is no enclosing select body or no
            // decoration.
            var decoratedSource = GetDecoratedSourceSpelling(ctx);

            // Qualified references are decorated on the whole chain and returned unchanged, so the
            // qualifier is never rewritten.
            if (ctx.Parent is SqlMemberAccessExpr memberAccessExpr)
            {
                // If the chain helper finds no usable chain, the immediate member access carries
                // the decoration.
                var qualifiedReference = GetQualifiedColumnReference(node, ctx) ?? memberAccessExpr;
                EwiProcessor.AddEwiDecoration(qualifiedReference, ctx, Issues.IssueName.AnsiSqlDefinitionError,
                    Zenletia.Common.AST.CommentPos.Below,
                    qualifiedReference.GetName(NameFormat.Identifier), decoratedSource);
                return node;
            }

            var columnName = node.GetName(NameFormat.Identifier);
            IDdlSymbol resolvedDdlSymbol = (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(
                node.GetName(NameFormat.Original))
                as ISymbolWithParent)?.Parent as IDdlSymbol;
            // The owning object's name comes from the resolved column symbol when there is one.
            var resolvedSource = resolvedDdlSymbol?.ObjectName ?? string.Empty;
            if (string.IsNullOrEmpty(resolvedSource))
            {
                // The return value is ignored on purpose. The out value is the stripped,
                // upper-cased decorated name, or empty, whether or not it is a mapping key.
                TryGetMappedBuiltinView(ctx, out resolvedSource);
            }

            // Messages prefer the decorated spelling and fall back to the resolved object name.
            var sourceSpelling = resolvedSource;
            if (!string.IsNullOrEmpty(decoratedSource))
            {
                sourceSpelling = decoratedSource;
            }

            // Only a one-to-one column mapping is rewritten. A mapping to several columns, or a
            // failed lookup, falls through to the decorations below.
            var mapped = mapper.TryToMapColumn(resolvedSource, columnName, out var newColumnName)
                && newColumnName!.Count == 1;

            if (mapped)
            {
                var replacement = Sql.SingleNameExpr(newColumnName[0]);
                SqlExpr mappedExpr = replacement;
                // In a select list, renaming A to B would change the result column's name, so the
                // item becomes B AS A.
                if (ShouldPreserveNameAsAlias(node, ctx, columnName, newColumnName[0]))
                {
                    mappedExpr = Sql.ExprAlias(replacement, Sql.AsClause(Sql.SimpleName(columnName)));
                }

                // The check uses the stripped original name, so a quoted "DATA_LENGTH" is also
                // flagged.
                if (string.Equals(CommonUtils.StripIdentifierDelimiters(columnName), DataLengthColumnName,
                    StringComparison.OrdinalIgnoreCase))
                {
                    EwiProcessor.AddEwiDecoration(
                        mappedExpr,
                        ctx,
                        Issues.IssueName.OraBitFieldChanged,
                        Zenletia.Common.AST.CommentPos.Below);
                }

                return mappedExpr;
            }

            // An unmapped column on the tables dictionary view gets the restriction decoration
            // only when it is known: it either resolved to a symbol or is in the fixed set.
            if (!mapped && OraSystemCatalogMapper.IsTablesDictionaryView(resolvedSource))
            {
                var isKnownUnmappedTablesDictionaryColumn = resolvedDdlSymbol != null
                    || TablesDictionaryColumns.Contains(CommonUtils.StripIdentifierDelimiters(columnName));

                if (isKnownUnmappedTablesDictionaryColumn)
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.OraSystemViewMappingRestrictions,
                        Zenletia.Common.AST.CommentPos.Inline,
                        sourceSpelling);
                    return node;
                }
            }

            // Every other case is reported as a definition error against the chosen source
            // spelling.
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.AnsiSqlDefinitionError,
                Zenletia.Common.AST.CommentPos.Below,
                columnName, sourceSpelling);
            return node;
        }

        /// <summary>
        /// Aliasing applies only when the names differ after delimiter stripping, ignoring case,
        /// and the node sits directly under a select body. For example, "owner" mapped to OWNER
        /// gets no alias.
        /// </summary>
        private bool ShouldPreserveNameAsAlias(
            SqlSingleNameExpr node,
            OraToSnowContext ctx,
            string sourceColumn,
            string targetColumn)
        {
            var originalColumnName = CommonUtils.StripIdentifierDelimiters(sourceColumn);
            var mappedColumnName = CommonUtils.StripIdentifierDelimiters(targetColumn);

            return !string.Equals(originalColumnName, mappedColumnName, StringComparison.OrdinalIgnoreCase)
                && ctx.Parent is SqlSelectBody;
        }

        // Resolves whether the node participates in a member-access chain
        // (describing a column, not a name tail nor a call) and returns it.
        private static SqlMemberAccessExpr GetQualifiedColumnReference(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            // Index 0 is the immediate parent. The loop climbs while each member access has the
            // current expression as its owner, so for node t in t.col the result is the t.col
            // access.
            var parents = ctx.GetParents();
            SqlExpr current = node;
            SqlMemberAccessExpr qualifiedReference = null;
            var index = 0;
            while (index < parents.Count
                && parents[index] is SqlMemberAccessExpr memberAccess
                && memberAccess.Owner == current)
            {
                qualifiedReference = memberAccess;
                current = memberAccess;
                index++;
            }

            // Column names in qualified chains, but not function names in `owner.function`.
            if (qualifiedReference == null || (index < parents.Count
                && parents[index] is SqlFunctionExpr functionExpr && functionExpr.Name == qualifiedReference))
            {
                return null;
            }

            // Scanning outward, an ON condition or select body reached first means the chain is
            // used as a column. Reaching a FROM clause first means it names a table. Running out
            // of parents keeps the chain.
            while (index < parents.Count)
            {
                var parent = parents[index];
                if (parent is SqlOnCondition || parent is SqlSelectBody)
                {
                    return qualifiedReference;
                }

                if (parent is SqlFromClause)
                {
                    return null;
                }

                index++;
            }

            return qualifiedReference;
        }

        private static string GetDecoratedSourceSpelling(OraToSnowContext ctx)
        {
            return GetDecoratedBuiltInName(ctx);
        }

        /// <summary>
        /// The out value is the decorated name even when this returns false.
        /// </summary>
        private static bool TryGetDecoratedTablesDictionaryView(OraToSnowContext ctx, out string objectName)
        {
            objectName = GetDecoratedBuiltInName(ctx);
            return OraSystemCatalogMapper.IsTablesDictionaryView(objectName);
        }

        private static bool TryGetMappedBuiltinView(OraToSnowContext ctx, out string objectName)
        {
            var decoratedName = GetDecoratedBuiltInName(ctx);
            // The name is upper-cased because the mapping keys are looked up with this form. An
            // empty decoration yields an empty name and false.
            objectName = CommonUtils.StripIdentifierDelimiters(decoratedName).ToUpperInvariant();
            return !string.IsNullOrEmpty(objectName)
                && OraSystemCatalogMapper.Instance.EquivalenceMapping.ContainsKey(objectName);
        }

        private static string GetDecoratedBuiltInName(OraToSnowContext ctx)
        {
            // Only the nearest select body's decoration for this item instance counts. Outer
            // queries are not consulted.
            var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            return selectBody?.GetDecorationUsedBuiltInViewOrTable(ctx.ItemInstance) ?? string.Empty;
        }

        private bool IsUnresolvedColumnOfMappedBuiltin(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            // A star projection is not a single column to map.
            if (node != null && node.HasAsterisk)
            {
                return false;
            }

            // The checks are ordered from cheap to expensive. Symbol and binding lookups run only
            // once the query is known to read a mapped builtin directly.
            return TryGetMappedBuiltinView(ctx, out _)
                && QueriesMappedBuiltinDirectly(ctx)
                && NoFromSourceCanOwnTheName(node, ctx)
                && ResolvesToNoKnownColumn(node, ctx);
        }

        private bool NoFromSourceCanOwnTheName(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            // Without a FROM clause there is no source to rule out, so the answer is false.
            var fromSources = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables;
            if (fromSources == null)
            {
                return false;
            }

            var name = CommonUtils.StripIdentifierDelimiters(node.GetName(NameFormat.Identifier));
            foreach (var fromSource in fromSources)
            {
                // Each top-level source must be fully resolvable or come from a collection.
                // Otherwise it might define any column.
                if (!AllTableReferencesAreKnown(fromSource, ctx)
                    && !IsUnknownColumnSource(fromSource))
                {
                    return false;
                }

                // A derived select inside the source that projects the same name could own it. For
                // example, FROM (SELECT x AS num_rows FROM t) makes num_rows ambiguous.
                var canDeriveName = fromSource.Descendants(includeSelf: false)
                    .OfType<SqlSelectBody>()
                    .Any(derived => derived.Columns.Any(projected =>
                        string.Equals(GetProjectedName(projected), name, StringComparison.OrdinalIgnoreCase)));
                if (canDeriveName)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsUnknownColumnSource(SqlFromElement fromElement)
        {
            // A collection-derived table lives in PL/SQL, outside this replacer's
            // control. A source nested inside one keeps that reduction.
            return IsCollectionProvenance(fromElement)
                || fromElement.Descendants(includeSelf: false).Any(descendant => IsCollectionProvenance(
                    descendant));
        }

        internal static bool IsCollectionProvenance(object node)
        {
            // These three node kinds produce rows from a collection or a function rather than from
            // a named table.
            return node is SqlTableFunctionFactor
                || node is SqlTableValuedFunctionCall
                || node is SqlCollectionDerivedTableFactor;
        }

        private bool AllTableReferencesAreKnown(SqlFromElement fromElement, OraToSnowContext ctx)
        {
            // Nested references come first, then the element itself if it is a reference. An
            // element with no references at all counts as unknown.
            var references = fromElement.Descendants(includeSelf: false)
                .OfType<ISqlTableReference>()
                .ToList();
            if (fromElement is ISqlTableReference selfReference)
            {
                references.Add(selfReference);
            }

            return references.Any()
                && references.All(reference => IsKnownSource(reference, ctx));
        }

        /// <summary>
        /// x AS y gives "y". An alias with an empty name recurses into its expression. A plain name
        /// gives its stripped identifier. Any other expression, such as COUNT(*), gives an empty
        /// string and so never matches.
        /// </summary>
        private static string GetProjectedName(SqlExpr projected)
        {
            if (projected is SqlExprAliasBase alias)
            {
                var alias_name = alias.GetAliasName();
                return !string.IsNullOrEmpty(alias_name)
                    ? CommonUtils.StripIdentifierDelimiters(alias_name)
                    : GetProjectedName(alias.GetExpression());
            }

            return projected is SqlExprName projectedName
                ? CommonUtils.StripIdentifierDelimiters(projectedName.GetName(NameFormat.Identifier))
                : string.Empty;
        }

        private bool IsKnownSource(ISqlTableReference reference, OraToSnowContext ctx)
        {
            // A derived table counts as known only when it wraps a subquery.
            if (reference is SqlDerivedTableFactor derived)
            {
                return derived.DerivedTable is SqlSubQuery;
            }

            var nameString = reference.GetName()?.GetName(NameFormat.Original);
            if (string.IsNullOrEmpty(nameString))
            {
                return false;
            }

            // A named reference is known when it resolves to a DDL symbol or maps to a builtin,
            // including through its target name.
            return ctx.SymbolResolver.GetSymbol<IDdlSymbol>(nameString) != null
                || IsMappedBuiltinSource(reference, ctx);
        }

        private static bool ResolvesToNoKnownColumn(SqlSingleNameExpr node, OraToSnowContext ctx)
        {
            var nameString = node.GetName(NameFormat.Original);
            // A column owned by a resolved object is a known column.
            if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(nameString)?.Parent is IDdlSymbol)
            {
                return false;
            }

            var fallbackSymbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(nameString));
            // Names that resolve to parameters, locals, constants or reference types are not
            // columns of the builtin.
            if (fallbackSymbol is IParameterSymbol
                || fallbackSymbol is ILocalVariableSymbol
                || fallbackSymbol is IOraConstantSymbol
                || fallbackSymbol is IOraReferenceTypeSymbol)
            {
                return false;
            }

            // Bind variables are left alone as well.
            return !OraBindingManager.Instance.IsBinding(node, ctx.ItemInstance);
        }

        /// <summary>
        /// Returns true in three cases: the qualifier will not survive translation, no one-to-one
        /// column mapping exists, or the mapping renames the column. If the qualifier survives and
        /// the column maps to the same name ignoring case, the reference is left alone.
        /// </summary>
        private bool IsUntranslatableQualifiedColumn(SqlMemberAccessExpr access, OraToSnowContext ctx)
        {
            if (!TryGetQualifiedMappedBuiltinView(access, ctx, out var objectName, out var qualifierSurvives)
                || !QueriesMappedBuiltinDirectly(ctx))
            {
                return false;
            }

            if (!qualifierSurvives)
            {
                return true;
            }

            var columnName = CommonUtils.StripIdentifierDelimiters(access.GetName(NameFormat.Identifier));
            if (!mapper.TryToMapColumn(objectName, columnName, out var newColumnName) || newColumnName.Count != 1)
            {
                return true;
            }

            return !string.Equals(CommonUtils.StripIdentifierDelimiters(newColumnName[0]), columnName,
                StringComparison.OrdinalIgnoreCase);
        }

        private bool TryGetQualifiedMappedBuiltinView(
            SqlMemberAccessExpr access,
            OraToSnowContext ctx,
            out string objectName,
            out bool qualifierSurvives)
        {
            objectName = string.Empty;
            qualifierSurvives = false;
            // The owner must be a plain name, and the enclosing select body must have FROM tables.
            if (!(access.Owner is ISqlName qualifier)
                || ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables == null)
            {
                return false;
            }

            // The qualifier parts are normalized once and compared ordinally against the
            // normalized reference names.
            var qualifierParts = GetNormalizedParts(qualifier);

            // DirectFactors enumerates only top-level factors: a derived table is a factor,
            // but a qualifier naming a column inside it is outside this join's scope.
            foreach (var reference in ctx.GetParents()
                .FirstOfType<SqlSelectBody>(ctx)!.FromClause!.Tables
                .SelectMany(OraFromClauseUtils.DirectFactors)
                .OfType<ISqlTableReference>())
            {
                // The first top-level reference that matches the qualifier and maps to a builtin
                // decides both outputs.
                if (IsQualifierOf(reference, qualifierParts, out var isCorrelationName)
                    && TryGetMappedBuiltinSourceName(reference, ctx, out objectName, out var isTargetObject))
                {
                    // A correlation name or an already-translated target name stays valid. So does
                    // a single-part qualifier when the mapper reports that the object is scoped
                    // through a derived table.
                    qualifierSurvives = isCorrelationName || isTargetObject
                        || (qualifierParts.Count == 1
                            && OraSystemCatalogMapper.IsScopedThroughDerivedTable(objectName));
                    return true;
                }
            }

            objectName = string.Empty;
            return false;
        }

        private static bool IsQualifierOf(
            ISqlTableReference reference,
            IReadOnlyList<string> qualifier,
            out bool isCorrelationName)
        {
            isCorrelationName = false;
            // When the reference has an alias, only the alias can qualify it, and only as a
            // one-part qualifier.
            var correlationName = reference.GetTableAlias()?.GetName(NameFormat.Identifier);
            if (!string.IsNullOrEmpty(correlationName))
            {
                isCorrelationName = true;
                return qualifier.Count == 1
                    && string.Equals(
                        OraIdentifierUtils.NormalizeIdentifier(correlationName),
                        qualifier[0],
                        StringComparison.Ordinal);
            }

            var referenceName = reference.GetName();
            if (referenceName == null)
            {
                return false;
            }

            var referenceParts = GetNormalizedParts(referenceName);
            // A one-part qualifier matches the last part of the table name, as in all_tables
            // against sys.all_tables. A multi-part qualifier must match every part.
            if (qualifier.Count == 1)
            {
                return referenceParts.Count > 0
                    && string.Equals(referenceParts[referenceParts.Count - 1], qualifier[0], StringComparison.Ordinal);
            }

            return referenceParts.SequenceEqual(qualifier, StringComparer.Ordinal);
        }

        private static List<string> GetNormalizedParts(ISqlName name)
        {
            return name.Names.Select(OraIdentifierUtils.NormalizeIdentifier).ToList();
        }

        private static bool QueriesSingleSource(OraToSnowContext ctx)
        {
            // A select with no FROM, or with more than one entry, is not a single source.
            var fromSources = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables;
            if (fromSources == null || fromSources.Count != 1)
            {
                return false;
            }

            // A join anywhere inside the only entry also disqualifies it.
            return !fromSources.Any(table => table is SqlJoinedTable
                || table.Descendants(includeSelf: false).OfType<SqlJoinedTable>().Any());
        }

        private bool QueriesMappedBuiltinDirectly(OraToSnowContext ctx)
        {
            var fromSources = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.Tables;
            if (fromSources == null)
            {
                return false;
            }

            // A mapped builtin nested at any depth inside a FROM entry counts, including inside
            // subqueries and joins.
            return fromSources.Any(fromElement => ContainsMappedBuiltinSource(fromElement, ctx));
        }

        private bool ContainsMappedBuiltinSource(SqlFromElement fromElement, OraToSnowContext ctx)
        {
            if (fromElement is ISqlTableReference selfReference
                && IsMappedBuiltinSource(selfReference, ctx))
            {
                return true;
            }

            return fromElement.Descendants(includeSelf: false)
                .OfType<ISqlTableReference>()
                .Any(reference => IsMappedBuiltinSource(reference, ctx));
        }

        private bool IsMappedBuiltinSource(ISqlTableReference reference, OraToSnowContext ctx)
        {
            return TryGetMappedBuiltinSourceName(reference, ctx, out _, out _);
        }

        /// <summary>
        /// The first resolution path uses a symbol lookup, on the plain name or on the name without
        /// its SYS schema. It succeeds when the symbol is a builtin with a mapping key and returns
        /// that ObjectName. The second path matches a mapping's target object name, ignoring case
        /// and delimiters, and returns that mapping's key with isTargetObject set. The scan stops
        /// at the first match in the mapping's enumeration order.
        /// </summary>
        private bool TryGetMappedBuiltinSourceName(
            ISqlTableReference reference,
            OraToSnowContext ctx,
            out string objectName,
            out bool isTargetObject)
        {
            isTargetObject = false;
            var referenceName = reference.GetName();
            var nameString = referenceName?.GetName(NameFormat.Original);
            if (referenceName == null || string.IsNullOrEmpty(nameString))
            {
                objectName = string.Empty;
                return false;
            }

            var sourceSymbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(nameString)
                ?? GetSysQualifiedBuiltinSymbol(referenceName, ctx);
            if (sourceSymbol != null && mapper.IsBuiltinViewOrTable(sourceSymbol)
                && mapper.EquivalenceMapping.ContainsKey(sourceSymbol.ObjectName))
            {
                objectName = sourceSymbol.ObjectName;
                return true;
            }

            foreach (var mapping in mapper.EquivalenceMapping)
            {
                if (string.Equals(
                    mapping.Value.TargetObject,
                    CommonUtils.StripIdentifierDelimiters(nameString),
                    StringComparison.OrdinalIgnoreCase))
                {
                    objectName = mapping.Key;
                    isTargetObject = true;
                    return true;
                }
            }

            objectName = string.Empty;
            return false;
        }

        private IDdlSymbol GetSysQualifiedBuiltinSymbol(ISqlName referenceName, OraToSnowContext ctx)
        {
            // If removing the SYS schema leaves the name unchanged, there was no such prefix and
            // there is nothing further to try.
            var nameWithoutSysSchema = OraNameProvider.GetNameWithoutSysSchema(referenceName);
            if (string.Equals(
                nameWithoutSysSchema,
                referenceName.GetName(NameFormat.Original),
                StringComparison.Ordinal))
            {
                return null;
            }

            // Prove the unqualified name resolves to a builtin rather than
            // trusting the schema prefix.
            var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(nameWithoutSysSchema);
            // The tables dictionary view is excluded from this SYS-qualified path, so such a
            // reference resolves only through a direct lookup or a target-name match.
            return symbol != null
                && mapper.IsBuiltinViewOrTable(symbol)
                && !OraSystemCatalogMapper.IsTablesDictionaryView(symbol.ObjectName)
                    ? symbol
                    : null;
        }
    }
}
