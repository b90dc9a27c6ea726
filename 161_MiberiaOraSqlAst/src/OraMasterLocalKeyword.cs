/*
 * Represents a MasterLocal value as a keyword node of the Oracle SQL tree, on top of OraKeyword.
 * Code outside the assembly gets nodes through the implicit conversion, which delegates to the
 * OraEmit singleton. Code inside the assembly can also use the internal constructors, which
 * forward the value cast to Keyword. The MEF-exported Serializer recreates nodes through the
 * protected parameterless constructor and identifies itself with uniqueKey.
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
    public class OraMasterLocalKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Identifies this class's serializer; the value differs from the keys of the neighbouring
        /// keyword classes.
        /// </summary>
        private const long uniqueKey = 639276723781020169L;

        /// <summary>
        /// An enum-to-enum cast keeps the number, so each MasterLocal member is stored as the
        /// Keyword member with the same underlying value.
        /// </summary>
        internal OraMasterLocalKeyword(MasterLocal kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Overload carrying the original text, paired with AtomMetadata instead of EmitMetadata.
        /// </summary>
        internal OraMasterLocalKeyword(string text,
            MasterLocal kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected OraMasterLocalKeyword()
        {
        }

        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraMasterLocalKeyword(
            MasterLocal kind)
        {
            // Creation goes through OraEmit.Instance rather than a constructor, because the
            // constructors are internal.
            return (OraEmit.Instance).MasterLocalKeyword(kind);
        }


        #region Tracking methods associated with OraMasterLocalKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.MasterLocalKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Filled once per class by one call to Atom.GetNodeIndex at type initialization; NodeIndex
        /// returns the stored number.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraMasterLocalKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// The protected constructor is reachable here because Serializer is nested in this
            /// class; it yields a node with no kind or metadata.
            /// </summary>
            protected override OraMasterLocalKeyword CreateObject(SerializerContext ctx)
            {
                return new OraMasterLocalKeyword();
            }

            public override long Key
            {
                get { return OraMasterLocalKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
