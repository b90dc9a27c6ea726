/*
 * Gives IgnoreKeep values a node type of their own under OraKeyword. The implicit conversion hands
 * creation to OraEmit.Instance, and the private constructor serves only the nested Serializer. The
 * static constructor assigns the node index that NodeIndex returns, before any instance exists.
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

    public class  OraIgnoreKeepKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        OraIgnoreKeepKeyword() 
        {
        }

        /// <summary>
        /// The metadata md is passed by reference straight to OraKeyword; nothing from it is kept
        /// in this class.
        /// </summary>
        internal OraIgnoreKeepKeyword(IgnoreKeep kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Used when the source text is known; the text and the kind, recast as Keyword, go to the
        /// base unchanged.
        /// </summary>
        internal OraIgnoreKeepKeyword(string text, IgnoreKeep kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraIgnoreKeepKeyword (IgnoreKeep kind)
        {
            return OraEmit.Instance.IgnoreKeepKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.IgnoreKeepKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraIgnoreKeepKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraIgnoreKeepKeyword>
        {
            /// <summary>
            /// Returns an empty node; CreateObject takes nothing from ctx here.
            /// </summary>
            protected override OraIgnoreKeepKeyword CreateObject (SerializerContext ctx) {
                return new OraIgnoreKeepKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781017297;

        #endregion
    }
}
