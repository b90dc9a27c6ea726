/*
 * Wraps an OrderCluster value as a keyword node of the Oracle SQL syntax tree, derived from
 * OraKeyword. The implicit conversion takes the enum value and asks the shared OraEmit instance
 * for the node. The internal constructors cast the value to Keyword and forward it with its
 * metadata, and one of them also forwards the source text. The nested Serializer is exported
 * through MEF, builds empty nodes with the private constructor and reports uniqueKey.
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
    public class OraOrderClusterKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Key returned by the nested Serializer; it differs from every other key declared in these
        /// files.
        /// </summary>
        private const long uniqueKey = 639276723781021749L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraOrderClusterKeyword()
        {
        }

        /// <summary>
        /// The enum-to-enum cast keeps the number, so the OrderCluster member is stored as the
        /// Keyword with the same value.
        /// </summary>
        internal OraOrderClusterKeyword(OrderCluster kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Variant that keeps the source text and uses AtomMetadata rather than EmitMetadata.
        /// </summary>
        internal OraOrderClusterKeyword(string text,
            OrderCluster kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraOrderClusterKeyword(
            OrderCluster kind)
        {
            // Goes through OraEmit.Instance because the constructors are internal to the assembly.
            return (OraEmit.Instance).OrderClusterKeyword(kind);
        }


        #region Tracking methods associated with OraOrderClusterKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.OrderClusterKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Computed once for this class by a single Atom.GetNodeIndex call during type
        /// initialization; NodeIndex returns it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraOrderClusterKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// A nested class may call the private parameterless constructor of its enclosing
            /// class; the resulting node has no kind or metadata.
            /// </summary>
            protected override OraOrderClusterKeyword CreateObject(SerializerContext ctx)
            {
                return new OraOrderClusterKeyword();
            }

            public override long Key
            {
                get { return OraOrderClusterKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
