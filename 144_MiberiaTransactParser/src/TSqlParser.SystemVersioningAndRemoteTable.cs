/*
 * Parses the T-SQL table options SYSTEM_VERSIONING = ON or OFF, where ON may be followed by a
 * parenthesized list of history-table options, and REMOTE_DATA_ARCHIVE = …, building AST nodes
 * through the Create… factory methods. Each rule walks a cursor over a token fragment, matches
 * keyword tokens in sequence and calls sub-rules inside a Save, then Sync and Commit or Rollback
 * bracket. Any failure resets the cursor to the rule's root index and returns null or default, so
 * a caller can try another alternative from the same token. The system-versioning path runs from
 * TableOptionSystemVersioning to its overload, then SystemVersioningBody, then HistoryTable and
 * HistoryTableOptions, which picks DataConsistencyCheck or HistoryRetentionPeriod.
 */
#nullable disable

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using System;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches SYSTEM_VERSIONING followed by =, then passes both matched tokens and the
        /// remaining fragment to the three-argument overload, which reads ON or OFF. Returns null
        /// when either token is absent or the overload fails.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning TableOptionSystemVersioning(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int k;
            Token b = null;
            Token d = null;
            Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning e = null;
            Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning a = null;
            // If no cursor can be allocated for the fragment, control skips to end and the rule
            // returns null without touching any token.
            if (s.MλAlloc(ref c))
            {
                // k records the starting position so that every failure path can rewind the
                // cursor, leaving the caller's input unconsumed.
                k = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._SYSTEM_VERSIONING, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        b = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                d = c.c.Value;
                                // The save point brackets the nested call: on success Sync and
                                // Commit keep what the overload consumed, and on failure Rollback
                                // discards it before the reset below.
                                c.c.Save();
                                // b and d are passed down so that the node built by the overload
                                // can hold the SYSTEM_VERSIONING and = tokens alongside the value
                                // tokens it matches itself.
                                if (!(((e = TableOptionSystemVersioning(b, d, c.c.CreateFragment())) == null)))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    a = e;
                                    goto exitMatchable;
                                }
                                else
                                    c.c.Rollback();
                            }
                        }
                    }
                }
                // Reached by every failure: the keyword, the = sign or the overload did not match.
                c.c.Reset(k);
                goto end;
            // Success path: SyncParent runs before the result is returned, the same exit step used
            // by every rule here.
            exitMatchable:
                c.c.SyncParent();
                return (a);
            }
        end:
            return (default(Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning));
        }

        /// <summary>
        /// Tries two alternatives in order against the same fragment: ON followed by an optional
        /// SystemVersioningBody, then OFF alone. Returns null if neither matches.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning TableOptionSystemVersioning(
            Token tokenSv, Token tokenEquals, in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            // b is a bit set; bit 0 marks that the optional body has been given up, so the
            // empty-body branch is taken only once.
            uint b = 0;
            int e;
            Token d = null;
            Miberia.Transact.Sql.Ast.TSqlSystemVersioningBody f = null;
            // g keeps the value a had before the optional group (null), so it can be put back when
            // the body is absent.
            Miberia.Transact.Sql.Ast.TSqlSystemVersioningBody a = null; Miberia.Transact.Sql.Ast.TSqlSystemVersioningBody g = a;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (!c.c.MoveNext())
                    goto failMatchable;
                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this))
                {
                    MλFailed(c.c.Value);
                    goto failMatchable;
                }
                MλMatched(c.c.Value);
                d = c.c.Value;
                // The first save point marks the position right after ON for the optional group;
                // the second one, below, brackets the SystemVersioningBody call itself.
                c.c.Save();
                // Bit 0 is cleared before the attempt, so a failed body always falls into the
                // absent-body branch below.
                b &= ~((uint)1);
                g = a; c.c.Save();
                if (!(((f = SystemVersioningBody(c.c.CreateFragment())) == null)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    a = f;
                    goto exitMatchable;
                }
                else
                    c.c.Rollback();
                // The body failed: set bit 0, Restore the cursor to just after ON and exit with a
                // = g, i.e. a null body. So SYSTEM_VERSIONING = ON with nothing after it still
                // parses.
                if (((b & (((uint)1) << 0)) == 0))
                {
                    b |= ((uint)1) << 0; c.c.Restore();
                    a = g;
                    goto exitMatchable;
                }
                c.c.Rollback();
            failMatchable:
                c.c.Reset(e);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                // Builds the ON form from the SYSTEM_VERSIONING, = and ON tokens plus the body,
                // which may be null.
                return (CreateTableOptionSystemVersioning(tokenSv, tokenEquals, d, a));
            }
        // Only reached when ON did not match; a fresh cursor from s makes the OFF alternative
        // start at the same token where ON was tried.
        end:
            Token b2 = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (!c.c.MoveNext())
                    goto failMatchable2;
                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFF, this))
                {
                    MλFailed(c.c.Value);
                    goto failMatchable2;
                }
                MλMatched(c.c.Value);
                b2 = c.c.Value;
                goto exitMatchable2;
            failMatchable2:
                c.c.Reset(e);
                goto end2;
            exitMatchable2:
                c.c.SyncParent();
                // The OFF form uses the three-argument factory, because OFF takes no body.
                return (CreateTableOptionSystemVersioning(tokenSv, tokenEquals, b2));
            }
        // Neither ON nor OFF matched, so the rule returns null.
        end2:
            return (default(Miberia.Transact.Sql.Ast.TSqlTableOptionSystemVersioning));
        }
        

        /// <summary>
        /// Parses "(" HistoryTable { "," HistoryTableOptions } ")". f collects the option nodes
        /// with the HISTORY_TABLE option first, and i collects the separating commas, so n options
        /// come with n−1 commas. For "(HISTORY_TABLE = h, DATA_CONSISTENCY_CHECK = ON)", f has 2
        /// items and i has 1.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlSystemVersioningBody SystemVersioningBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int e;
            Token b = null;
            Miberia.Transact.Sql.Ast.TSqlHistoryTableOption d = null;
            IList<Miberia.Transact.Sql.Ast.TSqlHistoryTableOption> f = null;
            Token g = null;
            Miberia.Transact.Sql.Ast.TSqlHistoryTableOption h = null;
            IList<Token> i = null;
            Token j = null;
            // a is a snapshot of the list lengths and the last comma, taken at the start of each
            // loop iteration so a partial iteration can be undone.
            Tuple<int, int, Token> a = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        b = c.c.Value;
                        c.c.Save();
                        // The history-table entry is required: if it fails, the Rollback in the
                        // else branch runs and the whole body fails.
                        if (!(((d = HistoryTable(c.c.CreateFragment())) == null)))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref f, d);
                        // Each repetition starts from a fresh save point, so a repetition that
                        // fails can be undone back to just before its comma.
                        more:
                            c.c.Save();
                            // End of input: jump straight to noMore, skipping the truncation,
                            // because this iteration has added nothing to the lists.
                            if (!c.c.MoveNext())
                                goto noMore;
                            // Takes the snapshot before anything is appended; a list that is still
                            // null counts as length 0.
                            a = new Tuple<int, int, Token>(((i == null) ? (0) : (i.Count)), ((f == null) ? (0) : (f.Count)), g);
                            // A missing comma ends the list normally; doneMany then truncates the
                            // lists to the snapshot, which here is the lengths they already had.
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this))
                            {
                                MλFailed(c.c.Value);
                                goto doneMany;
                            }
                            MλMatched(c.c.Value);
                            g = c.c.Value;
                            c.c.Save();
                            // A comma must be followed by a valid option. If it is not, the option
                            // is rolled back and the loop ends, leaving the comma to be undone at
                            // doneMany and noMore.
                            if (!(((h = HistoryTableOptions(c.c.CreateFragment())) == null)))
                            {
                                c.c.Sync();
                                c.c.Commit();
                                MatcherOps.AddBinding(ref f, h);
                            }
                            else
                            {
                                c.c.Rollback();
                               goto doneMany;
                            }
                            if (g == null)
                            {
                                goto doneMany;
                            }
                            // The comma is recorded only after its option succeeded, which keeps i
                            // one shorter than f.
                            MatcherOps.AddBinding(ref i, g);
                            // Commit closes this iteration's save point before the next one is
                            // opened.
                            c.c.Commit();
                            goto more;
                        // Undoes a partial iteration: both lists are cut back to the snapshot
                        // lengths and g gets the comma held before it.
                        doneMany:
                            MatcherOps.SetLength(i, a.Item1);
                            MatcherOps.SetLength(f, a.Item2);
                            g = a.Item3;
                        noMore:
                            c.c.Rollback();
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    j = c.c.Value;
                                    goto exitMatchable;
                                }
                            }
                        }
                        else
                            c.c.Rollback();
                    }
                }
                // Reached when "(", the history table or the closing ")" is missing.
                c.c.Reset(e);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                // Builds the body from "(", the option list, the comma list and ")".
                return (CreateSystemVersioningBody(b, f, i, j));
            }
        end:
            return (default(Miberia.Transact.Sql.Ast.TSqlSystemVersioningBody));
        }

        /// <summary>
        /// Matches HISTORY_TABLE = followed by a name parsed by Name, and wraps the three parts via
        /// CreateHistoryTable. Returns null on any mismatch.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlHistoryTableOption HistoryTable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int e;
            Token b = null;
            Token d = null;
            Miberia.AnsiSql.AST.SqlName f = null;
            Miberia.AnsiSql.AST.SqlName a = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._HISTORY_TABLE, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        b = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                d = c.c.Value;
                                c.c.Save();
                                // Name takes its fragment by ref, so the fragment is put in a
                                // local first instead of being passed straight from
                                // CreateFragment.
                                Fragment<Token> v = c.c.CreateFragment();
                                if (!(((f = Name(ref v)) == null)))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    a = f;
                                    goto exitMatchable;
                                }
                                else
                                    c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(e);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                // b, d and a are the keyword, the = token and the parsed name, in source order.
                return (CreateHistoryTable(b, d, a));
            }
        end:
            return (default(Miberia.Transact.Sql.Ast.TSqlHistoryTableOption));
        }

        /// <summary>
        /// Ordered choice between DataConsistencyCheck and HistoryRetentionPeriod; the first that
        /// matches wins, and neither consumes input on failure.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlHistoryTableOption HistoryTableOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int d;
            Miberia.Transact.Sql.Ast.TSqlHistoryTableOption b = null;
            Miberia.Transact.Sql.Ast.TSqlHistoryTableOption a = null;
            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;
                // Brackets the first alternative so that its partial consumption is rolled back
                // before the reset.
                c.c.Save();
                if (!(((b = DataConsistencyCheck(c.c.CreateFragment())) == null)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    a = b;
                    goto exitMatchable;
                }
                else
                    c.c.Rollback();
                c.c.Reset(d);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                return (a);
            }
        // DataConsistencyCheck failed; a new cursor from s makes the second alternative start at
        // the same token.
        end:
            Miberia.Transact.Sql.Ast.TSqlHistoryTableOption f = null;
            Miberia.Transact.Sql.Ast.TSqlHistoryTableOption e = null;
            if (s.MλAlloc(ref c))
            {
                d = c.c.RootIndex;
                c.c.Save();
                if (!(((f = HistoryRetentionPeriod(c.c.CreateFragment())) == null)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    e = f;
                    goto exitMatchable2;
                }
                else
                    c.c.Rollback();
                c.c.Reset(d);
                goto end2;
            exitMatchable2:
                c.c.SyncParent();
                return (e);
            }
        // Neither option form matched; SystemVersioningBody treats this null as the end of its
        // option list.
        end2:
            return (default(Miberia.Transact.Sql.Ast.TSqlHistoryTableOption));
        }

        /// <summary>
        /// Matches DATA_CONSISTENCY_CHECK = ON/OFF via OnOffKeyword and builds the option with
        /// CreateDataConsistencyCheck. Returns null on any mismatch.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlHistoryTableOption DataConsistencyCheck(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int e;
            Token b = null;
            Token d = null;
            Miberia.AnsiSql.AST.SqlOnOffKeyword f = null;
            Miberia.AnsiSql.AST.SqlOnOffKeyword a = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._DATA_CONSISTENCY_CHECK, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        b = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                d = c.c.Value;
                                c.c.Save();
                                // OnOffKeyword also takes the fragment by ref, hence the local v.
                                Fragment<Token> v = c.c.CreateFragment();
                                if (!(((f = OnOffKeyword(ref v)) == null)))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    a = f;
                                    goto exitMatchable;
                                }
                                else
                                    c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(e);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                return (CreateDataConsistencyCheck(b, d, a));
            }
        end:
            return (default(Miberia.Transact.Sql.Ast.TSqlHistoryTableOption));
        }

        /// <summary>
        /// Matches HISTORY_RETENTION_PERIOD = followed by either a keyword or a retention value
        /// from InfiniteOrRetentionValue, and builds the option with CreateHistoryRetentionPeriod.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlHistoryTableOption HistoryRetentionPeriod(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int e;
            Token b = null;
            Token d = null;
            // The result is a Choice value rather than a reference, so its initial state is
            // default instead of null.
            Choice<TSqlKeyword, TSqlRetentionValue> f = default(Choice<TSqlKeyword, TSqlRetentionValue>);
            Choice<TSqlKeyword, TSqlRetentionValue> a = default(Choice<TSqlKeyword, TSqlRetentionValue>);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._HISTORY_RETENTION_PERIOD, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        b = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                d = c.c.Value;
                                c.c.Save();
                                // Because the sub-rule returns a Choice, failure is tested with
                                // MλIsFail instead of a null comparison.
                                if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(f = InfiniteOrRetentionValue(c.c.CreateFragment()))))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    a = f;
                                    goto exitMatchable;
                                }
                                else
                                    c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(e);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                return (CreateHistoryRetentionPeriod(b, d, a));
            }
        end:
            return (default(Miberia.Transact.Sql.Ast.TSqlHistoryTableOption));
        }

        /// <summary>
        /// Matches REMOTE_DATA_ARCHIVE = followed by either ON with stretch options or OFF with a
        /// migration state, as returned by OnTableStretchOrOffMigration. Returns null on any
        /// mismatch.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionRemote TableOptionRemote(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            c = default(CursorForFragment<Token>);
            int e;
            Token b = null;
            Token d = null;
            Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> f = default(Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState>);
            Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> a = default(Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState>);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._REMOTE_DATA_ARCHIVE, this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        b = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                d = c.c.Value;
                                c.c.Save();
                                // As in HistoryRetentionPeriod, the Choice result is checked with
                                // MλIsFail rather than against null.
                                if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(f = OnTableStretchOrOffMigration(c.c.CreateFragment()))))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    a = f;
                                    // Beyond passing MλIsFail, the choice must hold one of its two
                                    // alternatives; a choice holding neither is treated as no
                                    // match, and the rule resets to e and returns null.
                                    if (a.HasValue1 || a.HasValue2)
                                    {
                                        goto exitMatchable;
                                    }
                                }
                                else
                                    c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(e);
                goto end;
            exitMatchable:
                c.c.SyncParent();
                // b, d and a are the REMOTE_DATA_ARCHIVE keyword, the = token and whichever
                // alternative the choice holds.
                return (CreateTableOptionRemote(b, d, a));
            }
        end:
            return (default(Miberia.Transact.Sql.Ast.TSqlTableOptionRemote));
        }
    }
}
