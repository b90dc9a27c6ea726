/*
 * Rewrites a procedure's statement tree so that each return without a result-set-shaped value is
 * replaced by whatever the caller's retype function produces, and flags scalar returns that did
 * not get retyped. Rewrite walks a statement list and hands each statement to RewriteStatement,
 * which recurses through termination wrappers, blocks with their exception sections,
 * if/else-if/else branches and several loop forms. Every level copies a node only when something
 * beneath it changed, passing the same copy tracker along, and otherwise reports null so the
 * parent can keep the original node. MarkUnreachedReturns is separate and only adds issue
 * decorations.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

public static class TSqlCapturedResultSetReturnRewriter
{
    /// <summary>
    /// Shared emitter used to wrap a rewritten inner statement whose termination wrapper is neither
    /// an SfStat nor a TSqlStat.
    /// </summary>
    private static readonly SfEmit Sf = SfEmit.Instance;

    public static void MarkUnreachedReturns(
        IEnumerable<SqlReturnStatement> scalarReturns,
        ISet<SqlReturnStatement> retypedReturns,
        IReplacerEwiProcessorContext context,
        IEwiProcessor ewiProcessor)
    {
        // Each occurrence in scalarReturns is checked on its own, so a return listed twice gets
        // AddEwiDecoration called twice.
        foreach (var returnStatement in scalarReturns)
        {
            // Membership in retypedReturns is the only test; any scalar return absent from the set
            // is flagged, whatever its position in the tree.
            if (!retypedReturns.Contains(returnStatement))
            {
                ewiProcessor.AddEwiDecoration(returnStatement, context, IssueName.WideReturnInResultSetProcedure);
            }
        }
    }

    /// <summary>
    /// Returns null when no statement changed, so callers can keep their original sequence. For
    /// example, with [SET, RETURN 1] the RETURN 1 is scalar and is retyped, giving [SET, retyped
    /// RETURN]. With [SET] alone the result is null.
    /// </summary>
    public static List<ISqlStatement> Rewrite(
        IEnumerable<ISqlStatement> statements,
        Func<SqlReturnStatement, SqlReturnStatement> retype,
        ICopyTrackerTokenSource? tracker)
    {
        var changed = false;
        var rewritten = new List<ISqlStatement>();

        foreach (var statement in statements)
        {
            var replacement = RewriteStatement(statement, retype, tracker);
            if (replacement == null)
            {
                // Unchanged statements are kept as the same instances, which keeps the output in
                // the input's order.
                rewritten.Add(statement);
                continue;
            }

            changed = true;
            rewritten.Add(replacement);
        }

        return changed ? rewritten : null;
    }

    /// <summary>
    /// Returns a copied section only if at least one handler's statements changed; otherwise null.
    /// Unchanged handlers are reused as they are.
    /// </summary>
    public static SqlExceptionHandlerSection RewriteExceptionSection(
        SqlExceptionHandlerSection section,
        Func<SqlReturnStatement, SqlReturnStatement> retype,
        ICopyTrackerTokenSource? tracker)
    {
        var changed = false;
        var handlers = new List<SqlExceptionHandler>();

        foreach (var handler in section.ExceptionHandlers)
        {
            var statements = Rewrite(handler.Statements, retype, tracker);
            if (statements != null)
            {
                changed = true;
                handlers.Add(CopyHandler(handler, Sequence.Create<ISqlStatement>(statements), tracker));
            }
            else
            {
                handlers.Add(handler);
            }
        }

        // Only the handler list is given to Copy; the other arguments are left null.
        return changed
            ? section.Copy(
                null,
                null,
                null,
                Sequence.Create<SqlExceptionHandler>(handlers),
                tracker)
            : null;
    }

    /// <summary>
    /// A return with no value, or with a value that is not a SqlExpr, counts as scalar. A SqlExpr
    /// value counts as scalar unless IsResultSetReturn matches it. So a bare RETURN is retyped.
    /// </summary>
    public static bool IsScalarReturn(SqlReturnStatement returnStatement)
    {
        if (returnStatement.ReturnValue.HasValue &&
            returnStatement.ReturnValue.Value is SqlExpr expression)
        {
            return !TSqlToSSResultSetReturnShape.IsResultSetReturn(expression);
        }

        return true;
    }

    /// <summary>
    /// Returns the replacement statement, or null when nothing inside it changed.
    /// </summary>
    private static ISqlStatement RewriteStatement(
        ISqlStatement statement,
        Func<SqlReturnStatement, SqlReturnStatement> retype,
        ICopyTrackerTokenSource tracker)
    {
        // A terminated statement is unwrapped and its inner statement is rewritten. The result is
        // then put back in a wrapper of the same kind, so the termination is not lost.
        if (statement is ISqlStatementWithTermination statementWithTermination &&
            statementWithTermination.GetStatement() is ISqlStatement wrappedStatement)
        {
            var rewrittenWrapped = RewriteStatement(wrappedStatement, retype, tracker);
            if (rewrittenWrapped == null)
            {
                return null;
            }

            return statement switch
            {
                SfStat sfStat => sfStat.Copy(rewrittenWrapped, null, tracker),
                TSqlStat tsqlStat => tsqlStat.Copy(rewrittenWrapped, null, tracker),
                _ => Sf.Stat(rewrittenWrapped, true, default)
            };
        }

        switch (statement)
        {
            // Returns whose value has a result-set shape are left unchanged. Only scalar ones go
            // to the caller's retype.
            case SqlReturnStatement returnStatement:
                return IsScalarReturn(returnStatement)
                    ? retype(returnStatement)
                    : null;
            case SqlCompoundStat block:
                return RewriteBlock(block, retype, tracker);
            case SqlBaseIf ifStatement:
                return RewriteIf(ifStatement, retype, tracker);
            // A while loop is handled here only when its body is one of the kinds RewriteLoopBody
            // can copy. Other while loops are tested against the remaining cases.
            case SqlWhile whileStatement when IsRebuiltLoopBody(whileStatement.Body):
                var whileBody = RewriteLoopBody(whileStatement.Body, retype, tracker);
                // An SfWhile is copied through its own Copy overload so the Sf-specific node type
                // is kept.
                return whileBody == null
                    ? null
                    : whileStatement is SfWhile sfWhile
                        ? sfWhile.Copy(null, whileBody, tracker)
                        : whileStatement.Copy(null, whileBody, tracker);
            case SqlForStatement forStatement when IsRebuiltLoopBody(forStatement.LoopBody):
                var forBody = RewriteLoopBody(forStatement.LoopBody, retype, tracker);
                return forBody == null
                    ? null
                    : forStatement.Copy(
                        null,
                        null,
                        null,
                        forBody,
                        tracker);
            // Plain loops and repeats rebuild their body from the statement list instead of going
            // through RewriteLoopBody.
            case SqlLoop loopStatement:
                var loopStatements = Rewrite(loopStatement.Body.Statements, retype, tracker);
                return loopStatements == null
                    ? null
                    : loopStatement.Copy(
                        Sequence.Create<ISqlStatement>(loopStatements),
                        null,
                        null,
                        tracker);
            case SqlRepeat repeatStatement:
                var repeatStatements = Rewrite(repeatStatement.Body.Statements, retype, tracker);
                return repeatStatements == null
                    ? null
                    : repeatStatement.Copy(
                        repeatStatement.Body.Copy(
                            Sequence.Create<ISqlStatement>(repeatStatements),
                            null,
                            null,
                            null,
                            tracker),
                        tracker);
            default:
                return null;
        }
    }

    /// <summary>
    /// Lists the body kinds RewriteLoopBody has a copy branch for; the while and for cases use it
    /// as their guard.
    /// </summary>
    private static bool IsRebuiltLoopBody(SqlBaseLoopBody body)
    {
        return body is SqlWhileDoBody
            or SqlWhileBeginEndBody
            or SqlLoopBody
            or SqlRepeatBody
            or SqlForDoLoopBody;
    }

    /// <summary>
    /// The statements and the exception section are rewritten independently. The block is copied if
    /// either changed and is reported as null only if neither did.
    /// </summary>
    private static SqlCompoundStat RewriteBlock(
        SqlCompoundStat block,
        Func<SqlReturnStatement, SqlReturnStatement> retype,
        ICopyTrackerTokenSource tracker)
    {
        var statements = Rewrite(block.Statements, retype, tracker);
        // Starts as the original optional section and is replaced only when its rewrite returned a
        // new one.
        var exceptionSection = block.Exception;
        var exceptionChanged = false;
        if (block.Exception.HasValue)
        {
            var rewrittenException = RewriteExceptionSection(block.Exception.Value, retype, tracker);
            if (rewrittenException != null)
            {
                exceptionChanged = true;
                exceptionSection = Option.New(rewrittenException);
            }
        }

        if (statements == null && !exceptionChanged)
        {
            return null;
        }

        // Keeps the original sequence when only the exception section changed, so unchanged
        // statements are not rebuilt.
        var newStatements = block.Statements;
        if (statements != null)
        {
            newStatements = Sequence.Create<ISqlStatement>(statements);
        }

        // An SfCompoundStat uses its own Copy overload so the Sf node type is kept.
        return block switch
        {
            SfCompoundStat sfBlock => sfBlock.Copy(
                null,
                null,
                newStatements,
                exceptionSection,
                null,
                tracker),
            _ => block.Copy(
                newStatements,
                exceptionSection,
                null,
                tracker)
        };
    }

    /// <summary>
    /// Replaces only a handler's statements, using the Sf overload for SfExceptionHandler and the
    /// base Copy otherwise.
    /// </summary>
    private static SqlExceptionHandler CopyHandler(
        SqlExceptionHandler handler,
        Sequence<ISqlStatement> statements,
        ICopyTrackerTokenSource tracker)
    {
        return handler switch
        {
            SfExceptionHandler sfHandler => sfHandler.Copy(
                null,
                null,
                null,
                null,
                statements,
                tracker),
            _ => handler.Copy(
                null,
                null,
                null,
                statements,
                tracker)
        };
    }

    /// <summary>
    /// Replaces only an else-if branch's statements, picking the Sf overload when the branch is an
    /// SfElseIf.
    /// </summary>
    private static SqlElseIf CopyElseIf(
        SqlElseIf elseIf,
        Sequence<ISqlStatement> statements,
        ICopyTrackerTokenSource tracker)
    {
        return elseIf switch
        {
            SfElseIf sfElseIf => sfElseIf.Copy(
                null,
                null,
                null,
                statements,
                tracker),
            _ => elseIf.Copy(
                null,
                null,
                null,
                statements,
                tracker)
        };
    }

    /// <summary>
    /// The then-branch, each else-if and the optional else are rewritten separately. Any single
    /// change makes the whole if be copied, with unchanged branches reused as they are.
    /// </summary>
    private static SqlBaseIf RewriteIf(
        SqlBaseIf ifStatement,
        Func<SqlReturnStatement, SqlReturnStatement> retype,
        ICopyTrackerTokenSource tracker)
    {
        var changed = false;
        var statements = ifStatement.Statements;
        var rewrittenStatements = Rewrite(ifStatement.Statements, retype, tracker);
        if (rewrittenStatements != null)
        {
            changed = true;
            statements = Sequence.Create<ISqlStatement>(rewrittenStatements);
        }

        // Built for every branch, changed or not, so the copy keeps the original else-if order.
        var elseIfs = new List<SqlElseIf>();
        foreach (var elseIf in ifStatement.ElseIf)
        {
            var rewrittenElseIf = Rewrite(elseIf.Statements, retype, tracker);
            if (rewrittenElseIf != null)
            {
                changed = true;
                elseIfs.Add(CopyElseIf(
                    elseIf,
                    Sequence.Create<ISqlStatement>(rewrittenElseIf),
                    tracker));
            }
            else
            {
                elseIfs.Add(elseIf);
            }
        }

        var elseClause = ifStatement.Else;
        if (ifStatement.Else.HasValue)
        {
            var rewrittenElse = Rewrite(ifStatement.Else.Value.Statements, retype, tracker);
            if (rewrittenElse != null)
            {
                changed = true;
                elseClause = Option.New(ifStatement.Else.Value.Copy(
                    Sequence.Create<ISqlStatement>(rewrittenElse),
                    tracker));
            }
        }

        // Returns null when no branch changed, even though elseIfs was rebuilt.
        return changed
            ? ifStatement.Copy(
                null,
                statements,
                Sequence.Create<SqlElseIf>(elseIfs),
                elseClause,
                tracker)
            : null;
    }

    /// <summary>
    /// Returns null when the body's statements did not change. Otherwise it copies the body through
    /// the Copy overload of its concrete kind, since the overloads take the statements in different
    /// argument positions.
    /// </summary>
    private static SqlBaseLoopBody RewriteLoopBody(
        SqlBaseLoopBody body,
        Func<SqlReturnStatement, SqlReturnStatement> retype,
        ICopyTrackerTokenSource tracker)
    {
        var statements = Rewrite(body.Statements, retype, tracker);
        if (statements == null)
        {
            return null;
        }

        var statementSequence = Sequence.Create<ISqlStatement>(statements);
        return body switch
        {
            SqlWhileDoBody whileDoBody => whileDoBody.Copy(
                statementSequence,
                null,
                null,
                tracker),
            SqlWhileBeginEndBody whileBeginEndBody => whileBeginEndBody.Copy(
                null,
                statementSequence,
                null,
                null,
                tracker),
            SqlLoopBody loopBody => loopBody.Copy(
                statementSequence,
                null,
                null,
                tracker),
            SqlRepeatBody repeatBody => repeatBody.Copy(
                statementSequence,
                null,
                null,
                null,
                tracker),
            SqlForDoLoopBody forDoLoopBody => forDoLoopBody.Copy(
                statementSequence,
                null,
                null,
                tracker),
            _ => null
        };
    }
}
