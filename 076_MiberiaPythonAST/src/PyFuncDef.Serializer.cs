/*
 * Serializer for the function-definition node, registered through the Export attribute as an
 * ISerializerDelegate. WriteChildren writes the eleven members in slot order, and CreateObject
 * reads them back in that same order.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public partial class PyFuncDef
    {
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyFuncDef>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// This order must match the reads in CreateObject. Option members write themselves,
            /// required ones go through ctx.Write.
            /// </summary>
            protected override void WriteChildren(PyFuncDef node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Decorators.Serialize(ctx);
                node.Async.Serialize(ctx);
                ctx.Write(node.Def);
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                node.Params.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.ArrowExpr.Serialize(ctx);
                ctx.Write(node.Colon);
                node.FuncTypeComment.Serialize(ctx);
                ctx.Write(node.Block);
            }
            protected override PyFuncDef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the constructor with the int argument, so a deserialized node skips
                // MemberValidation and has no location.
                var node = new PyFuncDef(Option<PyDecorators>.Read(ctx), Option<PyAsync>.Read(ctx), (PyKeyword)ctx.Read(), (PyName)ctx.Read(), (PyPunctuator)ctx.Read(), Option<PyParams>.Read(ctx), (PyPunctuator)ctx.Read(), Option<PyArrowExpr>.Read(ctx), (PyPunctuator)ctx.Read(), Option<PyFuncTypeComment>.Read(ctx), (PyBlock)ctx.Read(), 0);
                return node;
            }
        }
        /// <summary>
        /// Value returned by the serializer's Key property.
        /// </summary>
        private const long uniqueKey = 637771749485825092;
    }
}
