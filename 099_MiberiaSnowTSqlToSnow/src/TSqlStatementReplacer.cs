/*
 * Handles each parsed script statement on behalf of the statement dispatcher. Inside a scripting
 * block that is moving to a Snowflake script, cursor declarations go to the declaration handler
 * and leave an empty statement, and FETCH statements are rebuilt or dropped by the fetch handler.
 * Every other statement is kept and gets a semicolon where one is due. EnterNode opens a scope for
 * such a declaration that ReplaceNode closes, and the context's ALTER TABLE flag is set only while
 * a statement's children are processed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

using TSql = Miberia.Transact.Sql.Ast.TSqlEmit;
using TSqls = Miberia.Transact.Script.Ast.TSqlsEmit;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlsStatHandler))]
public class TSqlStatementReplacer : TSqlsStatHandler
{
    private readonly ITSqlToSSCursorDeclarationHandler CursorDeclarationHandler;
    private readonly ITSqlToSSFetchStatementHandler FetchHandler;

    [ImportingConstructor]
    public TSqlStatementReplacer(ITSqlToSSCursorDeclarationHandler cursorDeclarationHandler, ITSqlToSSFetchStatementHandler fetchHandler)
    {
        CursorDeclarationHandler = cursorDeclarationHandler;
        FetchHandler = fetchHandler;
    }

    /// <summary>
    /// Read by the dispatcher's AutoPreserveComments whenever this handler is the one chosen for a
    /// statement.
    /// </summary>
    public override bool AutoPreserveComment { get; set; }

    // A statement that did not parse holds no statement to rebuild; the parsing-error replacers take it.
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context) => !node.IsError;

    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        // Children of the statement can consult this flag to know they sit inside an ALTER TABLE.
        context.IsInsideAlterTable = node.Statement is SqlAlterTableStatement;
    }

    public override void AfterChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        // The flag is cleared to false rather than restored, so it holds only between this
        // statement's BeforeChildren and AfterChildren.
        context.IsInsideAlterTable = false;
    }

    public override void EnterNode(TSqlsStat node, TSqlToSnowContext context)
    {
        // The scope opened here must be closed by the same check in ReplaceNode; both calls use
        // IsTopLevelScriptCursorDeclaration so they stay paired.
        if (IsTopLevelScriptCursorDeclaration(node, context))
        {
            context.TryOpenScope(node.Statement);
        }

        base.EnterNode(node, context);
    }

    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        if (IsTopLevelScriptCursorDeclaration(node, ctx))
        {
            // The comments are cut off before the statement is emptied and handed on with the
            // declaration, so they are not lost with it.
            var comments = Miberia.Snow.Common.CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var original = (SqlCursorDeclare)node.Statement;
            // The handler gets both the declaration as it stands now and its form before
            // replacement.
            var unchanged = TSqlOriginalNodeUtils.GetOriginal(ctx.OriginalNode, original);
            CursorDeclarationHandler.FileDeclaration(original, unchanged, ctx, comments);
            result = new[] { TSqls.EmptyStat() };
            ctx.TryCloseScope(node.Statement);
            return true;
        }

        if (IsTopLevelScriptFetch(node, ctx))
        {
            var fetchStatement = (TSqlFetchStatement)node.Statement;
            // A FETCH that a cursor FOR loop has absorbed leaves only an empty statement.
            if (FetchHandler.IsRemovedByCursorForLoop(fetchStatement, ctx))
            {
                result = new[] { TSqls.EmptyStat() };
                return true;
            }
            var translated = TSqls.Stat(FetchHandler.BuildFetch(fetchStatement, ctx), TSqls.StatementTermination(StatementTerminationEnum.Semicolon));
            // Runs after the semicolon is attached, on the finished statement, and acts only when
            // the FETCH has no INTO target.
            FetchHandler.CommentOutIfIntoIsMissing(translated, fetchStatement, ctx);
            result = new[] { translated };
            return true;
        }

        var statement = node;
        var isCommented = node.Statement.IsCommented(ctx.ItemInstance);

        // Example: a bare SqlExpr statement while ctx.ShouldStatEndWithSemicolon is false ends up
        // with no added semicolon.
        var shouldEndWithSemicolon = true;
        if (node.Statement is SqlExpr && !ctx.ShouldStatEndWithSemicolon)
        {
            shouldEndWithSemicolon = false;
        }

        // The runtime-fragment check uses the pre-replacement statement when the context has one,
        // and falls back to the current node otherwise.
        var originalNode = node;
        switch (ctx.OriginalNode)
        {
            case TSqlsStat tSqlsStat:
                originalNode = tSqlsStat;
                break;
        }

        // A statement that a runtime fragment continues must not be closed with a semicolon,
        // whatever the checks above decided.
        if (originalNode.IsContinuedByRuntimeFragment(ctx.ItemInstance))
        {
            shouldEndWithSemicolon = false;
        }

        // A commented statement is rebuilt without any termination; otherwise an existing
        // termination is kept and a semicolon is added only when there is none.
        if (isCommented)
        {
            statement = TSqls.Stat(node.Statement);
        }
        else if (!node.Termination.HasValue && shouldEndWithSemicolon)
        {
            var termination = TSqls.StatementTermination(StatementTerminationEnum.Semicolon);
            statement = TSqls.Stat(statement.Statement, termination);
        }

        result = new[] { statement };

        return true;
    }

    private static bool IsTopLevelScriptCursorDeclaration(TSqlsStat node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript
            && context.IsScriptStatementInsideScriptingBlock
            && node.Statement is SqlCursorDeclare;
    }

    private static bool IsTopLevelScriptFetch(TSqlsStat node, TSqlToSnowContext context)
    {
        return context.ShouldMigrateToSnowScript
            && context.IsScriptStatementInsideScriptingBlock
            && node.Statement is TSqlFetchStatement;
    }
}
