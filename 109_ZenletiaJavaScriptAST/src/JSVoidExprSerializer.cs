/*
 * Writes JSVoidExpr children in a fixed order and rebuilds the node from them; the Export
 * attribute lets a MEF container discover it as an ISerializerDelegate.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
    public partial class JSVoidExpr
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSVoidExpr>
        {
            public override long Key 
            {
                get { return JSVoidExpr.uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword first, then the operand; CreateObject reads them back in that
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(JSVoidExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Void);
                ctx.Write(node.Expr);
            }

            protected override JSVoidExpr CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so values read from the stream are
                // stored as they are.
                var item = new JSVoidExpr
	                ( 
	                    (JSKeyword)/*hint to reserved types named with keywords*/ctx.Read(),
	                    (JSExpr)/*hint to reserved types named with keywords*/ctx.Read(),
	                    0
	                );
	            return item;
            }
        }
    }
}
