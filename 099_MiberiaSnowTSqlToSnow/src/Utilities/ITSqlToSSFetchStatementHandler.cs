/*
 * Declares three operations on a TSqlFetchStatement under a TSqlToSnowContext: a bool test, a
 * builder that returns an SqlFetchStatement, and a void call that also takes an ICompound
 * statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>The contract of <see cref="TSqlToSSFetchStatementHandler"/>, as its callers use it.</summary>
public interface ITSqlToSSFetchStatementHandler
{
    bool IsRemovedByCursorForLoop(TSqlFetchStatement fetch, TSqlToSnowContext context);
    SqlFetchStatement BuildFetch(TSqlFetchStatement fetch, TSqlToSnowContext context);
    void CommentOutIfIntoIsMissing(ICompound statement, TSqlFetchStatement fetch, TSqlToSnowContext context);
}
