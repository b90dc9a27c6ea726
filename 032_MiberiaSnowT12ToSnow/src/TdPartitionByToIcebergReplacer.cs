/*
 * Rewrites a Teradata PARTITION BY create-table option into a generic partition-by list, but only
 * when the table being converted targets an Iceberg table. Each partitioning level contributes its
 * expression. Parenthesized groups are flattened, so levels (a, b) and c give the three elements
 * a, b, c.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPartitionByToIcebergReplacer : SingleReplaceAstDelegate<TdIndexDefinitionOrPartitionOption, ISqlCreateTableOption, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Minimum;
    /// <summary>
    /// The null-conditional chain makes the check false when the conversion resources or the type
    /// converter are missing.
    /// </summary>
    protected override bool IsApplicable(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext context)
        => node.Value is TdPartitionBy && context.CurrentTableConversionResources?.TableTypeConverter?.TargetType == SfTableType.SnowflakeIceberg;
    protected override ISqlCreateTableOption NewNode(TdIndexDefinitionOrPartitionOption node, T12ToSnowReplacerContext ctx)
    {
        List<ISqlPartitionByElement> partitionList = new List<ISqlPartitionByElement>();

        foreach (var partitioning in ((TdPartitionBy)node.Value).PartitioningLevel)
        {
            // Every level is cast to TdPartitionByExpr, and a level of any other type would make
            // this cast throw.
            var expression = (TdPartitionByExpr)partitioning;
            if (expression.Expr is SqlParenthesizedExpr parenthesized)
            {
                // The inner expressions of a parenthesized group are added one by one, not as a
                // single grouped element.
                partitionList.AddRange(parenthesized.Expr);
            }
            else
            {
                partitionList.Add(expression.Expr);
            }
        }

        return Sql.PartitionBy(partitionList);
    }
}
