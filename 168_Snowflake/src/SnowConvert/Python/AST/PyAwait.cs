/*
 * Represents the Python `await` keyword as a PyKeyword fixed to Keyword.Await. The public
 * parameterless constructor exists for the nested serializer, which rebuilds the node through
 * CreateObject. The internal constructors pass emit or atom metadata by reference to the base.
 * AstType reports PyConstants.Await. NodeIndex is read once from Atom.GetNodeIndex at class
 * initialization and is shared by every instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyAwait : PyKeyword
    {
        #region IAtom implementation
        public PyAwait()
        {
        }

        internal PyAwait(ref EmitMetadata md) : base(Keyword.Await, ref md)
        {
        }

        internal PyAwait(ref AtomMetadata md) : base(Keyword.Await, ref md)
        {
        }
        #endregion

        #region IAst implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Await; }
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
        class Serializer : PyKeyword.Serializer, ISerializerDelegate
        {
            protected override PyKeyword CreateObject(SerializerContext ctx)
            {
                return new PyAwait();
            }

            /// <summary>
            /// Key reports this fixed constant, distinct from the other serializer keys shown here.
            /// </summary>
            const long uniqueKey = 638309936253424770L;
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion
    }
}
