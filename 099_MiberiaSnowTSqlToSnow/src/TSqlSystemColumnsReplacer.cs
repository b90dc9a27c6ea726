/*
 * Rewrites bare single-name column references that belong to SQL Server built-in catalog views or
 * tables into Snowflake expressions, or leaves them in place with an issue decoration when no
 * mapping applies. IsApplicable turns away names that other parts of the tree own, such as
 * function names, qualified-name parts, recognised object-id equality predicates and admitted
 * filter operands. It then claims a column either through its resolved symbol or through a
 * built-in source declared in FROM, storing the binding and enclosing select body in the local
 * context. NewNode reads that local context and tries an ordered chain of special-case builders,
 * where the first one that yields an expression wins, and falls back to a decline warning.
 * BuildMappedColumn turns the mapped target column names into the final expression and decorates
 * it.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using TSqlEmit = Miberia.Transact.Sql.Ast.TSqlEmit;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Translates references to SQL Server system catalog columns into their Snowflake counterparts,
    /// marking the references that cannot be translated.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemColumnsReplacer : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, AnsiSql.AST.SqlExpr,
                                                                TSqlToSnowContext, TSqlSystemColumnContext>
    {
        /// <summary>
        /// Shorthand for the shared T-SQL node emitter used to build identifier expressions.
        /// </summary>
        private static TSqlEmit TSql => TSqlEmit.Instance;
        /// <summary>
        /// The same mapper is handed to most helper checks in both IsApplicable and NewNode, so
        /// they all agree on which objects count as built-in.
        /// </summary>
        internal readonly ISystemCatalogMapper SystemCatalogMapper;
        private readonly ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate;
        private readonly TSqlToSnowNameTransformer nameTransformer;

        public override PriorityLevel SCPriority => PriorityLevel.Level_3;

        [ImportingConstructor]
        public TSqlSystemColumnsReplacer(ISystemCatalogMapper systemCatalogMapper,
                                         ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate,
                                         TSqlToSnowNameTransformer nameTransformer)
        {
            SystemCatalogMapper = systemCatalogMapper;
            this.sysindexesObjectIdPredicate = sysindexesObjectIdPredicate;
            this.nameTransformer = nameTransformer;
        }

        /// <summary>
        /// Returns true only when the column can be bound to a built-in source with a claimable
        /// binding; the binding and select body placed in localCtx are what NewNode later branches
        /// on.
        /// </summary>
        protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext ctx, out TSqlSystemColumnContext localCtx)
        {
            // The out context must be assigned on every path, so every early false return leaves a
            // default binding and no select body.
            localCtx = default;
            // When the name is the callee of a function expression it names a function, not a
            // column.
            if (ctx.Parent is AnsiSql.AST.SqlFunctionExpr function
                && function.Name == node)
            {
                return false;
            }
            // Only a bare name is claimed; a name whose direct parent is a qualified-name node is
            // not.
            if (IsPartOfQualifiedName(ctx))
            {
                return false;
            }
            // Equality comparisons recognised as object-kind object-id predicates are not claimed
            // here, so the column is left untouched by this delegate.
            if (ctx.Parent is AnsiSql.AST.SqlEql eql
                && TSqlSystemObjectKindObjectIdPredicate.IsMatch(eql, ctx, SystemCatalogMapper))
            {
                return false;
            }
            // Same exclusion for comparisons that the sysindexes object-id predicate matches; it
            // is tested independently of the previous predicate.
            if (ctx.Parent is AnsiSql.AST.SqlEql typedEql
                && sysindexesObjectIdPredicate.IsMatch(typedEql, ctx))
            {
                return false;
            }
            if (SystemShippedUserObjectFilter.IsAdmittedOperand(node, ctx, SystemCatalogMapper))
            {
                return false;
            }
            // The reserved-word-renamed spelling is the lookup key; NewNode computes it the same
            // way so both phases resolve the same symbol.
            var columnName = node.GetName(AnsiSql.AST.NameFormat.RenameReservedWords);
            var columnSymbol = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(columnName);
            // A resolved column whose parent is a built-in view or table is claimed by its
            // binding; the empty string is passed as the qualifier because the name is
            // unqualified.
            if (columnSymbol is not null && SystemCatalogMapper.IsBuiltinViewOrTable(columnSymbol.Parent))
            {
                localCtx.Binding = SystemColumnSourceScope.ResolveBinding(ctx, SystemCatalogMapper, string.Empty,
                                                                          columnName, out localCtx.SelectBody);
                // Having a built-in symbol is not enough; the binding must also be claimable.
                return SystemColumnSourceScope.IsClaimable(localCtx.Binding);
            }
            // No symbol, or a symbol whose parent is not built-in, still gets a chance through the
            // FROM clause.
            return ClaimsViaFromClauseFallback(node, ctx, columnName, ref localCtx);
        }

        /// <summary>
        /// Claims a column that lacks a built-in symbol when some built-in source in FROM declares
        /// it, and records that source on the node for NewNode.
        /// </summary>
        private bool ClaimsViaFromClauseFallback(TSqlSingleNameExpr node, TSqlToSnowContext ctx, string columnName,
                                                 ref TSqlSystemColumnContext localCtx)
        {
            // The column has no built-in symbol, but a built-in source declared in FROM may still own it.
            if (!SystemColumnSourceScope.TryGetDeclaringBuiltinSource(ctx, SystemCatalogMapper, columnName, out var declaringSource))
            {
                // No built-in source in FROM declares the name, so the column is left alone.
                return false;
            }
            localCtx.Binding = SystemColumnSourceScope.ResolveBinding(ctx, SystemCatalogMapper, string.Empty, columnName,
                                                                      out localCtx.SelectBody);
            if (!SystemColumnSourceScope.IsClaimable(localCtx.Binding))
            {
                return false;
            }
            // Record the declaring source for the rewrite.
            TSqlDecorations.SetDeclaringBuiltinSource(node, declaringSource, ctx.ItemInstance);
            // The declaring source is recorded only after the binding proves claimable, so
            // unclaimed nodes never carry it.
            return true;
        }

        /// <summary>
        /// Only the nearest parent is checked; a qualified name further up the tree does not count.
        /// </summary>
        private static bool IsPartOfQualifiedName(TSqlToSnowContext ctx)
        {
            var directParent = ctx.GetParents().FirstOrDefault();
            return directParent is AnsiSql.AST.SqlQualifiedNameExprBase;
        }

        /// <summary>Whether the nearest select names exactly one relation.</summary>
        private static bool ReadsOneNamedRelation(TSqlToSnowContext ctx)
        {
            // The nearest enclosing select body, or null when there is none.
            var select = ctx.GetParents().FirstOfType<AnsiSql.AST.SqlSelectBody>(ctx);
            var tables = select?.FromClause?.Tables;
            // No select or no FROM yields null and false; more than one entry, an entry that is
            // not a table-or-query factor, or an unnamed factor also yield false.
            return tables is { Count: 1 }
                   && tables[0] is AnsiSql.AST.SqlTableOrQueryFactor relation
                   && relation.GetName() is not null;
        }

        /// <summary>
        /// Tried in a fixed order where the first branch that produces an expression returns;
        /// reordering changes which translation wins when several helpers could apply.
        /// </summary>
        protected override AnsiSql.AST.SqlExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx,
                                                       ref TSqlSystemColumnContext localCtx)
        {
            var columnName = node.GetName(AnsiSql.AST.NameFormat.RenameReservedWords);
            // The current-id column mapping is checked before the binding is consulted, so it
            // applies to both provable and unprovable bindings.
            if (SystemTables.SystemDatabasesCurrentIdFilter.TryMapCurrentIdColumn(node, columnName, ctx,
                                                                                  SystemCatalogMapper, out var mappedColumn))
            {
                // A successful Try is taken to have produced a non-null column name.
                return TSql.SingleNameExpr(Sql.Ident(mappedColumn!));
            }
            System.Collections.Generic.IReadOnlyList<string>? mappedTargetColumns;
            string catalogObject;
            // Unprovable binding: the relation cannot be shown to be a built-in view, so only
            // name-based folding, keeping or mapping applies.
            if (localCtx.Binding == SystemColumnSourceScope.SystemColumnBinding.Unprovable)
            {
                // The relation is not provable to be a built-in system view.
                var columnSymbol = ctx.SymbolResolver
                                      .GetSymbol<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(columnName);
                // Projected arithmetic on the unused flag column is folded first; a successful
                // call with a null result falls through to the next check.
                if (TSqlSystemDatabasesUnusedFlagColumn.TryRewriteProjectedArithmetic(string.Empty, columnName,
                                                                                      ctx, out var folded)
                    && folded is not null)
                {
                    return folded;
                }
                // When the projected name is kept, the node is returned unchanged and carries no
                // decoration.
                if (TSqlSystemDatabasesUnusedFlagColumn.KeepsProjectedName(
                        columnSymbol?.Parent as AnsiSql.SymbolTable.Interfaces.IDdlSymbol, string.Empty,
                        columnName, ctx))
                {
                    return node;
                }
                // A column reprojected under its own name keeps it where the nearest relation projects
                // that name; otherwise it stays untranslated.
                if (SystemColumnProjectedName.IsReprojectedUnderOwnName(
                        SystemCatalogMapper, columnSymbol?.Parent as AnsiSql.SymbolTable.Interfaces.IDdlSymbol,
                        columnName))
                {
                    // Kept as is when the nearest relation projects this name; otherwise it is
                    // marked untranslated against the source object's name.
                    return SystemColumnSourceScope.NearestRelationProjectsName(ctx, string.Empty, columnName)
                        ? node
                        : MarkUntranslated(node, ctx, columnName, SourceObjectName(ctx, columnName));
                }
                // A column mappable under its own name is rebuilt from the mapped targets, using
                // the source object's name as the key.
                if (SystemColumnSourceScope.TryMapUnderOwnName(
                        SystemCatalogMapper, columnSymbol?.Parent as AnsiSql.SymbolTable.Interfaces.IDdlSymbol,
                        columnName, out mappedTargetColumns))
                {
                    catalogObject = SourceObjectName(ctx, columnName);
                    return BuildMappedColumn(node, mappedTargetColumns!, columnName, catalogObject, ctx);
                }
                // Nothing matched, so the original node is returned with an untranslated-resource
                // decoration.
                catalogObject = SourceObjectName(ctx, columnName);
                return MarkUntranslated(node, ctx, columnName, catalogObject);
            }
            // Classifies which object the reference reroutes to and gives back the owning object's
            // key.
            var binding = SystemColumnRerouteScope.Classify(columnName, ctx, out var owningObjectKey);
            // A column whose source is not this column's declines with the owning object's
            // schema-qualified name, which is empty when unresolved.
            if (binding == RerouteScope.NotThisColumnsSource)
            {
                return SystemColumnTranslationWarning.Decline(node, ctx, EwiProcessor, columnName,
                                                              OwningObjectName(columnName, ctx));
            }
            // Chooses the catalog key that drives every mapping below, from the binding, the
            // select body and the owning key.
            var targetCatalogKey = SystemColumnRerouteScope.MappingObjectKey(binding, localCtx.SelectBody,
                                                                             owningObjectKey, ctx.ItemInstance);
            // Starts empty; each later TryToMapColumn call that runs overwrites it through its out
            // argument, so at the final decline it holds whatever the last executed call wrote, or
            // stays empty if none ran.
            catalogObject = string.Empty;
            // The unused flag operand is built from the built-in owner, which is resolved with the
            // declaring source recorded during IsApplicable.
            if (TSqlSystemDatabasesUnusedFlagColumn.TryBuild(SystemColumnSourceScope.BuiltinOwner(
                     ctx, SystemCatalogMapper, columnName, string.Empty,
                     TSqlDecorations.GetDeclaringBuiltinSource(node, ctx.ItemInstance)), columnName, ctx,
                     out var flagOperand) && flagOperand is not null)
            {
                return flagOperand;
            }
            // Computed once; kind reroutes are allowed only through the two kind branches and
            // otherwise end in the final decline.
            var isKindReroute = TSqlSystemObjectKindColumns.IsKindReroute(targetCatalogKey);
            // For a kind reroute, a category projection takes precedence over mapped kind columns.
            if (isKindReroute
                && TSqlSystemObjectCategoryColumn.TryBuildProjection(columnName, qualifier: null, ctx,
                                                                      out var projectedCategory) && projectedCategory is not null)
            {
                return projectedCategory;
            }
            // The kind column must resolve and text substitution must be admitted; if either
            // fails, the later branches are skipped because they all require a non-kind reroute.
            if (isKindReroute
                && TSqlSystemObjectKindColumns.TryResolveColumn(targetCatalogKey, columnName, node, ctx,
                                                                SystemCatalogMapper, out mappedTargetColumns)
                && SystemColumnTextSubstitutionScope.AdmitsSubstitution(targetCatalogKey, columnName, ctx,
                                                                        SystemCatalogMapper))
            {
                var kindColumn = BuildMappedColumn(node, mappedTargetColumns!, columnName, targetCatalogKey, ctx);
                // A mapped kind column that stands in an object-id identity comparison is marked as admitted.
                if (!ReferenceEquals(kindColumn, node)
                    && !string.IsNullOrEmpty(TSqlSystemObjectKindIdentityDecorations
                                                 .GetObjectIdIdentityComparandCatalog(node, ctx.ItemInstance)))
                {
                    TSqlSystemObjectKindIdentityDecorations.SetObjectIdIdentityAdmitted(kindColumn, ctx.ItemInstance);
                }
                return kindColumn;
            }
            // An empty target key skips direct mapping by key.
            if (!isKindReroute
                && !string.IsNullOrEmpty(targetCatalogKey)
                && SystemCatalogMapper.TryToMapColumn(targetCatalogKey, columnName, out mappedTargetColumns))
            {
                // A key mapping without admitted substitution declines against the target key
                // instead of trying the symbol-based branches.
                return SystemColumnTextSubstitutionScope.AdmitsSubstitution(targetCatalogKey, columnName, ctx,
                                                                            SystemCatalogMapper)
                    ? BuildMappedColumn(node, mappedTargetColumns!, columnName, targetCatalogKey, ctx)
                    : SystemColumnTranslationWarning.Decline(node, ctx, EwiProcessor, columnName, targetCatalogKey);
            }
            // Only a resolved IDdlSymbol source supports spelling-free mapping.
            var resolvedColumnKey = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(columnName);
            // Because the kind-reroute test comes last, TryToMapColumn still runs for kind
            // reroutes and writes catalogObject, which then reaches the final decline.
            if (resolvedColumnKey?.Parent is AnsiSql.SymbolTable.Interfaces.IDdlSymbol resolvedIdentity
                && SystemCatalogMapper.TryToMapColumn(resolvedIdentity, columnName, out catalogObject,
                                                      out mappedTargetColumns)
                && SystemCatalogStandInColumns.SourceAnswers(resolvedIdentity, mappedTargetColumns, localCtx.SelectBody,
                                                             ctx.ItemInstance)
                && SystemColumnTextSubstitutionScope.AdmitsSubstitution(catalogObject, columnName, ctx,
                                                                       SystemCatalogMapper)
                && !isKindReroute)
            {
                return BuildMappedColumn(node, mappedTargetColumns!, columnName, catalogObject, ctx);
            }
            // The declaring built-in source recorded for the reference may still map the column.
            var declaringSource = TSqlDecorations.GetDeclaringBuiltinSource(node, ctx.ItemInstance);
            // Last mapping attempt: the declaring source recorded by the FROM fallback is resolved
            // by name to a DDL symbol.
            if (!isKindReroute && !string.IsNullOrEmpty(declaringSource))
            {
                var declaringSourceSymbol = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(declaringSource);
                if (declaringSourceSymbol is not null
                    && SystemCatalogMapper.TryToMapColumn(declaringSourceSymbol, columnName, out catalogObject,
                                                          out mappedTargetColumns)
                    && SystemColumnTextSubstitutionScope.AdmitsSubstitution(catalogObject, columnName, ctx,
                                                                        SystemCatalogMapper))
                {
                    return BuildMappedColumn(node, mappedTargetColumns!, columnName, catalogObject, ctx);
                }
            }
            // Evaluated once with the current catalogObject and shared by the three
            // catalog-specific builders below.
            var readsCatalogDirectly = SystemColumnSourceScope.ReadsCatalogDirectly(localCtx.SelectBody, catalogObject,
                                                                                    ctx.SymbolResolver);
            // Index type, feature-absent and user-session builders run in this order; each needs a
            // direct catalog read and a non-null result.
            if (!isKindReroute && readsCatalogDirectly
                && SystemCatalogIndexTypeColumn.TryBuild(catalogObject, columnName, string.Empty, localCtx.SelectBody,
                                                         node, ctx, SystemCatalogMapper, nameTransformer,
                                                         out var indexTypeColumn)
                && indexTypeColumn is not null)
            {
                return indexTypeColumn;
            }
            if (!isKindReroute && readsCatalogDirectly
                && SystemCatalogFeatureAbsentColumn.TryBuild(catalogObject, columnName, node, ctx, EwiProcessor,
                                                             out var featureAbsentColumn)
                && featureAbsentColumn is not null)
            {
                return featureAbsentColumn;
            }
            if (!isKindReroute && readsCatalogDirectly
                && SystemCatalogUserSessionColumn.TryBuild(catalogObject, columnName, node, ctx,
                                                           out var userSessionColumn)
                && userSessionColumn is not null)
            {
                return userSessionColumn;
            }
            // Nothing produced an expression, so the reference is declined against whatever object
            // name is held at this point.
            return SystemColumnTranslationWarning.Decline(node, ctx, EwiProcessor, columnName, catalogObject);
        }

        /// <summary>The owning built-in object's name for an unprovable column, from its source symbol.</summary>
        private string SourceObjectName(TSqlToSnowContext ctx, string columnName)
        {
            // The boolean result of the mapping is ignored; the name written to the out argument
            // is returned whether or not mapping succeeded.
            var columnSymbol = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(columnName);
            SystemCatalogMapper.TryToMapColumn(columnSymbol?.Parent as AnsiSql.SymbolTable.Interfaces.IDdlSymbol,
                                               columnName, out var catalogObject, out _);
            return catalogObject;
        }

        private AnsiSql.AST.SqlExpr MarkUntranslated(TSqlSingleNameExpr node, TSqlToSnowContext ctx,
                                                     string columnName, string targetObjectName)
        {
            // Decorates the start of the node with the column and target object names and returns
            // the same node unchanged.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RESOURCE_NOT_ADDED_TO_MAP,
                                          Zenletia.Common.AST.CommentPos.Start, columnName, targetObjectName);
            return node;
        }

        /// <summary>
        /// The schema-qualified name of the object that owns a column, or empty when the column is unresolved.
        /// </summary>
        private string OwningObjectName(string columnFullName, TSqlToSnowContext ctx)
        {
            // A parent with schema name sys and object name objects yields "sys.objects"; any
            // other parent yields empty.
            var columnSymbol = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.Interfaces.IColumnSymbol>(columnFullName);
            return columnSymbol?.Parent is AnsiSql.SymbolTable.Interfaces.IDdlSymbol columnIdentity
                ? columnIdentity.SchemaName + "." + columnIdentity.ObjectName
                : string.Empty;
        }

        /// <summary>Builds the translated column from its mapped target columns.</summary>
        private AnsiSql.AST.SqlExpr BuildMappedColumn(TSqlSingleNameExpr node, IReadOnlyList<string> targetColumns,
                                                      string sourceColumnName, string? sourceObjectKey,
                                                      TSqlToSnowContext ctx)
        {
            // Single-target special cases are checked in order: yes/no flag, JSON key, then
            // derived column; multiple targets skip all three.
            if (targetColumns.Count == 1
                && SystemCatalogFlagColumn.IsYesNoFlag(sourceObjectKey, sourceColumnName))
            {
                return SystemCatalogFlagColumn.Build(TSql.SingleNameExpr(Sql.Ident(targetColumns[0])),
                                                     sourceColumnName, ctx);
            }
            if (targetColumns.Count == 1
                && SystemCatalogJsonKeyColumn.IsJsonKey(sourceObjectKey, sourceColumnName))
            {
                return SystemCatalogJsonKeyColumn.Build(TSql.SingleNameExpr(Sql.Ident(targetColumns[0])),
                                                        sourceObjectKey!, sourceColumnName, ctx);
            }
            // A derived column is only built when the select reads exactly one named relation.
            if (targetColumns.Count == 1 && SystemCatalogDerivedColumn.IsDerived(sourceObjectKey, sourceColumnName))
            {
                // Without a single named relation the derived column cannot be built, so the node
                // is marked untranslated, with an empty object name when the key is null.
                if (!ReadsOneNamedRelation(ctx))
                {
                    return MarkUntranslated(node, ctx, sourceColumnName, sourceObjectKey ?? string.Empty);
                }
                return SystemCatalogDerivedColumn.Build(TSql.SingleNameExpr(Sql.Ident(targetColumns[0])),
                                                        sourceObjectKey!, sourceColumnName, ctx, EwiProcessor);
            }
            // One target such as a single column name becomes a plain identifier; two or more
            // targets become one composite expression with no alias.
            AnsiSql.AST.SqlExpr mappedColumn = targetColumns.Count == 1
                ? TSql.SingleNameExpr(Sql.Ident(targetColumns[0]))
                : SystemCatalogCompositeColumn.Build(targetColumns, alias: null);
            // Marks the expression as a mapped catalog column before any further wrapping.
            TSqlSystemCatalogMappedColumnDecorations.SetSystemCatalogMappedColumn(mappedColumn, ctx.ItemInstance);
            // Discloses the substitution with the source key, column and owning object name.
            SystemColumnTranslationWarning.DiscloseSubstitution(mappedColumn, ctx, EwiProcessor, sourceObjectKey,
                                                                sourceColumnName, OwningObjectName(sourceColumnName, ctx));
            // The compared projection is case-folded first, and the result is then projected as
            // numeric text where the targets require it.
            return SystemColumnNumericText.Project(
                KeyConstraintNameCaseFold.FoldComparedProjection(mappedColumn, ctx), targetColumns, sourceColumnName, ctx);
        }
    }
}
