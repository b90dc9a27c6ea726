using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// BQ's copy clause source table can be either a table name or a table path.
/// Snowflake's copy clause source can only be a table name.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQTableCopyClauseReplacer : SingleReplaceAstDelegate<BQTableCopyClause, SfCloneTableSource, BQToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// A copy becomes a clone of the same source table, with no time travel.
    /// </summary>
    protected override SfCloneTableSource NewNode(BQTableCopyClause node, BQToSnowContext ctx)
    {
        return Sf.CloneTableSource(Sf.CloneStatement(node.SourceTable));
    }
}
