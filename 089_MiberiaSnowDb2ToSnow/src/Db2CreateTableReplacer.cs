/*
 * Converts a DB2 CREATE TABLE into its Snowflake form. BeforeChildren resets the shared context
 * (security label map, collected referential keys, current table name) so child replacers such as
 * the SECURED WITH and foreign key replacers fill it for this table only. AfterChildren clears the
 * create-table flag and name. ReplaceTopLevel puts a row access policy option for each collected
 * security label ahead of the table's options, counts and strips unsupported computed columns, and
 * appends collected referential keys to the table body. It then returns either a hybrid table
 * conversion or the result with the keys saved as a decoration.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.CreateTable;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// Replacer for DB2 create table statement. This will allow to:
/// - Call Security Label Name replacers
/// - Add Row Security before the other options of Create Table Stantment.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2CreateTableReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlCreateTable, SqlCreateTable>
{
    private readonly ISqlObjectTaggingUtils objectTaggingUtils;

    /// <summary>
    /// Optional; when it is absent, the step that strips unsupported computed columns is skipped.
    /// </summary>
    private readonly IUnsupportedComputedColumnHelper unsupportedGeneratedColumnHelper;
    private readonly ICreateViewManager createViewManager;
    private readonly IMigrationDataService migrationDataService;

    /// <summary>
    /// Initializes a new instance of the <see cref="Db2CreateTableReplacer"/> class.
    /// </summary>
    /// <param name="objectTaggingUtils">Object tagging utils</param>
    [ImportingConstructor]
    public Db2CreateTableReplacer(
        IMigrationDataService migrationDataService,
        [Import(AllowDefault = true)] ISqlObjectTaggingUtils objectTaggingUtils = null,
        [Import("Db2->Snow", AllowDefault = true)] IUnsupportedComputedColumnHelper unsupportedGeneratedColumnHelper = null,
        [Import(AllowDefault = true)] ICreateViewManager createViewManager = null)
    {
        this.objectTaggingUtils = objectTaggingUtils;
        this.unsupportedGeneratedColumnHelper = unsupportedGeneratedColumnHelper;
        this.createViewManager = createViewManager;
        this.migrationDataService = migrationDataService;
    }

    protected override void AfterChildren(SqlCreateTable node, Db2ToSnowContext ctx)
    {
        // Cleared once the children are processed, so CreateTableName holds a value only while
        // this table's children are being replaced.
        ctx.IsInCreateTable = false;
        ctx.CreateTableName = string.Empty;
        base.AfterChildren(node, ctx);
    }

    protected override void BeforeChildren(SqlCreateTable node, Db2ToSnowContext ctx)
    {
        ctx.IsInCreateTable = true;
        // The map and key list belong to one table; without this reset, labels from an earlier
        // CREATE TABLE would add policies to this one.
        ctx.SecurityLabelAndNames.Clear();
        ctx.ReferentialKeys = [];
        // Child replacers, such as the foreign key name builder, read this name while the children
        // are visited.
        ctx.CreateTableName = node.GetName().GetName(NameFormat.TSql);
        base.BeforeChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(SqlCreateTable node, Db2ToSnowContext ctx, out SqlCreateTable result)
    {
        // OriginalNode is the statement before replacement; the metric count and the computed
        // column stripping both work from it and are skipped when it is not a create table.
        var originalCreateTable = ctx.OriginalNode as SqlCreateTable;
        // The tag comment is added once, by the common SqlCreateTableReplacer (also exported for
        // Db2, at a lower priority, so it runs after this one).
        result = node;

        // Only tables with at least one SECURED WITH column get row access policy options.
        if (ctx.SecurityLabelAndNames.Count > 0)
        {
            // Add the row security policy to the node.
            result = AddRowSecurityOptionToNode(result, ctx);
        }

        if (originalCreateTable != null)
        {
            SqlUnsupportedComputedColumnHelper.CountVirtualColumnMetrics(originalCreateTable, ctx.ItemInstance, this.SourceCalculator);
        }

        if (originalCreateTable != null && unsupportedGeneratedColumnHelper != null)
        {
            result = unsupportedGeneratedColumnHelper.StripUnsupportedColumnsAndRegisterView(originalCreateTable, result, ctx, this.EwiProcessor, this.ObjectTaggingProvider, createViewManager);
        }

        // Restore referential keys before hybrid conversion.
        var resultWithReferentialKeys = RestoreReferentialKeys(result, ctx);

        // Try to convert DB2 FDW references to Snowflake Hybrid Tables.
        // If converted, replace the node entirely with Hybrid Table syntax.
        if (HybridTableCreateTableConverter.TryConvert(resultWithReferentialKeys, migrationDataService, EwiProcessor, ctx, out var hybridResult, SourceCalculator))
        {
            result = hybridResult;
            return true;
        }

        // RestoreReferentialKeys returns the same instance when it has nothing to add; otherwise
        // the decorations on result are copied onto the rebuilt node before that node replaces
        // result.
        if (!ReferenceEquals(resultWithReferentialKeys, result))
        {
            ctx.CurrentItem.SourceBuilder.CopyDecorations(result, resultWithReferentialKeys, true);
            result = resultWithReferentialKeys;
        }

        // The keys are saved against the result with the restored keys; the hybrid path has
        // already returned.
        SetReferentialKeys(result, ctx);
        return true;
    }

    private SqlCreateTable RestoreReferentialKeys(SqlCreateTable node, Db2ToSnowContext ctx)
    {
        // Nothing is restored when no keys were collected or when the table body is not an element
        // list.
        if (ctx.ReferentialKeys.Count == 0 || node.TableContentsSource.Value is not SqlTableElementList tableBody)
        {
            return node;
        }

        // Keys are placed after the existing elements, so two columns and one collected key give
        // three elements in that order.
        var contents = tableBody.TableElements.Concat(ctx.ReferentialKeys).ToList();
        var source = tableBody.Copy(contents, ctx);
        // Rebuilds the statement with the extended element list as its contents source.
        return node.Copy(null, null, null, Option.New<ISqlTableContentsSource>(source), null, ctx);
    }

    private SqlCreateTable AddRowSecurityOptionToNode(SqlCreateTable node, Db2ToSnowContext ctx)
    {
        var securityLabelOptionList = ExtractSecurityLabelOptionListFromContext(ctx);
        // Policy options come first, ahead of the table's existing options.
        securityLabelOptionList.AddRange(node.CreateTableOptions);
        return Sql.CreateTable(node.TableStart, node.TableName, null, node.TableContentsSource.Value, securityLabelOptionList);
    }

    private List<ISqlCreateTableOption> ExtractSecurityLabelOptionListFromContext(Db2ToSnowContext ctx)
    {
        var securityLabelOptionList = new List<ISqlCreateTableOption>();
        var index = 0;
        foreach (var securityLabelName in ctx.SecurityLabelAndNames.Keys)
        {
            SfRowAccessPolicy sfRowAccessPolicy = CreateSfRowAccessPolicy(securityLabelName, ctx.SecurityLabelAndNames[securityLabelName]);
            // The first label's policy is emitted as is; each later one gets a leading
            // RowAccessOptionMsgOnlyOneAllowed warning, so three labels produce three policies and
            // two warnings.
            if (index++ > 0)
            {
                EwiProcessor.AddEwiDecoration(sfRowAccessPolicy, ctx, IssueName.RowAccessOptionMsgOnlyOneAllowed, CommentPos.Leading, string.Empty);
            }

            securityLabelOptionList.Add(sfRowAccessPolicy);
        }

        return securityLabelOptionList;
    }

    private SfRowAccessPolicy CreateSfRowAccessPolicy(string name, List<string> sqlColumnNameList)
    {
        var sqlName = Sql.SimpleName(name);
        // Each column that carries the label becomes a simple name in the policy's column list.
        var sqlColumnNameListResult = sqlColumnNameList.ConvertAll<SqlName>(item => Sql.SimpleName(item));
        return Sf.RowAccessPolicy(sqlName, true, Sql.ColumnNameList(sqlColumnNameListResult));
    }

    private void SetReferentialKeys(SqlCreateTable node, Db2ToSnowContext ctx)
    {
        // No decoration is saved when the table has no collected referential keys.
        if (ctx.ReferentialKeys.Count == 0)
        {
            return;
        }

        // The keys are stored against the final result node in the item's decoration store under a
        // fixed key.
        ctx.ItemInstance.GetDecoration<List<ISqlTableElement>>(637393831586627005L).Save(node, ctx.ReferentialKeys);
    }
}
