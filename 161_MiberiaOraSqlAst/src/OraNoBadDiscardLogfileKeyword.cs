/*
 * Holds a NoBadDiscardLogfile value as an OraKeyword-based node of the Oracle SQL tree. Callers
 * convert the enum value implicitly, and the shared OraEmit instance builds the node. The internal
 * constructors cast the value to Keyword and forward it along with emit or atom metadata, and the
 * atom-metadata constructor also forwards the text. The nested Serializer is exported through MEF
 * as an ISerializerDelegate, creates empty nodes with the protected constructor and reports
 * uniqueKey.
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
    public class OraNoBadDiscardLogfileKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Key used by this class's Serializer; every keyword class in these files has a different
        /// one.
        /// </summary>
        private const long uniqueKey = 639276723781020846L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected OraNoBadDiscardLogfileKeyword()
        {
        }

        /// <summary>
        /// The enum-to-enum cast keeps the number, so the NoBadDiscardLogfile member is stored as
        /// the Keyword with the same underlying value.
        /// </summary>
        internal OraNoBadDiscardLogfileKeyword(NoBadDiscardLogfile kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Variant that keeps the original text alongside AtomMetadata in place of EmitMetadata.
        /// </summary>
        internal OraNoBadDiscardLogfileKeyword(string text,
            NoBadDiscardLogfile kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraNoBadDiscardLogfileKeyword(
            NoBadDiscardLogfile kind)
        {
            // Node creation is handed to OraEmit.Instance because the constructors cannot be
            // reached outside the assembly.
            return (OraEmit.Instance).NoBadDiscardLogfileKeyword(kind);
        }


        #region Tracking methods associated with OraNoBadDiscardLogfileKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.NoBadDiscardLogfileKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Set once for this class through Atom.GetNodeIndex during type initialization; NodeIndex
        /// only returns it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraNoBadDiscardLogfileKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// The protected parameterless constructor is reachable from this nested class and
            /// yields a node with no kind or metadata.
            /// </summary>
            protected override OraNoBadDiscardLogfileKeyword CreateObject(SerializerContext ctx)
            {
                return new OraNoBadDiscardLogfileKeyword();
            }

            public override long Key
            {
                get { return OraNoBadDiscardLogfileKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
