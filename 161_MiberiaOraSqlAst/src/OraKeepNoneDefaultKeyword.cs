/*
 * Represents a KeepNoneDefault value as an OraKeyword node in the tree. Both ways of creating one
 * end in a constructor here: the implicit operator through OraEmit.Instance, and the Serializer
 * through the protected parameterless constructor. The static constructor sets the node index once
 * for all instances.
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

    public class  OraKeepNoneDefaultKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraKeepNoneDefaultKeyword() 
        {
        }

        /// <summary>
        /// The base receives (Keyword)kind. OraKeyword.SetKind stores kinds as a ushort, so only
        /// values from 0 to 65535 are kept intact.
        /// </summary>
        internal OraKeepNoneDefaultKeyword(KeepNoneDefault kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraKeepNoneDefaultKeyword(string text, KeepNoneDefault kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraKeepNoneDefaultKeyword (KeepNoneDefault kind)
        {
            // The argument is a value type, so no null check is needed; the node comes from
            // OraEmit.
            return OraEmit.Instance.KeepNoneDefaultKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.KeepNoneDefaultKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraKeepNoneDefaultKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraKeepNoneDefaultKeyword>
        {
            /// <summary>
            /// The Atom.Serializer base gets back a bare node; ctx is not used here.
            /// </summary>
            protected override OraKeepNoneDefaultKeyword CreateObject (SerializerContext ctx) {
                return new OraKeepNoneDefaultKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// The Key value for this serializer; no other keyword class listed here shares it.
        /// </summary>
        const long uniqueKey = 639276723781018322;

        #endregion
    }
}
