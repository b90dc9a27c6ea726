/*
 * Represents an EditionableOrNoneditionable value as an Oracle SQL keyword node derived from
 * OraKeyword. The implicit conversion takes that enum value and asks the shared OraEmit instance
 * for the node. The internal constructors cast the value to Keyword and forward it with its
 * metadata, and one of them also forwards the source text. The nested Serializer is exported
 * through MEF, rebuilds empty nodes and reports uniqueKey.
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
    public class OraNonEditionableKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Serializer key for this class; the other keyword classes here all declare different
        /// numbers.
        /// </summary>
        private const long uniqueKey = 639276723781021032L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraNonEditionableKeyword()
        {
        }

        /// <summary>
        /// The parameter is an EditionableOrNoneditionable; the cast keeps its number, so it is
        /// stored as the Keyword with the same value.
        /// </summary>
        internal OraNonEditionableKeyword(EditionableOrNoneditionable kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Overload that also records the source text, with AtomMetadata in place of EmitMetadata.
        /// </summary>
        internal OraNonEditionableKeyword(string text,
            EditionableOrNoneditionable kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraNonEditionableKeyword(
            EditionableOrNoneditionable kind)
        {
            // The constructors are internal, so the conversion asks the OraEmit singleton for the
            // node instead.
            return (OraEmit.Instance).NonEditionableKeyword(kind);
        }


        #region Tracking methods associated with OraNonEditionableKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.NonEditionableKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Filled once for the class by a single Atom.GetNodeIndex call at type initialization;
        /// NodeIndex reads it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraNonEditionableKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Calls the private parameterless constructor, which is permitted because nested types
            /// can reach their enclosing type's private members; the node starts without kind or
            /// metadata.
            /// </summary>
            protected override OraNonEditionableKeyword CreateObject(SerializerContext ctx)
            {
                return new OraNonEditionableKeyword();
            }

            public override long Key
            {
                get { return OraNonEditionableKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
