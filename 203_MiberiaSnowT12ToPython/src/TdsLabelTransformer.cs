/*
 * Emits a call to a label's uppercased name at the place where the label is declared, the same
 * call TdsGotoTransformer emits for a jump. Labels that are the child of a goto are declined,
 * because the goto transformer already handles that name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsLabelTransformer : TdBaseTransformAstDelegate<TdsLabel, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override bool IsApplicable(Miberia.T12Data.Script.Ast.TdsLabel delegator, Miberia.Snow.T12ToSnow.T12ToPythonContext context)
        {
            var name = TdsDotCommandSection.NameOf(delegator);
            if (name == null)
                return false;
            // The context is cast to SearchState so the node's parent in the tree walk can be
            // read.
            var searchInfo = (SearchState)context;
            var isNotGoto = !(searchInfo.Parent is TdsGoto);
            // IsApplicable has a side effect. A standalone label found in ctx.RepeatedLabelUtils
            // is removed from it. TdsGotoTransformer reads the same state, so the order in which
            // nodes are visited affects the names gotos call.
            if (isNotGoto && context.RepeatedLabelUtils.ContainsLabel(name))
            {
                context.RepeatedLabelUtils.RemoveFromModifiedLabel(name);
            }
            return isNotGoto;
        }

        protected override void Transform(TdsLabel node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Unlike a goto, no return follows and the node's comments are not attached.
            target.Add(Utilities.CreateFunctionCall(null, TdsDotCommandSection.NameOf(node).ToUpper()));
        }
    }
}
