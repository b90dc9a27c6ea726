/*
 * Represents a Netezza type-alias keyword as an AST atom built on the shared SQL type-alias
 * keyword base. The NzTypeAlias kind is cast to the AnsiSql Keyword type, so the base stores and
 * handles it as an ordinary keyword value. An implicit conversion emits the atom through NzEmit,
 * and an exported serializer starts from an empty instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Netezza.Sql.Ast
{
    public class NzTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        const long uniqueKey = 639276723820779604L;

        /// <summary>
        /// Keeps the given text, while the alias kind is carried as its integer value under the
        /// Keyword type.
        /// </summary>
        internal NzTypeAliasKeyword(string text, NzTypeAlias kind, ref AtomMetadata md) : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md) { }

        internal NzTypeAliasKeyword(NzTypeAlias kind, ref EmitMetadata md): base((Miberia.AnsiSql.AST.Keyword)kind, ref md) { }

        protected NzTypeAliasKeyword() { }

        /// <summary>
        /// Lets an NzTypeAlias value be used wherever this atom is expected, emitting it through
        /// NzEmit.
        /// </summary>
        public static implicit operator NzTypeAliasKeyword(NzTypeAlias kind)
        {
            return NzEmit.Instance.TypeAliasKeyword(kind);
        }

        protected override int AstType { get { return NzConstants.TypeAliasKeyword; } }

        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Assigned once, during type initialization, from Atom.GetNodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Creates an empty instance through the protected constructor and identifies itself by
        /// uniqueKey.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Serializer<NzTypeAliasKeyword>
        {
            protected override NzTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new NzTypeAliasKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
