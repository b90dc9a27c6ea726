/*
 * Comments out SqlDataChangeFactor nodes through the shared comment-out base, tagging each one
 * with the CursorDataChangeFactorNotSupported issue.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DataChangeFactorReplacer : BaseCommentOutEwiReplacer<SqlDataChangeFactor, Db2ToSnowContext > {


        protected override IssueName IssueToApply(SqlDataChangeFactor node, Db2ToSnowContext ctx) {
            return IssueName.CursorDataChangeFactorNotSupported;
        }
    }
}
