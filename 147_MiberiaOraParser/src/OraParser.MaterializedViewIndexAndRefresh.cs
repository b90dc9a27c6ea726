/*
 * Parses the index clause and the refresh clause of a materialized view as methods of the Oracle
 * SQL parser, using ordered choice with backtracking over token fragments. Each method allocates a
 * cursor from its incoming fragment, records the cursor's root index, and tries its alternatives
 * in a fixed order. A nested rule runs on a child fragment taken after Save. On success the cursor
 * is synced, committed and synced to the parent; on failure it is rolled back and Reset to the
 * root index before the next alternative. The first alternative that succeeds wins, and a method
 * that matches nothing returns null. Keywords are tested one token at a time with MλMatch, and
 * each tested token is reported through MλMatched or MλFailed.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

using Token = Zenletia.Parsers.Coco.Token;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailCheck = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Tries INDEX first and then NO INDEX, after the caller has already consumed USING and
        /// passed that token in. The first form that parses is wrapped by the
        /// CreateMaterializedViewIndexClause overload matching its type. If both forms fail, the
        /// method returns null with the cursor reset to its root.
        /// </summary>
        protected virtual OraMaterializedViewIndexClause MaterializedViewUsingIndexBody(Token usingToken, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            // The first alternative is the INDEX form. Its sub-rule gets a child fragment created
            // right after Save, so that a failure can be undone by Rollback without moving this
            // cursor.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraUsingIndexClause indexClause = MaterializedViewUsingIndexClause(usingToken, in fragment);
                // On failure only the sub-rule's work is rolled back here. The Reset below then
                // returns the cursor to the root index before the NO INDEX attempt, so both
                // alternatives start from the same token.
                if (FailCheck.MλIsFail<OraUsingIndexClause>(indexClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // The order of steps is part of the contract: Sync takes the child fragment's
                    // position, Commit drops the saved point, and SyncParent passes the new
                    // position up to the caller's fragment.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateMaterializedViewIndexClause(indexClause);
                }
            }
            // The cursor is reset to the root index between alternatives, so the second
            // alternative never sees tokens that the first one consumed.
            cursor.c.Reset(rootIndex);

            // The second alternative is NO INDEX. It is only reached when the INDEX form did not
            // parse, so input that begins with INDEX never produces a no-index clause.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraUsingNoIndexClause noIndexClause = UsingNoIndexClause(usingToken, in fragment);
                if (FailCheck.MλIsFail<OraUsingNoIndexClause>(noIndexClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateMaterializedViewIndexClause(noIndexClause);
                }
            }
            cursor.c.Reset(rootIndex);
            // Null signals to the caller that neither index form matched at this position.
            return null;
        }

        /// <summary>
        /// Requires the INDEX keyword, followed by any number of index attribute items. The INDEX
        /// token that was read is passed to the factory together with the USING token from the
        /// caller and the gathered attributes.
        /// </summary>
        protected virtual OraUsingIndexClause MaterializedViewUsingIndexClause(Token usingToken, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            // The list stays null until the first attribute is added by AddBinding, so a bare
            // USING INDEX reaches the factory with this value still null and a count of 0.
            IList<SqlClause> attributes = null;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null test comes before the match, so an empty cursor position is treated
                    // as a mismatch. It is reported through MλFailed like any other wrong token.
                    bool matched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INDEX, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token indexToken = cursor.c.Value;
                        // Holds the list length after the last successful item; it is passed to
                        // SetLength once the loop ends.
                        int count = 0;
                        while (true)
                        {
                            // Each pass saves the cursor and parses one attribute on a fresh child
                            // fragment. An attempt that fails is rolled back, so the token that
                            // ended the list is left for the caller.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            SqlClause attribute = IndexAttributeTablespaceItem(in fragment);
                            // A failed attribute ends the loop instead of failing the clause, so
                            // zero attributes is accepted. For example, USING INDEX TABLESPACE x
                            // yields one attribute, while USING INDEX followed by another clause
                            // yields none.
                            if (FailCheck.MλIsFail<SqlClause>(attribute))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The accumulator is passed by ref because AddBinding may create the
                            // list on the first call. The count is read back from the list after
                            // each add.
                            BindingOps.AddBinding<SqlClause, SqlClause>(ref attributes, attribute);
                            count = attributes == null ? 0 : attributes.Count;
                        }
                        // Runs even when no attribute matched, with count still 0.
                        BindingOps.SetLength<SqlClause>(attributes, count);
                        cursor.c.SyncParent();
                        // Success reaches here whenever INDEX matched, whatever the number of
                        // attributes. The only ways this method fails are a missing token and a
                        // token other than INDEX.
                        return CreateMaterializedViewUsingIndexClause(usingToken, indexToken, attributes);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses one index attribute. A physical attributes item is tried first; otherwise the
        /// input must be TABLESPACE followed by a name. The physical attributes item is returned as
        /// it is, while the tablespace form is built by CreateIndexAttributeTablespace.
        /// </summary>
        protected virtual SqlClause IndexAttributeTablespaceItem(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            // The physical attributes are tried before the TABLESPACE keyword. When both could
            // apply, the first one wins.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraPhysicalAttributesItem physicalAttributes = PhysicalAttributesItem(in fragment);
                if (FailCheck.MλIsFail<OraPhysicalAttributesItem>(physicalAttributes))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return physicalAttributes;
                }
            }
            cursor.c.Reset(rootIndex);

            // Second alternative: TABLESPACE followed by a name. The cursor was reset to the root
            // index above, so this attempt reads the same first token.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLESPACE, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token tablespaceToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Name takes its fragment by ref rather than by in, unlike the other
                        // sub-rules called in these methods.
                        SqlName tablespaceName = Name(ref fragment);
                        if (FailCheck.MλIsFail<SqlName>(tablespaceName))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The factory receives the keyword token, a null second argument and
                            // the parsed name.
                            return CreateIndexAttributeTablespace(tablespaceToken, null, tablespaceName);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches the two keywords NO and INDEX in sequence on this cursor, with no child
        /// fragment, Save or Commit. A mismatch on either token ends in Reset to the root index and
        /// a null result.
        /// </summary>
        protected virtual OraUsingNoIndexClause UsingNoIndexClause(Token usingToken, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool noMatched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default(RObjectType));
                    if (!noMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token noToken = cursor.c.Value;
                        // INDEX must come right after NO. If the token after NO is missing or
                        // different, the method falls through to the Reset and null, even though
                        // NO itself matched.
                        if (cursor.c.MoveNext())
                        {
                            bool indexMatched = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INDEX, this, default(RObjectType));
                            if (!indexMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                Token indexToken = cursor.c.Value;
                                // Since no child fragment was used, only SyncParent is needed to
                                // publish the two consumed tokens to the caller.
                                cursor.c.SyncParent();
                                return CreateUsingNoIndexClause(usingToken, noToken, indexToken);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Chooses between a REFRESH clause and the never-refresh form, in that order. It returns
        /// whichever sub-rule result parsed first, or null when neither does.
        /// </summary>
        protected virtual OraCreateMvRefresh CreateMvRefresh(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraMaterializedViewRefresh refresh = MaterializedViewRefresh(in fragment);
                if (FailCheck.MλIsFail<OraMaterializedViewRefresh>(refresh))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return refresh;
                }
            }
            cursor.c.Reset(rootIndex);

            // Reached only after the REFRESH attempt failed and the cursor was reset. A REFRESH
            // keyword with no valid element after it also lands here.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraNeverRefresh neverRefresh = NeverRefresh(in fragment);
                if (FailCheck.MλIsFail<OraNeverRefresh>(neverRefresh))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return neverRefresh;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Requires REFRESH followed by one or more refresh elements. Each element goes through
        /// RefreshElement, and the elements are gathered in input order. A bare REFRESH with no
        /// element fails and returns null.
        /// </summary>
        protected virtual OraMaterializedViewRefresh MaterializedViewRefresh(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<OraRefreshElement> elements = null;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._REFRESH, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token refreshToken = cursor.c.Value;
                        // Unlike the index attribute loop, this flag makes at least one element
                        // mandatory. For REFRESH FAST ON COMMIT, the loop gathers FAST as a
                        // refresh method and ON COMMIT as an on-option, sets the flag, and ends
                        // with count 2.
                        bool anyElement = false;
                        int count = 0;
                        while (true)
                        {
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            OraRefreshElement element = RefreshElement(in fragment);
                            if (FailCheck.MλIsFail<OraRefreshElement>(element))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            BindingOps.AddBinding<OraRefreshElement, OraRefreshElement>(ref elements, element);
                            anyElement = true;
                            count = elements == null ? 0 : elements.Count;
                        }
                        // If the first element already failed, the flag is still false. Control
                        // then skips to the Reset, which also undoes the consumed REFRESH token.
                        if (anyElement)
                        {
                            BindingOps.SetLength<OraRefreshElement>(elements, count);
                            cursor.c.SyncParent();
                            return CreateMaterializedViewRefresh(refreshToken, elements);
                        }
                    }
                }
            }
            // Covers a missing token, a token other than REFRESH, and REFRESH with no element.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries five element forms in a fixed order and returns the first that parses: refresh
        /// method, ON option, start-with/next clause, WITH clause, then USING followed by
        /// RefreshUsing. The cursor is reset to the root index between attempts, so each form
        /// starts on the same token.
        /// </summary>
        protected virtual OraRefreshElement RefreshElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraRefreshMethod refreshMethod = RefreshMethod(in fragment);
                if (FailCheck.MλIsFail<OraRefreshMethod>(refreshMethod))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return refreshMethod;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraRefreshOnOption onOption = RefreshOnOption(in fragment);
                if (FailCheck.MλIsFail<OraRefreshOnOption>(onOption))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return onOption;
                }
            }
            cursor.c.Reset(rootIndex);

            // Third alternative, reached only when neither the method keyword nor the ON option
            // matched.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraRefreshStartWithNextClause startWithNext = RefreshStartWithNextClause(in fragment);
                if (FailCheck.MλIsFail<OraRefreshStartWithNextClause>(startWithNext))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return startWithNext;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraRefreshWithClause withClause = RefreshWithClause(in fragment);
                if (FailCheck.MλIsFail<OraRefreshWithClause>(withClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return withClause;
                }
            }
            cursor.c.Reset(rootIndex);

            // The last alternative reads the USING keyword itself and hands that token to
            // RefreshUsing. RefreshUsing then parses only what follows USING.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool matched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._USING, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token usingToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // A USING token that RefreshUsing cannot complete is rolled back, and the
                        // method returns null after the Reset below.
                        OraRefreshElement refreshUsing = RefreshUsing(usingToken, in fragment);
                        if (FailCheck.MλIsFail<OraRefreshElement>(refreshUsing))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return refreshUsing;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches a single token that must be FAST, COMPLETE or FORCE, tested in that order
        /// against the same token. FAST and COMPLETE come from Tokens, while FORCE comes from the
        /// AnsiTokens alias. The token that matched is passed to CreateRefreshMethod.
        /// </summary>
        protected virtual OraRefreshMethod RefreshMethod(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The Save is taken once, after the cursor has moved to the candidate token.
                    // It is paired with the Rollback below that runs when none of the three
                    // keywords match.
                    cursor.c.Save();

                    bool matched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._FAST, this, default(RObjectType));
                    if (matched)
                        this.MλMatched(cursor.c.Value);
                    else
                        this.MλFailed(cursor.c.Value);

                    // Each further keyword is tested only if the earlier ones failed. For the
                    // token COMPLETE, FAST is reported as failed, COMPLETE as matched, and FORCE
                    // is never tested.
                    if (!matched)
                    {
                        matched = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMPLETE, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(cursor.c.Value);
                        else
                            this.MλFailed(cursor.c.Value);
                    }

                    // FORCE is the last choice. If it also fails, the token has been reported as
                    // failed three times, once for each keyword.
                    if (!matched)
                    {
                        matched = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FORCE, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(cursor.c.Value);
                        else
                            this.MλFailed(cursor.c.Value);
                    }

                    // Success reads the cursor's current value, which is still the single token
                    // that was tested against all the keywords.
                    if (matched)
                    {
                        Token methodToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateRefreshMethod(methodToken);
                    }
                    // Reached only when all three keyword tests failed. The Reset that follows
                    // returns the cursor to the root index as well.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Requires ON followed by exactly one of DEMAND, COMMIT or STATEMENT. Both tokens are
        /// passed to CreateRefreshOnOption. DEMAND comes from Tokens, while COMMIT and STATEMENT
        /// come from AnsiTokens.
        /// </summary>
        protected virtual OraRefreshOnOption RefreshOnOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool onMatched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType));
                    if (!onMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token onToken = cursor.c.Value;
                        // The option keyword must be the very next token. If there is no token
                        // after ON, the method falls through to the Reset and returns null.
                        if (cursor.c.MoveNext())
                        {
                            cursor.c.Save();

                            // Tests DEMAND, then COMMIT, then STATEMENT against the same token,
                            // stopping at the first match. For ON COMMIT, DEMAND is reported as
                            // failed and COMMIT as matched.
                            bool matched = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEMAND, this, default(RObjectType));
                            if (matched)
                                this.MλMatched(cursor.c.Value);
                            else
                                this.MλFailed(cursor.c.Value);

                            if (!matched)
                            {
                                matched = cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMIT, this, default(RObjectType));
                                if (matched)
                                    this.MλMatched(cursor.c.Value);
                                else
                                    this.MλFailed(cursor.c.Value);
                            }

                            if (!matched)
                            {
                                matched = cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._STATEMENT, this, default(RObjectType));
                                if (matched)
                                    this.MλMatched(cursor.c.Value);
                                else
                                    this.MλFailed(cursor.c.Value);
                            }

                            // On a match, the ON token and the option token both remain consumed,
                            // and SyncParent publishes the new position to the caller.
                            if (matched)
                            {
                                Token optionToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateRefreshOnOption(onToken, optionToken);
                            }
                            cursor.c.Rollback();
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Gathers one or more start-with/next elements with no leading keyword, and passes them to
        /// CreateRefreshStartWithNextClause. The first element that fails to parse ends the list,
        /// and its tokens are rolled back.
        /// </summary>
        protected virtual OraRefreshStartWithNextClause RefreshStartWithNextClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            IList<OraStartWithNextElement> elements = null;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                bool anyElement = false;
                int count = 0;
                // Each pass parses one element on a fresh child fragment. Successful passes are
                // committed and appended to the list, and the first failure is rolled back and
                // ends the loop.
                while (true)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    OraStartWithNextElement element = StartWithNextElement(in fragment);
                    if (FailCheck.MλIsFail<OraStartWithNextElement>(element))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding<OraStartWithNextElement, OraStartWithNextElement>(ref elements, element);
                    anyElement = true;
                    count = elements == null ? 0 : elements.Count;
                }
                // At least one element is required. With none, the method resets and returns null,
                // so RefreshElement goes on to the WITH clause form.
                if (anyElement)
                {
                    BindingOps.SetLength<OraStartWithNextElement>(elements, count);
                    cursor.c.SyncParent();
                    return CreateRefreshStartWithNextClause(elements);
                }
            }
            // Also reached when MλAlloc fails; in that case the method returns null without trying
            // any element.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
