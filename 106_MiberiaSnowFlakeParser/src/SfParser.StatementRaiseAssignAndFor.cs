/*
 * Parses Snowflake procedural statements (RAISE, `:=` assignment and FOR loop bodies) and picks
 * among alternative rules for statements, FOR bodies and declaration items. Each rule works on a
 * Fragment<Token>, calls MλAlloc to get a cursor, and then follows a fixed pattern around each
 * sub-rule: Save; on success Sync, Commit and finally SyncParent; on failure Rollback or Restore,
 * then Reset to the saved RootIndex. TryRule wraps that pattern so that alternatives can be tried
 * in order, and the first one that does not fail wins. Because of this, the order of the tries
 * decides which construct a token sequence becomes.
 */
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.SnowFlake.Parser;

public partial class SfParser : SqlParser
{
    /// <summary>
    /// A named delegate is needed because the rules take their fragment as an `in` parameter, which
    /// the generic Func types cannot express.
    /// </summary>
    private delegate TResult FragmentRule<TResult>(in Fragment<Token> fragment);

    /// <summary>
    /// Returns the rule's result after Sync, Commit and SyncParent when it does not fail; otherwise
    /// calls Rollback and Reset and returns null. If MλAlloc returns false, root stays 0 and
    /// Reset(0) is called.
    /// </summary>
    private TResult TryRule<TResult>(in Fragment<Token> s, FragmentRule<TResult> rule) where TResult : class
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            c.c.Save();

            var fragment = c.c.CreateFragment();
            // The rule receives a fresh fragment created after Save, so its token consumption can
            // be undone by the Rollback below.
            var result = rule(in fragment);

            if (!result.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();

                return result;
            }

