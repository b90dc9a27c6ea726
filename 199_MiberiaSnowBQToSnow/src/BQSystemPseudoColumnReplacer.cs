/*
 * Flags BQ system pseudo-columns that stand as bare names. Three names are matched
 * case-insensitively: _TABLE_SUFFIX, _PARTITIONDATE and _PARTITIONTIME. The node is left in place
 * with a warning attached. _TABLE_SUFFIX gets its own issue, and the two partition names share a
 * second issue.
 */
namespace Miberia.Snow.BQToSnow;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

[ExtensibleAstDelegateExport("BQ->Snow")]
public class BQSystemPseudoColumnReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, BQToSnowContext>
{
    private const string TableSuffix = "_TABLE_SUFFIX";
    private const string PartitionDate = "_PARTITIONDATE";
    private const string PartitionTime = "_PARTITIONTIME";

    private static readonly HashSet<string> PartitionPseudoColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        PartitionDate, PartitionTime
    };

    protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext context)
    {
        var name = node.Name.Text;
        return name.Equals(TableSuffix, StringComparison.OrdinalIgnoreCase)
            || PartitionPseudoColumns.Contains(name);
    }

    protected override SqlExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx)
    {
        var name = node.Name.Text;
        // IsApplicable has already filtered the names, so anything other than _TABLE_SUFFIX here
        // is a partition pseudo-column.
        var issue = name.Equals(TableSuffix, StringComparison.OrdinalIgnoreCase)
            ? IssueName.TableSuffixPseudoColumnNotSupported
            : IssueName.PartitionPseudoColumnNotSupported;

        // The name is passed in its source casing as the warning argument.
        EwiProcessor.AddEwiDecoration(node, ctx, issue, args: name);
        return node;
    }
}
