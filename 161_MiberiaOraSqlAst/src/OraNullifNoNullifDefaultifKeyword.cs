/*
 * Wraps a NullifNoNullifDefaultif value as a keyword node of the Oracle SQL syntax tree, derived
 * from OraKeyword. An implicit conversion lets public code pass the enum value and delegates the
 * construction to the shared OraEmit instance. The internal constructors cast the value to Keyword
 * and hand it, with emit or atom metadata, to the base class, and the second constructor also
 * hands over the source text. The nested Serializer is exported through MEF, creates blank nodes
 * and reports uniqueKey.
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
    public class OraNullifNoNullifDefaultifKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Reported by Serializer.Key; the number differs from every other key in these keyword
        /// classes.
        /// </summary>
        private const long uniqueKey = 639276723781021171L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraNullifNoNullifDefaultifKeyword()
        {
        }

        /// <summary>
        /// The cast keeps the numeric value, so the NullifNoNullifDefaultif member is stored as the
        /// Keyword with the same number.
        /// </summary>
        internal OraNullifNoNullifDefaultifKeyword(NullifNoNullifDefaultif kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Same as above but also keeps the source text and takes AtomMetadata rather than
        /// EmitMetadata.
        /// </summary>
        internal OraNullifNoNullifDefaultifKeyword(string text,
            NullifNoNullifDefaultif kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraNullifNoNullifDefaultifKeyword(
            NullifNoNullifDefaultif kind)
        {
            // Uses OraEmit.Instance because the internal constructors cannot be called from other
            // assemblies.
            return (OraEmit.Instance).NullifNoNullifDefaultifKeyword(kind);
        }


        #region Tracking methods associated with OraNullifNoNullifDefaultifKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.NullifNoNullifDefaultifKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Computed once for this class by Atom.GetNodeIndex during type initialization; NodeIndex
        /// returns the stored value each time.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraNullifNoNullifDefaultifKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Depends on the private parameterless constructor, callable here because Serializer
            /// is nested in the class; the result has no kind or metadata.
            /// </summary>
            protected override OraNullifNoNullifDefaultifKeyword CreateObject(SerializerContext ctx)
            {
                return new OraNullifNoNullifDefaultifKeyword();
            }

            public override long Key
            {
                get { return OraNullifNoNullifDefaultifKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
