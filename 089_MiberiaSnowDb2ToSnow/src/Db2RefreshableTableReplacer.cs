using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// Handles DB2 REFRESH TABLE <name> ... [WITH data] clauses by commenting them out.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2RefreshableTableReplacer : BaseCommentOutEwiReplacer<Db2RefreshableTable, Db2ToSnowContext>
{
    /// <summary>
    /// Level10 sets this replacer's priority so the refreshable clause is commented out at that
    /// level.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Level10;

    protected override IssueName IssueToApply(
        Db2RefreshableTable node,
        Db2ToSnowContext ctx)
    {
        return IssueName.MaintainedTableNotSupported;
    }
}
