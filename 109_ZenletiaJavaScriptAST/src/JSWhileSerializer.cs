using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
    public partial class JSWhile
    {
        /// <summary>
        /// Exported through MEF so the serializer registry can find it by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSWhile>
        {
            public override long Key 
            {
                get { return JSWhile.uniqueKey; }
            }

            protected override void WriteChildren(JSWhile node, SerializerContext ctx)
            {
                ctx.Write(node.While);
                ctx.Write(node.Lpar);
                ctx.Write(node.Expr);
                ctx.Write(node.Rpar);
                // Five writes in slot order; CreateObject reads them back in exactly this order.
                ctx.Write(node.Body);
            }

            protected override JSWhile CreateObject(SerializerContext ctx)
            {
                // The filler argument selects the unvalidated constructor, so members read back as
                // null pass through unchecked.
                var item = new JSWhile
	                ( 
	                    (JSKeyword)/*hint to reserved types named with keywords*/ctx.Read(),
	                    (JSPunctuator)/*hint to reserved types named with keywords*/ctx.Read(),
	                    (JSExpr)/*hint to reserved types named with keywords*/ctx.Read(),
	                    (JSPunctuator)/*hint to reserved types named with keywords*/ctx.Read(),
	                    (JSStat)/*hint to reserved types named with keywords*/ctx.Read(),
	                    0
	                );
	            return item;
            }
        }
    }
}
