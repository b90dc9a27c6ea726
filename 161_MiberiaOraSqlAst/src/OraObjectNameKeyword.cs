/*
 * Stores an ObjectNameKeywords value as a keyword node of the Oracle SQL tree, on top of
 * OraKeyword. The implicit conversion accepts the enum value and asks the shared OraEmit instance
 * to build the node. The internal constructors cast the value to Keyword and forward it with its
 * metadata, and one variant also forwards the source text. The MEF-exported Serializer recreates
 * nodes through the protected parameterless constructor and identifies itself with uniqueKey.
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
    public class OraObjectNameKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Key for this class's serializer; no other keyword class here uses this number.
        /// </summary>
        private const long uniqueKey = 639276723781021315L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected OraObjectNameKeyword()
        {
        }

        /// <summary>
        /// An enum-to-enum cast keeps the number, so each ObjectNameKeywords member is stored as
        /// the Keyword of equal value.
        /// </summary>
        internal OraObjectNameKeyword(ObjectNameKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Variant that also takes the source text, with AtomMetadata instead of EmitMetadata.
        /// </summary>
        internal OraObjectNameKeyword(string text,
            ObjectNameKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraObjectNameKeyword(
            ObjectNameKeywords kind)
        {
            // Delegates to OraEmit.Instance because the constructors are internal and out of reach
            // for other assemblies.
            return (OraEmit.Instance).ObjectNameKeyword(kind);
        }


        #region Tracking methods associated with OraObjectNameKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ObjectNameKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Assigned once per class by one Atom.GetNodeIndex call at type initialization, then
        /// returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraObjectNameKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Serializer, being nested, can call the protected parameterless constructor; the node
            /// it returns has no kind or metadata.
            /// </summary>
            protected override OraObjectNameKeyword CreateObject(SerializerContext ctx)
            {
                return new OraObjectNameKeyword();
            }

            public override long Key
            {
                get { return OraObjectNameKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
