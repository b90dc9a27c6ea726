/*
 * Wraps a MapOrOrder value as an Oracle SQL keyword node derived from OraKeyword. An implicit
 * conversion obtains nodes from the shared OraEmit instance. The two internal constructors pass
 * the value, cast to Keyword, and its metadata to the base class, and one of them passes the
 * source text as well. The Serializer is exported through MEF, rebuilds nodes with the private
 * parameterless constructor and is identified by uniqueKey.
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
    public class OraMapOrOrderKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Returned by Serializer.Key to tie that serializer to this class; no other class here
        /// uses the same number.
        /// </summary>
        private const long uniqueKey = 639276723781020041L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraMapOrOrderKeyword()
        {
        }

        /// <summary>
        /// The cast keeps the underlying number, so the base receives the Keyword whose value
        /// equals the MapOrOrder member's value.
        /// </summary>
        internal OraMapOrOrderKeyword(MapOrOrder kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Variant that also keeps the source text and takes AtomMetadata rather than EmitMetadata.
        /// </summary>
        internal OraMapOrOrderKeyword(string text,
            MapOrOrder kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraMapOrOrderKeyword(
            MapOrOrder kind)
        {
            return (OraEmit.Instance).MapOrOrderKeyword(kind);
        }


        #region Tracking methods associated with OraMapOrOrderKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.MapOrOrderKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Computed once for this class by Atom.GetNodeIndex when the type is initialized, then
        /// only read back by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraMapOrOrderKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// The constructor called here is private; the nested class can still use it because
            /// nested types can reach the private members of their enclosing type.
            /// </summary>
            protected override OraMapOrOrderKeyword CreateObject(SerializerContext ctx)
            {
                return new OraMapOrOrderKeyword();
            }

            public override long Key
            {
                get { return OraMapOrOrderKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
