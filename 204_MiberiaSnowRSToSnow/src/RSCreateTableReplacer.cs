/*
 * Converts a Redshift CREATE TABLE into its Snowflake form in one top-level replacement, bracketed
 * by hooks that set and clear context flags. BeforeChildren marks the context as inside a CREATE
 * TABLE and, for Redshift contexts, records whether the hybrid-table converter will handle the
 * table. FoldTrailingConstraints reads that flag during ReplaceTopLevel, and ExitNode clears it
 * afterwards. ReplaceTopLevel turns sort-key columns into a CLUSTER BY option, folds trailing
 * constraints into the element list and adapts CTAS subquery grouping. It then adds temporary
 * scope where needed, attaches tagging comments and finally tries a hybrid-table conversion.
 */
namespace Miberia.Snow.RSToSnow;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.RS.Script.Ast;
using Miberia.RS.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;

/// <summary>
/// Handles top-level CREATE TABLE conversion for Redshift migration.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCreateTableReplacer : BaseTopLevelReplaceAstDelegate<SqlCreateTable, SqlCreateTable, ToSnowContext>
{
    /// <summary>
    /// Imported with AllowDefault, so it can be null; every use goes through the null-conditional
    /// operator.
    /// </summary>
    private readonly ISqlObjectTaggingUtils ObjectTaggingUtils;

    private readonly IMigrationDataService MigrationDataService;

    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    [ImportingConstructor]
    public RSCreateTableReplacer(
        [Import(AllowDefault = true)] ISqlObjectTaggingUtils objectTaggingUtils,
        IMigrationDataService migrationDataService
    )
    {
        this.ObjectTaggingUtils = objectTaggingUtils;
        this.MigrationDataService = migrationDataService;
    }

    /// <summary>
    /// Runs before replacing the CreateTable node
    /// </summary>
    protected override void BeforeChildren(SqlCreateTable node, ToSnowContext ctx)
    {
        ctx.IsInCreateTable = true;

        if (ctx is RSToSnowContext rsCtx)
        {
            // Computed before children and the replacement run, because FoldTrailingConstraints
            // needs it to decide whether foreign keys stay active or are commented out.
            rsCtx.KeepCreateTableForeignKeys = HybridTableCreateTableConverter.WillConvert(
                node,
                MigrationDataService,
                ctx);
        }
    }

    /// <summary>
    /// Runs after replacing the CreateTable node
    /// </summary>
    protected override void AfterChildren(SqlCreateTable node, ToSnowContext ctx)
    {
        ctx.IsInCreateTable = false;
    }

    /// <summary>
    /// Runs after ReplaceTopLevel, whose FoldTrailingConstraints still reads the flag.
    /// </summary>
    protected override void ExitNode(SqlCreateTable node, ToSnowContext ctx)
    {
        if (ctx is RSToSnowContext rsCtx)
        {
            // Cleared here rather than in AfterChildren, so the flag stays set while
            // ReplaceTopLevel runs and cannot leak into a later CREATE TABLE.
            rsCtx.KeepCreateTableForeignKeys = false;
        }

        base.ExitNode(node, ctx);
    }

    protected override bool ReplaceTopLevel(SqlCreateTable node, ToSnowContext ctx, out SqlCreateTable result)
    {
        List<ISqlCreateTableOption> mergedCreateTableOptions = new();

        IList<SqlName> columnWithSortKey = RSDecorations.GetColumnWithSortkey(node, ctx.ItemInstance);

        // When sort-key columns are found, a CLUSTER BY clause is built from them and tagged with
        // the cluster-keys issue. It is added before the node's own options, so it comes first in
        // the merged list.
        if (columnWithSortKey.Count > 0)
        {
            var clusterByClause = RSSortkeyUtils.createClusterByClause(columnWithSortKey, ctx);
            EwiProcessor.AddEwiDecoration(clusterByClause, ctx, IssueName.RsCtasClusterKeysNotSupported);
            mergedCreateTableOptions.Add(clusterByClause);
        }

        mergedCreateTableOptions.AddRange(node.CreateTableOptions);

        ISqlTableContentsSource tableContentsSource = node.TableContentsSource.Value;

        // Fold RS trailing constraints into the table element list.
        if (tableContentsSource is RSTableElementListWithTrailingConstraints rsTableElementListWithTrailingConstraints)
        {
            // Trailing constraints are merged into a plain element list here, before the closing
            // comma is stripped, so the stripping sees the final element list.
            tableContentsSource = FoldTrailingConstraints(rsTableElementListWithTrailingConstraints, ctx);
        }

        // Remove the closing separator (comma) of the columns in this CREATE TABLE statement.
        tableContentsSource = TableContentsReplacer.RemoveColumnsClosingSeparator(tableContentsSource);

        // True only when the table start has a scope and that scope is a SqlTemporaryScope. A
        // start with no scope counts as not temporary.
        bool isTempOrTransient = (node.TableStart is SqlCreateTableStart { TableScope: { HasValue: true, Value: SqlTemporaryScope } });

        // Temporary tables and procedure-scoped parenthesized CTAS subqueries
        // must remain ungrouped.
        bool requiresUngroupedCtas = isTempOrTransient
            || RSDecorations.IsParenthesizedCtasInProcedure(node, ctx.ItemInstance);

        // Handle CTAS (CREATE TABLE AS SELECT) scenario:
        // merge its table options and adapt the query grouping.
        if (tableContentsSource is RSAsSelectTableContent asSelectContent)
        {
            mergedCreateTableOptions.AddRange(asSelectContent.TableOptions);
            var adaptedSelect = RemoveCtasQueryGrouping(asSelectContent.TableSubquery, requiresUngroupedCtas, ctx);
            // In this branch the merged options, including any CLUSTER BY, go into the CTAS
            // content itself rather than onto the node.
            tableContentsSource = asSelectContent.Copy(tableOptions: mergedCreateTableOptions, tableSubquery: adaptedSelect);
            result = node.Copy(tableContentsSource: Option.New(tableContentsSource));
            ObjectTaggingUtils?.AddCommentClauseToTable(result, ctx, out result);
            // Returning here skips the table-start adjustments below and the hybrid-table
            // conversion, so both apply only to the other content forms.
            return true;
        }
        else if (tableContentsSource is SqlAsSubqueryClause { IsError: false } asSubqueryClause)
        {
            var adaptedSubquery = RemoveCtasQueryGrouping(asSubqueryClause.TableSubquery, requiresUngroupedCtas, ctx);
            tableContentsSource = asSubqueryClause.Copy(tableSubquery: adaptedSubquery);
        }

        ISqlCreateTableStart tableStart = node.TableStart;

        // Add OR REPLACE and TEMPORARY keywords for procedure-scoped temporary CTAS
        if (isTempOrTransient && RSDecorations.IsParenthesizedCtasInProcedure(node, ctx.ItemInstance))
        {
            if (node.TableStart is SqlCreateTableStart tempTableStart)
            {
                tableStart = tempTableStart.Copy(
                    orReplace: Sql.OrReplace(),
                    tableScope: Option.New<SqlTableScope>(Sql.TemporaryScope(TempOrTemporaryKeyword.Temporary)),
                    trackerTokenSource: ctx);
            }
        }

        var createTableStatement = (ctx.OriginalNode as SqlCreateTable)!;

        if (createTableStatement != null)
        {
            var tableNameParts = Miberia.Snow.Common.CommonUtils.SplitQualifiedName(createTableStatement.TableName.GetName(NameFormat.SimpleQualified));
            // Only the last part of the qualified name is tested, so for "sch.#t" the check runs
            // on "#t".
            if (IsTempTableName(tableNameParts[^1]))
            {
                if (node.TableStart is SqlCreateTableStart temporaryTableStart)
                {
                    // A '#'-prefixed name whose start carries no scope gets TEMP added. A start
                    // that already has a scope is left as it is.
                    if (temporaryTableStart.TableScope is { HasValue: false } && temporaryTableStart.TableScope.Value is not SqlTemporaryScope)
                    {
                        tableStart = temporaryTableStart.Copy(
                            tableScope: Option.New<SqlTableScope>(Sql.TemporaryScope(TempOrTemporaryKeyword.Temp)),
                            trackerTokenSource: ctx);
                    }
                }
            }
        }


        result = node.Copy(
            tableStart: tableStart,
            tableContentsSource: Option.New(tableContentsSource),
            createTableOptions: mergedCreateTableOptions,
            trackerTokenSource: ctx);

        ObjectTaggingUtils?.AddCommentClauseToTable(result, ctx, out result);

        // If the converter declines, the result built above is kept unchanged.
        if (HybridTableCreateTableConverter.TryConvert(result, this.MigrationDataService, EwiProcessor, ctx, out SqlCreateTable convertedCreateTable, SourceCalculator))
        {
            result = convertedCreateTable;
        }

        return true;
    }

    private static bool IsTempTableName(string tableName)
    {
        // Matches bare and double-quoted names, e.g. "#tmp" and "\"#tmp\"" are true, while "tmp#"
        // is false.
        return tableName.StartsWith('#') || tableName.StartsWith("\"#");
    }

    private static SqlSubQuery RemoveCtasQueryGrouping(SqlSubQuery tableSubquery,
        bool requiresUngroupedCtas,
        ToSnowContext ctx)
    {
        // All four conditions must hold: ungrouped output is required, both parentheses are
        // present, and the inner query is a SELECT or a WITH. Otherwise the subquery is returned
        // as is.
        if (requiresUngroupedCtas
            && tableSubquery.Lpar.HasValue
            && tableSubquery.Rpar.HasValue
            && (tableSubquery.QueryExpression is SqlSelect || tableSubquery.QueryExpression is SqlWithCte))
        {
            return tableSubquery.Copy(false, null, false, ctx);
        }
        return tableSubquery;
    }

    private SqlTableElementList FoldTrailingConstraints(
        RSTableElementListWithTrailingConstraints node, ToSnowContext ctx)
    {
        var newTableElements = node.TableElements.ToList();

        foreach (var trailingConstraint in node.TrailingConstraints)
        {
            var constraintDef = trailingConstraint.Constraint;

            bool isForeignKeyConstraint =
                constraintDef.TableConstraint is SqlReferentialConstraintDefinition;

            // A foreign key is commented out only when the hybrid-table flag is not set and no
            // comment-out marker exists yet. The marker keeps a revisited node from getting a
            // second issue or being commented out again.
            if (isForeignKeyConstraint
                && !(ctx is RSToSnowContext { KeepCreateTableForeignKeys: true })
                && !Decorations.HasCommentOutMarker(constraintDef, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(constraintDef, ctx, IssueName.RSToSnowUnsupportedForeignKeyConstraint);
                PrettyPrinter.CommentOut(ctx.ItemInstance, constraintDef);
                Decorations.SetHasCommentOutMarker(constraintDef, ctx.ItemInstance);
            }

            // Every trailing constraint is appended, including commented-out ones, so it still
            // appears in the printed output.
            newTableElements.Add(constraintDef);
        }

        // Sequence.Create places comma separators between the combined elements.
        return Sql.TableElementList(Sequence.Create<ISqlTableElement, SqlComma>(newTableElements));
    }
}
