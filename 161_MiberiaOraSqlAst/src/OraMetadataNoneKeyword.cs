/*
 * Stores a MetadataNone value as a keyword node of the Oracle SQL tree, inheriting from
 * OraKeyword. The implicit conversion obtains nodes from the shared OraEmit instance. The internal
 * constructors cast the value to Keyword and forward it with emit or atom metadata, and the
 * atom-metadata constructor also forwards text. The nested Serializer, exported through MEF as an
 * ISerializerDelegate, creates blank nodes and is identified by uniqueKey.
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
    public class OraMetadataNoneKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Reported by Serializer.Key; it is distinct from every other key declared in these
        /// keyword files.
        /// </summary>
        private const long uniqueKey = 639276723781020456L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraMetadataNoneKeyword()
        {
        }

        /// <summary>
        /// Enum-to-enum casts keep the number, so the MetadataNone member is passed on as the
        /// Keyword of equal value.
        /// </summary>
        internal OraMetadataNoneKeyword(MetadataNone kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Variant that also records the source text and takes AtomMetadata rather than
        /// EmitMetadata.
        /// </summary>
        internal OraMetadataNoneKeyword(string text,
            MetadataNone kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraMetadataNoneKeyword(
            MetadataNone kind)
        {
            // Delegates to the OraEmit singleton because the constructors are internal to the
            // assembly.
            return (OraEmit.Instance).MetadataNoneKeyword(kind);
        }


        #region Tracking methods associated with OraMetadataNoneKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.MetadataNoneKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Set once for the class by a single Atom.GetNodeIndex call during type initialization,
        /// then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraMetadataNoneKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Relies on the private parameterless constructor, which a nested class is allowed to
            /// call; the node gets no kind or metadata here.
            /// </summary>
            protected override OraMetadataNoneKeyword CreateObject(SerializerContext ctx)
            {
                return new OraMetadataNoneKeyword();
            }

            public override long Key
            {
                get { return OraMetadataNoneKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
