/*
 * Represents a TdTypeAlias value as a type-alias keyword atom. Unlike the TdKeyword-based classes
 * here, it derives from SqlTypeAliasKeywordBase, does not list IUnfixedAtom, and casts kinds to
 * the Miberia.AnsiSql.AST.Keyword enum. Its conversion operator and nested Serializer follow the
 * same layout as the others.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        private const long uniqueKey = 639276723624458169;

        /// <summary>
        /// Protected rather than private, so derived classes can call it as well as the nested
        /// Serializer.
        /// </summary>
        protected TdTypeAliasKeyword() : base() { }

        /// <summary>
        /// The cast to Miberia.AnsiSql.AST.Keyword keeps kind's underlying number, so TdTypeAlias
        /// members map to the AnsiSql Keyword members with equal values.
        /// </summary>
        internal TdTypeAliasKeyword(TdTypeAlias kind, ref EmitMetadata md)
          : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
        { }

        internal TdTypeAliasKeyword(string text, TdTypeAlias kind, ref AtomMetadata md)
          : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md) { }


        public static implicit operator TdTypeAliasKeyword(TdTypeAlias kind)
        {
            return TdEmit.Instance.TypeAliasKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.TypeAliasKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdTypeAliasKeyword>
        {
            protected override TdTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new TdTypeAliasKeyword();
            }

            public override long Key { get { return TdTypeAliasKeyword.uniqueKey; } }
        }
    }
}
