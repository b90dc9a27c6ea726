/*
 * Comments out DB2 DATA CAPTURE clauses with the Db2TableClauseDataCaptureInDeclareStatement
 * issue; Db2CreateTableOptionReplacer excludes this type, which leaves it to this replacer.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2DataCaptureReplacer : BaseCommentOutEwiReplacer<Db2DataCapture, Db2ToSnowContext>
{
    protected override IssueName IssueToApply(Db2DataCapture node, Db2ToSnowContext ctx)
    {
        return IssueName.Db2TableClauseDataCaptureInDeclareStatement;
    }
}
