using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ThisNode = Miberia.Python.AST.PyTupleExpr;

namespace Miberia.Python.AST {
    public partial class PyTupleExpr {

        #region Serializer

        internal const string NodeName = "TupleExpr";
        /// <summary>
        /// This serialized type key must stay stable for data already written.
        /// </summary>
        private const long uniqueKey = 636625024530119110;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<ThisNode> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(ThisNode node, SerializerContext ctx) {
                ctx.Write(node.Lpar);
                // The optional member serializes itself, including whether it is absent. Its
                // position between Lpar and Rpar must match the Read order below.
                node.Elements.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override ThisNode CreateObject(SerializerContext ctx) {
                // The arguments are evaluated left to right, which reproduces the write order
                // Lpar, Elements, Rpar.
                var node = new ThisNode((PyPunctuator)ctx.Read(), Option<PyExprSequence>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
                return node;
            }
        }

        #endregion Serializer
        
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<ThisNode> {

            /// <summary>
            /// Only Elements is editable in this builder. The parentheses come from the origin or
            /// from PyEmit.
            /// </summary>
            private Member<PyExprSequence> elements;

            public Builder(ThisNode origin = default(ThisNode)) : base(origin) {
                if (origin != null) {
                    // When the origin has no elements, the member keeps its default so the built
                    // node stays without elements.
                    if (origin.Elements.HasValue)
                        elements.Value = origin.Elements.Value;
                }
            }
            
            public override int TypeId { get { return PyConstants.TupleExpr; } }

            /// <summary>
            /// Value node get/set. This value can be null.
            /// </summary>
            /// <value>Option<PyExprSequence></value>
            public PyExprSequence Elements {
                get { return this.elements.Value; }
                // A null value is accepted here because Elements is optional.
                set { this.elements.SetValue(value, this); }
            }

            /// <summary>
            /// Method to get the asociated builder depending of the member value.
            /// It is usefull to change the value on a child node tree
            /// </summary>
            /// <typeparam name="TNode">Node type of the build result</typeparam>
            /// <typeparam name="TBuilder">Type of the node builder</typeparam>
            /// <param name="factory">Mandatory parameter with the builder factory it is needed to return a specific subclass builder or error values</param>
            public TBuilder GetElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExprSequence where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<PyExprSequence, TNode, TBuilder>(factory, ref elements); }
            /// <summary>
            /// Method to get the asociated builder depending of the member value. It can be used to change the nodes o the child builders.
            /// </summary>
            public PyExprSequence.Builder GetElementsBuilder() { return GetElementsBuilder<PyExprSequence, PyExprSequence.Builder>(PyExprSequence.Factory); }
            
            /// <summary>
            /// Method to set the asociated builder on the member.
            /// It is usefull to change the value on a child node tree.
            /// </summary>
            /// <typeparam name="TNode">Node of the builder</typeparam>
            /// <param name="builder">IAstBuilder to associate with the member</param>
            public void SetElementsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExprSequence { this.elements.SetBuilder(builder, this); }

            /// <summary>
            /// Method to get a proxy to the builder tree without needed to call to addbuilder.
            /// </summary>
            public MemberProxy<PyExprSequence> GetElementsSlot() { return CreateMemberProxy<PyTupleExpr.Builder, PyExprSequence>(this, builder => ref builder.elements); }

            /// <summary>
            /// Method that copies the Origin node and builds a new instance setting the children nodes with the changed values of this builder.
            /// </summary>
            protected override ThisNode BuildImpl() {
                // The builder's elements value is passed to Copy. Unchanged values keep the
                // origin's Elements.
                if (this.Origin != null)
                    return this.Origin.Copy(elements.GetValue(),  this.CopyTrackerToken);
                else {
                    try {
                        // New tuples take builder comments, and PyEmit supplies the parentheses.
                        return PyEmit.Instance.TupleExpr(elements.GetValue(), Comments);
                    }
                    catch (System.ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        
        #endregion Builder
    }
}
