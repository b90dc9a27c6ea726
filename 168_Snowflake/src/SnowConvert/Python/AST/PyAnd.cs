/*
 * Represents the Python `and` operator as a PyOperator fixed to Operator.And. The public
 * parameterless constructor is what the nested serializer calls in CreateObject when it rebuilds
 * the node. The internal constructors pass emit or atom metadata by reference to the base. AstType
 * reports PyConstants.And. NodeIndex returns a value taken once from Atom.GetNodeIndex when the
 * class initializes, so every instance reports the same index.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyAnd : PyOperator
    {
        #region IAtom implementation
        public PyAnd()
        {
        }

        internal PyAnd(ref EmitMetadata md) : base(Operator.And, ref md)
        {
        }

        internal PyAnd(ref AtomMetadata md) : base(Operator.And, ref md)
        {
        }
        #endregion

        #region IAst implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.And; }
        }
        #endregion

        #region IFactoryCreator implementation
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        #endregion

        #region Serialization
        [Export(typeof(ISerializerDelegate))]
        class Serializer : PyOperator.Serializer, ISerializerDelegate
        {
            protected override PyOperator CreateObject(SerializerContext ctx)
            {
                return new PyAnd();
            }

            /// <summary>
            /// Key reports this fixed constant, which differs from the keys of the other
            /// serializers shown here.
            /// </summary>
            const long uniqueKey = 638309936253424620L;
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion
    }
}
