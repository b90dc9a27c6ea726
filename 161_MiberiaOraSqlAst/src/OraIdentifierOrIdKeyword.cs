/*
 * Represents a keyword node whose kind comes from the IdentifierOrId enum, built on OraKeyword.
 * Nodes are made either through the implicit conversion, which asks OraEmit.Instance for one, or
 * by the exported Serializer, which starts from the parameterless constructor; NodeIndex returns
 * the per-type value that the static constructor sets once.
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

    public class  OraIdentifierOrIdKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        /// <summary>
        /// Static field initializers run before the static constructor body, so
        /// OraLanguageServices.InitToken is read before GetNodeIndex is called below.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;
        

        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraIdentifierOrIdKeyword() 
        {
        }

        /// <summary>
        /// The enum value is cast by number to Keyword, so each IdentifierOrId member must share
        /// its numeric value with a Keyword member.
        /// </summary>
        internal OraIdentifierOrIdKeyword(IdentifierOrId kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraIdentifierOrIdKeyword(string text, IdentifierOrId kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraIdentifierOrIdKeyword (IdentifierOrId kind)
        {
            // Lets code assign an IdentifierOrId value where this node type is expected; building
            // the node is left to the OraEmit factory.
            return OraEmit.Instance.IdentifierOrIdKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.IdentifierOrIdKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraIdentifierOrIdKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this delegate under the
        /// ISerializerDelegate contract.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraIdentifierOrIdKeyword>
        {
            protected override OraIdentifierOrIdKeyword CreateObject (SerializerContext ctx) {
                return new OraIdentifierOrIdKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781017041;

        #endregion
    }
}
