/*
 * Represents the Python `async` keyword as a PyKeyword fixed to Keyword.Async. The nested
 * serializer recreates it through the public parameterless constructor. The internal constructors
 * forward emit or atom metadata by reference to PyKeyword. AstType reports PyConstants.Async.
 * NodeIndex hands back a single value drawn from Atom.GetNodeIndex during static initialization,
 * so all instances share it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyAsync : PyKeyword
    {
        #region IAtom implementation
        public PyAsync()
        {
        }

        internal PyAsync(ref EmitMetadata md) : base(Keyword.Async, ref md)
        {
        }

        internal PyAsync(ref AtomMetadata md) : base(Keyword.Async, ref md)
        {
        }
        #endregion

        #region IAst implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Async; }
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
                return new PyAsync();
            }

            /// <summary>
            /// Key reports this fixed constant, distinct from the other serializer keys shown here.
            /// </summary>
            const long uniqueKey = 638309936253424690L;
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion
    }
}
