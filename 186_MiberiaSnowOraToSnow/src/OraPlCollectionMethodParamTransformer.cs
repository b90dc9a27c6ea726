/*
 * Handles collection method calls that take a parameter by emitting an empty statement flagged
 * with CollectionUnsupported instead of any translation.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlCollectionMethodParamTransformer : OraBaseTransformAstDelegate<OraPlCollectionMethodParam, OraToJsContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override void BeforeChildren(OraPlCollectionMethodParam node, OraToJsContext ctx)
        {
            // Skipped so the argument expressions are never transformed; Transform would not use
            // their results anyway.
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(OraPlCollectionMethodParam node,
            ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, 
            OraToJsContext context,
            out ICompound result)
        {
            // The argument is dropped entirely; only the issue attached to the node records that
            // the call existed.
            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.CollectionUnsupported, context);
            return true;
        }
    }
}
