/*
 * Turns a MemberOrStatic value into an OraKeyword-based node of the Oracle SQL syntax tree. Public
 * code converts the value implicitly, and that conversion asks the shared OraEmit instance for the
 * node. The internal constructors cast the value to Keyword before passing it and its metadata on,
 * and one of them also passes the source text. The nested Serializer is exported through MEF,
 * creates empty nodes and reports uniqueKey.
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
    public class OraMemberOrStaticKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Key that the nested Serializer reports; the other keyword classes in these files declare
        /// different numbers.
        /// </summary>
        private const long uniqueKey = 639276723781020312L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraMemberOrStaticKeyword()
        {
        }

        /// <summary>
        /// The cast to Keyword keeps the numeric value, so the MemberOrStatic member and the stored
        /// Keyword share one number.
        /// </summary>
        internal OraMemberOrStaticKeyword(MemberOrStatic kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Same as above but also keeps the source text, with AtomMetadata in place of
        /// EmitMetadata.
        /// </summary>
        internal OraMemberOrStaticKeyword(string text,
            MemberOrStatic kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraMemberOrStaticKeyword(
            MemberOrStatic kind)
        {
            // The internal constructors cannot be reached from other assemblies, so the node is
            // requested from OraEmit.Instance.
            return (OraEmit.Instance).MemberOrStaticKeyword(kind);
        }


        #region Tracking methods associated with OraMemberOrStaticKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.MemberOrStaticKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Assigned once for this class by Atom.GetNodeIndex when the type initializes; NodeIndex
        /// only returns it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraMemberOrStaticKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// A nested class may call the private constructor of its enclosing class, which is why
            /// this works although the constructor is private.
            /// </summary>
            protected override OraMemberOrStaticKeyword CreateObject(SerializerContext ctx)
            {
                return new OraMemberOrStaticKeyword();
            }

            public override long Key
            {
                get { return OraMemberOrStaticKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
