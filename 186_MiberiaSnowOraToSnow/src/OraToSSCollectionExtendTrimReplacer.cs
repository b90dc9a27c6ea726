/*
 * Picks out EXTEND and TRIM collection method calls that are not one of the supported dense forms
 * and hands them to the comment-out base. The base tags them with the
 * unsupported-collection-method issue, and the issue argument is the method keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCollectionExtendTrimReplacer : BaseCommentOutEwiReplacer<OraPlCollectionMethodOptionalParam, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(OraPlCollectionMethodOptionalParam node, OraToSnowContext context)
        {
            if (!OraCollectionHelper.IsExtendOrTrimMethod(node))
            {
                return false;
            }
            // A call is taken only when it is neither a supported dense EXTEND nor a supported
            // dense TRIM. Supported dense TRIM is rewritten by OraToSSCollectionTrimReplacer
            // instead.
            return !OraCollectionHelper.IsSupportedDenseExtend(node, context.SymbolResolver)
                && !OraCollectionHelper.IsSupportedDenseTrim(node, context.SymbolResolver);
        }

        protected override IssueName IssueToApply(OraPlCollectionMethodOptionalParam node, OraToSnowContext ctx)
        {
            return IssueName.OPLUnsupportedCollectionMethod;
        }

        protected override string[] EwiArguments(OraPlCollectionMethodOptionalParam node, OraToSnowContext ctx)
        {
            // The keyword is upper-cased without regard to culture, so trim and Trim both give
            // TRIM.
            return new[] { node.Keyword.Text.ToUpperInvariant() };
        }
    }
}
