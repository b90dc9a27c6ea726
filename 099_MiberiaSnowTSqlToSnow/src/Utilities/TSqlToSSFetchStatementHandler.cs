using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Handles rendering of Snowflake SQL Scripting fetch statements from TSQL fetch statements,
/// including handling of Cursor For Loop transformations and EWI comment management.
/// </summary>
[Export(typeof(ITSqlToSSFetchStatementHandler))]
public class TSqlToSSFetchStatementHandler : ITSqlToSSFetchStatementHandler
{
    private readonly IEwiProcessor EwiProcessor;

    [ImportingConstructor]
    public TSqlToSSFetchStatementHandler(IEwiProcessor ewiProcessor)
    {
        EwiProcessor = ewiProcessor;
    }

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Tells whether a fetch statement has been removed by a Cursor For Loop transformation.
    /// </summary>
    /// <param name="fetch">The TSQL fetch statement.</param>
    /// <param name="context">The transformation context.</param>
    /// <returns>True if the fetch statement is removed; otherwise, false.</returns>
    public bool IsRemovedByCursorForLoop(TSqlFetchStatement fetch, TSqlToSnowContext context)
    {
        return TSqlDecorations.IsCursorForLoopRemove(fetch, context.ItemInstance);
    }

    /// <summary>
    /// Builds a fetch statement from the template based on the fetch relationship with a cursor for loop.
    /// </summary>
    /// <param name="fetch">The TSQL fetch statement.</param>
    /// <param name="context">The transformation context.</param>
    /// <returns>The SQL fetch statement.</returns>
    public SqlFetchStatement BuildFetch(TSqlFetchStatement fetch, TSqlToSnowContext context)
    {
        var sql = Sql;
        var fetchTarget = GetFetchTarget(fetch, context);
        // The fetch keeps the source action; only the target may be replaced by the cursor
        // lifetime name.
        var fetchStatement = sql.FetchStatement(fetchTarget, null, fetch.Action.GetValueOrDefault());

        // A fetch that is neither NEXT nor a FIRST decorated as reading the next row carries the
        // RS0002 warning, since only forward reads are rendered as they stand.
        if (!fetch.IsFetchNext() && !TSqlDecorations.IsFetchFirstReadingNextRow(fetch, context.ItemInstance))
        {
            EwiProcessor.AddEwiDecoration(fetchStatement, context, IssueName.RS0002);
        }

        Option<SqlKeyword> global = fetch.Global;
        if (global.HasValue)
        {
            EwiProcessor.AddEwiDecoration(fetchStatement, context, IssueName.SSC_ParsingWarning69);
        }

        // A positive loop counter means the fetch sits inside a loop, which gets its own warning.
        if (context.LoopCounter > 0)
        {
            EwiProcessor.AddEwiDecoration(fetchStatement, context, IssueName.SSC_ParsingWarning29);
        }

        return fetchStatement;
    }

    /// <summary>
    /// Comments out statements which use a <c>FETCH</c> without an <c>INTO</c> clause.
    /// </summary>
    /// <param name="statement">The statement to report on.</param>
    /// <param name="fetch">The parsed TSQL fetch statement.</param>
    /// <param name="context">The transformation context.</param>
    public void CommentOutIfIntoIsMissing(ICompound statement, TSqlFetchStatement fetch, TSqlToSnowContext context)
    {
        var action = fetch.Action;
        // A present action is treated as an INTO target, so only fetches without one are commented
        // out.
        if (action.HasValue)
        {
            return;
        }

        EwiProcessor.AddEwiDecoration(statement, context, IssueName.SSC_ParsingUnrepresentableNode53, default, "FETCH WITHOUT INTO");
        // The warning is attached before commenting out so it is printed with the commented text.
        PrettyPrinter.CommentOut(context.ItemInstance, statement, default);
    }

    private static SqlFetchTarget GetFetchTarget(TSqlFetchStatement fetch, TSqlToSnowContext context)
    {
        // A cursor lifetime name, when decorated, replaces the source target so the fetch refers
        // to the renamed cursor.
        string? name = TSqlDecorations.GetCursorLifetimeName(fetch, context.ItemInstance);
        if (name is not null)
        {
            return Sql.FetchName(Sql.SimpleName(name));
        }

        return fetch.FetchTarget;
    }
}
