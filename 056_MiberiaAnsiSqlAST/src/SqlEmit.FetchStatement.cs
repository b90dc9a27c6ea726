/*
 * Builds a FETCH statement node. Only the FETCH keyword is created here, with the given comments.
 * The fetch target is required, while the orientation and action are optional and wrapped with
 * Option.New. The internal creator receives the pieces in source order: keyword, orientation,
 * target, action.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchStatement FetchStatement(SqlFetchTarget fetchTarget, SqlCursorFetchOrientation orientationFrom = null, SqlFetchStatementAction action = null, Comments comments = default)
    {
        return CreateFetchStatement(Instance.Keyword(AST.Keyword.Fetch, comments), Option.New(orientationFrom), fetchTarget, Option.New(action));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchStatement CreateFetchStatement(SqlKeyword fetch, Option<SqlCursorFetchOrientation> orientationFrom, SqlFetchTarget fetchTarget, Option<SqlFetchStatementAction> action)
    {
        return new SqlFetchStatement(fetch, orientationFrom, fetchTarget, action);
    }
}
