/*
 * Holds one ImmediateOrDeffered choice as a keyword node derived from OraKeyword. Code can get one
 * by assigning an ImmediateOrDeffered value, which the implicit conversion turns into an
 * OraEmit.Instance call. The serializer instead creates a blank node through the protected
 * constructor. AstType and NodeIndex report fixed per-type values, and the static constructor sets
 * the second one once.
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

    public class  OraImmediateOrDeferredKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        /// <summary>
        /// Because field initializers come before the static constructor body, this read of
        /// OraLanguageServices.InitToken happens before GetNodeIndex.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraImmediateOrDeferredKeyword() 
        {
        }

        /// <summary>
        /// The numeric cast to Keyword means each ImmediateOrDeffered member must map onto a
        /// Keyword member of equal value.
        /// </summary>
        internal OraImmediateOrDeferredKeyword(ImmediateOrDeffered kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraImmediateOrDeferredKeyword(string text, ImmediateOrDeffered kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraImmediateOrDeferredKeyword (ImmediateOrDeffered kind)
        {
            return OraEmit.Instance.ImmediateOrDeferredKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.ImmediateOrDeferredKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraImmediateOrDeferredKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraImmediateOrDeferredKeyword>
        {
            protected override OraImmediateOrDeferredKeyword CreateObject (SerializerContext ctx) {
                return new OraImmediateOrDeferredKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// Returned by the serializer's Key property; it differs from the keys of the other keyword
        /// classes listed here.
        /// </summary>
        const long uniqueKey = 639276723781017451;

        #endregion
    }
}
