/*
 * Parses the label clauses of DML label statements (MARK or IGNORE with MISSING, DUPLICATE and
 * EXTRA parts, SERIALIZEON, USE, PARTITION) and three statements that wrap shared import, logon
 * and log-table rules. Each rule method takes a token fragment, allocates a cursor over it and
 * records the root index it started at. It then matches tokens one at a time. On success it calls
 * SyncParent and builds a node through a Create method; on failure it resets to that start index
 * and returns null. Nested rules are called on a fresh fragment between Save and either Sync plus
 * Commit or Rollback. TPDmlLabelMarkIgnore combines the MISSING, DUPLICATE and EXTRA rules with
 * full backtracking.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;

using Zenletia.Common.AST;
using Miberia.T12Data.Script.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using StructOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {

        #region Rule: TPDmlLabelMarkIgnore
        // ( MARK | IGNORE ) [missing] [duplicate] [extra] ROWS, with at least one of the three labels


        protected TdsTPumpDmlLabelMarkIgnore TPDmlLabelMarkIgnore(in Fragment<Token> s)
        {
            // Steps of a backtracking loop. Each After* step tries one optional clause. Each
            // Retry* step skips that clause the first time it is entered. The second time, it
            // gives up on the clause and falls back to the step before. So MISSING, DUPLICATE and
            // EXTRA are explored depth first, with present tried before absent.
            const int AfterLabel = 0;
            const int AfterMissing = 1;
            const int AfterDuplicate = 2;
            const int CheckRows = 3;
            const int RetryExtra = 4;
            const int RetryDuplicate = 5;
            const int RetryMissing = 6;
            const int RetryLabel = 7;
            const int Failed = 8;
            const int Succeeded = 9;

            CursorForFragment<Token> cursor = default;
            // Bit 8 records that IGNORE was tried, and bits 4, 2 and 1 record that skipping
            // missing, duplicate and extra was tried. Each After* step clears its own bit, so a
            // later clause gets both options again whenever an earlier choice changes.
            uint flags = 0u;
            int sliceStart = 0;
            int start = 0;
            Token label = null;
            TdsTPumpDmlLabelMissing foundMissing = null;
            TdsTPumpDmlLabelMissing missing = null;
            TdsTPumpDmlLabelDuplicate foundDuplicate = null;
            TdsTPumpDmlLabelDuplicate duplicate = null;
            Slice<Token> slice = default;
            TdsTPumpDmlLabelExtra foundExtra = null;
            TdsTPumpDmlLabelExtra extra = null;
            Token rows = null;
            // Values to restore when a clause is skipped. Each is copied just before its clause is
            // tried, so skipping undoes only that clause's result and keeps the earlier ones.
            TdsTPumpDmlLabelExtra savedExtra = extra;
            TdsTPumpDmlLabelDuplicate savedDuplicate = duplicate;
            TdsTPumpDmlLabelMissing savedMissing = missing;
            Fragment<Token> fragment;
            int step;

            // Tests the current token without moving the cursor; a null current token counts as a
            // miss. Every hit or miss is reported to the parser through MλMatched or MλFailed.
            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (!s.MλAlloc(ref cursor))
            {
                step = RetryExtra;
            }
            else
            {
                start = cursor.c.RootIndex;
                // With no first token there is nothing to match or backtrack over, so the rule
                // fails straight away.
                if (!cursor.c.MoveNext())
                {
                    step = Failed;
                }
                else
                {
                    // This mark is where a full backtrack returns before IGNORE is tried. Clearing
                    // bit 8 keeps IGNORE available as the second label choice.
                    cursor.c.Save();
                    flags &= ~8u;
                    step = MatchToken(Tokens._MARK) ? AfterLabel : RetryLabel;
                }
            }

            while (true)
            {
                switch (step)
                {
                    case AfterLabel:
                        // Read here, so label holds MARK or IGNORE, whichever path reached this
                        // step.
                        label = cursor.c.Value;
                        // Two marks are made. The first is the choice point Restore returns to
                        // when missing is skipped. The second covers the sub-rule call and ends in
                        // Rollback on failure or in Sync and Commit on success.
                        cursor.c.Save();
                        flags &= ~4u;
                        savedMissing = missing;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        foundMissing = TPDmlLabelMissing(in fragment);
                        if (StructOps.MλIsFail(foundMissing))
                        {
                            cursor.c.Rollback();
                            step = RetryMissing;
                            break;
                        }
                        // Sync and Commit keep the tokens the sub-rule consumed and drop only the
                        // inner mark. The outer choice point stays for a later skip.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        missing = foundMissing;
                        step = AfterMissing;
                        break;

                    case AfterMissing:
                        // Same pattern as AfterLabel, for the duplicate clause and bit 2.
                        cursor.c.Save();
                        flags &= ~2u;
                        savedDuplicate = duplicate;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        foundDuplicate = TPDmlLabelDuplicate(in fragment);
                        if (StructOps.MλIsFail(foundDuplicate))
                        {
                            cursor.c.Rollback();
                            step = RetryDuplicate;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        duplicate = foundDuplicate;
                        step = AfterDuplicate;
                        break;

                    case AfterDuplicate:
                        // Recorded before extra is tried, one past the current root index.
                        // CheckRows later builds the slice from this index whether or not extra
                        // was kept.
                        sliceStart = cursor.c.RootIndex + 1;
                        cursor.c.Save();
                        flags &= ~1u;
                        savedExtra = extra;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        foundExtra = TPDmlLabelExtra(in fragment);
                        if (StructOps.MλIsFail(foundExtra))
                        {
                            cursor.c.Rollback();
                            step = RetryExtra;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        extra = foundExtra;
                        step = CheckRows;
                        break;

                    case CheckRows:
                        // ROWS needs at least one kept clause, so 'MARK ROWS' fails here even
                        // though ROWS follows MARK. Example 'MARK DUPLICATE ROWS': missing fails
                        // on DUPLICATE and is skipped. Duplicate takes DUPLICATE with no action.
                        // Extra fails on ROWS and is skipped. This check then finds duplicate set
                        // and matches ROWS.
                        cursor.c.CreateSlice(sliceStart, ref slice);
                        if ((missing is not null || duplicate is not null || extra is not null)
                            && cursor.c.MoveNext()
                            && MatchToken(Tokens._ROWS))
                        {
                            rows = cursor.c.Value;
                            step = Succeeded;
                            break;
                        }
                        step = RetryExtra;
                        break;

                    case RetryExtra:
                        // First entry skips extra: it restores to the choice point, puts back the
                        // earlier value and checks ROWS again. Second entry drops that choice
                        // point and backtracks into duplicate.
                        if ((flags & 1u) == 0u)
                        {
                            flags |= 1u;
                            cursor.c.Restore();
                            extra = savedExtra;
                            step = CheckRows;
                            break;
                        }
                        cursor.c.Rollback();
                        step = RetryDuplicate;
                        break;

                    case RetryDuplicate:
                        // First entry skips duplicate and carries on to extra from the restored
                        // position. Second entry drops the choice point and backtracks into
                        // missing.
                        if ((flags & 2u) == 0u)
                        {
                            flags |= 2u;
                            cursor.c.Restore();
                            duplicate = savedDuplicate;
                            step = AfterDuplicate;
                            break;
                        }
                        cursor.c.Rollback();
                        step = RetryMissing;
                        break;

                    case RetryMissing:
                        // First entry skips missing. Second entry drops missing's choice point and
                        // then restores to the label mark, so IGNORE is tested where MARK was.
                        if ((flags & 4u) == 0u)
                        {
                            flags |= 4u;
                            cursor.c.Restore();
                            missing = savedMissing;
                            step = AfterMissing;
                            break;
                        }
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        step = RetryLabel;
                        break;

                    case RetryLabel:
                        // IGNORE gets one try per call. If it does not match, or if it was already
                        // chosen and every clause combination after it failed, the rule fails.
                        if ((flags & 8u) == 0u)
                        {
                            flags |= 8u;
                            if (MatchToken(Tokens._IGNORE_))
                            {
                                step = AfterLabel;
                                break;
                            }
                        }
                        cursor.c.Rollback();
                        step = Failed;
                        break;

                    case Failed:
                        // Rewinds to the index taken at entry, so a failed attempt leaves no
                        // tokens consumed for the caller.
                        cursor.c.Reset(start); // Backtrack early
                        return null;

                    default:
                        // Only the Succeeded step gets here. Clauses that were skipped reach the
                        // node as null.
                        cursor.c.SyncParent();
                        return CreateTPDmlLabelMarkIgnore(label, missing, duplicate, extra, rows);
                }
            }
        }

        #endregion: TPDmlLabelMarkIgnore

        #region Rule: TPDmlLabelDuplicate
        // DUPLICATE [ INSERT | UPDATE ]


        protected TdsTPumpDmlLabelDuplicate TPDmlLabelDuplicate(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            Token action = null;
            // The value action returns to when neither action keyword matches; the clause is then
            // built with only its keyword.
            Token savedAction = action;
            bool actionMatched = false;

            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Only the keyword is required. Without it the rule rewinds and fails, and
                // everything after it is optional.
                if (!cursor.c.MoveNext() || !MatchToken(Tokens._DUPLICATE))
                {
                    cursor.c.Reset(start); // Backtrack early
                    return null;
                }
                keyword = cursor.c.Value;
                // Mark taken before moving to the next token, so a token that is not an action can
                // be handed back to the enclosing rule.
                cursor.c.Save();
                // At the end of input the keyword alone forms the clause, with action null.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateTPDmlLabelDuplicate(keyword, action);
                }
                savedAction = action;
                // INSERT and UPDATE are both tested against the same token, reached by the single
                // MoveNext above.
                actionMatched = MatchToken(Tokens._INSERT);
            }
            else
            {
                cursor.c.Restore();
            }

            // 'DUPLICATE UPDATE' misses INSERT, matches UPDATE and keeps it as action. 'DUPLICATE
            // ROWS' matches neither, so the cursor returns to the mark and ROWS stays unconsumed
            // for TPDmlLabelMarkIgnore.
            if (actionMatched || MatchToken(Tokens._UPDATE))
            {
                action = cursor.c.Value;
            }
            else
            {
                cursor.c.Restore();
                action = savedAction;
            }
            cursor.c.SyncParent();
            return CreateTPDmlLabelDuplicate(keyword, action);
        }

        #endregion: TPDmlLabelDuplicate

        #region Rule: TPDmlLabelMissing
        // MISSING [ UPDATE | DELETE ]


        protected TdsTPumpDmlLabelMissing TPDmlLabelMissing(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            Token action = null;
            Token savedAction = action;
            bool actionMatched = false;

            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext() || !MatchToken(Tokens._MISSING))
                {
                    cursor.c.Reset(start); // Backtrack early
                    return null;
                }
                keyword = cursor.c.Value;
                // Mark before the optional action, so a following token such as ROWS or DUPLICATE
                // can be given back.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateTPDmlLabelMissing(keyword, action);
                }
                savedAction = action;
                // UPDATE is tested first, then DELETE on the same token.
                actionMatched = MatchToken(Tokens._UPDATE);
            }
            else
            {
                cursor.c.Restore();
            }

            // 'MISSING DELETE ROWS' misses UPDATE, takes DELETE and leaves ROWS. 'MISSING
            // DUPLICATE' keeps only the keyword, so TPDmlLabelMarkIgnore can still parse DUPLICATE
            // next.
            if (actionMatched || MatchToken(Tokens._DELETE))
            {
                action = cursor.c.Value;
            }
            else
            {
                cursor.c.Restore();
                action = savedAction;
            }
            cursor.c.SyncParent();
            return CreateTPDmlLabelMissing(keyword, action);
        }

        #endregion: TPDmlLabelMissing

        #region Rule: TPDmlLabelExtra
        // EXTRA [ UPDATE | DELETE ]


        protected TdsTPumpDmlLabelExtra TPDmlLabelExtra(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            Token action = null;
            Token savedAction = action;
            bool actionMatched = false;

            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext() || !MatchToken(Tokens._EXTRA))
                {
                    cursor.c.Reset(start); // Backtrack early
                    return null;
                }
                keyword = cursor.c.Value;
                // Same optional-action shape as TPDmlLabelMissing, with EXTRA as the required
                // keyword.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    cursor.c.SyncParent();
                    return CreateTPDmlLabelExtra(keyword, action);
                }
                savedAction = action;
                actionMatched = MatchToken(Tokens._UPDATE);
            }
            else
            {
                cursor.c.Restore();
            }

            // 'EXTRA ROWS' matches neither UPDATE nor DELETE, so it restores to the mark and
            // returns a node with only the keyword.
            if (actionMatched || MatchToken(Tokens._DELETE))
            {
                action = cursor.c.Value;
            }
            else
            {
                cursor.c.Restore();
                action = savedAction;
            }
            cursor.c.SyncParent();
            return CreateTPDmlLabelExtra(keyword, action);
        }

        #endregion: TPDmlLabelExtra

        #region Rule: TPDmlLabelSerializeOn
        // SERIALIZEON ( ident { , ident } )


        protected TdsTPumpDmlLabelSerializeOn TPDmlLabelSerializeOn(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            Token openParen = null;
            IList<Token> names = null;
            IList<Token> commas = null;
            Token closeParen = null;

            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Tokens must come in order: keyword, then LPAR. Any miss drops through to the
                // single rewind at the end of the method.
                if (cursor.c.MoveNext() && MatchToken(Tokens._SERIALIZEON))
                {
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchToken(Tokens._LPAR))
                    {
                        openParen = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Seq fills names and commas through ref; these lists, not tokens read
                        // here, are what the node receives.
                        if (NullableOps.MλIsFail<bool>(Seq(ref fragment, Tokens._IDENT, Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // Even after the list has been committed, a missing closing
                            // parenthesis makes the whole rule rewind to start and return null.
                            if (cursor.c.MoveNext() && MatchToken(Tokens._RPAR))
                            {
                                closeParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateTPDmlLabelSerializeOn(keyword, openParen, names, commas, closeParen);
                            }
                        }
                    }
                }
            }
            // Shared failure exit for every miss above, including a failed list.
            cursor.c.Reset(start); // Backtrack early
            return null;
        }

        #endregion: TPDmlLabelSerializeOn

        #region Rule: TPDmlLabelUse
        // USE ( ident { , ident } )


        protected TdsTPumpDmlLabelUse TPDmlLabelUse(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            Token openParen = null;
            IList<Token> names = null;
            IList<Token> commas = null;
            Token closeParen = null;

            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Same structure as TPDmlLabelSerializeOn, with USE as the leading keyword.
                if (cursor.c.MoveNext() && MatchToken(Tokens._USE))
                {
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchToken(Tokens._LPAR))
                    {
                        openParen = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // The identifier list is parsed by Seq, and its names and separating
                        // commas are passed to the node.
                        if (NullableOps.MλIsFail<bool>(Seq(ref fragment, Tokens._IDENT, Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The closing parenthesis must directly follow the list, or the rule
                            // rewinds to start.
                            if (cursor.c.MoveNext() && MatchToken(Tokens._RPAR))
                            {
                                closeParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateTPDmlLabelUse(keyword, openParen, names, commas, closeParen);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start); // Backtrack early
            return null;
        }

        #endregion: TPDmlLabelUse

        #region Rule: TPDmlLabelPartition
        // PARTITION single-access


        protected TdsTPumpDmlLabelPartition TPDmlLabelPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token keyword = null;
            TdsSingleAccess found = null;
            TdsSingleAccess access = null;

            bool MatchToken(int kind)
            {
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(kind, this, default(RObjectType));
                if (matched)
                    this.MλMatched(cursor.c.Value);
                else
                    this.MλFailed(cursor.c.Value);
                return matched;
            }

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext() && MatchToken(Tokens._PARTITION))
                {
                    keyword = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // The rest of the clause is parsed by SingleAccess. Its node and the keyword
                    // are all this rule keeps.
                    found = SingleAccess(in fragment);
                    if (StructOps.MλIsFail(found))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        access = found;
                        cursor.c.SyncParent();
                        return CreateTPDmlLabelPartition(keyword, access);
                    }
                }
            }
            // Reached when PARTITION is absent or SingleAccess fails; either way nothing stays
            // consumed.
            cursor.c.Reset(start); // Backtrack early
            return null;
        }

        #endregion: TPDmlLabelPartition

        #region Rule: TPImport


        /// <summary>
        /// No token is matched here. The whole fragment and the given point token go unchanged to
        /// CommonImport, and a successful result is wrapped.
        /// </summary>
        protected TdsTPImport TPImport(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            TdsCommonImport found = null;
            TdsCommonImport import = null;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The import syntax is shared. This rule only wraps the result in a TPump import
                // node.
                found = CommonImport(in fragment, point);
                // When the shared rule fails, its mark is rolled back and this rule rewinds and
                // returns null too.
                if (StructOps.MλIsFail(found))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    import = found;
                    cursor.c.SyncParent();
                    return CreateTPImport(import);
                }
            }
            cursor.c.Reset(start); // Backtrack early
            return null;
        }

        #endregion: TPImport

        #region Rule: TPLogOn


        /// <summary>
        /// Same wrapper shape as TPImport around CommonLogOn. The node is built by
        /// CreateTPLogOnStatement.
        /// </summary>
        protected TdsTPumpLogOn TPLogOn(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            TdsCommonLogOn found = null;
            TdsCommonLogOn logOn = null;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The point token is passed through as is; this rule adds no tokens of its own.
                found = CommonLogOn(in fragment, point);
                if (StructOps.MλIsFail(found))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    logOn = found;
                    cursor.c.SyncParent();
                    return CreateTPLogOnStatement(logOn);
                }
            }
            cursor.c.Reset(start); // Backtrack early
            return null;
        }

        #endregion: TPLogOn

        #region Rule: TPLogTable


        /// <summary>
        /// Same wrapper shape around CommonLogTable, passing the point token through unchanged.
        /// </summary>
        protected TdsTPumpLogTable TPLogTable(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            TdsCommonLogTable found = null;
            TdsCommonLogTable logTable = null;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // On failure, both the shared rule's mark and this rule's position are undone
                // before null is returned.
                found = CommonLogTable(in fragment, point);
                if (StructOps.MλIsFail(found))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    logTable = found;
                    cursor.c.SyncParent();
                    return CreateTPLogTable(logTable);
                }
            }
            cursor.c.Reset(start); // Backtrack early
            return null;
        }

        #endregion: TPLogTable

    }
}
