/*
 * Builds a CROSS JOIN node. The public method creates the CROSS and JOIN keyword tokens, both
 * carrying the same comments, and wraps the second table reference with Option.New. It then passes
 * all three pieces to the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlCrossJoin CrossJoin(SqlTableReference tableReference2 = null, Comments comments = default)
    {
        return CreateCrossJoin(Instance.Keyword(AST.Keyword.Cross, comments), Instance.Keyword(AST.Keyword.Join, comments), Option.New(tableReference2));
    }

    [ExcludeFromCodeCoverage]
    internal SqlCrossJoin CreateCrossJoin(SqlKeyword cross, SqlKeyword join, Option<SqlTableReference> tableReference2)
    {
        return new SqlCrossJoin(cross, join, tableReference2);
    }
}
