/*
 * Specializes PyOperator for the Or operator: the metadata constructors fix the kind to
 * Operator.Or, and the class has its own AST type, node index and serializer key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public partial class PyOr : PyOperator
    {
        #region Serialization

        [Export( typeof( ISerializerDelegate ) )]
        private class Serializer: PyOperator.Serializer, ISerializerDelegate
        {
            protected override PyOperator CreateObject( SerializerContext ctx )
            {
                // Overrides the base serializer's creation step so that reading yields a PyOr
                // rather than a plain PyOperator.
                return new PyOr();
            }

            /// <summary>
            /// Inside this nested class uniqueKey resolves to PyOr's own constant, not
            /// PyOperator's, giving this serializer a separate key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }

    /// <summary>Specification of PyOr type for lexer and operations (generated, don't edit manually)</summary>
    partial class PyOr
    {
        private const long uniqueKey = 637805329946076813L;

        #region Constructors

        /// <summary>Constructor for manual creation</summary>
        public PyOr() { }

        /// <summary>
        /// Both metadata constructors pass Operator.Or, so the kind cannot be chosen by callers.
        /// </summary>
        internal PyOr( ref EmitMetadata md ) : base( Operator.Or, ref md ) { }

        internal PyOr( ref AtomMetadata md ) : base( Operator.Or, ref md ) { }

        #endregion

        #region AST Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Or; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #endregion


        #region Constants

        /// <summary>
        /// PyOr keeps its own index, separate from the one PyOperator computes for itself.
        /// </summary>
        private static readonly int nodeIndex
         = GetNodeIndex();

        #endregion

    }
}
