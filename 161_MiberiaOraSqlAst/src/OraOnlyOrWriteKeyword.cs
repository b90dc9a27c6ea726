/*
 * Represents an OnlyOrWrite value as a keyword node of the Oracle SQL syntax tree, built on
 * OraKeyword. Public callers get nodes through the implicit conversion, which asks the shared
 * OraEmit instance for them. The internal constructors cast the value to Keyword and pass it, with
 * emit or atom metadata, to the base class, and the atom-metadata constructor adds the source
 * text. The nested Serializer is exported through MEF, creates empty nodes and reports uniqueKey.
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
    public class OraOnlyOrWriteKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Reported as Serializer.Key; the keyword classes in these files each declare a different
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723781021458L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected OraOnlyOrWriteKeyword()
        {
        }

        /// <summary>
        /// The cast keeps the numeric value, so an OnlyOrWrite member reaches the base as the
        /// Keyword with the same number.
        /// </summary>
        internal OraOnlyOrWriteKeyword(OnlyOrWrite kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Overload that also records the original text and uses AtomMetadata instead of
        /// EmitMetadata.
        /// </summary>
        internal OraOnlyOrWriteKeyword(string text,
            OnlyOrWrite kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraOnlyOrWriteKeyword(
            OnlyOrWrite kind)
        {
            // The internal constructors cannot be reached from other assemblies, so the node is
            // requested from the OraEmit singleton.
            return (OraEmit.Instance).OnlyOrWriteKeyword(kind);
        }


        #region Tracking methods associated with OraOnlyOrWriteKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.OnlyOrWriteKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Set once for this class by Atom.GetNodeIndex when the type initializes; NodeIndex only
        /// reads it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraOnlyOrWriteKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// The protected parameterless constructor is available to this nested class and
            /// returns a node with no kind or metadata.
            /// </summary>
            protected override OraOnlyOrWriteKeyword CreateObject(SerializerContext ctx)
            {
                return new OraOnlyOrWriteKeyword();
            }

            public override long Key
            {
                get { return OraOnlyOrWriteKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
