/*
 * Wraps a MutableImmutable value as a keyword node of the Oracle SQL syntax tree on top of
 * OraKeyword. Public code gets nodes by implicit conversion, which asks the shared OraEmit
 * instance for them. The internal constructors cast the value to Keyword and pass it with its
 * metadata to the base class, and one of them also passes the source text. The MEF-exported
 * Serializer builds empty nodes and reports uniqueKey as its key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// General AST element used to represent a single keyword.
    /// </summary>
    public class OraMutableImmutableKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Reported by the nested Serializer as its key; no other keyword class here declares this
        /// number.
        /// </summary>
        private const long uniqueKey = 639276723781020709L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraMutableImmutableKeyword()
        {
        }

        /// <summary>
        /// Casting between enums keeps the numeric value, so the MutableImmutable member reaches
        /// the base as the Keyword with the same number.
        /// </summary>
        internal OraMutableImmutableKeyword(MutableImmutable kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Also keeps the source text and uses AtomMetadata instead of EmitMetadata.
        /// </summary>
        internal OraMutableImmutableKeyword(string text,
            MutableImmutable kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraMutableImmutableKeyword(
            MutableImmutable kind)
        {
            // Goes through the OraEmit singleton, since the internal constructors are hidden from
            // other assemblies.
            return (OraEmit.Instance).MutableImmutableKeyword(kind);
        }


        #region Tracking methods associated with OraMutableImmutableKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.MutableImmutableKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Initialized once for the class by one call to Atom.GetNodeIndex; NodeIndex reads it back
        /// unchanged.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraMutableImmutableKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Uses the private parameterless constructor, which the nested Serializer may call;
            /// the new node carries no kind or metadata.
            /// </summary>
            protected override OraMutableImmutableKeyword CreateObject(SerializerContext ctx)
            {
                return new OraMutableImmutableKeyword();
            }

            public override long Key
            {
                get { return OraMutableImmutableKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
