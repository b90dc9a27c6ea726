/*
 * Builds a DROP node with an optional ALL keyword. A null all falls back to
 * dropAllAllDefaultValue, and only a true result adds ALL, so DropAll(false) gives DROP alone
 * regardless of that default.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraDropAll DropAll(bool? all = default, Comments comments = default)
            => CreateDropAll(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Drop, comments), (all ?? dropAllAllDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty);
        [ExcludeFromCodeCoverage]
        internal OraDropAll CreateDropAll(SqlKeyword drop, Option<SqlKeyword> all)
            => new OraDropAll(drop, all);
    }
}