            c.c.Rollback();
        }

        c.c.Reset(root);

        return null;
    }

    /// <summary>
    /// Alternatives are tried in a fixed order and the first non-failing one is returned. For
    /// example, `x := 1` is taken by AssignStat before the general top-level Statement overload is
    /// tried. `follow` is used only by the recovery step.
    /// </summary>
    protected ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
    {
        if ((TryRule(in s, (in Fragment<Token> f) => CompoundStat(in f)) is { } compound) && !compound.MλIsFail())
            return compound;
        if (TryRule(in s, (in Fragment<Token> f) => IfStat(in f)) is { } ifStat && !ifStat.MλIsFail())
            return ifStat;
        if ((TryRule(in s, (in Fragment<Token> f) => While(in f))) is { } whileStat && !whileStat.MλIsFail())
            return whileStat;
        if ((TryRule(in s, (in Fragment<Token> f) => ForStat(in f))) is { } forStat && !forStat.MλIsFail())
            return forStat;
        if ((TryRule(in s, (in Fragment<Token> f) => Loop(in f))) is { } loop && !loop.MλIsFail())
            return loop;
        if ((TryRule(in s, (in Fragment<Token> f) => FlowInterruptionStatement(in f))) is { } interruption && !interruption.MλIsFail())
            return interruption;
        if ((TryRule(in s, (in Fragment<Token> f) => Repeat(in f))) is { } repeat && !repeat.MλIsFail())
            return repeat;
        if ((TryRule(in s, (in Fragment<Token> f) => CaseStatement(in f))) is { } caseStat && !caseStat.MλIsFail())
            return caseStat;
        if ((TryRule(in s, (in Fragment<Token> f) => NullStatement(in f))) is { } nullStat && !nullStat.MλIsFail())
            return nullStat;
        if ((TryRule(in s, (in Fragment<Token> f) => RaiseStat(in f))) is { } raise && !raise.MλIsFail())
            return raise;
        if ((TryRule(in s, (in Fragment<Token> f) => GotoStatement(in f))) is { } gotoStat && !gotoStat.MλIsFail())
            return gotoStat;
        if ((TryRule(in s, (in Fragment<Token> f) => AssignStat(in f))) is { } assign && !assign.MλIsFail())
            return assign;
        // This calls the overload with a boolean argument, so plain SQL statements are only
        // considered after all procedural forms have failed.
        if ((TryRule(in s, (in Fragment<Token> f) => this.Statement(in f, true))) is ISqlStatement topLevel && !topLevel.MλIsFail())
            return topLevel;
        if ((TryRule(in s, (in Fragment<Token> f) => CreateInlineDeclaration(in f))) is { } inlineDeclaration && !inlineDeclaration.MλIsFail())
            return inlineDeclaration;

        // Recovery is used only when every alternative fails. If it also fails, the method returns
        // null.
        var recovered = TryRecover<SqlStatementWithTermination>(in s, new RecoverySetup(RecoveryErrorCodes._STATEMENT_RECOVERY,
                    "STATEMENT",
                    StatementStart, follow, StandardNesting, false), SqlStatementWithTermination.Factory);

        if (!recovered.MλIsFail())
            return recovered;

        return null;
    }

    /// <summary>
    /// Requires a leading RAISE token, followed by an optional name. For `RAISE my_exc`,
    /// optionalTok is the parsed name; for a bare `RAISE`, it stays null and CreateRaise still
    /// builds the node.
    /// </summary>
    private SfRaise RaiseStat(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;

        Token raiseTok = null;
        SqlName optionalTok = null;

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            if (!c.c.MoveNext())
            {
                c.c.Reset(root);

                return null;
            }

            // If the first token is not RAISE, MλFailed is recorded and the cursor is reset to
            // root, so the next alternative in Statement starts from the same position.
            if (!(c.c.Value is { } token && token.MλMatch(Tokens._RAISE, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);

                c.c.Reset(root);

                return null;
            }

            MλMatched(c.c.Value);

            raiseTok = c.c.Value;

            // Two Saves are pushed here. The success path consumes one with Commit; the failure
            // path consumes them with Rollback and Restore, so that a missing name leaves the
            // position just after RAISE.
            c.c.Save();

            c.c.Save();

            if (Name(c.c.CreateFragment()) is var r && !r.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();

                optionalTok = r;
            }
            else
            {
                c.c.Rollback();

                c.c.Restore();
            }
        }
        else
        {
            c.c.Restore();
        }

        c.c.SyncParent();

        return CreateRaise(raiseTok, optionalTok);
    }

    /// <summary>
    /// Parses `name := expression`, and all three parts are required. For `x = 1`, the name parses
    /// but `=` is not COLONASSIGN, so MλFailed is recorded, the cursor is reset to root and null is
    /// returned.
    /// </summary>
    private SfAssignStat AssignStat(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;

        SqlName name = null;
        Token assignTok = null;
        SqlExpr expr = null;

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            c.c.Save();

            if (Name(c.c.CreateFragment()) is var r && !r.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();

                name = r;

                // If no token follows the name, this branch is skipped and the whole rule fails
                // through the Reset below.
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is { } token && token.MλMatch(Tokens._COLONASSIGN, this, default(RObjectType))))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);

                        assignTok = c.c.Value;

                        c.c.Save();

                        if (Expression(c.c.CreateFragment()) is var t && !t.MλIsFail())
                        {
                            c.c.Sync();
                            c.c.Commit();

                            expr = t;

                            c.c.SyncParent();

                            return CreateAssignStat(name, assignTok, expr);
                        }

                        // A failed expression after `:=` undoes only the expression attempt; the
                        // Reset after the if block then discards the name and the `:=` as well.
                        c.c.Rollback();
                    }
                }
            }
            else
            {
                c.c.Rollback();
            }
        }

        c.c.Reset(root);

        return null;
    }

    /// <summary>
    /// The range form is tried before the cursor form. This matters because a cursor body is just a
    /// name: `i TO 10` must become a range and not a cursor body that consumes only `i`. If both
    /// fail, the base grammar's FOR body is used.
    /// </summary>
    protected override SqlBaseForBody ForStatBody(in Fragment<Token> s)
    {
        if (TryRule(in s, (in Fragment<Token> f) => ForRangeBody(in f)) is var rangeBody && !rangeBody.MλIsFail())
            return rangeBody;

        if (TryRule(in s, (in Fragment<Token> f) => ForCursorBody(in f)) is var cursorBody && !cursorBody.MλIsFail())
            return cursorBody;

        return base.ForStatBody(in s);
    }

    /// <summary>
    /// Succeeds on any single name and builds a cursor body from it; nothing else is consumed.
    /// </summary>
    private SfForCursorBody ForCursorBody(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;

        SqlName name = null;

        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            c.c.Save();

            if (Name(c.c.CreateFragment()) is var r && !r.MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();

                name = r;

                c.c.SyncParent();

                return CreateForCursorBody(name);
            }

            c.c.Rollback();
        }

        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Parses `[REVERSE] from TO to [BY step]`. For `REVERSE 1 TO 10 BY 2`, reverseTok is REVERSE,
    /// from is 1, to is 10 and byExpr is the BY clause. For `1 TO 10`, the first token is not
    /// REVERSE, so the limits are parsed again from the saved position.
    /// </summary>
    private SfForRangeBody ForRangeBody(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var root = 0;

        Token reverseTok = null;
        SqlExpr from = null;
        SqlExpr to = null;
        Token toTok = null;
        SqlByExpr byExpr = null;

        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();

            c.c.SyncParent();

            return CreateForRangeBody(reverseTok, from, toTok, to, byExpr);
        }

        root = c.c.RootIndex;

        // This Save marks the position before the optional REVERSE, and Restore below returns to
        // it when the REVERSE path does not complete.
        c.c.Save();

        if (c.c.MoveNext())
        {
            if (c.c.Value is { } token && token.MλMatch(Tokens._REVERSE, this, default(RObjectType)))
            {
                MλMatched(c.c.Value);

                reverseTok = c.c.Value;

                if (ForRangeLimits(ref c, out from, out toTok, out to, out byExpr))
                {
                    c.c.SyncParent();

                    return CreateForRangeBody(reverseTok, from, toTok, to, byExpr);
                }
            }
            else
            {
                MλFailed(c.c.Value);
            }

            // The REVERSE attempt is abandoned here, either because the token was not REVERSE or
            // because the limits after it failed. reverseTok is cleared so the plain range is not
            // marked as reversed.
            c.c.Restore();

            reverseTok = null;
        }

        if (ForRangeLimits(ref c, out from, out toTok, out to, out byExpr))
        {
            c.c.SyncParent();

            return CreateForRangeBody(reverseTok, from, toTok, to, byExpr);
        }

        // Neither the REVERSE form nor the plain form parsed, so the cursor goes back to root for
        // the cursor-body alternative.
        c.c.Rollback();
        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Reads the limits through the caller's cursor, so its Saves and Commits nest inside
    /// ForRangeBody's. It returns false if from, TO or to is missing; outputs already assigned keep
    /// their values, and the caller resets them on its next call. BY is optional and never causes a
    /// false result.
    /// </summary>
    private bool ForRangeLimits(ref CursorForFragment<Token> c, out SqlExpr from, out Token toTok, out SqlExpr to, out SqlByExpr byExpr)
    {
        from = null;
        toTok = null;
        to = null;
        byExpr = null;

        c.c.Save();

        var fromExpr = Expression(c.c.CreateFragment());

        if (fromExpr.MλIsFail())
        {
            c.c.Rollback();

            return false;
        }

        c.c.Sync();
        c.c.Commit();

        from = fromExpr;

        // Running out of tokens after the start expression fails the range, because TO is
        // required.
        if (!c.c.MoveNext())
            return false;

        if (!(c.c.Value is { } token && token.MλMatch(Tokens._TO_, this, default(RObjectType))))
        {
            MλFailed(c.c.Value);

            return false;
        }

        MλMatched(c.c.Value);

        toTok = c.c.Value;

        c.c.Save();

        var toExpr = Expression(c.c.CreateFragment());

        if (toExpr.MλIsFail())
        {
            c.c.Rollback();

            return false;
        }

        c.c.Sync();
        c.c.Commit();

        to = toExpr;

        // Two Saves are pushed, as in RaiseStat: a failed BY clause is undone by Rollback and
        // Restore, and byExpr stays null.
        c.c.Save();

        c.c.Save();

        var step = ByExpr(c.c.CreateFragment());

        if (step.MλIsFail())
        {
            c.c.Rollback();

            c.c.Restore();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();

            byExpr = step;
        }

        return true;
    }

    /// <summary>
    /// Snowflake declaration items are tried in order: nested procedure, nested function, cursor,
    /// then exception, before falling back to the base grammar's declaration items.
    /// </summary>
    protected override ISqlDeclarationItem DeclareItem(in Fragment<Token> s)
    {
        if ((TryRule(in s, (in Fragment<Token> f) => NestedProcedureDeclaration(in f))) is var nestedProcedure && !nestedProcedure.MλIsFail())
            return nestedProcedure;

        if ((TryRule(in s, (in Fragment<Token> f) => NestedFunctionDeclaration(in f))) is var nestedFunction && !nestedFunction.MλIsFail())
            return nestedFunction;

        if ((TryRule(in s, (in Fragment<Token> f) => CursorDeclarationItem(in f))) is var cursorDeclaration && !cursorDeclaration.MλIsFail())
            return cursorDeclaration;

        if ((TryRule(in s, (in Fragment<Token> f) => ExceptionDeclarationItem(in f))) is var exceptionDeclaration && !exceptionDeclaration.MλIsFail())
            return exceptionDeclaration;

        return base.DeclareItem(in s);

    }
}
