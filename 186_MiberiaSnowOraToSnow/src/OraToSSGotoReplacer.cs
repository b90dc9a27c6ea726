using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Comments out every other GOTO in Snowflake script targets and attaches a not-supported EWI.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSGotoReplacer : BaseCommentOutEwiReplacer<SqlGoto, OraToSnowContext>
{
    // Loop-tail back-edge GOTOs are excluded here and produce CONTINUE via
    // OraToSSGotoLoopTailContinueReplacer. Other GOTOs are commented out with an EWI.
    protected override bool IsApplicable(SqlGoto node, OraToSnowContext context)
        => context.IsSnowScriptTarget() && !OraDecorations.GetGotoLoopTailContinue(node, context.ItemInstance);

    /// <summary>
    /// The same issue is reported for every GOTO this rule comments out.
    /// </summary>
    protected override IssueName IssueToApply(SqlGoto node, OraToSnowContext ctx)
        => IssueName.OraGotoStatementNotSupportedPlusCalleesAnalysisUsage;
}
