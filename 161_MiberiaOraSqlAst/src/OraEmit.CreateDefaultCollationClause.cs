/*
 * Builds a DEFAULT collation clause node. The public method creates the DEFAULT keyword with the
 * caller's comments and pairs it with the collation argument in the internal factory.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraDefaultCollationClause DefaultCollationClause(OraCollation collattion, Comments comments = default)
            => CreateDefaultCollationClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Default, comments), collattion);
        [ExcludeFromCodeCoverage]
        internal OraDefaultCollationClause CreateDefaultCollationClause(SqlKeyword @default, OraCollation collattion)
            => new OraDefaultCollationClause(@default, collattion);
    }
}
