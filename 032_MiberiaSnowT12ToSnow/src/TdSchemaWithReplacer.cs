/*
 * Applies the shared comment-out behavior of BaseCommentOutEwiReplacer to TdSchemaWith nodes,
 * tagging each one with the SchemaWith issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSchemaWithReplacer : BaseCommentOutEwiReplacer<TdSchemaWith, T12ToSnowReplacerContext>
    {
        protected override IssueName IssueToApply(TdSchemaWith node, T12ToSnowReplacerContext ctx)
           => IssueName.SchemaWith;
    }
}
