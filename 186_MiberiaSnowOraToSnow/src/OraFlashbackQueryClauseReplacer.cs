/*
 * Handles OraAsOfFlashback nodes in the Ora->Snow pass. The shared base class comments the clause
 * out and attaches the invalid-clause issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Comments out Oracle AS OF flashback query clauses.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraFlashbackQueryClauseReplacer : BaseCommentOutEwiReplacer<OraAsOfFlashback, OraToSnowContext>
{
    protected override string[] EwiArguments(OraAsOfFlashback node, OraToSnowContext ctx)
    {
        // This single argument is the clause name passed to the issue.
        return ["FLASHBACK QUERY"];
    }

    protected override IssueName IssueToApply(OraAsOfFlashback node, OraToSnowContext ctx)
    {
        return IssueName.EwiSqlInvalidClause;
    }
}
