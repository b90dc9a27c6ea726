/*
 * Handles every Db2 continue handler through the comment-out base replacer, tagging it with the
 * ContinueHandler issue.
 */
namespace Miberia.Snow.Db2ToSnow.Select
{
    using Zenletia.Common.AST;
    using global::Miberia.DB2.Sql.Ast;
    using global::Miberia.Snow.Issues;
    using Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2ContinueHandlerReplacer : BaseCommentOutEwiReplacer<Db2ContinueHandler, Db2ToSnowContext>
    {
        protected override IssueName IssueToApply(Db2ContinueHandler node, Db2ToSnowContext ctx)
        {
            return IssueName.ContinueHandler;
        }
    }
}
