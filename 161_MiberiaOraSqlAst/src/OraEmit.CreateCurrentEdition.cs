/*
 * Builds a CURRENT EDITION node. CURRENT comes from the shared SqlEmit keyword factory and EDITION
 * from this class's own keyword set, both with the same comments, and the internal method stores
 * them in that order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
        [ExcludeFromCodeCoverage]
        public OraCurrentEdition CurrentEdition(Comments comments = default)
            => CreateCurrentEdition(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Current, comments), Instance.Keyword(Ast.Keyword.Edition, comments));
        [ExcludeFromCodeCoverage]
        internal OraCurrentEdition CreateCurrentEdition(SqlKeyword current, OraKeyword edition)
            => new OraCurrentEdition(current, edition);
    }
}
