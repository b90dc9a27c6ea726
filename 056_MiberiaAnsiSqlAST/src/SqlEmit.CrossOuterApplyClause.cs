/*
 * Builds a cross or outer APPLY clause from a cross/outer keyword node that the caller supplies
 * already built.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlCrossOuterApplyClause CrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlTableReference tableReference2 = null, SqlExpr rightNode = null, Comments comments = default)
    {
        // Only the APPLY keyword is created here, with the given comments. The optional table
        // reference and right node are each wrapped with Option.New before reaching the internal
        // creator.
        return CreateCrossOuterApplyClause(crossOuter, Instance.Keyword(AST.Keyword.Apply, comments), Option.New(tableReference2), Option.New(rightNode));
    }

    [ExcludeFromCodeCoverage]
    internal SqlCrossOuterApplyClause CreateCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode)
    {
        return new SqlCrossOuterApplyClause(crossOuter, apply, tableReference2, rightNode);
    }
}
