/*
 * Parses an ALTER MATERIALIZED VIEW statement from a token fragment into a
 * PgAlterMaterializedView. The three keywords are matched one token at a time. Then an optional
 * IfNotExists clause, a Name and one AlterMaterializedAction are tried as sub-rules, each on a
 * fragment cut from the same cursor. Each sub-rule is bracketed by Save, followed by Rollback on
 * failure or by Sync and Commit on success. If the name or action fails after the optional clause
 * matched, the tail is tried once more without that clause. On any failure the cursor is reset to
 * its root index and null is returned.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Pg.Sql.Ast;


namespace Miberia.Pg.Sql.Parser;

using AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;


using CursorForFragment = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
partial class PgParser
{
    /// <summary>
    /// Returns null when the keywords, name or action cannot be matched, so the caller never
    /// receives a partly built node.
    /// </summary>
    protected virtual PgAlterMaterializedView AlterMaterializedView(in Fragment<Token> s)
    {
        CursorForFragment c = default;
        int rootIndex = 0;
        bool matched = false;
        bool started = false;
        // withIfNotExists records whether the optional clause matched, and it decides whether the
        // retry loop below gets a second pass.
        bool withIfNotExists = false;
        Token alterToken = null;
        Token materializedToken = null;
        Token viewToken = null;
        SqlIfNotExists ifNotExists = null;
        SqlName name = null;
        IList<ISqlAlterStatementAction> actions = null;
        int actionCount = 0;
        Fragment<Token> fragment;
        // When no cursor can be allocated from s, the else branch returns null straight away
        // without reaching the Reset at the end.
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                bool isAlter = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._ALTER, this, default(RObjectType));
                if (!isAlter)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    alterToken = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        bool isMaterialized = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._MATERIALIZED, this, default(RObjectType));
                        if (!isMaterialized)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            materializedToken = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                bool isView = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType));
                                if (!isView)
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    viewToken = c.c.Value;
                                    // Two positions are saved here. One is closed by the
                                    // IfNotExists attempt just below, and the other is left for
                                    // the Restore calls further down.
                                    c.c.Save();
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    SqlIfNotExists ifNotExistsResult = IfNotExists(ref fragment);
                                    if (ifNotExistsResult.MλIsFail())
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        ifNotExists = ifNotExistsResult;
                                        withIfNotExists = true;
                                    }
                                    // started is set whether or not IfNotExists matched, since the
                                    // clause is optional. A missing ALTER, MATERIALIZED or VIEW
                                    // leaves it false, and the method fails.
                                    started = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlAlterStatementAction>(actions, actionCount);
            return null;
        }
        if (started)
        {
            // restored starts true when the clause did not match, so the loop runs once. When the
            // clause did match, restored starts false and a failed name or action earns one retry.
            bool restored = !withIfNotExists;
            if (restored)
            {
                c.c.Restore();
                ifNotExists = null;
            }
            while (true)
            {
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName nameResult = Name(ref fragment);
                if (nameResult.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name = nameResult;
                    // actionCount is the list size before the action attempt, so a failed attempt
                    // truncates actions back to it. Since the loop breaks on the first success,
                    // actions holds exactly one entry when the node is built.
                    actionCount = actions == null ? 0 : actions.Count;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    ISqlAlterStatementAction action = AlterMaterializedAction(in fragment);
                    if (action.MλIsFail())
                    {
                        c.c.Rollback();
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlAlterStatementAction>(actions, actionCount);
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlAlterStatementAction, ISqlAlterStatementAction>(ref actions, action);
                        matched = true;
                        break;
                    }
                }
                // Example: IfNotExists accepts the tokens after VIEW, but Name or the action then
                // fails. restored is false, so the cursor is restored, ifNotExists is cleared and
                // Name is tried again on those tokens. A second failure rolls back and ends the
                // loop.
                if (restored)
                {
                    c.c.Rollback();
                    break;
                }
                restored = true;
                c.c.Restore();
                ifNotExists = null;
            }
        }
        if (matched)
        {
            // SyncParent runs only on success, before the node is built from the three keyword
            // tokens, the optional clause, the name and the action list.
            c.c.SyncParent();
            return CreateAlterMaterializedView(alterToken, materializedToken, viewToken, ifNotExists, name, actions);
        }
        // Every failure path that got a cursor ends here, returning the cursor to the index
        // recorded on allocation.
        c.c.Reset(rootIndex);
        return null;
    }
}
