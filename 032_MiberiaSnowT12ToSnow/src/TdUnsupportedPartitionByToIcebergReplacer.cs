/*
 * Two replacers act on create-table index or partition options. The first applies to a PARTITION
 * BY on a table headed for Iceberg. It comments the option out with an unsupported-partition issue
 * when any partitioning level fails validation. A level passes only if it is a partition
 * expression whose expression, or each expression inside its parentheses, passes the decoration
 * check. The second replacer returns null as the replacement for any option the decorations mark
 * as unsupported.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdUnsupportedPartitionByToIcebergReplacer :
    BaseCommentOutEwiReplacer<
        TdIndexDefinitionOrPartitionOption,
        T12ToSnowReplacerContext
    >
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;
    protected override IssueName IssueToApply(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx) =>
        IssueName.UnsupportedPartitionBy;
    protected override bool IsApplicable(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext context)
        => node.Value is TdPartitionBy partition &&
            context.CurrentTableConversionResources?.TableTypeConverter?.TargetType == SfTableType.SnowflakeIceberg &&
            HasInvalidPartitionExpressions(partition, context);

    /// <summary>
    /// Stops at the first invalid level and returns true. An empty level list returns false, so the
    /// option is not commented out.
    /// </summary>
    private bool HasInvalidPartitionExpressions(TdPartitionBy partition, T12ToSnowReplacerContext ctx)
    {
        foreach (var item in partition.PartitioningLevel)
        {
            if (!IsValidPartitioning(item, ctx))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsValidPartitioning(TdPartitioningLevel partitioning, T12ToSnowReplacerContext ctx)
    {
        // A level that is not a TdPartitionByExpr counts as invalid.
        var expression = partitioning as TdPartitionByExpr;
        if (expression == null)
        {
            return false;
        }

        var parenthesizedExpression = expression.Expr as SqlParenthesizedExpr;
        if (parenthesizedExpression == null)
        {
            return TdDecorations.IsValidPartitionByExpression(expression.Expr, ctx.ItemInstance);
        }

        // All is true for an empty parenthesized list, so a group with no expressions counts as
        // valid.
        return parenthesizedExpression.Expr.All(x => TdDecorations.IsValidPartitionByExpression(x, ctx.ItemInstance));
    }
}

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdIndexDefinitionOrPartitionOptionReplacer : TdSingleReplaceAstDelegate<TdIndexDefinitionOrPartitionOption, TdIndexDefinitionOrPartitionOption, T12ToSnowReplacerContext>
{
    protected override void BeforeChildren(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
    {
        // Runs for options of this type whether or not they are unsupported, and asks the visitor
        // to skip the option's children.
        ctx.Visitor.SkipChildren();
    }

    protected override bool IsApplicable(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext context)
        => TdDecorations.GetUnsupportedCreateTableOption(node, context.ItemInstance);
    protected override TdIndexDefinitionOrPartitionOption? NewNode(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
        => null;
}
