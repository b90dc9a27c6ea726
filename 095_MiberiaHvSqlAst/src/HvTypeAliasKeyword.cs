/*
 * Type-alias keyword atom. It differs from the other keyword atoms in deriving from
 * SqlTypeAliasKeywordBase rather than HvKeyword. An HvTypeAlias value is cast by number to the
 * ANSI SQL keyword enum for the base. A serializer exported under this class's key recreates
 * instances, and an implicit conversion builds atoms through HvEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public class HvTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.TypeAliasKeyword; } }
        protected HvTypeAliasKeyword() { }
        /// <summary>
        /// AnsiSql.AST.Keyword resolves from the enclosing Miberia namespace to
        /// Miberia.AnsiSql.AST.Keyword, and the HvTypeAlias number is kept by the cast.
        /// </summary>
        internal HvTypeAliasKeyword(string text, HvTypeAlias kind, ref AtomMetadata md) : base(text, (AnsiSql.AST.Keyword)kind, ref md) { }
        /// <summary>
        /// Passes only the kind, leaving the text to the base class.
        /// </summary>
        internal HvTypeAliasKeyword(HvTypeAlias kind, ref EmitMetadata md) : base((AnsiSql.AST.Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvTypeAliasKeyword>
        {
            protected override HvTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new HvTypeAliasKeyword();
            }

            public override long Key { get { return HvTypeAliasKeyword.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f1440e7;

        /// <summary>
        /// Implicit, so an HvTypeAlias value converts into a new atom wherever one is expected.
        /// </summary>
        public static implicit operator HvTypeAliasKeyword(HvTypeAlias kind)
        {
            return HvEmit.Instance.TypeAliasKeyword(kind);
        }
    }

}
