using System;
using CommentPos = Zenletia.Common.AST.CommentPos;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces table references against T-SQL system objects with the Snowflake
    /// equivalent, or flags an EWI when the catalog has no mapping.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemTablesReplacer
        : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
    {
        /// <summary>
        /// A target with exactly two name parts counts as database scoped, so only such targets get
        /// the source database qualifier prepended.
        /// </summary>
        private const int DatabaseScopedNamePartCount = 2;
        /// <summary>
        /// Catalog key used to look up the issue for sysprocesses names that are matched by their
        /// text rather than by the mapper's built-in check.
        /// </summary>
        private const string SysProcessesCatalogKey = "SYS.SYSPROCESSES";
        private const char NamePartSeparator = '.';

        internal readonly ISystemCatalogMapper SystemCatalogMapper;
        private readonly UdfManager udfManager;

        [ImportingConstructor]
        public TSqlSystemTablesReplacer(ISystemCatalogMapper systemCatalogMapper, UdfManager udfManager)
        {
            this.SystemCatalogMapper = systemCatalogMapper;
            this.udfManager = udfManager;
        }

        /// <summary>
        /// A relation marked as a transaction-locks reroute is skipped here.
        /// </summary>
        protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            // Transaction-locks reroutes are rejected before any name is resolved.
            if (SystemTables.TSqlTranLocksDecorations.IsTranLocksReroute(node, ctx.ItemInstance)) return false;
            // A reference to a common table expression of the enclosing WITH is not a system table.
            if (IsReferenceToEnclosingCte(node, ctx)) return false;
            var tableName = node.TableOrQuery.GetName(NameFormat.ToStringRepresentation);
            var originalSymbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(tableName);
            if (SystemCatalogMapper.IsBuiltinViewOrTable(originalSymbol)) return true;
            // A plain table symbol still qualifies when its name is a sysprocesses compatibility
            // name, e.g. "dbo.sysprocesses".
            return originalSymbol is ITableSymbol && IsSysProcessesCompatibilityName(tableName);
        }

        protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            var tableName = node.TableOrQuery.GetName(NameFormat.ToStringRepresentation);
            // The symbol is resolved from ctx.OriginalNode, while tableName and the returned node
            // come from node.
            var originalSymbol = GetOriginalSymbol(ctx);
            IssueName unconvertibleIssue = default;
            // Unconvertible objects keep the original node, with the issue and table name placed
            // above it.
            if (SystemCatalogMapper.TryGetUnconvertibleObjectIssue(originalSymbol, out unconvertibleIssue))
            {
                this.EwiProcessor.AddEwiDecoration(node, ctx, unconvertibleIssue, CommentPos.Above, tableName);
                return node;
            }
            IssueName sysProcessesIssue = default;
            // Second chance for sysprocesses names that resolve to a plain table, mirroring the
            // last test in IsApplicable.
            if (originalSymbol is ITableSymbol
                && IsSysProcessesCompatibilityName(tableName)
                && SystemCatalogMapper.TryGetUnconvertibleObjectIssue(SysProcessesCatalogKey, out sysProcessesIssue))
            {
                this.EwiProcessor.AddEwiDecoration(node, ctx, sysProcessesIssue, CommentPos.Above, tableName);
                return node;
            }
            string standInSource;
            var mapping = TryGetMapping(ctx, originalSymbol, out standInSource);
            // A query-history mapping is discarded when the enclosing select does not admit the
            // rewrite, which sends the node to the unmapped issue below.
            if (mapping != null && IsQueryHistoryTableFunction(mapping) && !AdmitsQueryHistoryRewrite(ctx))
                mapping = null;
            if (mapping != null && !AdmitsKeyConstraintsReroute(originalSymbol, ctx))
                mapping = null;
            if (mapping != null)
            {
                var mappedFactor = CreateMappedFactor(node, mapping, standInSource, ctx);
                RegisterHelperIfNeeded(mapping, ctx);
                // The mapping's own issue receives both the source name and the target object as
                // arguments.
                if (mapping.HasIssue)
                    this.EwiProcessor.AddEwiDecoration(mappedFactor, ctx, mapping.Issue, CommentPos.Above, tableName, mapping.TargetObject);
                var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
                if (selectBody != null && TSqlDecorations.GetCategoryZeroIncludesPublished(selectBody, ctx.ItemInstance))
                    this.EwiProcessor.AddEwiDecoration(mappedFactor, ctx, IssueName.SystemCatalog0033, CommentPos.Above);
                // Table-constraints views are flagged unless the enclosing select already excludes
                // check rows.
                if (SystemTables.TSqlTableConstraintsTypeRestriction.IsTableConstraintsView(originalSymbol)
                    && !SystemTables.TSqlTableConstraintsTypeRestriction.ExcludesCheckRows(selectBody, node))
                    this.EwiProcessor.AddEwiDecoration(mappedFactor, ctx, IssueName.SystemCatalog1022, CommentPos.Above);
                return mappedFactor;
            }
            // Reached when no mapping exists or one was discarded above; the issue is chosen from
            // the table name.
            var unmappedIssue = TSqlUnmappedSystemObjectIssue.SelectIssue(tableName);
            this.EwiProcessor.AddEwiDecoration(node, ctx, unmappedIssue, CommentPos.Above, tableName);
            return node;
        }

        private ISystemCatalogMapper.ObjectMapping TryGetMapping(TSqlToSnowContext ctx, IDdlSymbol originalSymbol, out string standInSource)
        {
            standInSource = string.Empty;
            var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            var sourceKey = selectBody != null ? Decorations.GetSourceSystemBuiltinObjectKey(selectBody, ctx.ItemInstance) : null;
            // The narrowing mapping from the select body's source key wins only when the reroute
            // origin is absent or matches this symbol; on that path standInSource stays empty, so
            // a plain mapped factor is built.
            if (!string.IsNullOrEmpty(sourceKey) && IsRerouteOrigin(originalSymbol, selectBody, ctx)
                && SystemCatalogMapper.TryGetMapping(sourceKey, out var narrowingMapping) && narrowingMapping != null)
                return narrowingMapping;
            standInSource = StandInSourceFor(originalSymbol, selectBody, ctx);
            // Yields null when the mapper has no mapping for the symbol.
            return SystemCatalogMapper.TryGetMapping(originalSymbol, out var mapping) ? mapping : null;
        }

        /// <summary>
        /// A key-constraints object keeps its mapping only when the referenced relation is
        /// marked as a key-constraints system table reference.
        /// </summary>
        private static bool AdmitsKeyConstraintsReroute(IDdlSymbol originalSymbol, TSqlToSnowContext ctx)
        {
            // Null symbols and objects other than key-constraints objects always keep their
            // mapping.
            if (originalSymbol == null || !TSqlSystemTablesUtilities.IsKeyConstraintsObject(originalSymbol))
                return true;
            return ctx.OriginalNode is SqlTableOrQueryFactor reference
                && TSqlDecorations.IsSysTableKeyConstraints(reference, ctx.ItemInstance);
        }

        private static bool IsRerouteOrigin(IDdlSymbol originalSymbol, SqlSelectBody selectBody, TSqlToSnowContext ctx)
        {
            var rerouteOrigin = selectBody != null
                ? TSqlDecorations.GetSystemCatalogRerouteOrigin(selectBody, ctx.ItemInstance)
                : null;
            // No recorded reroute origin means any symbol qualifies.
            if (string.IsNullOrEmpty(rerouteOrigin)) return true;
            // Compares "schema.object" case-insensitively, e.g. a symbol in schema sys named
            // objects matches an origin of "SYS.OBJECTS".
            return originalSymbol != null
                && string.Equals(
                    $"{originalSymbol.SchemaName}.{originalSymbol.ObjectName}",
                    rerouteOrigin,
                    StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsReferenceToEnclosingCte(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            var tableName = node.TableOrQuery.GetName(NameFormat.ToStringRepresentation);
            // A qualified name cannot refer to a CTE.
            if (tableName.Contains(NamePartSeparator)) return false;
            var withClause = ctx.GetParents().FirstOfType<SqlWithCte>(ctx);
            if (withClause == null) return false;
            var referencedName = CommonUtils.StripIdentifierDelimiters(tableName);
            var enclosingCte = ctx.GetParents().FirstOfType<SqlCommonTableExpression>(ctx);
            int? enclosingIndex = null;
            int? referencedIndex = null;
            var index = 0;
            // Records the position of the CTE that contains the reference and of the CTE whose
            // name matches; with duplicate names the last match wins.
            foreach (SqlWithElement element in withClause.CTEs)
            {
                if (element is SqlCommonTableExpression cte)
                {
                    if (enclosingCte != null && ReferenceEquals(cte, enclosingCte))
                        enclosingIndex = index;
                    if (CommonUtils.StripIdentifierDelimiters(cte.QueryName.GetName(NameFormat.Unqualified))
                        .Equals(referencedName, StringComparison.OrdinalIgnoreCase))
                        referencedIndex = index;
                }
                index++;
            }
            if (!referencedIndex.HasValue) return false;
            // A reference outside any CTE matches any same-named CTE; inside one, only CTEs at or
            // before it (itself included) count. For WITH a AS (...), b AS (SELECT * FROM c), c AS
            // (...), the reference in b has enclosing index 1 and referenced index 2, so it is not
            // treated as a CTE.
            return !enclosingIndex.HasValue || referencedIndex.Value <= enclosingIndex.Value;
        }

        private static bool IsSysProcessesCompatibilityName(string fullName)
        {
            var nameParts = fullName.Split(NamePartSeparator);
            // Only the last part is compared, after stripping delimiters, so any database prefix
            // is ignored.
            if (!CommonUtils.StripIdentifierDelimiters(nameParts[nameParts.Length - 1]).Equals("sysprocesses", StringComparison.OrdinalIgnoreCase))
                return false;
            if (nameParts.Length == 1) return true;
            var schemaName = CommonUtils.StripIdentifierDelimiters(nameParts[nameParts.Length - 2]);
            // An empty schema covers the "db..sysprocesses" form: splitting gives ["db", "",
            // "sysprocesses"], so the schema part is empty and the name matches.
            return schemaName.Length == 0
                || schemaName.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                || schemaName.Equals("sys", StringComparison.OrdinalIgnoreCase);
        }

        private static IDdlSymbol GetOriginalSymbol(TSqlToSnowContext ctx)
        {
            // Requires ctx.OriginalNode to be a SqlTableOrQueryFactor; the cast throws otherwise.
            var tableOrQuery = ((SqlTableOrQueryFactor)ctx.OriginalNode).TableOrQuery;
            return ctx.SymbolResolver.GetSymbol<IDdlSymbol>(tableOrQuery.GetName(NameFormat.ToStringRepresentation));
        }

        /// <summary>
        /// Returns the source object name when the system-objects catalog must stand in
        /// for the mapped relation; otherwise an empty string.
        /// </summary>
        private static string StandInSourceFor(IDdlSymbol symbol, SqlSelectBody selectBody, TSqlToSnowContext ctx)
        {
            var sourceObject = SystemObjectsCatalogUnion.SourceObjectNameOf(symbol);
            if (!SystemObjectsCatalogUnion.StandsInFor(sourceObject)) return string.Empty;
            return TSqlDecorations.NeedsSystemCatalogStandIn(selectBody, sourceObject, ctx.ItemInstance)
                ? sourceObject
                : string.Empty;
        }

        private SqlTableFactor CreateMappedFactor(SqlTableOrQueryFactor originalNode, ISystemCatalogMapper.ObjectMapping mapping, string standInSource, TSqlToSnowContext ctx)
        {
            if (string.IsNullOrEmpty(standInSource))
                return CreateMappedTableFactor(originalNode, mapping, PrejoinRestrictionOf(ctx));
            // The union receives the database qualifier of a three-part original name, or an empty
            // string.
            var standIn = SystemObjectsCatalogUnion.Build(
                GetDatabaseQualifier(originalNode.TableOrQuery),
                SystemObjectsCatalogUnion.ExcludesCatalogSchemaRows(standInSource));
            // The derived table carries the original node's options, and the decoration records
            // which source object it replaces.
            var prejoin = Sql.DerivedTableFactor(standIn, originalNode.Options);
            TSqlDecorations.SetMappedSystemCatalogSource(prejoin, standInSource, ctx.ItemInstance);
            return prejoin;
        }

        private void RegisterHelperIfNeeded(ISystemCatalogMapper.ObjectMapping mapping, TSqlToSnowContext ctx)
        {
            var udfName = mapping.HelperName;
            // A null helper name means the mapping needs no UDF.
            if (udfName != null) udfManager.AddUDF(udfName, ctx);
        }

        private static SqlExpr PrejoinRestrictionOf(TSqlToSnowContext ctx)
        {
            if (!(ctx.OriginalNode is SqlTableOrQueryFactor reference)) return null;
            // The default-constraint filter is checked first, so it wins when both decorations are
            // present.
            if (TSqlDecorations.IsDefaultConstraintPrejoinFilter(reference, ctx.ItemInstance))
                return DefaultConstraintFilter.HasDefault();
            if (TSqlDecorations.IsDefaultConstraintBaseTablesPrejoinFilter(reference, ctx.ItemInstance))
                return DefaultConstraintFilter.IsBaseTable();
            return null;
        }

        private SqlTableFactor CreateMappedTableFactor(SqlTableOrQueryFactor originalNode, ISystemCatalogMapper.ObjectMapping mapping, SqlExpr prejoinRestriction)
        {
            // Query-history targets ignore name qualification and any prejoin restriction.
            if (IsQueryHistoryTableFunction(mapping)) return CreateQueryHistoryTableFactor(originalNode);
            var mappedTableName = BuildQualifiedTableName(originalNode.TableOrQuery, mapping);
            if (prejoinRestriction != null)
                return DefaultConstraintFilter.PrejoinFactor(mappedTableName, prejoinRestriction, originalNode.Options);
            // The whole dotted name, database prefix included, becomes one SqlIdent.
            var mappedTableOrQuery = Sql.SimpleName((SqlIdent)mappedTableName);
            return Sql.TableOrQueryFactor(mappedTableOrQuery, originalNode.Options);
        }

        private static bool IsQueryHistoryTableFunction(ISystemCatalogMapper.ObjectMapping mapping)
            => string.Equals(mapping.TargetObject, "INFORMATION_SCHEMA.QUERY_HISTORY", StringComparison.OrdinalIgnoreCase);

        private static SqlTableOrQueryFactorExpression CreateQueryHistoryTableFactor(SqlTableOrQueryFactor originalNode)
        {
            // Builds TABLE(INFORMATION_SCHEMA.QUERY_HISTORY()): the inner call has no arguments
            // and is the single argument of TABLE.
            var callee = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"INFORMATION_SCHEMA.QUERY_HISTORY"), null);
            var dateRangeStart = Sql.Argument(callee);
            var arguments = new List<SqlArgumentBase> { dateRangeStart };
            var functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TABLE"), Sql.ArgumentList(arguments));
            return Sql.TableOrQueryFactorExpression(functionExpr, originalNode.Options);
        }

        private static bool AdmitsQueryHistoryRewrite(TSqlToSnowContext ctx)
        {
            var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            // Without an enclosing select body the rewrite is allowed.
            if (selectBody == null) return true;
            return TSqlDecorations.AdmitsQueryHistoryRewrite(selectBody, ctx.ItemInstance);
        }

        private static string BuildQualifiedTableName(ISqlName originalTableOrQuery, ISystemCatalogMapper.ObjectMapping mapping)
        {
            // Account-scoped targets and targets not of two parts are returned unchanged.
            if (mapping.TargetIsAccountScoped || !TargetIsDatabaseScoped(mapping.TargetObject))
                return mapping.TargetObject;
            var databaseName = GetDatabaseQualifier(originalTableOrQuery);
            // E.g. the original "mydb.sys.tables" with a target "INFORMATION_SCHEMA.TABLES" yields
            // "mydb.INFORMATION_SCHEMA.TABLES"; the original "sys.tables" leaves the target as is.
            return !string.IsNullOrEmpty(databaseName) ? $"{databaseName}{NamePartSeparator}{mapping.TargetObject}" : mapping.TargetObject;
        }

        private static bool TargetIsDatabaseScoped(string mappedTableName)
            => mappedTableName.Split(NamePartSeparator).Length == DatabaseScopedNamePartCount;

        private static string GetDatabaseQualifier(ISqlName originalTableOrQuery)
            => originalTableOrQuery.Names.Count() == 3 ? originalTableOrQuery.Names.First() : string.Empty;
    }
}
