/*
 * Exported under the AstSerialization contract, it hands every Atom node entered during a tree
 * walk to the context's serializer, together with that context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Binding;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("AstSerialization", typeof(IExtensibleAstDelegate))]
    public class AtomSerializationVisitor : BaseSearchAstDelegate<Atom, AstSerializationContext>
    {
        protected override void EnterNodeLogic(Atom node, AstSerializationContext ctx)
        {
            ctx.AstSerializer.AddAtom(node, ctx);
        }
    }
}
