/*
 * Rewrites a parsed source-dialect CREATE TABLE statement into a target-dialect CREATE TABLE node,
 * and is registered through MEF composition as an exported replacer delegate. BeforeChildren
 * records per-table state on the shared context: the temporary and queue flags, the possibly
 * renamed table name, conversion resources and removed derived periods. NewNode reads that state
 * to build the replacement and attach issue decorations, and AfterChildren resets the table flags.
 * Along the way, table options are filtered, index and partition options become clustering and
 * unique constraints, and error-logging storage is appended for registered base tables. Because
 * these flags live on the shared context, the three hooks depend on running in that order for each
 * statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Teradata create table declaretion
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public partial class TdCreateTableReplacer : TdBaseTopLevelReplaceAstDelegate<SqlCreateTable, SqlCreateTable>
    {
        /// <summary>
        /// Optional renaming data; the import allows a default, so it can be null, and
        /// ObtainTableName checks it before use.
        /// </summary>
        private readonly RenamingDataObject RenamingData;
        /// <summary>
        /// Consulted to decide whether this table is the base of an error-logging table, which adds
        /// a storage option.
        /// </summary>
        private readonly ErrorTableNamesRegistry errorTableRegistry;
        private readonly IMigrationDataService migrationDataService;
        /// <summary>
        /// Supplies the conversion resources stored on the context for the current table.
        /// </summary>
        private readonly SfTableConversionProvider TableConversionProvider;

        [ImportingConstructor]
        public TdCreateTableReplacer(
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData,
            ErrorTableNamesRegistry errorTableRegistry,
            SfTableConversionProvider tableConversionProvider,
            IMigrationDataService migrationDataService)
        {
            RenamingData = renamingData;
            this.errorTableRegistry = errorTableRegistry;
            TableConversionProvider = tableConversionProvider;
            this.migrationDataService = migrationDataService;
        }

        /// <summary>
        /// Statements the parser marked as errors are left untouched.
        /// </summary>
        protected override bool IsApplicable(SqlCreateTable node, T12ToSnowReplacerContext ctx) => !node.IsError;

        protected override void BeforeChildren(SqlCreateTable node, T12ToSnowReplacerContext ctx)
        {
            // Stays set until AfterChildren clears it, so child replacers can tell they are inside
            // a CREATE TABLE.
            ctx.IsInCreateTable = true;
            // Captured before the children are processed; AfterChildren clears the pending
            // metadata unless ctx.IsInsideCallSysExecSql is set.
            ctx.CurrentSysExecSqlCtasMetadata = TdSysExecSqlCtasBodyRewriter.CaptureSourceCtas(node, ctx);
            if (node.TableStart is TdCreateTableStart tdCreateStart)
            {
                // True only when attributes exist and either the option-block form or the direct
                // scope form declares a global temporary scope; NewNode adds a warning from this
                // flag.
                ctx.IsGlobalTemporaryTable = tdCreateStart.Attributes.HasValue &&
                        (IsOptionGlobalTemporary(tdCreateStart) || IsScopeGlobalTemporary(tdCreateStart));
            }
            // True when any properties option wraps a queue option; a null sequence gives false.
            ctx.IsQueueTable = HasQueueOption(node.PropertiesOptions);

            // The name without its database namespace, replaced by the renaming target when one is
            // found.
            ctx.TableName = ObtainTableName(node.TableName.GetName(NameFormat.HideDatabaseNamespace), ctx);
            ctx.CurrentTableConversionResources = TableConversionProvider.GetTableConversionResources(node, ctx.TableAnalyzer);

            // Must run before NewNode, because AddDerivedPeriodRemovedNorvevex reads this list and then
            // clears it.
            CaptureRemovedDerivedPeriods(node, ctx);

            base.BeforeChildren(node, ctx);
        }

        protected override SqlCreateTable NewNode(SqlCreateTable node,T12ToSnowReplacerContext ctx)
        {
            // Inside a procedural block, the table is counted under the dynamic total on the
            // source calculator.
            if (ctx.IsEmbeddedInProceduralBlock)
            {
                SourceCalculator.Add("DynamicTotalTables");
            }

            // The builder starts empty; every part is filled from the original node or from the
            // conversions below.
            var createTableBuilder = new SqlCreateTable.Builder(null);
            List<string> commentList = new();
            SqlCreateTable result = null;
            try
            {
                // Must come first, because it sets the table start, name, contents and filtered
                // options that the following steps read or append to.
                CopyTdCreateTableParts(node, createTableBuilder, ctx);

                // Index and partition options become a CLUSTER BY option appended after the
                // options kept above; when none applies, clusterBy stays null and nothing is
                // added.
                TdToSnowTransformationUtilities.ProcessClusterBy(ObtainIndexOrPartitionNodes(node).ToSeq(), out var clusterBy, ctx);
                if (clusterBy != null) createTableBuilder.CreateTableOptions = createTableBuilder.CreateTableOptions.Append(clusterBy).ToSeq();
                // Unique indexes become table constraints appended to the contents, so the
                // contents must already have been copied.
                ProcessUniquePrimaryIndex(node, createTableBuilder, ctx, ref commentList);

                // Runs after clustering, so the storage option lands last in whichever option list
                // applies.
                AddErrorLoggingOptionToBuilderIfRequired(node, ctx, createTableBuilder);

                result = createTableBuilder.Build();
                result = CommentUtils.PreserveComments(node, result);
                // Each warning helper checks its own context flag and returns early when it is
                // unset; decorations go on the final built node, after comments are preserved.
                AddSetTableOptionWarning(ctx, ref result);
                AddGlobalTemporaryTableWarning(node, ctx, ref result);
                AddQueueTableWarning(ctx, ref result);
                AddCollationAtQueryLevelWarning(result, ctx);
                // Emits one issue per derived period captured in BeforeChildren, then empties that
                // list.
                AddDerivedPeriodRemovedNorvevex(ctx, ref result);

                if (!ctx.DisableTopologicalLevelReorder)
                {
                    // Copies the topological-level decoration onto the new node unless the context
                    // disables reordering.
                    PreserveTopologicalLevelDecoration(result, ctx);
                }

                // When the hybrid-table converter accepts the result, its output replaces the node
                // built so far; otherwise the built node is kept.
                if (HybridTableCreateTableConverter.TryConvert(result, migrationDataService, EwiProcessor, ctx, out var hybridResult, SourceCalculator))
                {
                    result = hybridResult;
                }
            }
            catch (Exception)
            {
                return result;
            }

            return result;
        }

        protected override void AfterChildren(SqlCreateTable node, T12ToSnowReplacerContext ctx)
        {
            // Clears per-table state so statements after this CREATE TABLE do not inherit it.
            ctx.IsInCreateTable = false;
            ctx.TableName = string.Empty;
            // Inside a sys-exec-sql call, the captured metadata is left pending instead of being
            // cleared here.
            if (ctx.IsInsideCallSysExecSql)
            {
                base.AfterChildren(node, ctx);
                return;
            }

            TdSysExecSqlCtasBodyRewriter.ClearPendingMetadata(ctx);
            base.AfterChildren(node, ctx);
        }

        private void AddGlobalTemporaryTableWarning(
            SqlCreateTable node,
            T12ToSnowReplacerContext ctx,
            ref SqlCreateTable result)
        {
            if (!ctx.IsGlobalTemporaryTable)
            {
                return;
            }

            // If query has `CREATE GLOBAL TEMPORARY` options present, then should use specific comment here
            if (node.TableStart is TdCreateTableStart tdCreateStart && tdCreateStart.Trace.HasValue)
            {
                // A present Trace marks the explicit global temporary syntax, which gets its own
                // issue; other global temporary forms get the volatile-table issue.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CreateGlobalTemporaryTableConversion);
            }
            // In other cases use default one
            else
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.VolatileTable);
            }
        }

        private void AddQueueTableWarning(
            T12ToSnowReplacerContext ctx,
            ref SqlCreateTable result)
        {
            if (!ctx.IsQueueTable)
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.QueueTable);
        }

        private void AddSetTableOptionWarning(T12ToSnowReplacerContext ctx, ref SqlCreateTable result)
        {
            if (!ctx.IsCreateSetTable)
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CreateSetTableWarning);
            // Reset so the warning is added once per set table.
            ctx.IsCreateSetTable = false;
        }

        // ─── CREATE TABLE Options with PERIOD column – derived period removal NORVEVEX ───

        private void CaptureRemovedDerivedPeriods(SqlCreateTable node, T12ToSnowReplacerContext ctx)
        {
            // Cleared first so periods from a previous table never carry into this one, even when
            // the method returns early.
            ctx.RemovedDerivedPeriods.Clear();

            // Without the period datatype setting, nothing is recorded and no removal issue is
            // raised.
            if (!ctx.UsePeriodDatatype)
            {
                return;
            }

            // Only an explicit column list can hold derived periods; an AS-subquery body yields
            // none.
            if (node.TableContentsSource.Value is not SqlTableElementList tableElements)
            {
                return;
            }

            foreach (var element in tableElements.TableElements)
            {
                // A derived period is recorded only when it is plain and both of its base column
                // names can be read; other derived periods are not recorded.
                if (element is TdDerivedPeriodColumn derivedPeriod
                    && TdDerivedPeriodUtils.IsPlainDerivedPeriod(derivedPeriod)
                    && TdDerivedPeriodUtils.TryGetBaseColumnNames(derivedPeriod, out var beginColumn, out var endColumn))
                {
                    // Stored as (period name, begin column, end column), the three arguments of
                    // the issue emitted later; a period p over columns a and b becomes (p, a, b).
                    ctx.RemovedDerivedPeriods.Add((
                        derivedPeriod.PeriodName.GetName(NameFormat.DotSeparatedIdentifiers),
                        beginColumn,
                        endColumn));
                }
            }
        }

        private void AddDerivedPeriodRemovedNorvevex(T12ToSnowReplacerContext ctx, ref SqlCreateTable result)
        {
            foreach (var (periodName, beginColumn, endColumn) in ctx.RemovedDerivedPeriods)
            {
                // Each tuple supplies the three message arguments, and default leaves the
                // preceding parameter at its default value.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DerivedPeriodAsDatatypeRemoved, default,
                    periodName, beginColumn, endColumn);
            }

            // Cleared so the next table starts empty, which complements the clear at capture time.
            ctx.RemovedDerivedPeriods.Clear();
        }

        /// <summary>
        /// CreateParts
        /// </summary>
        private void CopyTdCreateTableParts(SqlCreateTable origin, SqlCreateTable.Builder destinationBuilder,
            T12ToSnowReplacerContext ctx)
        {
            var tableStartBuilder = new SqlCreateTableStart.Builder(null);
            // OR REPLACE is added only outside native continue handler blocks; at depth 1 or more,
            // the table is created without it.
            if (ctx.NativeContinueHandlerBlockDepth == 0)
            {
                tableStartBuilder.OrReplace = Sql.OrReplace();
            }

            //table start node
            if (origin.TableStart is TdCreateTableStart tdCreateStart)
            {
                // Both attribute forms carry a table scope, but only the direct form also copies
                // its decorations onto the new scope, and only when that scope is non-null.
                if (tdCreateStart.Attributes.Value is TdCreateTableOptionScope tdScopeOptionBlock)
                {
                    tableStartBuilder.TableScope = tdScopeOptionBlock.TableScope.Value;
                }
                else if (tdCreateStart.Attributes.Value is TdCreateTableScopeOption tdScopeOptionDirect)
                {
                    tableStartBuilder.TableScope = tdScopeOptionDirect.TableScope.Value;
                    if (tableStartBuilder.TableScope != null)
                    {
                        ctx.CurrentItem.SourceBuilder.CopyDecorations(tableStartBuilder.TableScope, tdScopeOptionDirect, true);
                    }
                }
            }
            //Copy name table name
            destinationBuilder.TableName =
                CommentUtils.PreserveKeywordComments(
                    (origin.TableStart as TdCreateTableStart)?.Table,
                    origin.TableName);
            // Contents pass through unchanged here; unique-constraint handling may later replace
            // them.
            destinationBuilder.TableContentsSource = origin.TableContentsSource.Value;

            ProcessTableOptions(origin, destinationBuilder, ctx);

            // Built last so the scope and OR REPLACE settings made above are included.
            destinationBuilder.TableStart = tableStartBuilder.Build();
        }

        private void ProcessTableOptions(SqlCreateTable originalNode, SqlCreateTable.Builder builder,T12ToSnowReplacerContext ctx)
        {
            // Drops the options that ShouldPreserveTableOption rejects, keeping the original order
            // of the rest.
            var options = originalNode.CreateTableOptions
                .Where(option => ShouldPreserveTableOption(option, ctx))
                .ToList();

            // With an AS subquery body, the kept options go into the properties list, each cast to
            // the property type; plain tables use the options list, and both get object-tag
            // comments.
            if (originalNode.TableContentsSource.Value is SqlAsSubqueryClause)
            {
                var properties = options.Select(x => (ISqlCreateTableProperty)x).ToList();

                ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(properties, ctx);
                builder.PropertiesOptions = properties.ToSeq();
            }
            else
            {
                ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(options, ctx);
                builder.CreateTableOptions = options;
            }
        }

        private bool HasQueueOption(Sequence<ISqlCreateTableProperty> options)
        {
            if (options is null)
                return false;

            return options
                .Cast<TdCreateTableProperty>()
                .Any(item => item.TableOption is TdTableQueueOption);
        }

        private List<TdIndexDefinitionOrPartition> ObtainIndexOrPartitionNodes(SqlCreateTable node)
        {
            List<TdIndexDefinitionOrPartition> result = new ();
            // Collects the wrapped value of each index-or-partition option in declaration order,
            // for use in clustering.
            foreach (ISqlCreateTableOption option in node.CreateTableOptions)
            {
                if (option is TdIndexDefinitionOrPartitionOption indexOrPartition)
                {
                    result.Add(indexOrPartition.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Selects unique primary indexes and any index marked UNIQUE; non-unique primary indexes
        /// and plain indexes are skipped here.
        /// </summary>
        private void ProcessUniquePrimaryIndex(SqlCreateTable table, SqlCreateTable.Builder createTableBuilder,
            T12ToSnowReplacerContext ctx, ref List<string> commentList)
        {
            // Unique primary index and unique index become a unique constriant with table scope.
            foreach (var index in table.CreateTableOptions.Where(x =>
                         (x is TdIndexDefinitionOrPartitionOption option &&
                          (option.Value is TdPrimaryIndex || option.Value is TdIndex tdIndex &&
                              tdIndex.Unique.HasValue))))
            {
                // Each call reads the builder's current contents, so several unique indexes add
                // several constraints.
                ProcessIndex(createTableBuilder, index);
            }
        }

        private void ProcessIndex(SqlCreateTable.Builder createTableBuilder, ISqlCreateTableOption index)
        {
            var value = index as TdIndexDefinitionOrPartitionOption;
            var primaryIndex = value?.Value as TdPrimaryIndex;
            var uniqueIndex = value?.Value as TdIndex;

            // For a TdIndex the primary-index cast is null, so the first test passes, while a
            // primary index passes only when it is unique: PRIMARY INDEX (a) fails and UNIQUE
            // PRIMARY INDEX (a) passes.
            if (primaryIndex is null || primaryIndex.Unique.HasValue || uniqueIndex?.Unique.HasValue == true)
            {
                // Contents that are not an element list, such as an AS subquery, receive no
                // constraint.
                if (createTableBuilder.TableContentsSource is SqlTableElementList list)
                {
                    AppendIndexColumn(createTableBuilder, primaryIndex, uniqueIndex, list);
                }
            }
        }

        private void AppendIndexColumn(SqlCreateTable.Builder createTableBuilder, TdPrimaryIndex primaryIndex,
            TdIndex uniqueIndex, SqlTableElementList list)
        {
            // Unique index columns take precedence; since the option value has only one type, at
            // most one of the two casts is non-null.
            var columnNames = uniqueIndex?.IndexColumns.ColumnNames ?? primaryIndex?.IndexColumns.ColumnNames;
            if (columnNames is not null)
            {
                // Parentheses are emitted when either source index wrote its column list in
                // parentheses.
                var wasSourceWrappedInParenthesis = primaryIndex?.IndexColumns.Lpar is not null ||
                                                    uniqueIndex?.IndexColumns.Lpar is not null;
                createTableBuilder.TableContentsSource = AppendColumnNamesToTableElementList(columnNames, list.TableElements, wasSourceWrappedInParenthesis);
            }
        }

        private SqlTableElementList AppendColumnNamesToTableElementList(
            Sequence<SqlName, SqlComma> columnNames,
            Sequence<ISqlTableElement, SqlComma> tableElement,
            bool hasParenthesis)
        {
            var itemList = tableElement.ToList();
            var columnNamesList = ToColumnNameElement(columnNames);
            // Builds UNIQUE (columns), with the same flag controlling both the left and the right
            // parenthesis.
            var uniqueConstraintInner = Sql.UniqueConstraintDefinition(
                Sql.Unique(),
                hasParenthesis,
                columnNamesList.ToSeq<SqlColumnNameElement, SqlComma>(),
                rpar: hasParenthesis);
            var uniqueConstraint = Sql.TableConstraintDefinition(uniqueConstraintInner);
            // The constraint follows all existing elements, and a new list is built rather than
            // changing the original sequence.
            itemList.Add(uniqueConstraint);
            return Sql.TableElementList(itemList.ToSeq<ISqlTableElement, SqlComma>());
        }

        private List<SqlColumnNameElement> ToColumnNameElement(Sequence<SqlName, SqlComma> columnNames)
        {
           return columnNames.Select(item => {
                return Sql.ColumnNameElement(item);
            }).ToList();
        }

        private void AddErrorLoggingOptionToBuilderIfRequired(SqlCreateTable node, T12ToSnowReplacerContext ctx, SqlCreateTable.Builder builder)
        {
            var tableName = ctx.TableName;
            // Delimiters are stripped so quoted and unquoted spellings match; a null name becomes
            // empty, and an empty key skips the symbol lookup.
            var strippedKey = CommonUtils.StripIdentifierDelimiters(node.TableName.GetName(NameFormat.Default) ?? string.Empty);
            var tableSymbol = string.IsNullOrEmpty(strippedKey) ? null
                : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(strippedKey);

            // Checked with both the renamed table name and the stripped original, so a
            // registration under either one matches.
            bool isBaseTable = errorTableRegistry.IsBaseTableForErrorLogging(tableSymbol, tableName) ||
                               errorTableRegistry.IsBaseTableForErrorLogging(tableSymbol, strippedKey);
            if (!isBaseTable)
            {
                return;
            }

            var storageOption = ErrorTableSelectUtils.BuildErrorLoggingOption();
            // Same placement rule as ProcessTableOptions: the properties list for an AS subquery
            // and the options list otherwise, each starting empty when null.
            if (node.TableContentsSource.Value is SqlAsSubqueryClause)
            {
                var properties = builder.PropertiesOptions?.ToList()
                                    ?? new List<ISqlCreateTableProperty>();
                properties.Add(storageOption);
                builder.PropertiesOptions = properties.ToSeq();
            }
            else
            {
                var options = builder.CreateTableOptions?.ToList()
                                    ?? new List<ISqlCreateTableOption>();
                options.Add(storageOption);
                builder.CreateTableOptions = options.ToSeq();
            }
        }

        // Function to get the name of the table creation
        private string ObtainTableName(string nodeName, T12ToSnowReplacerContext context)
        {
            string resultName = string.Empty, sourceName;
            // Renaming applies only when the data exists, ShouldApply is true, and the lookup
            // succeeds.
            if (RenamingData?.ShouldApply == true && RenamingData.TrySearchInTables(nodeName, context, out sourceName))
            {
                resultName = sourceName;
            }

            // Falls back to the original name when no rename was found or the found name was
            // empty.
            return !string.IsNullOrEmpty(resultName) ? resultName : nodeName;
        }

        #region Temporary table

        /// <summary>
        /// Only temporary scopes can report global temporary; any other scope, including null,
        /// gives false.
        /// </summary>
        private bool IsGlobalTemporary(SqlTableScope node) => node is SqlTemporaryScope tempScope && tempScope.IsGlobalTemporary();

        private bool IsScopeGlobalTemporary(TdCreateTableStart tdCreateStart)
        {
            return tdCreateStart.Attributes.Value is TdCreateTableScopeOption tdScopeOptionDirect
                ? IsGlobalTemporary(tdScopeOptionDirect.TableScope.Value)
                : false;
        }

        private bool IsOptionGlobalTemporary(TdCreateTableStart tdCreateStart)
        {
            return tdCreateStart.Attributes.Value is TdCreateTableOptionScope tdScopeOptionBlock
                ? IsGlobalTemporary(tdScopeOptionBlock.TableScope.Value)
                : false;
        }

        #endregion Temporary table

        private bool ShouldPreserveTableOption(ICompound node, T12ToSnowReplacerContext ctx)
        {
            // An option recognized by TryGetIdentNameOption is kept outside sys-exec-sql calls and
            // dropped inside them.
            if (TdSysExecSqlCtasBodyRewriter.TryGetIdentNameOption(node, out _))
            {
                return !ctx.IsInsideCallSysExecSql;
            }

            // Wrappers recurse into their value; unique primary indexes and every TdIndex are
            // dropped, while non-unique primary indexes and all other options are kept, and the
            // unique ones reappear as constraints.
            return node switch
            {
                TdIndexDefinitionOrPartitionOption wrapper => ShouldPreserveTableOption(wrapper.Value, ctx),
                TdPrimaryIndex primaryIndex => !primaryIndex.Unique.HasValue,
                TdIndex => false,
                _ => true
            };
        }

        private void AddCollationAtQueryLevelWarning(SqlCreateTable result, T12ToSnowReplacerContext context)
        {
            if (!context.TableHasQueryLevelCollation)
            {
                return;
            }

            // Cleared before decorating, so the warning is added once per table.
            context.TableHasQueryLevelCollation = false;
            this.EwiProcessor.AddEwiDecoration(result, context, IssueName.QueryLevelCollationConvertedToColumnLevel);
        }
    }
}
