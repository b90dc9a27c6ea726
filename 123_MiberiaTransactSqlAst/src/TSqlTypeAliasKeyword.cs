/*
 * TSqlTypeAliasKeyword is a syntax-tree keyword node for a T-SQL type alias. It is created from a
 * TSqlTypeAlias kind, which is cast to the ANSI Keyword enum before being passed to the base. An
 * implicit conversion turns a bare kind into a node through TSqlEmit, with empty comments. A
 * serializer exported for composition rebuilds instances from an empty object made by the
 * protected parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        private const long uniqueKey = 639276723842744507L;
        protected TSqlTypeAliasKeyword()
        { }
        internal TSqlTypeAliasKeyword(TSqlTypeAlias kind, ref EmitMetadata md) : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
        { }
        internal TSqlTypeAliasKeyword(string text, TSqlTypeAlias kind, ref AtomMetadata md) : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
        { }
        public static implicit operator TSqlTypeAliasKeyword(TSqlTypeAlias kind)
        {
            return TSqlEmit.Instance.TypeAliasKeyword(kind, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.TypeAliasKeyword; } }

        /// <summary>
        /// Computed once, when the type is initialized, and returned by NodeIndex for every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => TSqlTypeAliasKeyword.nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<TSqlTypeAliasKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Returns a blank instance; no fields are read at this point.
            /// </summary>
            protected override TSqlTypeAliasKeyword CreateObject(SerializerContext ctx)
            { return new TSqlTypeAliasKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
