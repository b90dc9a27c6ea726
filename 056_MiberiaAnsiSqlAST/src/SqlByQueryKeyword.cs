/*
 * Keyword atom for the values of ByQueryKeywordEnum, stored under the shared Keyword type by
 * casting the enum value. Enum values convert implicitly to an instance through SqlEmit. A
 * serializer registered under uniqueKey creates an empty instance when deserializing.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlByQueryKeyword : SqlKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723486651447L;

        private SqlByQueryKeyword()
            : base()
        {
        }

        /// <summary>
        /// The enum value is cast to Keyword, so its numeric values must match the intended Keyword
        /// members.
        /// </summary>
        internal SqlByQueryKeyword(ByQueryKeywordEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal SqlByQueryKeyword(string text, ByQueryKeywordEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ByQueryKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Computed once during type initialization and returned by NodeIndex.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();

        public static implicit operator SqlByQueryKeyword(ByQueryKeywordEnum kind) {
            return SqlEmit.Instance.ByQueryKeyword(kind);
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlByQueryKeyword>
        {
            protected override SqlByQueryKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlByQueryKeyword();
            }

            public override long Key 
            { 
                get 
                { 
                    return uniqueKey; 
                } 
            }
        }
    }
}
