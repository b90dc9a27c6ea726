using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ThisNode = Miberia.Python.AST.PyDoubleStarFactor;

namespace Miberia.Python.AST {
    public partial class PyDoubleStarFactor {

        #region Serializer

        internal const string NodeName = "DoubleStarFactor";
        /// <summary>
        /// This key identifies serialized DoubleStarFactor nodes and must not change.
        /// </summary>
        private const long uniqueKey = 637812179747783442;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<ThisNode> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(ThisNode node, SerializerContext ctx) {
                ctx.Write(node.DoubleStar);
                // The write order DoubleStar, Factor must match the two Reads in CreateObject.
                ctx.Write(node.Factor);
            }

            protected override ThisNode CreateObject(SerializerContext ctx) {
                // This path bypasses validation, so the stream is trusted to contain both
                // children.
                var node = new ThisNode((PyOperator)ctx.Read(), (PyFactor)ctx.Read(), 0);
                return node;
            }
        }

        #endregion Serializer
        
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<ThisNode> {

            private Member<PyFactor> factor;

            public Builder(ThisNode origin = default(ThisNode)) : base(origin) {
                if (origin != null) {
                    // Factor is always copied from the origin, because it is required and never
                    // null on a valid node.
                    factor.Value = origin.Factor;
                }
            }
            
            public override int TypeId { get { return PyConstants.DoubleStarFactor; } }

            /// <summary>
            /// Factor node get/set
            /// </summary>
            /// <value>PyFactor</value>
            public PyFactor Factor {
                get { return this.factor.Value; }
                // Unlike the SingleAccess builder, null is rejected even when an Origin exists.
                set { this.factor.SetValue(value ?? throw new System.ArgumentNullException("value", "Factor value can't be null."), this); }
            }

            /// <summary>
            /// Method to get the asociated builder depending of the member value.
            /// It is usefull to change the value on a child node tree
            /// </summary>
            /// <typeparam name="TNode">Node type of the build result</typeparam>
            /// <typeparam name="TBuilder">Type of the node builder</typeparam>
            /// <param name="factory">Mandatory parameter with the builder factory it is needed to return a specific subclass builder or error values</param>
            public TBuilder GetFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFactor where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<PyFactor, TNode, TBuilder>(factory, ref factor); }
            
            /// <summary>
            /// Method to set the asociated builder on the member.
            /// It is usefull to change the value on a child node tree.
            /// </summary>
            /// <typeparam name="TNode">Node of the builder</typeparam>
            /// <param name="builder">IAstBuilder to associate with the member</param>
            public void SetFactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFactor { this.factor.SetBuilder(builder, this); }

            /// <summary>
            /// Method to get a proxy to the builder tree without needed to call to addbuilder.
            /// </summary>
            public MemberProxy<PyFactor> GetFactorSlot() { return CreateMemberProxy<PyDoubleStarFactor.Builder, PyFactor>(this, builder => ref builder.factor); }

            /// <summary>
            /// Method that copies the Origin node and builds a new instance setting the children nodes with the changed values of this builder.
            /// </summary>
            protected override ThisNode BuildImpl() {
                // With an origin, the builder's factor goes to Copy. Otherwise PyEmit builds the
                // node and supplies the "**" operator.
                if (this.Origin != null)
                    return this.Origin.Copy(factor.GetValue(),  this.CopyTrackerToken);
                else {
                    try {
                        return PyEmit.Instance.DoubleStarFactor(factor.GetValue(), Comments);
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
