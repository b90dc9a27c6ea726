/*
 * Rewrites an Oracle CREATE TABLE node as a CREATE OR REPLACE TABLE for the Snow target.
 * BeforeChildren sets the create-table and global-temporary flags on the shared context and raises
 * the embedded level before the children are visited. AfterChildren lowers that level again, so
 * the two calls must stay paired. ReplaceTopLevel then moves out-of-line foreign keys into the
 * context unless the table becomes hybrid. Under row-id conversion it also widens selected varchar
 * columns and may append a row-uid column, then rebuilds the statement and attaches issue
 * decorations. As a last step it may turn the result into a hybrid table.
 */
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCreateTableReplacer :
        OraTopLevelObjectReplaceAstDelegate<SqlCreateTable, SqlCreateTable>
    {
        /// <summary>
        /// Optional import that is null when no export exists; ReplaceTopLevel then skips stripping
        /// unsupported computed columns.
        /// </summary>
        readonly IUnsupportedComputedColumnHelper unsupportedVirtualColumnHelper;
        /// <summary>
        /// Optional and possibly null; it is only passed through to the computed-column helper.
        /// </summary>
        readonly ICreateViewManager createViewManager;
        private readonly ErrorTableNamesRegistry errorTableRegistry;
        /// <summary>
        /// Optional and possibly null; it is handed as is to the hybrid-table converter for both
        /// the decision and the conversion.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;
        /// <summary>
        /// Its EnableRowIdConversion flag gates both the varchar widening and the extra row-uid
        /// column.
        /// </summary>
        private readonly OraConversionService conversionService;
        /// <summary>
        /// Consulted both for whether a table needs the row-uid column and for which varchar
        /// columns to widen.
        /// </summary>
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        /// <summary>
        /// The first three dependencies are required, and the last three default to null when the
        /// container has no matching export.
        /// </summary>
        [ImportingConstructor]
        public OraCreateTableReplacer(ErrorTableNamesRegistry errorTableRegistry, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry, OraConversionService conversionService,
            [Import("Ora->Snow", AllowDefault = true)] IUnsupportedComputedColumnHelper? unsupportedVirtualColumnHelper = null,
            [Import(AllowDefault = true)] ICreateViewManager? createViewManager = null,
            [Import(AllowDefault = true)] IMigrationDataService? migrationDataService = null)
        {
            this.errorTableRegistry = errorTableRegistry;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
            this.conversionService = conversionService;
            this.unsupportedVirtualColumnHelper = unsupportedVirtualColumnHelper;
            this.createViewManager = createViewManager;
            this.migrationDataService = migrationDataService;
        }

        // A statement that failed to parse is left to the parsing-error handler (its parts may be missing).
        protected override bool IsApplicable(SqlCreateTable node, OraToSnowContext ctx) => !Miberia.Snow.Common.Utils.ParsingErrorInformationHelper.DidNotParse(node);

        /// <summary>
        /// The global-temporary flag is true only when TableStart is a SqlCreateTableStart whose
        /// scope is a temporary scope reporting global. Otherwise it is set to false, which also
        /// clears any value left over from an earlier table.
        /// </summary>
        protected override void BeforeChildren(SqlCreateTable node, OraToSnowContext ctx)
        {
            ctx.IsInCreateTable = true;
            base.BeforeChildren(node, ctx);
            ctx.IsGlobalTemporaryTable = node.TableStart is SqlCreateTableStart { TableScope.HasValue: true } sqlCreateTableStart
                ? IsGlobalTemporary(sqlCreateTableStart.TableScope.Value)
                : false;
            // Matched by DecreaseEmbeddedLevel in AfterChildren; an unbalanced change would leave
            // the level wrong for later statements.
            ctx.IncreaseEmbeddedLevel();
        }

        protected override void AfterChildren(SqlCreateTable node, OraToSnowContext ctx)
        {
            // Undoes the level raised in BeforeChildren, in the reverse order of that method's
            // steps.
            ctx.DecreaseEmbeddedLevel();
            base.AfterChildren(node, ctx);
        }

        private bool IsGlobalTemporary(SqlTableScope node)
        {
            return node is SqlTemporaryScope temporaryScope && temporaryScope.IsGlobalTemporary();
        }

        protected override bool ReplaceTopLevel(SqlCreateTable node, OraToSnowContext ctx, out SqlCreateTable result)
        {
            // A table created inside a procedural block is counted under DynamicTotalTables.
            if (ctx.IsEmbeddedInProceduralBlock)
            {
                SourceCalculator.Add("DynamicTotalTables", 1, false);
            }
            // This is null when the original node is not a CREATE TABLE, and every step that reads
            // the original source is then skipped.
            var originalSource = ctx.OriginalNode as SqlCreateTable;
            if (originalSource is not null)
            {
                OraDisabledConstraintLookup.RegisterDefinitions(originalSource, ctx);
            }
            SqlName name = node.TableName;
            // The hybrid decision is taken before foreign keys are removed, because
            // ValidateContent keeps them when the table will be hybrid.
            var convertAsHybrid = HybridTableCreateTableConverter.WillConvert(node, migrationDataService, ctx);
            ISqlTableContentsSource sqlTableContentsSource = ValidateContent(node.TableContentsSource.Value, ctx, node.TableName, convertAsHybrid);
            sqlTableContentsSource = WidenAuditVarcharColumns(sqlTableContentsSource, node.TableName, ctx);
            // The row-uid column is added only to an element-list table (never to AS subquery
            // content), only with row-id conversion on, and only when the table requires it.
            bool rowidRebuildTable =
                sqlTableContentsSource is SqlTableElementList
                && conversionService.EnableRowIdConversion
                && OraRowIdConversionUtils.RequiresScRowUid(node.TableName, ctx, rowIdLocatorTablesRegistry);

            if (rowidRebuildTable)
            {
                // This cast cannot fail, because rowidRebuildTable is true only for a
                // SqlTableElementList.
                SqlTableElementList nondurableContent = sqlTableContentsSource as Miberia.AnsiSql.AST.SqlTableElementList;
                List<ISqlTableElement> elements = nondurableContent!.TableElements.ToList();
                OraRowIdConversionUtils.InsertAfterLastColumnDefinition(elements, OraRowIdConversionUtils.CreateScRowUidColumn());
                sqlTableContentsSource = nondurableContent.Copy(elements, ctx);
            }

            // For an AS subquery table the tag comment goes into the property list and the
            // original options are kept unchanged. No error-logging option is added on this path.
            if (sqlTableContentsSource is SqlAsSubqueryClause)
            {
                List<ISqlCreateTableProperty> properties = [];
                ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(properties, ctx);
                result = node.Copy(
                    Sql.CreateTableStart(Sql.OrReplace()),
                    name,
                    properties,
                    Option.New(sqlTableContentsSource),
                    node.CreateTableOptions,
                    ctx);
            }
            else
            {
                // The options are copied into a new list so the tag comment and error-logging
                // option can be appended without changing the source node.
                List<ISqlCreateTableOption> options = node.CreateTableOptions.ToList();
                ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(options, ctx);
                AddErrorLoggingOptionIfRequired(node, ctx, options);
                result = node.Copy(
                    Sql.CreateTableStart(Sql.OrReplace()),
                    null,
                    null,
                    Option.New(sqlTableContentsSource),
                    options,
                    ctx);
            }

            // Metrics come from the original node, so they count the source's virtual columns
            // before any are stripped.
            if (originalSource is not null && SourceCalculator is not null)
            {
                SqlUnsupportedComputedColumnHelper.CountVirtualColumnMetrics(originalSource, ctx.ItemInstance, SourceCalculator);
            }

            // The helper may return a different node without unsupported columns, and every later
            // decoration attaches to that returned node.
            if (originalSource is not null && unsupportedVirtualColumnHelper is not null)
            {
                result = unsupportedVirtualColumnHelper.StripUnsupportedColumnsAndRegisterView(
                    originalSource,
                    result,
                    ctx,
                    EwiProcessor,
                    ObjectTaggingProvider,
                    createViewManager);
            }

            // The flag was set in BeforeChildren from the table scope.
            if (ctx.IsGlobalTemporaryTable)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TEMPORARY_TABLE_IS_GLOBAL);
            }

            if (rowidRebuildTable)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ADDITIONAL_COLUMN_SCROWID_RECONDITIONING_EXTERNAL_ORDERING_ENABLED);
            }

            if (originalSource is not null)
            {
                ReportRemovedCollations(originalSource, result, ctx);
            }

            // An oracle-loader external table gets an issue and is kept out of hybrid conversion.
            var oracleLoaderExternalTable = originalSource is not null && OraOracleLoaderExternalTableRecognizer.IsOracleLoaderExternalTable(originalSource);
            if (oracleLoaderExternalTable)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ORACLE_LOADER_EXTERNAL_TABLE);
            }

            // Hybrid conversion runs last, on the fully built and decorated result.
            if (!oracleLoaderExternalTable
                && HybridTableCreateTableConverter.TryConvert(result, migrationDataService, EwiProcessor, ctx, out SqlCreateTable convertedAsHybrid, SourceCalculator))
            {
                result = convertedAsHybrid;
            }

            // The flag is cleared here once the replacement is built.
            ctx.IsInCreateTable = false;
            return true;
        }

        /// <summary>
        /// Only runs with row-id conversion on and element-list content. A varchar column whose
        /// size precision is below 36 and that the registry selects becomes VARCHAR(36). For
        /// example VARCHAR(20) becomes VARCHAR(36), while VARCHAR(40) is left alone. The table
        /// symbol is null when there is no resolver.
        /// </summary>
        private ISqlTableContentsSource WidenAuditVarcharColumns(ISqlTableContentsSource content, SqlName tableName, OraToSnowContext ctx)
        {
            if (!conversionService.EnableRowIdConversion || content is not SqlTableElementList elementList)
            {
                return content;
            }

            ITableSymbol? tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(tableName);
            var widened = false;
            List<ISqlTableElement> transformed = [];
            foreach (ISqlTableElement element in elementList.TableElements)
            {
                if (element is SqlColumnDefinition columnDefinition
                    && columnDefinition.ColumnType.HasValue
                    && columnDefinition.ColumnType.Value.Value == SqlType.Varchar
                    && columnDefinition.ColumnType.Value.GetSize() is { } size
                    && size.Precision < 36
                    && rowIdLocatorTablesRegistry.ShouldWidenAuditVarchar(tableSymbol, columnDefinition.ColumnName.GetName(NameFormat.Full)))
                {
                    SqlDataType widenedType = Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                        Sql.DataTypeSize(Sql.LiteralPrecision(36)));
                    transformed.Add(columnDefinition.Copy(
                        columnName: null,
                        columnType: widenedType,
                        columnOptions: null,
                        trackerTokenSource: ctx));
                    widened = true;
                    continue;
                }

                transformed.Add(element);
            }

            // When no column matched, the same content instance is returned instead of a copy.
            return widened
                ? elementList.Copy(transformed, ctx)
                : content;
        }

        private void ReportRemovedCollations(SqlCreateTable originalNode, SqlCreateTable result, OraToSnowContext ctx)
        {
            // A default collation that is only stripped is reported like column-level
            // collations, with one generic issue. Other defaults get a named issue only when they
            // are not distributed to columns.
            var declaredCollationColumns = OraCollationClauses.DeclaresStrippedCollationColumn(originalNode);

            if (OraCollationClauses.TryGetDefaultCollationName(originalNode, out var defaultCollationName))
            {
                // A stripped default sets the flag, so only one generic issue is emitted even if
                // columns also declared collations.
                if (OraCollationMapper.Classify(defaultCollationName, out _) == OraCollationKind.Strip)
                {
                    declaredCollationColumns = true;
                }
                else if (!OraDefaultCollationDistribution.IsDistributed(originalNode, defaultCollationName))
                {
                    // The named issue carries the default collation name as its argument.
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CollationIgnoredSupplementalModeFormat, default, defaultCollationName);
                }
            }

            if (declaredCollationColumns)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CollationIgnoredSupplementalMode);
            }
        }

        /// <summary>
        /// Identifier delimiters are stripped from the full table name. An empty name skips the
        /// symbol lookup, and the registry then receives a null symbol. The option is added only
        /// when the registry reports the table as a base table for error logging.
        /// </summary>
        private void AddErrorLoggingOptionIfRequired(SqlCreateTable node, OraToSnowContext ctx, List<ISqlCreateTableOption> options)
        {
            var tableName = CommonUtils.StripIdentifierDelimiters(node.TableName.GetName(NameFormat.Full) ?? string.Empty);
            var ddlSymbol = string.IsNullOrEmpty(tableName) ? null : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(tableName);

            if (!errorTableRegistry.IsBaseTableForErrorLogging(ddlSymbol, tableName))
                return;

            options.Add(ErrorTableSelectUtils.BuildErrorLoggingOption());
        }

        /// <summary>
        /// Returns the input unchanged when foreign keys are kept or the content is not an element
        /// list. Otherwise each out-of-line referential constraint is removed and recorded in
        /// ctx.ForeignKeyConstraint under the table name, while other elements keep their order.
        /// For example, A, B, FK becomes A, B with FK recorded.
        /// </summary>
        private ISqlTableContentsSource ValidateContent(
            ISqlTableContentsSource nodeTableContentsSource,
            OraToSnowContext ctx,
            SqlName tableName,
            bool keepForeignKeys = false)
        {
            if (keepForeignKeys
                || nodeTableContentsSource is not SqlTableElementList tableElementList)
            {
                return nodeTableContentsSource;
            }

            var exists = false;
            List<ISqlTableElement> newTableElements = [];
            foreach (var element in tableElementList.TableElements)
            {
                if (element is not OraOutOfLineConstraintProperty constraint
                    || constraint.Item.Constraint.TableConstraint is not SqlReferentialConstraintDefinition)
                {
                    newTableElements.Add(element);
                    continue;
                }

                exists = true;
                ctx.ForeignKeyConstraint.Add(constraint, tableName);
            }

            // With no foreign key found, the original instance is returned rather than a copy.
            if (!exists)
            {
                return nodeTableContentsSource;
            }

            var replaceTableElementList = tableElementList.Copy(newTableElements, ctx);
            return replaceTableElementList;
        }
    }
}
