/*
 * Stores a KeepDrop value as a keyword node derived from OraKeyword. The implicit conversion sends
 * creation to OraEmit.Instance. Deserialization uses the exported Serializer, whose CreateObject
 * calls the protected parameterless constructor. AstType is the constant
 * OraConstants.KeepDropKeyword, and NodeIndex is the value the static constructor got from
 * Atom.GetNodeIndex.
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

    public class  OraKeepDropKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        /// <summary>
        /// Initialised ahead of the static constructor body, so OraLanguageServices.InitToken is
        /// read first.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraKeepDropKeyword() 
        {
        }

        internal OraKeepDropKeyword(KeepDrop kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// For nodes built from source text; the text and the Keyword-cast kind go to the base
        /// untouched.
        /// </summary>
        internal OraKeepDropKeyword(string text, KeepDrop kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraKeepDropKeyword (KeepDrop kind)
        {
            return OraEmit.Instance.KeepDropKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.KeepDropKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraKeepDropKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        /// <summary>
        /// MEF finds this delegate through the Export attribute for ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraKeepDropKeyword>
        {
            protected override OraKeepDropKeyword CreateObject (SerializerContext ctx) {
                return new OraKeepDropKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781018202;

        #endregion
    }
}
