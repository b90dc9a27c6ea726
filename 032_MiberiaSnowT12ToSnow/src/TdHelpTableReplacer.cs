using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites a Teradata <c>HELP TABLE</c> statement into a Snowflake
/// <c>DESC TABLE</c> statement, flagging the result with an EWI comment.
/// </summary>
/// <remarks>
/// Extends <see cref="TdSingleReplaceAstDelegate{TTeradataNode,TTargetNode,TContext}"/>:
/// the input <see cref="TdHelpTable"/> node is swapped for the target
/// <see cref="SfDescribeTable"/> node built in <c>NewNode</c>.
/// </remarks>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdHelpTableReplacer 
    : TdSingleReplaceAstDelegate<TdHelpTable, SfDescribeTable, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Builds the Snowflake <c>DESC TABLE &lt;name&gt;</c> node for the given HELP TABLE
    /// and attaches the unsupported-feature EWI decoration.
    /// </summary>
    /// <param name="node">The Teradata <c>HELP TABLE</c> statement being replaced.</param>
    /// <param name="ctx">The Snowflake replacer context used previously, stores operational data.</param>
    /// <returns>
    /// The replacement <see cref="SfDescribeTable"/> node carrying an
    /// <see cref="IssueName.UnsupportedFeature"/> EWI, which the delegate chain substitutes
    /// in place of <paramref name="node"/>.
    /// </returns>
    protected override SfDescribeTable NewNode(TdHelpTable node, T12ToSnowReplacerContext ctx)
    {
        // Only the table name is carried over; the EWI marks that the output of DESC TABLE differs
        // from HELP TABLE.
        var result = Sf.DescribeTable(node.Name);
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedFeature);
        return result;
    }
}
