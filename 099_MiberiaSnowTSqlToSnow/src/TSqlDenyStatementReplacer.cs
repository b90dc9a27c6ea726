using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL DENY statement replacer — handles DENY specific to T-SQL/SQL Server syntax.
/// DENY is not supported in Snowflake and is commented out with an EWI warning.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDenyStatementReplacer : BaseCommentOutEwiReplacer<TSqlDenyStatement, TSqlToSnowContext>
{
    /// <summary>
    /// High priority so DENY is commented out before other replacers can act on it.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)10000;

    protected override IssueName IssueToApply(TSqlDenyStatement node, TSqlToSnowContext ctx)
        => IssueName.UnsupportedDenyStatement;
}
