/*
 * Builds a CREATE DATABASE LINK statement node. The public method turns its optional arguments
 * into the node's parts, and the internal method hands the eight parts to the constructor in
 * keyword order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        /// <summary>
        /// A null shared or public falls back to createDatabaseLinkSharedDefaultValue or
        /// createDatabaseLinkPublicDefaultValue. A true result adds SHARED or PUBLIC, and a false
        /// result leaves that part empty. For example, shared: true with public null and that
        /// default false gives CREATE, SHARED, DATABASE, LINK. Null properties become an empty
        /// sequence, and every keyword gets the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateDatabaseLink CreateDatabaseLink(SqlName dbLink, bool? shared = default, bool? @public = default, Sequence<OraDbLinkProperty> properties = default, SqlUsing usingClause = default, Comments comments = default)
            => CreateCreateDatabaseLink(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments), (shared ?? createDatabaseLinkSharedDefaultValue) ? Instance.Keyword(Ast.Keyword.Shared, comments) : Option<OraKeyword>.Empty, (@public ?? createDatabaseLinkPublicDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Public, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Database, comments), Instance.Keyword(Ast.Keyword.Link, comments), dbLink, properties != null ? properties : Sequence<OraDbLinkProperty>.Empty, Option.New(usingClause));
        [ExcludeFromCodeCoverage]
        internal OraCreateDatabaseLink CreateCreateDatabaseLink(SqlKeyword create, Option<OraKeyword> shared, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, SqlName dbLink, Sequence<OraDbLinkProperty> properties, Option<SqlUsing> usingClause)
            => new OraCreateDatabaseLink(create, shared, @public, database, link, dbLink, properties, usingClause);
    }
}
