/*
 * Converts a T-SQL or Sy CREATE TABLE node into its Snowflake form as an exported AST delegate.
 * BeforeChildren sets create-table flags on the shared context and works out whether the table is
 * temporary or global temporary, and AfterChildren clears those flags. ReplaceTopLevel builds the
 * new table through ProcessTableResult and then applies the remaining steps in order: moving
 * unsupported computed columns into a view, adding issue decorations, hybrid-table conversion and
 * recording defaults for later ALTER statements. ProcessTableResult chooses between OR REPLACE and
 * IF NOT EXISTS, renames the table, rewrites inline UNIQUE constraints as table constraints,
 * merges deferred hybrid constraints and adds CLUSTER BY and tag options. Several steps read
 * ctx.OriginalNode, the node before transformation, to find decorations recorded by earlier
 * passes.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using SelveDor.Lineage;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Tables;

/// <summary>
/// Exported under two keys, so one delegate serves both source dialects. The three optional imports
/// default to null. When unsupportedComputedColumnHelper is null, ReplaceTopLevel skips the
/// computed-column view step entirely.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlCreateTableReplacer(
    ITSqlCrossFileDefaultConstraintIndex crossFileDefaults,
    ITSqlTemporaryComputedColumnViewBuilder temporaryComputedColumnViewBuilder,
    [Import("TSql->Snow", AllowDefault = true)]
    IUnsupportedComputedColumnHelper unsupportedComputedColumnHelper = null,
    [Import(AllowDefault = true)]
    ICreateViewManager createViewManager = null,
    [Import(AllowDefault = true)]
    IMigrationDataService migrationDataService = null)
    : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateTable, SqlCreateTable, CreateTableContextStruct>
{
    protected override void BeforeChildren(SqlCreateTable node, TSqlToSnowContext ctx, ref CreateTableContextStruct localCtx)
    {
        ctx.IsInCreateTable = true;
        // Square brackets are removed from the whole name, so a name like [dbo].[T] is stored as
        // dbo.T.
        ctx.CreateTableTarget = node.TableName.GetName(NameFormat.Default).Replace("[", string.Empty)
            .Replace("]", string.Empty);

        var originalName = node.TableName;
        // Runs before the base call and before IsTemporal is derived below, and may already set
        // flags on localCtx from the table name.
        TSqlToSnowTransformationUtilities.CheckTemporaryTable(originalName, ref localCtx);

        base.BeforeChildren(node, ctx, ref localCtx);

        // A table counts as global temporary if either the name check or the table scope says so.
        // The scope is tested only when a scope is present.
        ctx.IsGlobalTemporaryTable = TSqlToSnowTransformationUtilities.IsGlobalTemporaryTable(originalName) ||
                                     node.TableStart is SqlCreateTableStartBase { TableScope.HasValue: true } tableStart &&
                                     IsGlobalTemporary(tableStart.TableScope.Value);

        // The |= keeps any true value set earlier by CheckTemporaryTable. Only a temporary scope
        // with no keyword or with LOCAL sets it. A GLOBAL scope leaves IsTemporal false, so such
        // tables are emitted without TEMPORARY and are flagged with TempTableAsPermTable in
        // ReplaceTopLevel.
        localCtx.IsTemporal |=
            node.TableStart is SqlCreateTableStartBase
            {
                TableScope.HasValue: true,
                TableScope.Value: SqlTemporaryScope
                {
                    Keyword.Value: null or SqlLocalGlobalKeyword { Kind: Miberia.AnsiSql.AST.Keyword.Local }
                }
            };
    }

    protected override void AfterChildren(SqlCreateTable node, TSqlToSnowContext ctx,
        ref CreateTableContextStruct localCtx)
    {
        // Resetting after the children are processed stops later statements from being treated as
        // part of this CREATE TABLE.
        ctx.IsInCreateTable = false;
        ctx.CreateTableTarget = string.Empty;
    }

    protected override bool ReplaceTopLevel(
        SqlCreateTable node,
        TSqlToSnowContext ctx,
        ref CreateTableContextStruct localCtx,
        out SqlCreateTable result)
    {
        if (ctx.IsEmbeddedInProceduralBlock)
        {
            // A table created inside a procedural block is counted under the DynamicTotalTables
            // metric.
            SourceCalculator.Add("DynamicTotalTables", 1, false);
        }

        // original is null when there is no pre-transform CREATE TABLE. In that case the metrics,
        // the view stripping and the defaults recording below are all skipped.
        var original = ctx.OriginalNode as SqlCreateTable;
        result = ProcessTableResult(node, ctx, ref localCtx);
        if (original != null)
        {
            SqlUnsupportedComputedColumnHelper.CountVirtualColumnMetrics(original, ctx.ItemInstance, SourceCalculator);
        }
        if (original != null && unsupportedComputedColumnHelper != null)
        {
            // Holds the reference from before stripping. The reference comparison further down
            // uses it to detect whether any columns were moved out.
            var afterColumnMove = result;
            // The temporary-table view builder is used only when the table is a candidate and this
            // node is its own statement. Every other case goes through the helper, which registers
            // the view through createViewManager.
            if (TSqlTemporaryComputedColumnView.IsCandidate(original, ctx) && IsOwnStatement(node, original, ctx))
            {
                result = temporaryComputedColumnViewBuilder.StripUnsupportedColumns(
                    original, result, ctx, out var view);
                TSqlTemporaryComputedColumnView.RecordCreation(original, result, view, ctx);
            }
            else
            {
                result = unsupportedComputedColumnHelper.StripUnsupportedColumnsAndRegisterView(
                original, result, ctx, EwiProcessor, ObjectTaggingProvider, createViewManager);
                if (TSqlNameProvider.IsTemporaryTableName(original.TableName))
                {
                    // Temporary tables handled by the helper are still recorded, but with no view.
                    TSqlTemporaryComputedColumnView.RecordCreation(original, result, null, ctx);
                }
            }
            if (result != afterColumnMove)
            {
                ReportOptionsOfColumnsMovedToView(original, result, ctx);
            }
        }

        if (ctx.IsGlobalTemporaryTable)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.TempTableAsPermTable);
        }

        // Looks up the last name part of the original table (or of the node, if there is no
        // original) in the session table scope.
        if (ctx.SessionTableScope.IsCreationMarked((original ?? node).TableName.Names.LastOrDefault()))
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SessionTableDependencyCreationSedDdlModified);
        }

        // When the table qualifies as a hybrid table, TryConvert returns a replacement, and that
        // replacement is what gets recorded below.
        if (HybridTableCreateTableConverter.TryConvert(
                result, migrationDataService, EwiProcessor, ctx, out var convertedResult, SourceCalculator))
        {
            result = convertedResult;
        }

        // Defaults are recorded only for CREATE TABLE statements that sit directly in a batch and
        // not in a procedural block.
        if (original is not null && !ctx.IsEmbeddedInProceduralBlock && IsBatchStatement(node, original, ctx))
        {
            var createTableDefaults = RecordCreateTable(result, ctx);
            AddDefaultsFromOtherFiles(original, createTableDefaults, ctx);
        }

        return true;
    }

    private static bool IsBatchStatement(SqlCreateTable node, SqlCreateTable original, TSqlToSnowContext ctx)
    {
        // Takes the Statement of the nearest TSqlsStat ancestor. It is compared against both nodes
        // because that ancestor may still hold either the transformed node or the original.
        var owner = ctx.GetParents().FirstOfType<TSqlsStat>(ctx)?.Statement;
        return ReferenceEquals(owner, node) || ReferenceEquals(owner, original);
    }

    private static CreateTableDefaultConstraints RecordCreateTable(SqlCreateTable result, TSqlToSnowContext ctx)
    {
        // The key is built from the converted table name, not the source name. A missing or null
        // entry is replaced by an empty DefaultConstraintInfo before the table is added.
        var tableKey = result.TableName.GetName(NameFormat.Default);
        if (!ctx.AlterWithDefaults.TryGetValue(tableKey, out var defaultConstraintInfo) || defaultConstraintInfo == null)
        {
            defaultConstraintInfo = new DefaultConstraintInfo([]);
            ctx.AlterWithDefaults[tableKey] = defaultConstraintInfo;
        }
        return defaultConstraintInfo.AddCreateTable(result, ctx.CurrentUseDatabaseName);
    }

    private void AddDefaultsFromOtherFiles(SqlCreateTable original, CreateTableDefaultConstraints createTableDefaults,
        TSqlToSnowContext ctx)
    {
        // Needs both a resolved table symbol and a source builder, because the builder's Name is
        // used to exclude this file. If either is missing, nothing is added.
        var tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(original.TableName);
        if (tableSymbol is null || ctx.ItemInstance is not AstSourceBuilder source)
        {
            return;
        }
        var defaults = crossFileDefaults.GetDefaultsFromOtherFiles(tableSymbol, source.Name);
        if (defaults.Count == 0)
        {
            return;
        }
        // One embedded transformer is shared by every default. Each default's definition is
        // transformed as an ALTER TABLE default on its original target, and the results are
        // appended to this table's OtherFileDefaultConstraints.
        var alterDefaultsTransformer = new TSqlEmbeddedTransformer<TSqlToSnowContext>(ctx);
        foreach (var defaultConstraint in defaults)
        {
            createTableDefaults.OtherFileDefaultConstraints.AddRange(
                alterDefaultsTransformer.TransformAlterTableDefault(
                    defaultConstraint.Definition, defaultConstraint.AlterTableTarget, ctx));
        }
    }

    private static bool IsOwnStatement(SqlCreateTable node, SqlCreateTable original, TSqlToSnowContext ctx)
    {
        var parents = ctx.GetParents();
        // Prefers the nearest TSqlStat ancestor's Stat and falls back to the nearest TSqlsStat's
        // Statement when there is no TSqlStat.
        object owner = (object)parents.FirstOfType<TSqlStat>(ctx)?.Stat
                    ?? parents.FirstOfType<TSqlsStat>(ctx)?.Statement;
        return ReferenceEquals(owner, node) || ReferenceEquals(owner, original);
    }

    private bool IsGlobalTemporary(SqlTableScope node)
    {
        return node is SqlTemporaryScope SqlTemporaryScope && SqlTemporaryScope.IsGlobalTemporary();
    }

    private SqlCreateTable ProcessTableResult(SqlCreateTable node, TSqlToSnowContext ctx,
        ref CreateTableContextStruct localCtx)
    {
        var start = node.TableStart as SqlCreateTableStart;
        // Exactly one of OR REPLACE and IF NOT EXISTS is emitted. If the source already had IF NOT
        // EXISTS, or decorations on the node or the original ask for it, orReplace is null and IF
        // NOT EXISTS is used. Otherwise the result is CREATE OR REPLACE.
        var orReplace = (start?.IfNotExists.HasValue ?? false) ||
                        TSqlDecorations.ShouldAddIfNotExists(node, ctx.ItemInstance) ||
                        ctx.OriginalNode is SqlCreateTable original &&
                        TSqlDecorations.ShouldAddIfNotExists(original, ctx.ItemInstance)
            ? null
            : Sql.OrReplace();
        var ifNotExists = orReplace == null ? Sql.IfNotExists(true) : null;
        // A locally temporary source becomes a TEMPORARY table.
        var newStart = Sql.CreateTableStart(
            orReplace,
            localCtx.IsTemporal ? Sql.TemporaryScope(TempOrTemporaryKeyword.Temporary, null) : null,
            ifNotExists
        );

        // The database and schema resolved here, which depend on whether the table is temporary,
        // decide how the new name is qualified.
        TSqlNameProvider.GetProcessedNameResultForTables(ctx, node.TableName, out var targetDatabase,
            out var targetSchema, localCtx.IsTemporal);
        var newName =
            TSqlNameProvider.ForContext(ctx, targetDatabase, targetSchema, ctx.UseExistingNameQualification)
                .GetNewName(node.TableName);

        var tableContented = node.TableContentsSource.Value;
        // The order matters. Inline UNIQUE column constraints are rewritten first, then UNIQUE
        // options of computed columns, and deferred hybrid constraints are appended last.
        var nodeTableContentsSource = NormalizeTableElementSeparators(tableContented);
        nodeTableContentsSource = MoveComputedColumnUniqueToTableConstraints(nodeTableContentsSource, ctx);

        var inOutOriginal = ctx.OriginalNode as SqlCreateTable;
        if (inOutOriginal != null)
        {
            nodeTableContentsSource = MergeDeferredHybridConstraints(nodeTableContentsSource, inOutOriginal, ctx);
        }

        SqlCreateTable result;
        // For CREATE TABLE AS SELECT, CLUSTER BY and the tag comment go into a new property list
        // and the original options are passed through unchanged. Otherwise they are appended to a
        // copy of the table options.
        if (nodeTableContentsSource is SqlAsSubqueryClause)
        {
            var createTableProperties = new List<ISqlCreateTableProperty>();
            AddClusterByIfExistsDecoration(node, ctx, createTableProperties);
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption<ISqlCreateTableProperty>(createTableProperties, ctx);

            result = Sql.CreateTable(newStart, newName, createTableProperties, nodeTableContentsSource,
                node.CreateTableOptions);
        }
        else
        {
            var createTableOptions = node.CreateTableOptions.ToList();
            AddClusterByIfExistsDecoration(node, ctx, createTableOptions);
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(createTableOptions, ctx);

            result = Sql.CreateTable(newStart, newName, null, nodeTableContentsSource, createTableOptions);
        }

        return result;
    }

    // Adds the CLUSTER BY that the clustered-index preprocess recorded on the source table.
    private void AddClusterByIfExistsDecoration<T>(SqlCreateTable node, TSqlToSnowContext ctx, List<T> options)
    {
        // Prefers the original node because that is where the clustered-index preprocess recorded
        // the columns.
        var columns = TSqlDecorations.GetColumnsWithClusterBy(ctx.OriginalNode as SqlCreateTable ?? node, ctx.ItemInstance);
        if (columns.Count > 0)
        {
            // The cast through object lets one generic method add the clause to either a property
            // list or an option list. For columns a and b, it builds one comma-separated CLUSTER
            // BY list of a and b.
            options.Add((T)(object)Sql.ClusterBy(Sql.Cluster(), true, Sequence.Create<SqlExpr, SqlComma>(
                columns.Select(c => (SqlExpr)Sql.SingleNameExpr(Sql.Ident(c))).ToArray()), true));
        }
    }

    private void ReportOptionsOfColumnsMovedToView(
        SqlCreateTable originalNode,
        SqlCreateTable result,
        TSqlToSnowContext ctx)
    {
        // Only a column-list source can have computed columns moved to a view, so any other source
        // reports nothing.
        if (originalNode.TableContentsSource.Value is not SqlTableElementList originalElements)
        {
            return;
        }

        // Names are quoted the same way on both sides and compared with IdentifierComparer, so a
        // recorded name and a column name match even when written in different forms.
        var movedColumnNames = Decorations.GetUnsupportedComputedColumnsWithReasons(originalNode, ctx.ItemInstance)
            .Select(column => TSqlNonAsciiIdentReplacer.QuoteIfRequired(column.Item1))
            .ToHashSet(TSqlSystemTablesUtilities.IdentifierComparer);

        foreach (var originalColumn in originalElements.TableElements.OfType<SqlColumnDefinition>()
                     .Where(column => !column.IsError))
        {
            var columnName = originalColumn.ColumnName.GetName(NameFormat.Default);
            if (!movedColumnNames.Contains(TSqlNonAsciiIdentReplacer.QuoteIfRequired(columnName)))
            {
                continue;
            }

            var removedOptions = TSqlComputedColumnDefinitionReplacer.GetRemovedOptionNames(originalColumn);
            // One issue is added per moved column that lost options, and it lists the removed
            // option names joined with a comma and a space.
            if (removedOptions is { Count: > 0 })
            {
                EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.ComputedColumnNonComputedAttributeRemoved,
                    CommentPos.None,
                    string.Join(", ", removedOptions),
                    columnName);
            }
        }
    }

    /// <summary>
    /// Moves inline UNIQUE constraints of computed columns to table-level UNIQUE constraints.
    /// </summary>
    private static ISqlTableContentsSource MoveComputedColumnUniqueToTableConstraints(
        ISqlTableContentsSource contents,
        TSqlToSnowContext ctx)
    {
        // Sources other than a column list, such as AS SELECT, are returned unchanged.
        if (contents is not SqlTableElementList tableElementList)
        {
            return contents;
        }

        var tableElements = new List<ISqlTableElement>();
        var extractedConstraints = new List<ISqlTableElement>();

        foreach (var element in tableElementList.TableElements)
        {
            // Only the first UNIQUE option of a computed column is taken. Once one is found, that
            // UNIQUE is removed from the column and its other options are kept.
            if (element is not SfComputedColumnDefinition computedColumn ||
                computedColumn.ColumnOption?.OfType<SqlUniqueColumnConstraint>().FirstOrDefault() is not { } unique)
            {
                tableElements.Add(element);
                continue;
            }

            // ReferenceEquals removes only the UNIQUE instance that was found, so any other UNIQUE
            // options stay on the column. Decorations are then copied so that later lookups on the
            // new column still find them.
            var newComputedColumn = computedColumn.Copy(
                columnOption: Sequence.Create(computedColumn.ColumnOption
                    .Where(option => !ReferenceEquals(option, unique)).ToList()),
                trackerTokenSource: ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(newComputedColumn, computedColumn);
            tableElements.Add(newComputedColumn);

            // The new table-level constraint lists only the computed column itself.
            var uniqueConstraint = TSqlEmit.Instance.UniqueConstraintDefinition(
                unique.Unique,
                null,
                true,
                Sequence.Create<SqlColumnNameElement, SqlComma>(Sql.ColumnNameElement(computedColumn.ColumnName)),
                null,
                true,
                null,
                null);

            extractedConstraints.Add(Sql.TableConstraintDefinition(
                uniqueConstraint,
                unique.NameDefinition.Value,
                null));
        }

        // If nothing was moved, the same contents object is returned, so its reference is
        // unchanged.
        if (extractedConstraints.Count == 0)
        {
            return contents;
        }

        return tableElementList.Copy(
            Sequence.Create<ISqlTableElement, SqlComma>(tableElements.Concat(extractedConstraints).ToArray()),
            trackerTokenSource: ctx);
    }

    private static ISqlTableContentsSource MergeDeferredHybridConstraints(
        ISqlTableContentsSource contents,
        SqlCreateTable original,
        TSqlToSnowContext ctx)
    {
        // These are the table constraints that the hybrid ALTER preprocess deferred onto the
        // original node. With none, or with a non-list source, the contents pass through
        // unchanged.
        var constraints = TSqlHybridAlterConstraintDecorations.GetHybridDeferredTableConstraints(original, ctx.ItemInstance);
        if (constraints.Count == 0 || contents is not SqlTableElementList tableElementList)
        {
            return contents;
        }

        var tableElements = tableElementList.TableElements
            .Concat(constraints.Select(constraint => ForHybridCreate(constraint, ctx)))
            .ToList();

        return tableElementList.Copy(Sequence.Create<ISqlTableElement, SqlComma>(tableElements), trackerTokenSource: null);
    }

    private static ISqlTableElement ForHybridCreate(
        SqlTableConstraintDefinition constraint,
        TSqlToSnowContext ctx)
    {
        // A UNIQUE constraint is rebuilt with a null second argument while keeping its
        // parentheses, column list and overlaps part. Any other constraint is copied with its
        // first argument set to null.
        return constraint.TableConstraint is TSqlUniqueConstraintDefinition unique
            ? constraint.Copy(
                tableConstraint: TSqlEmit.Instance.UniqueConstraintDefinition(
                    unique.Unique,
                    null,
                    unique.Lpar.HasValue,
                    unique.ColumnList,
                    unique.OverlapsSpecification.Value,
                    unique.Rpar.HasValue),
                trackerTokenSource: ctx)
            : constraint.Copy(null, trackerTokenSource: ctx);
    }

    private ISqlTableContentsSource NormalizeTableElementSeparators(ISqlTableContentsSource nodeTableContentsSource)
    {
        // Only a T-SQL element list is rewritten. Any other source is returned as it is.
        if (nodeTableContentsSource is not TSqlTableElementList nodeTableElementList)
        {
            return nodeTableContentsSource;
        }

        var tableElements = Sequence.Create<ISqlTableElement, SqlComma>(ExtractColumnLevelTableConstraints(nodeTableElementList.TableElements.ToList()));
        // Sequence.Create rebuilds the comma separators between the new list of elements.
        return nodeTableElementList.Copy(tableElements, null);
    }

    /// <summary>
    /// For example, a column declared as "a INT UNIQUE (a)" becomes the column "a INT" followed by
    /// a table constraint UNIQUE (a). Other elements keep their order.
    /// </summary>
    private List<ISqlTableElement> ExtractColumnLevelTableConstraints(List<ISqlTableElement> tableElements)
    {
        var result = new List<ISqlTableElement>();

        foreach (var element in tableElements)
        {
            // Elements that are not columns, and columns with no options, are kept as they are.
            if (element is not SqlColumnDefinition col || col.ColumnOptions == null)
            {
                result.Add(element);
                continue;
            }

            var extractedConstraints = new List<TSqlUniqueColumnConstraint>();
            var remainingOptions = new List<ISqlColumnDefinitionOption>();

            foreach (var option in col.ColumnOptions)
            {
                // Only UNIQUE options that carry a non-empty column list are extracted. Any other
                // option stays on the column.
                if (option is TSqlUniqueColumnConstraint constraint && CanBeExtractedAsTableConstraint(constraint))
                {
                    extractedConstraints.Add(constraint);
                    continue;
                }
                remainingOptions.Add(option);
            }

            if (extractedConstraints.Count == 0)
            {
                result.Add(element);
                continue;
            }

            // If any exception is thrown while copying or building constraints, the code falls
            // back to adding the unmodified element.
            try
            {
                var newColumn = col.Copy(columnOptions: Sequence.Create(remainingOptions));
                result.Add(newColumn);

                foreach (var constraint in extractedConstraints)
                {
                    var colNames = constraint.ColumnNameList.Value.ColumnNames
                        .Select(name => Sql.ColumnNameElement(name)).ToList();
                    // The keyword, WITH part and value are carried over when present. The column
                    // list is always written with parentheses.
                    var uniqueConstraintDef = TSqlEmit.Instance.UniqueConstraintDefinition(
                        constraint.Unique,
                        constraint.Keyword.HasValue ? constraint.Keyword.Value : null,
                        true,
                        Sequence.Create<SqlColumnNameElement, SqlComma>(colNames), null, true,
                        constraint.WithNode.HasValue ? constraint.WithNode.Value : null,
                        constraint.Value.HasValue ? constraint.Value.Value : null);

                    result.Add(Sql.TableConstraintDefinition(
                        uniqueConstraintDef,
                        constraint.NameDefinition.HasValue ? constraint.NameDefinition.Value : null,
                        null));
                }
            }
            catch (Exception)
            {
                result.Add(element);
            }
        }

        return result;
    }

    private bool CanBeExtractedAsTableConstraint(TSqlUniqueColumnConstraint constraint)
    {
        // A UNIQUE option with no column list, or with a null or empty one, cannot be extracted.
        return constraint.ColumnNameList.HasValue && constraint.ColumnNameList.Value.ColumnNames is not null && constraint.ColumnNameList.Value.ColumnNames.Any();
    }
}
