/*
 * Recursive-descent rules of the SQL parser for GOTO, the start of a CREATE VIEW, view options,
 * DEALLOCATE and PREPARE statements, RETURN, CALL and routine invocations. Each rule receives a
 * token fragment and opens a cursor over it with MλAlloc, remembering the root index. It then
 * reads keyword tokens with MoveNext and MλMatch, and hands sub-rules a child fragment made by
 * CreateFragment. Every sub-rule call is bracketed by Save and then either Rollback when MλIsFail
 * reports failure, or Sync and Commit when it succeeds. A rule that succeeds calls SyncParent
 * before building its node, and one that fails calls Reset(root) and returns null.
 */
namespace Miberia.AnsiSql.Parser;

using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.MatcherOps;

/// <summary>
/// Automagically generated parser
/// </summary>
public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// Matches a GOTO keyword followed by a label name, and both are required. On failure it
    /// returns null despite the non-nullable return type, so callers have to test the result with
    /// MλIsFail rather than rely on the signature.
    /// </summary>
    protected virtual SqlGoto GotoStatement(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        Token tkGoto = default!;
        SqlName undefinedLabel = default!;
        // If MλAlloc fails, no token is read and control goes straight to the reset at the end.
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            if (ts.c.MoveNext()) {
                // A token with no value counts as a mismatch, so the null check runs before
                // MλMatch.
                if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._GOTO, this, default)) {
                    MλFailed(ts.c.Value);
                } else {
                    MλMatched(ts.c.Value);
                    tkGoto = ts.c.Value;
                    // Checkpoint before the label: a failed Name is undone with Rollback, and a
                    // successful one is kept with Sync and Commit.
                    ts.c.Save();
                    Fragment<Token> hs = ts.c.CreateFragment();
                    undefinedLabel = Name(in hs);
                    if (MλIsFail(undefinedLabel)) {
                        ts.c.Rollback();
                    } else {
                        ts.c.Sync();
                        ts.c.Commit();
                        ts.c.SyncParent();
                        return CreateGotoStatement(tkGoto, undefinedLabel);
                    }
                }
            }
        }
        // Shared failure exit for every mismatch above.
        ts.c.Reset(root);
        return null!;
    }

    /// <summary>
    /// Matches CREATE, any number of start options, VIEW, and an optional IF NOT EXISTS clause, and
    /// builds the node with CreateCreateViewStart. Inside the allocated cursor, each missing
    /// required token resets and returns null at once, so the fallback after the block runs when IF
    /// NOT EXISTS did not match.
    /// </summary>
    protected virtual SqlViewStart? ViewStart(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        uint MλFlag = 0u;
        int root = 0;
        Token tkCreate = default!;
        var MλOptCnt = 0;
        SqlStartOption startOptionOption = default!;
        IList<SqlStartOption>? startOptionList = default;
        Token tkView = default!;
        SqlIfNotExists? ifNotExists = default;
        SqlIfNotExists? ifNotExists_doneop = default;
        // Holds the value used when the optional clause is absent; like ifNotExists_doneop, it
        // starts as null.
        SqlIfNotExists? ifNotExists_saved = ifNotExists_doneop;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            if (!ts.c.MoveNext()) {
                ts.c.Reset(root);
                return null;
            }
            if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default)) {
                MλFailed(ts.c.Value);
                ts.c.Reset(root);
                return null;
            }
            MλMatched(ts.c.Value);
            tkCreate = ts.c.Value;

            // MλOptCnt tracks how many start options have been bound; the list is still null here,
            // so it starts at 0.
            MλOptCnt = startOptionList == null ? 0 : startOptionList.Count;
            Fragment<Token> hs;
            // StartOption is repeated until it fails. For example, with two options before VIEW,
            // two entries are added, and the third attempt fails on the VIEW token and is rolled
            // back. The list is passed to AddBinding by reference, so AddBinding may replace it.
            while (true) {
                ts.c.Save();
                hs = ts.c.CreateFragment();
                startOptionOption = StartOption(in hs);
                if (MλIsFail(startOptionOption)) {
                    ts.c.Rollback();
                    break;
                }
                ts.c.Sync();
                ts.c.Commit();
                AddBinding(ref startOptionList, startOptionOption);
                MλOptCnt = startOptionList == null ? 0 : startOptionList.Count;
            }
            // SetLength receives the count recorded after the last successful binding, so the list
            // length matches the options actually bound.
            SetLength(startOptionList, MλOptCnt);
            if (!ts.c.MoveNext()) {
                ts.c.Reset(root);
                return null;
            }
            if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._VIEW, this, default)) {
                MλFailed(ts.c.Value);
                ts.c.Reset(root);
                return null;
            }
            MλMatched(ts.c.Value);
            tkView = ts.c.Value;
            // This outer Save is the fallback point for the optional clause. Bit 1 of MλFlag
            // records whether that fallback has been taken, and it is cleared here.
            ts.c.Save();
            MλFlag &= ~1u;
            ifNotExists_saved = ifNotExists_doneop;
            // Inner checkpoint for the IfNotExists attempt itself, separate from the fallback
            // point above.
            ts.c.Save();
            hs = ts.c.CreateFragment();
            ifNotExists = IfNotExists(in hs);
            if (!MλIsFail(ifNotExists)) {
                ts.c.Sync();
                ts.c.Commit();
                ifNotExists_doneop = ifNotExists;
                ts.c.SyncParent();
                return CreateCreateViewStart(tkCreate, startOptionList, tkView, ifNotExists_doneop);
            }
            // The clause did not match, so the attempt is undone and control falls through to the
            // fallback below.
            ts.c.Rollback();
        }
        // Fallback for the absent clause: Restore returns to the outer checkpoint, and the node is
        // built with the saved null value, so CREATE VIEW without IF NOT EXISTS still succeeds.
        if ((MλFlag & 1u) == 0u) {
            MλFlag |= 1u;
            ts.c.Restore();
            ifNotExists_doneop = ifNotExists_saved;
            ts.c.SyncParent();
            return CreateCreateViewStart(tkCreate, startOptionList, tkView, ifNotExists_doneop);
        }
        ts.c.Rollback();
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Tries the regular ViewWith rule first. Only if that fails is the fragment passed to
    /// TryRecoverForEndingOptionals, together with enableRecovery, a recovery callback and the
    /// SqlViewWith factory.
    /// </summary>
    protected virtual ISqlViewOption? ViewOptions(in Fragment<Token> s, bool enableRecovery)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        ISqlViewOption? viewWith = default;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            viewWith = ViewWith(in hs);
            if (MλIsFail(viewWith)) {
                ts.c.Rollback();
            } else {
                ts.c.Sync();
                ts.c.Commit();
                ts.c.SyncParent();
                return viewWith;
            }
        }
        // Resets before the second alternative so that the recovery attempt starts from the same
        // root as the first.
        ts.c.Reset(root);

        SqlViewWith? recoveredViewOptions = default;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            // The original fragment s is passed, not a child fragment, so recovery sees the same
            // tokens the first alternative started with.
            recoveredViewOptions = TryRecoverForEndingOptionals<SqlViewWith>(in s, CreateViewOptionsRecovery, SqlViewWith.Factory, enableRecovery);
            if (!MλIsFail(recoveredViewOptions)) {
                ts.c.SyncParent();
                return recoveredViewOptions;
            }
        }
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Tries two alternatives in order: DEALLOCATE followed by the Deallocate rule, then PREPARE
    /// followed by PrepareStatement. Each alternative allocates a fresh cursor on the same fragment
    /// after a reset, so tokens consumed by a failed DEALLOCATE attempt are not skipped by the
    /// PREPARE attempt.
    /// </summary>
    protected virtual ISqlTopLevelStatement? DynamicQuery(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        Fragment<Token> hs;
        Token tkDeallocate = default!;
        SqlDeallocatePrepared? deallocate = default;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            if (ts.c.MoveNext()) {
                if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._DEALLOCATE, this, default)) {
                    MλFailed(ts.c.Value);
                } else {
                    MλMatched(ts.c.Value);
                    tkDeallocate = ts.c.Value;
                    ts.c.Save();
                    hs = ts.c.CreateFragment();
                    // The matched keyword token is passed down so that the sub-rule can store it
                    // in the node it builds.
                    deallocate = Deallocate(tkDeallocate, in hs);
                    if (MλIsFail(deallocate)) {
                        ts.c.Rollback();
                    } else {
                        ts.c.Sync();
                        ts.c.Commit();
                        ts.c.SyncParent();
                        return deallocate;
                    }
                }
            }
        }
        // Undoes whatever the first alternative consumed before the second is tried.
        ts.c.Reset(root);

        Token tkPrepare = default!;
        SqlPrepareStatement? prepareStatement = default;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            if (ts.c.MoveNext()) {
                if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._PREPARE, this, default)) {
                    MλFailed(ts.c.Value);
                } else {
                    MλMatched(ts.c.Value);
                    tkPrepare = ts.c.Value;
                    ts.c.Save();
                    hs = ts.c.CreateFragment();
                    prepareStatement = PrepareStatement(tkPrepare, in hs);
                    if (MλIsFail(prepareStatement)) {
                        ts.c.Rollback();
                    } else {
                        ts.c.Sync();
                        ts.c.Commit();
                        ts.c.SyncParent();
                        return prepareStatement;
                    }
                }
            }
        }
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Parses what follows DEALLOCATE: an optional PREPARE keyword, then a required name. For
    /// DEALLOCATE s1, the first token is not PREPARE, so tryName stays false and the first pass
    /// skips Name; the retry then restores and parses s1 with tkPrepare left at its default. For
    /// DEALLOCATE PREPARE s1, PREPARE is kept and Name matches s1 on the first pass.
    /// </summary>
    protected virtual SqlDeallocatePrepared? Deallocate(Token tkDeallocate, in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        uint MλFlag = 0u;
        int root = 0;
        Token tkPrepare = default!;
        Token tkPrepare_saved = tkPrepare;
        bool tryName = false;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            // PREPARE is optional
            ts.c.Save();
            // With no token left there is no PREPARE to drop, so the flag is set at once and only
            // a single Name attempt is made.
            if (!ts.c.MoveNext()) {
                MλFlag |= 1u;
                tryName = true;
            } else {
                MλFlag &= ~1u;
                tkPrepare_saved = tkPrepare;
                if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._PREPARE, this, default)) {
                    MλFailed(ts.c.Value);
                } else {
                    MλMatched(ts.c.Value);
                    tkPrepare = ts.c.Value;
                    tryName = true;
                }
            }
        }

        while (true) {
            if (tryName) {
                ts.c.Save();
                Fragment<Token> hs = ts.c.CreateFragment();
                SqlName undefinedLabel1 = Name(in hs);
                if (!MλIsFail(undefinedLabel1)) {
                    ts.c.Sync();
                    ts.c.Commit();
                    ts.c.SyncParent();
                    return CreateDeallocatePrepared(tkDeallocate, tkPrepare, undefinedLabel1);
                }
                ts.c.Rollback();
            }
            // Bit 1 set means the attempt without PREPARE has already been made, or there is
            // nothing to retry, so the loop gives up.
            if ((MλFlag & 1u) != 0u) {
                break;
            }
            // Retry without the optional PREPARE
            ts.c.Restore();
            MλFlag |= 1u;
            // tkPrepare_saved still holds the default token, so a node built on the retry path
            // carries no PREPARE token, even if one was matched before the name failed.
            tkPrepare = tkPrepare_saved;
            tryName = true;
        }
        ts.c.Rollback();
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Parses name, the _FROM_ token and a statement value after PREPARE; all three are required,
    /// and the caller's PREPARE token is passed through to CreatePrepareStatement. For PREPARE q
    /// FROM v, q becomes queryName and v is parsed by StatementVariable.
    /// </summary>
    protected virtual SqlPrepareStatement? PrepareStatement(Token tkPrepare, in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        SqlName queryName = default!;
        Token tkFrom = default!;
        SqlStatementVariable? value = default;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            queryName = Name(in hs);
            if (MλIsFail(queryName)) {
                ts.c.Rollback();
            } else {
                ts.c.Sync();
                ts.c.Commit();
                // The _FROM_ token is read directly from the cursor after the committed name; a
                // missing or different token ends in the reset below.
                if (ts.c.MoveNext()) {
                    if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default)) {
                        MλFailed(ts.c.Value);
                    } else {
                        MλMatched(ts.c.Value);
                        tkFrom = ts.c.Value;
                        ts.c.Save();
                        hs = ts.c.CreateFragment();
                        value = StatementVariable(in hs);
                        if (MλIsFail(value)) {
                            ts.c.Rollback();
                        } else {
                            ts.c.Sync();
                            ts.c.Commit();
                            ts.c.SyncParent();
                            return CreatePrepareStatement(tkPrepare, queryName, tkFrom, value);
                        }
                    }
                }
            }
        }
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Wraps a single SimpleValueSpecification in a statement-variable node; any other input fails.
    /// </summary>
    protected virtual SqlStatementVariable? StatementVariable(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        SqlSimpleValueSpecification literal = default!;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            literal = SimpleValueSpecification(in hs);
            if (MλIsFail(literal)) {
                ts.c.Rollback();
            } else {
                ts.c.Sync();
                ts.c.Commit();
                ts.c.SyncParent();
                return CreateStatementVariable(literal);
            }
        }
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Matches RETURN with an optional return value, using the same fallback as ViewStart. If
    /// ReturnValue fails, the cursor is restored to the point after RETURN and the node is built
    /// with a null value. A bare RETURN therefore succeeds, and RETURN followed by an expression
    /// keeps that expression.
    /// </summary>
    protected virtual SqlReturnStatement? ReturnStatement(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        uint MλFlag = 0u;
        int root = 0;
        Token tkReturn = default!;
        ISqlReturnValue? value = default;
        ISqlReturnValue? value_doneop = default;
        ISqlReturnValue? value_saved = value_doneop;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            if (!ts.c.MoveNext()) {
                ts.c.Reset(root);
                return null;
            }
            if (ts.c.Value is null || !ts.c.Value.MλMatch<RObjectType>(Tokens._RETURN, this, default)) {
                MλFailed(ts.c.Value);
                ts.c.Reset(root);
                return null;
            }
            MλMatched(ts.c.Value);
            tkReturn = ts.c.Value;
            ts.c.Save();
            MλFlag &= ~1u;
            value_saved = value_doneop;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            value = ReturnValue(in hs);
            if (!MλIsFail(value)) {
                ts.c.Sync();
                ts.c.Commit();
                value_doneop = value;
                ts.c.SyncParent();
                return CreateReturnStatement(tkReturn, value_doneop);
            }
            ts.c.Rollback();
        }
        // Reached after the value attempt fails; it restores to the point after RETURN and builds
        // the node without a value.
        if ((MλFlag & 1u) == 0u) {
            MλFlag |= 1u;
            ts.c.Restore();
            value_doneop = value_saved;
            ts.c.SyncParent();
            return CreateReturnStatement(tkReturn, value_doneop);
        }
        ts.c.Rollback();
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// The Expression result is returned as is, so SqlExpr values serve as return values directly,
    /// with no wrapper node.
    /// </summary>
    protected virtual ISqlReturnValue? ReturnValue(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        SqlExpr expression = default!;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            expression = Expression(in hs);
            if (MλIsFail(expression)) {
                ts.c.Rollback();
            } else {
                ts.c.Sync();
                ts.c.Commit();
                ts.c.SyncParent();
                return expression;
            }
        }
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// The CALL token is matched by the caller and passed in. This rule parses only the routine
    /// invocation that follows it, and CreateCallStatement pairs the two.
    /// </summary>
    protected virtual SqlCall? CallStatement(Token call, in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        SqlRoutineInvocation routineInvocation = default!;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            routineInvocation = RoutineInvocation(in hs);
            if (MλIsFail(routineInvocation)) {
                ts.c.Rollback();
            } else {
                ts.c.Sync();
                ts.c.Commit();
                ts.c.SyncParent();
                return CreateCallStatement(call, routineInvocation);
            }
        }
        ts.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Requires a routine name followed by an argument list. A name without an argument list fails,
    /// and the cursor is reset to the root.
    /// </summary>
    protected virtual SqlRoutineInvocation? RoutineInvocation(in Fragment<Token> s)
    {
        var ts = default(CursorForFragment<Token>);
        int root = 0;
        SqlName routineName = default!;
        SqlArgumentList argumentList = default!;
        if (s.MλAlloc(ref ts)) {
            root = ts.c.RootIndex;
            ts.c.Save();
            Fragment<Token> hs = ts.c.CreateFragment();
            routineName = Name(in hs);
            if (MλIsFail(routineName)) {
                ts.c.Rollback();
            } else {
                ts.c.Sync();
                ts.c.Commit();
                ts.c.Save();
                hs = ts.c.CreateFragment();
                argumentList = ArgumentList(in hs);
                if (MλIsFail(argumentList)) {
                    ts.c.Rollback();
                } else {
                    ts.c.Sync();
                    ts.c.Commit();
                    ts.c.SyncParent();
                    return CreateRoutineInvocation(routineName, argumentList);
                }
            }
        }
        ts.c.Reset(root);
        return null;
    }
}
