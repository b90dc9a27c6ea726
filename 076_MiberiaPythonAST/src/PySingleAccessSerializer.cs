/*
 * Adds a serializer to PySingleAccess, exported as an ISerializerDelegate, that writes and reads
 * the single Name child. Also adds a mutable Builder that collects a name and builds the node
 * either by copying an origin or from scratch.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ThisNode = Miberia.Python.AST.PySingleAccess;

namespace Miberia.Python.AST {
    public partial class PySingleAccess {

        #region Serializer

        internal const string NodeName = "SingleAccess";
        /// <summary>
        /// Returned as this serializer's Key for the node type.
        /// </summary>
        private const long uniqueKey = 636625024530469244;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<ThisNode> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(ThisNode node, SerializerContext ctx) {
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the child in the order WriteChildren wrote it and uses the filler constructor,
            /// so the Name read back is not null-checked.
            /// </summary>
            protected override ThisNode CreateObject(SerializerContext ctx) {
                var node = new ThisNode((PyName)ctx.Read(), 0);
                return node;
            }
        }

        #endregion Serializer
        
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<ThisNode> {

            /// <summary>
            /// Seeding name from the origin means that if Name is never set, BuildImpl copies the
            /// origin with its own Name.
            /// </summary>
            public Builder(ThisNode origin = default(ThisNode)) : base(origin) {
                if (origin != null) {
                    name = origin.Name;
                }
            }
            
            public override int TypeId { get { return PyConstants.SingleAccess; } }

            private PyName name;
            /// <summary>
            /// Name node build
            /// </summary>
            /// <value>PyName</value>
            public PyName Name {
                get { return this.name; }
                set {
                    // Null is rejected only when there is no origin; with an origin, a null name
                    // makes Copy keep the origin's Name.
                    if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Method that copies the Origin node and builds a new instance setting the children nodes with the changed values of this builder.
            /// </summary>
            protected override ThisNode BuildImpl() {
                // With an origin, the result is a copy tracked under this builder's
                // CopyTrackerToken.
                if (this.Origin != null)
                    return this.Origin.Copy(name,  this.CopyTrackerToken);
                else {
                    try {
                        return PyEmit.Instance.SingleAccess(name);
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
