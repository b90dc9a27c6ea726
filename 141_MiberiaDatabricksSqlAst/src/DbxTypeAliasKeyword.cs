/*
 * Keyword node for Databricks type aliases. The DbxTypeAlias value is cast to an AnsiSql Keyword
 * and handed to SqlTypeAliasKeywordBase, so the stored kind and its text come from that base. An
 * implicit conversion builds nodes through DbxEmit, and the MEF-exported serializer recreates them
 * with the protected constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Databricks.Sql.Ast
{
    public class DbxTypeAliasKeyword : SqlTypeAliasKeywordBase
    {
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        internal DbxTypeAliasKeyword(string text, DbxTypeAlias kind, ref AtomMetadata md)
            : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }

        internal DbxTypeAliasKeyword(DbxTypeAlias kind, ref EmitMetadata md)
            : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }

        protected DbxTypeAliasKeyword()
        {
        }

        /// <summary>
        /// Implicit, so a DbxTypeAlias value can be passed wherever this node is expected, getting
        /// default comments.
        /// </summary>
        public static implicit operator DbxTypeAliasKeyword(DbxTypeAlias kind)
        {
            return DbxEmit.Instance.TypeAliasKeyword(kind, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.TypeAliasKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Protected, so derived types can reach it; Key returns uniqueKey to identify it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<DbxTypeAliasKeyword>
        {
            protected override DbxTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new DbxTypeAliasKeyword();
            }

            public override long Key => uniqueKey;
        }

        private const long uniqueKey = 639276723787795053L;
    }
}
