/*
 * Models an IncrementDecrement keyword in the tree as a subclass of OraKeyword. Nodes are built
 * either through the implicit conversion, which calls OraEmit.Instance, or through the nested
 * Serializer, the only user of the private parameterless constructor. The per-type nodeIndex comes
 * from Atom.GetNodeIndex in the static constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;

    public class  OraIncrementDecrementKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>
        /// Outside code cannot create a blank node; only the nested Serializer reaches this
        /// constructor.
        /// </summary>
        OraIncrementDecrementKeyword() 
        {
        }

        internal OraIncrementDecrementKeyword(IncrementDecrement kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraIncrementDecrementKeyword(string text, IncrementDecrement kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraIncrementDecrementKeyword (IncrementDecrement kind)
        {
            // Allows assigning an IncrementDecrement value directly to a variable of this type,
            // with OraEmit supplying the node.
            return OraEmit.Instance.IncrementDecrementKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.IncrementDecrementKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraIncrementDecrementKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraIncrementDecrementKeyword>
        {
            protected override OraIncrementDecrementKeyword CreateObject (SerializerContext ctx) {
                return new OraIncrementDecrementKeyword();
            }

            /// <summary>
            /// Supplies uniqueKey, which no other keyword class listed here uses as its serializer
            /// key.
            /// </summary>
            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781017705;

        #endregion
    }
}
