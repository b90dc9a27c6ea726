/*
 * Turns a TdCreateJoinIndex into a Snowflake dynamic table. ReplaceTopLevel renames the index and
 * builds cluster-by options unless the index counts as non-relational. It wraps the select with
 * any temporal qualifier as a view query and hands these to the imported DynamicTableReplacer,
 * adding issue decorations before and after. HasRangePartition decides the non-relational case.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TdEmit = Miberia.T12Data.Sql.Ast.TdEmit;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replace for <see cref="Miberia.T12Data.Sql.Ast.TdCreateJoinIndex"/> to Create a Snowflake dynamic table replacement
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCreateJoinIndexReplacer : TdBaseTopLevelReplaceAstDelegate<TdCreateJoinIndex, SfCreateDynamicTable>
{
    private readonly DynamicTableReplacer dynamicTableReplacer;

    /// <summary>
    /// Constructor of the TdCreateJoinIndex import expecting an optional importing constructor
    /// with the dynamicTableReplacer
    /// </summary>
    /// <param name="dynamicTableReplacer">Optional import with the <see cref="DynamicTableReplacer"/> </param>
    [ImportingConstructor]
    public TdCreateJoinIndexReplacer([Import(AllowDefault = true)] DynamicTableReplacer dynamicTableReplacer)
    {
        this.dynamicTableReplacer = dynamicTableReplacer;
    }

    protected override bool ReplaceTopLevel(TdCreateJoinIndex node, T12ToSnowReplacerContext ctx, out SfCreateDynamicTable result)
    {
        // The schema from the parent's special tag joins the context's naming settings to build
        // the new qualified name.
        var customSchemaName = GetCustomSchemaFromSpecialTag(ctx.Parent);
        var newSqlName = new TdNameProvider(
            ctx.CustomSchemaName,
            ctx.CustomDatabaseName,
            customSchemaName,
            ctx.UseExistingNameQualification,
            ctx.DisplaceDatabaseAsSchema).GetNewName(node.JoinIndexName, ctx.IsScript);

        List<ISqlCreateTableOption> tableOptions = [];

        // Range partitions are read from the original node when the context holds a
        // TdCreateJoinIndex, else from the current node.
        var orig = (ctx.OriginalNode as TdCreateJoinIndex) ?? node;
        // Only a join index inside a procedure with a RANGE_N partition is treated as
        // non-relational.
        var mustBeNonRelational = ctx.IsInsideProcedureOrEmbeddedProcedure() &&
                                  HasRangePartition(orig);

        if (!mustBeNonRelational)
        {
            // Cluster keys get an issue decoration and an invalid-object mark, yet are still kept
            // as a table option.
            TdToSnowTransformationUtilities.ProcessClusterBy(node.Indexes, out var clusterBy, ctx);
            if (clusterBy != null)
            {
                EwiProcessor.AddEwiDecoration(clusterBy,
                    ctx,
                    IssueName.MultipleClusteringKeysDoesNotExists);
                Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, clusterBy);
                tableOptions.Add(clusterBy);
            }
        }

        // This wrapped query is what the dynamic table replacer receives.
        var queryForEwi = Sql.ViewQueryExpression(TdEmit.Instance.TemporalSelect(node.TemporalQualifier.Value, node.SelectQuery, null, null, null));

        var intervalCheckPass = Sql.ViewQueryExpression(node.SelectQuery);
        // The select-asterisk check runs on the plain select and only without a temporal
        // qualifier, but the issue is attached to the wrapped query.
        if (!node.TemporalQualifier.HasValue && ViewWithSelectAsteriskUtils.IsSelectValidFormat(intervalCheckPass))
        {
            EwiProcessor.AddEwiDecoration(queryForEwi, ctx, IssueName.ViewContainsSelectAsterisk);
        }

        result = dynamicTableReplacer.Replace(newSqlName, queryForEwi, ctx, tableOptions, true);

        if (mustBeNonRelational)
        {
            // Added after replacing, because the decoration targets the produced dynamic table.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NonRelationalObjectAct);
        }

        dynamicTableReplacer.CheckForIntervalColumns(result, node.JoinIndexName, ctx);
        return true;
    }

    private static bool HasRangePartition(TdCreateJoinIndex node)
    {
        // True when any partitioning level is RANGE_N directly or a parenthesized expression
        // containing one.
        return node.Indexes
            .OfType<TdPartitionBy>()
            .SelectMany(partition => partition.PartitioningLevel)
            .OfType<TdPartitionByExpr>()
            .Any(partition => partition.Expr is TdRangeN ||
                              partition.Expr is SqlParenthesizedExpr { Expr: var partitionExpr } &&
                              partitionExpr.Any(expression => expression is TdRangeN));
    }
}
