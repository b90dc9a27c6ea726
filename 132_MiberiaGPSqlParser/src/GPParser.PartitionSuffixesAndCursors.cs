/*
 * Recognizes the clauses that can follow a partition element, the words that come before the
 * CURSOR keyword in a cursor declaration, and EXECUTE ON clauses. Each rule takes a token
 * fragment, allocates a cursor over it, records the cursor's RootIndex, and backtracks to return a
 * syntax node or null. Each rule here ends in one of two ways: SyncParent followed by a node from
 * a Create method, or Reset(rootIndex) followed by null. A nested rule runs on a fresh fragment
 * from CreateFragment, between a Save and then either Sync plus Commit when it succeeds or
 * Rollback when it fails. Choices are ordered, so the first alternative that succeeds is returned
 * and the later ones are never tried.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.GP.Sql.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : PgParser
    {
        /// <summary>
        /// Ordered choice among a WITH form, a column list and a tablespace form. If the input
        /// could parse as both AfterPartitionWith and AfterPartitionColumn, the WITH form wins
        /// because it is tried first. Null is returned only after all three alternatives fail.
        /// </summary>
        protected virtual GPAfterPartitionElement AfterPartitionElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // This Save is the point that Rollback returns to when AfterPartitionWith fails,
                // so the next alternative starts clean.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                GPAfterPartitionElementWith with = this.AfterPartitionWith(in fragment);
                if (FailTestOps.MλIsFail(with))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return with;
                }
            }
            // Reset(rootIndex) and a new MλAlloc give the column alternative the same starting
            // token as the WITH attempt.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                GPAfterPartitionElementColumn column = this.AfterPartitionColumn(in fragment);
                if (FailTestOps.MλIsFail(column))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return column;
                }
            }
            // This rewinds again, so the tablespace attempt starts where the first two started.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                GPAfterPartitionElementTableSpace tableSpace = this.AfterPartitionTableSpace(in fragment);
                if (FailTestOps.MλIsFail(tableSpace))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tableSpace;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Adapts the With rule, which takes its fragment by ref rather than by in. A successful
        /// PgWithClause is wrapped through CreateAfterPartitionWith; if With fails, the result is
        /// null.
        /// </summary>
        protected virtual GPAfterPartitionElementWith AfterPartitionWith(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                PgWithClause with = this.With(ref fragment);
                if (FailTestOps.MλIsFail(with))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateAfterPartitionWith(with);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// One-or-more repetition of AfterPartitionColumnBody. Bit 1 of flags records whether any
        /// body matched. If no body matches, the loop still ends normally but control falls through
        /// to Reset and null.
        /// </summary>
        protected virtual GPAfterPartitionElementColumn AfterPartitionColumn(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;
            IList<GPAfterPartitionColumnBody> bodies = null;
            int bodyCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                flags &= 4294967294u;
                // bodies is still null at this point, so bodyCount starts at 0. After each
                // committed body it is updated to the list length, and SetLength later trims the
                // list to that count.
                bodyCount = bodies == null ? 0 : bodies.Count;
                while (true)
                {
                    // Each iteration saves its own point. A failed body is therefore rolled back
                    // alone, and bodies committed earlier stay. Example "a , b" then a token that
                    // is not a column: body one is (null, a), body two is (comma, b), the third
                    // attempt fails and the loop breaks with two bodies.
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    GPAfterPartitionColumnBody body = this.AfterPartitionColumnBody(in fragment);
                    if (FailTestOps.MλIsFail(body))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // AddBinding takes bodies by ref, so the list is created or extended through
                    // the variable itself.
                    MatcherOps.AddBinding(ref bodies, body);
                    flags |= 1u;
                    bodyCount = bodies == null ? 0 : bodies.Count;
                }
                if ((flags & 1u) != 0u)
                {
                    // This runs only when at least one body was committed, so the node is never
                    // built from an empty repetition.
                    MatcherOps.SetLength(bodies, bodyCount);
                    cursor.c.SyncParent();
                    return CreateAfterPartitionColumn(bodies);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches an optional comma followed by a column reference. The form with the comma is
        /// tried first and the form without it second. Bit 1 of flags marks that the comma-less
        /// form has been used. Example "a": the comma test fails on a, so the column is not tried;
        /// then the rule rewinds before a and parses the column with comma null. Example ", a"
        /// succeeds on the first pass with both parts set.
        /// </summary>
        protected virtual GPAfterPartitionColumnBody AfterPartitionColumnBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;
            Token comma = null;
            // savedComma holds the comma value from before the test, so the comma-less retry can
            // put it back.
            Token savedComma = comma;
            bool tryColumn = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // With no token left there can be no comma. The comma-less form is marked as
                // taken, and only one column attempt is made.
                if (!cursor.c.MoveNext())
                {
                    flags |= 1u;
                    tryColumn = true;
                }
                else
                {
                    flags &= 4294967294u;
                    savedComma = comma;
                    // A token that is not a comma leaves tryColumn false. The loop then skips
                    // straight to the comma-less retry instead of parsing a column after a missing
                    // comma.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        comma = cursor.c.Value;
                        tryColumn = true;
                    }
                }
            }
            while (true)
            {
                if (tryColumn)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    // The column is parsed from the current position: after the comma on the first
                    // pass, or from the restored point on the retry.
                    GPColumnReferenceStorageDirective column = this.ColumnReference(in fragment);
                    if (FailTestOps.MλIsFail(column))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateAfterPartitionColumnBody(comma, column);
                    }
                }
                // This is the single comma-less retry. Restore goes back to the point saved before
                // the comma test, and comma is reset to savedComma. Setting bit 1 limits the rule
                // to two column attempts at most.
                if ((flags & 1u) == 0u)
                {
                    cursor.c.Restore();
                    flags |= 1u;
                    comma = savedComma;
                    tryColumn = true;
                    continue;
                }
                break;
            }
            // Both forms failed. The outer saved point is dropped with Rollback, and then the
            // cursor is reset to the fragment start.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Wraps the TableSpace rule, which also takes its fragment by ref, and builds the node
        /// through CreateAfterPartitionTableSpace. If TableSpace fails, the result is null.
        /// </summary>
        protected virtual GPAfterPartitionElementTableSpace AfterPartitionTableSpace(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                PgTableSpace tableSpace = this.TableSpace(ref fragment);
                if (FailTestOps.MλIsFail(tableSpace))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateAfterPartitionTableSpace(tableSpace);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses optional BINARY, sensitivity, scrollability and PARALLEL RETRIEVE parts, in that
        /// order, followed by the CURSOR keyword and any number of cursor options. Steps 0 to 3 try
        /// sensitivity, scrollability, PARALLEL RETRIEVE, and then CURSOR with its options, each
        /// one greedily. When a later part fails, steps 4, 5, 6 and the default step go back
        /// through the optional parts in reverse order. Each of these steps retries once with its
        /// part left out, then gives way to the step before it.
        /// </summary>
        protected override SqlCursorProperties CursorProperties(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Flag bits mark the optional parts that have already been retried as absent: 8 for
            // BINARY, 4 for sensitivity, 2 for scrollability and 1 for PARALLEL RETRIEVE.
            uint flags = 0u;
            int rootIndex = 0;
            Token binary = null;
            SqlCursorSensitivity sensitivity = null;
            SqlCursorScrollability scrollability = null;
            GPParallelRetrieve parallel = null;
            Token cursorToken = null;
            IList<SqlCursorOption> options = null;
            int optionCount = 0;
            // The saved copies hold each part's value from before its attempt. A backtrack step
            // restores that value when it retries with the part left out.
            GPParallelRetrieve savedParallel = parallel;
            SqlCursorScrollability savedScrollability = scrollability;
            SqlCursorSensitivity savedSensitivity = sensitivity;
            Token savedBinary = binary;
            Fragment<Token> fragment;
            int step;
            if (!s.MλAlloc(ref cursor))
                step = 4;
            else
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                step = 0;
                // With no token left, bit 8 marks the no-BINARY form as already taken. Any token
                // other than BINARY sets step 7, which is handled by the default case and restarts
                // at step 0 with binary absent.
                if (!cursor.c.MoveNext())
                    flags |= 8u;
                else
                {
                    flags &= 4294967287u;
                    savedBinary = binary;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BINARY, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        step = 7;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        binary = cursor.c.Value;
                    }
                }
            }
            // Example "BINARY CURSOR" with no other optional part: sensitivity fails, so step 6
            // skips it and goes to step 1. Scrollability fails, so step 5 skips it and goes to
            // step 2. PARALLEL fails, so step 4 skips it and goes to step 3. CURSOR then matches,
            // and the node has binary and cursorToken set.
            while (true)
            {
                switch (step)
                {
                    case 0:
                        // There are two saves. The first is the point that step 6 restores when
                        // sensitivity is left out. The second is used by Commit or Rollback around
                        // the sub-rule call. Clearing bit 4 on each entry allows a new skip retry
                        // each time this step is reached from the binary-absent path.
                        cursor.c.Save();
                        flags &= 4294967291u;
                        savedSensitivity = sensitivity;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlCursorSensitivity sensitivityResult = this.CursorSensitivity(ref fragment);
                        if (FailTestOps.MλIsFail(sensitivityResult))
                        {
                            cursor.c.Rollback();
                            step = 6;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        sensitivity = sensitivityResult;
                        step = 1;
                        break;
                    case 1:
                        cursor.c.Save();
                        // Bit 2 is cleared on each entry for the same reason: a new path through
                        // step 1 may again drop scrollability once.
                        flags &= 4294967293u;
                        savedScrollability = scrollability;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlCursorScrollability scrollabilityResult = this.CursorScrollability(ref fragment);
                        if (FailTestOps.MλIsFail(scrollabilityResult))
                        {
                            cursor.c.Rollback();
                            step = 5;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        scrollability = scrollabilityResult;
                        step = 2;
                        break;
                    case 2:
                        cursor.c.Save();
                        // Bit 1 is cleared so that PARALLEL RETRIEVE can be skipped once on each
                        // path that reaches step 2.
                        flags &= 4294967294u;
                        savedParallel = parallel;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        GPParallelRetrieve parallelResult = this.ParallelRetrieve(in fragment);
                        if (FailTestOps.MλIsFail(parallelResult))
                        {
                            cursor.c.Rollback();
                            step = 4;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        parallel = parallelResult;
                        step = 3;
                        break;
                    case 3:
                        // CURSOR is required. If no token remains, or the token is not CURSOR,
                        // control moves to step 4 and backtracking begins.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CURSOR, this, default(RObjectType)))
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                cursorToken = cursor.c.Value;
                                optionCount = options == null ? 0 : options.Count;
                                // Options repeat zero or more times, and a failing option is
                                // rolled back and ends the loop. With no option, AddBinding is
                                // never called, so options keeps its initial null.
                                while (true)
                                {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    SqlCursorOption option = this.CursorOption(ref fragment);
                                    if (FailTestOps.MλIsFail(option))
                                    {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    MatcherOps.AddBinding(ref options, option);
                                    optionCount = options == null ? 0 : options.Count;
                                }
                                MatcherOps.SetLength(options, optionCount);
                                cursor.c.SyncParent();
                                // Any optional part that was skipped or never matched reaches
                                // CreateCursorProperties with its saved value.
                                return CreateCursorProperties(binary, sensitivity, scrollability, cursorToken, options, parallel);
                            }
                        }
                        step = 4;
                        break;
                    // Step 4 is reached when PARALLEL RETRIEVE or CURSOR fails. The first time, it
                    // restores the point saved in step 2, resets parallel and tries CURSOR again.
                    // The second time, it drops that point and hands over to step 5.
                    case 4:
                        if ((flags & 1u) == 0u)
                        {
                            flags |= 1u;
                            cursor.c.Restore();
                            parallel = savedParallel;
                            step = 3;
                            break;
                        }
                        cursor.c.Rollback();
                        step = 5;
                        break;
                    // Step 5 retries from step 2 with scrollability left out. If that retry has
                    // already happened, it falls back to step 6.
                    case 5:
                        if ((flags & 2u) == 0u)
                        {
                            flags |= 2u;
                            cursor.c.Restore();
                            scrollability = savedScrollability;
                            step = 2;
                            break;
                        }
                        cursor.c.Rollback();
                        step = 6;
                        break;
                    // Step 6 retries from step 1 with sensitivity left out. If that retry has
                    // already happened, it falls back to the BINARY step.
                    case 6:
                        if ((flags & 4u) == 0u)
                        {
                            flags |= 4u;
                            cursor.c.Restore();
                            sensitivity = savedSensitivity;
                            step = 1;
                            break;
                        }
                        cursor.c.Rollback();
                        step = 7;
                        break;
                    // The last fallback retries everything from step 0 with BINARY left out. Once
                    // bit 8 is set, no retry remains and the rule returns null.
                    default:
                        if ((flags & 8u) == 0u)
                        {
                            cursor.c.Restore();
                            flags |= 8u;
                            binary = savedBinary;
                            step = 0;
                            break;
                        }
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                }
            }
        }
        /// <summary>
        /// Matches the two keywords PARALLEL and RETRIEVE in sequence, with no saved points. A
        /// mismatch or the end of input on either token falls through to Reset and null.
        /// </summary>
        protected virtual GPParallelRetrieve ParallelRetrieve(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token parallel = null;
            Token retrieve = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PARALLEL, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        parallel = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RETRIEVE, this, default(RObjectType)))
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                retrieve = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateParallelRetrieve(parallel, retrieve);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches EXECUTE ON and then one keyword from _ANY_, _MASTER, _INITPLAN and _COORDINATOR,
        /// tested in that order against the same token. The node takes that token as its option.
        /// Flag bits 1, 2 and 4 mark _MASTER, _INITPLAN and _COORDINATOR as tried. Example: if the
        /// third token fails _ANY_ but matches _MASTER, option becomes that token.
        /// </summary>
        protected virtual GPExecuteOnOptions ExecuteOnOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint flags = 0u;
            int rootIndex = 0;
            Token execute = null;
            Token on = null;
            Token option = null;
            bool matched = false;
            bool tryAlternatives = false;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                tryAlternatives = true;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EXECUTE, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        execute = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                on = cursor.c.Value;
                                // If no token follows ON, neither tryAlternatives nor matched is
                                // set, so the rule returns null.
                                if (cursor.c.MoveNext())
                                {
                                    cursor.c.Save();
                                    flags &= 4294967291u;
                                    flags &= 4294967293u;
                                    flags &= 4294967294u;
                                    // This Save comes before the first keyword test and is dropped
                                    // by Rollback at the end if none of the four keywords matches.
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ANY_, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                        tryAlternatives = true;
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        matched = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The alternatives never call MoveNext. Each one re-tests the token that failed _ANY_,
            // and the matched check skips later tests once one passes.
            if (tryAlternatives)
            {
                if ((flags & 1u) == 0u)
                {
                    flags |= 1u;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._MASTER, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        matched = true;
                    }
                }
                if (!matched && (flags & 2u) == 0u)
                {
                    flags |= 2u;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._INITPLAN, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        matched = true;
                    }
                }
                if (!matched && (flags & 4u) == 0u)
                {
                    flags |= 4u;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._COORDINATOR, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        matched = true;
                    }
                }
                if (!matched)
                    cursor.c.Rollback();
            }
            if (matched)
            {
                // option is read from cursor.c.Value, which is still the token that matched,
                // because no test moved past it.
                option = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateExecuteOnOptions(execute, on, option);
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the fixed sequence EXECUTE ON ALL SEGMENTS one token at a time. It returns null
        /// at the first mismatch or missing token.
        /// </summary>
        protected virtual GPExecuteOnAllSegments ExecuteOnAllSegments(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token execute = null;
            Token on = null;
            Token all = null;
            Token segments = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EXECUTE, this, default(RObjectType)))
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        execute = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                on = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
                                        this.MλFailed(cursor.c.Value);
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        all = cursor.c.Value;
                                        if (cursor.c.MoveNext())
                                        {
                                            // The last keyword comes from Tokens rather than
                                            // AnsiTokens, like _INITPLAN and _COORDINATOR above.
                                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SEGMENTS, this, default(RObjectType)))
                                                this.MλFailed(cursor.c.Value);
                                            else
                                            {
                                                this.MλMatched(cursor.c.Value);
                                                segments = cursor.c.Value;
                                                cursor.c.SyncParent();
                                                return CreateExecuteOnAllSegments(execute, on, all, segments);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Ordered choice that tries ExecuteOnOptions and then ExecuteOnAllSegments. Example
        /// EXECUTE ON ALL SEGMENTS: ExecuteOnOptions matches EXECUTE and ON, but the third token
        /// fails its four keyword tests, so it returns null. Reset then rewinds to the fragment
        /// start, and ExecuteOnAllSegments parses all four tokens.
        /// </summary>
        protected virtual GPExecuteOnClause ExecuteOnClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                GPExecuteOnOptions options = this.ExecuteOnOptions(in fragment);
                if (FailTestOps.MλIsFail(options))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return options;
                }
            }
            // The reset before the second MλAlloc makes ExecuteOnAllSegments start at the same
            // EXECUTE token that the first alternative saw.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                GPExecuteOnAllSegments allSegments = this.ExecuteOnAllSegments(in fragment);
                if (FailTestOps.MλIsFail(allSegments))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return allSegments;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
