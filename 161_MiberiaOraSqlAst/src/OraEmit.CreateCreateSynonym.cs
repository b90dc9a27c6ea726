/*
 * Builds a CREATE SYNONYM statement node. The public method fills in keywords and Option wrappers,
 * and the internal method passes its nine parts to the constructor in statement order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// Null orReplace, nonEditionableKeyword and sharing become empty Options. A null public
        /// takes createSynonymPublicDefaultValue, and only a true result adds the PUBLIC keyword,
        /// so public: false gives no PUBLIC whatever the default is. The CREATE, PUBLIC, SYNONYM
        /// and FOR keywords all carry the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateSynonym CreateSynonym(SqlName synonymName, SqlSynonymObjectName objectName, SqlOrReplace orReplace = default, OraNonEditionableKeyword nonEditionableKeyword = default, bool? @public = default, OraTableSharing sharing = default, Comments comments = default)
            => CreateCreateSynonym(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments), Option.New(orReplace), Option.New(nonEditionableKeyword), (@public ?? createSynonymPublicDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Public, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Synonym, comments), synonymName, Option.New(sharing), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.For, comments), objectName);
        [ExcludeFromCodeCoverage]
        internal OraCreateSynonym CreateCreateSynonym(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<OraNonEditionableKeyword> nonEditionableKeyword, Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Option<OraTableSharing> sharing, SqlKeyword @for, SqlSynonymObjectName objectName)
            => new OraCreateSynonym(create, orReplace, nonEditionableKeyword, @public, synonym, synonymName, sharing, @for, objectName);
    }
}
