/*
 * Parses Python with statements (async prefix, with items and their as-targets), raise statements
 * with an optional same-line expression and from clause, and global statements, and offers a
 * public entry point that parses a whole token sequence as a dotted name. Each rule takes a token
 * fragment, allocates a cursor over it and records the cursor's root index. On failure it resets
 * the cursor to that index and returns null, which callers test with MλIsFail. Each sub-rule runs
 * on a fragment created from the current cursor inside a Save: success is kept with Sync and
 * Commit, and failure is undone with Rollback. Optional parts save a checkpoint first and, when
 * they fail, Restore to it, with bits in i recording which fallback has already run.
 */
using Zenletia.Common.Tools.Parser;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser
{
  public partial class PythonParser: BaseParser <PySource>
    {
        //with_comma
        PyWithComma WithComma (in Fragment<Token> s)
        {
            // Parses an optional async, then 'with', one or more comma-separated with_items, ':'
            // and a block. The variant with async is tried first. If async is absent, or anything
            // after it fails, the cursor returns to the start and the rest is tried once more with
            // t cleared, so a plain 'with' still parses. On success the node gets the async (or
            // null), the with token, the items, the commas, the colon and the block.
            CursorForFragment<Token> c = default;
            // Bit 0 of i records that the no-async retry has already run, which ends the loop
            // below after at most two passes.
            uint i = 0;
            // m holds the cursor's root index at entry; the final failure path resets to it so no
            // tokens appear consumed.
            int m = 0;
            PyAsync p = null;
            PyAsync t = null;
            Token x = null;
            PyWithItem @as = null;
            IList<PyWithItem> by = null;
            IList<Token> ch = null;
            PyWithItem ci = null;
            Token cj = null;
            PyBlock ck = null;
            PyBlock cl = null;
            // Snapshot of the item and comma counts taken before each comma, used to trim both
            // lists when the repetition stops part-way.
            WithCommaCounts<int, int> cm = null;
            // cn keeps the value t had before async was tried (null); the retry copies it back
            // into t.
            PyAsync cn = t;
            Fragment<Token> u;
            // True when the tokens after the optional async should be tried; stays false if async
            // failed, so the first loop pass goes straight to the retry.
            var tryRest = false;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                //1: async?
                c.c.Save ();
                i &= 4294967294;
                cn = t;
                // Separate checkpoint for the Async sub-rule alone, undone by Rollback on failure
                // or kept by Sync and Commit on success.
                c.c.Save ();
                u = c.c.CreateFragment ();
                p = Async (u);
                if (FailOps.MλIsFail(p))
                {
                    c.c.Rollback ();
                }
                else
                {
                    c.c.Sync ();
                    c.c.Commit ();
                    t = p;
                    tryRest = true;
                }
            }
            while (true)
            {
                var matched = false;
                // On the retry pass this reads from the saved checkpoint, so 'with' must then be
                // the first token.
                if (tryRest && c.c.MoveNext ())
                {
                    if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._WITH, this, default(RObjectType))))
                    {
                        MλFailed (c.c.Value);
                    }
                    else
                    {
                        MλMatched (c.c.Value);
                        x = c.c.Value;

                        // with_item
                        c.c.Save ();
                        u = c.c.CreateFragment ();
                        // If the first with_item fails, matched stays false and control reaches
                        // the retry below.
                        @as = WithItem (u);
                        if (FailOps.MλIsFail(@as))
                        {
                            c.c.Rollback ();
                        }
                        else
                        {
                            c.c.Sync ();
                            c.c.Commit ();
                            // AddBinding adds the item to by through the ref parameter; by starts
                            // out null.
                            BindingOps.AddBinding<PyWithItem, PyWithItem> (ref by, @as);

                            // atEnd marks that the tokens ran out before another comma could be
                            // read, in which case there is nothing to trim.
                            var atEnd = false;
                            // (',' with_item)*
                            while (true)
                            {
                                // Per-iteration checkpoint. A complete ', with_item' pair is kept
                                // by the two Commits below, while any break leaves it for the
                                // Rollback after the loop.
                                c.c.Save ();
                                if (!c.c.MoveNext ())
                                {
                                    atEnd = true;
                                    break;
                                }
                                // Counts are taken before this comma is added; for example, after
                                // 'a' and before ', b' they are (1, 0).
                                cm = new WithCommaCounts<int, int> (by is {} ? by.Count: 0, ch is {} ? ch.Count: 0);
                                if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._COMMA, this, default(RObjectType))))
                                {
                                    MλFailed (c.c.Value);
                                    break;
                                }
                                MλMatched (c.c.Value);
                                // The comma is stored before the following item is known to parse;
                                // SetLength removes it again if that item fails.
                                BindingOps.AddBinding<Token, Token> (ref ch, c.c.Value);

                                // with_item
                                c.c.Save ();
                                u = c.c.CreateFragment ();
                                ci = WithItem (u);
                                if (FailOps.MλIsFail(ci))
                                {
                                    c.c.Rollback ();
                                    break;
                                }
                                c.c.Sync ();
                                c.c.Commit ();
                                BindingOps.AddBinding<PyWithItem, PyWithItem> (ref by, ci);
                                // The second Commit drops the checkpoint from the top of this
                                // iteration, accepting both the comma and the item.
                                c.c.Commit ();
                            }
                            // Trims both lists back to the snapshot. For 'with a, :' the second
                            // item fails after its comma was added, so the items stay at 1 and the
                            // commas go from 1 to 0. For 'with a, b :' the snapshot (2, 1) taken
                            // at ':' leaves both lists unchanged.
                            if (!atEnd)
                            {
                                BindingOps.SetLength (by, cm.withItems);
                                BindingOps.SetLength (ch, cm.commas);
                            }

                            // ':' block
                            c.c.Rollback ();
                            if (c.c.MoveNext ())
                            {
                                // The colon must come next. If it is missing, or if Block fails,
                                // matched stays false and the retry without async follows.
                                if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._COLON, this, default(RObjectType))))
                                {
                                    MλFailed (c.c.Value);
                                }
                                else
                                {
                                    MλMatched (c.c.Value);
                                    cj = c.c.Value;

                                    // block
                                    c.c.Save ();
                                    u = c.c.CreateFragment ();
                                    ck = Block (u);
                                    if (FailOps.MλIsFail(ck))
                                    {
                                        c.c.Rollback ();
                                    }
                                    else
                                    {
                                        c.c.Sync ();
                                        c.c.Commit ();
                                        cl = ck;
                                        matched = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (matched)
                {
                    c.c.SyncParent ();
                    return (CreateWithComma (t, x, by, ch, cj, null, cl));
                }
                // First failure: go back to before the optional async, clear t and try the rest
                // again without it. When async itself failed at the start, this is the only real
                // attempt.
                if ((i & 1) == 0)
                {
                    i |= 1;
                    c.c.Restore ();
                    t = cn;
                    tryRest = true;
                    continue;
                }
                // Both variants failed, so the outer checkpoint is dropped and the cursor rewinds
                // to the entry index.
                c.c.Rollback ();
                c.c.Reset (m);
                return (null);
            }
        }

        //with_item
        PyWithItem WithItem (in Fragment<Token> s)
        {
            // Parses an expr optionally followed by an as_star_target. A failing expr fails the
            // whole rule. A failing target only means the item has no 'as' part: the cursor goes
            // back to just after the expr and the node gets a null target.
            CursorForFragment<Token> c = default;
            uint i = 0;
            int m = 0;
            PyExpr p = null;
            PyExpr t = null;
            PyAsStarTarget x = null;
            PyAsStarTarget @as = null;
            PyAsStarTarget by = @as;
            var matched = false;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                //1: expr
                c.c.Save ();
                var ch = c.c.CreateFragment ();
                p = Expr (ch);
                if (FailOps.MλIsFail(p))
                {
                    c.c.Rollback ();
                    c.c.Reset (m);
                    return (null);
                }
                c.c.Sync ();
                c.c.Commit ();
                t = p;
                //[as_star_target]
                c.c.Save ();
                // Clears bit 0, the flag for the without-target fallback; by keeps the empty value
                // (null) to copy back into @as.
                i &= 4294967294;
                by = @as;
                c.c.Save ();
                ch = c.c.CreateFragment ();
                x = AsStarTarget (ch);
                if (FailOps.MλIsFail(x))
                {
                    c.c.Rollback ();
                }
                else
                {
                    c.c.Sync ();
                    c.c.Commit ();
                    @as = x;
                    matched = true;
                }
            }
            // Fallback for the optional target: set bit 0, return to just after the expr, leave
            // @as null and still build the item.
            if (!matched)
            {
                if ((i & 1) != 0)
                {
                    c.c.Rollback ();
                    c.c.Reset (m);
                    return (null);
                }
                i |= 1;
                c.c.Restore ();
                @as = by;
            }
            c.c.SyncParent ();
            return (CreateWithItem (t, @as));
        }

        //as_star_target
        PyAsStarTarget AsStarTarget (in Fragment<Token> s)
        {
            // Matches 'as' and a star_target, then requires the token after the target to be one
            // of three token kinds, tested as 56, then 62, then 55. That following token is read
            // with GetRelativeItem at offset 1 and is not stored in the node, which is built from
            // the 'as' token and the target alone. Any failure rewinds to m and returns null.
            CursorForFragment<Token> c = default;
            uint i = 0;
            int m = 0;
            Token p = null;
            PyStarTarget t = null;
            PyStarTarget x = null;
            Token @as = null;
            var matched = false;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                // An empty fragment cannot start with 'as', so the rule fails at once.
                if (!c.c.MoveNext ())
                {
                    c.c.Reset (m);
                    return (null);
                }
                if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._AS, this, default(RObjectType))))
                {
                    MλFailed (c.c.Value);
                    c.c.Reset (m);
                    return (null);
                }
                MλMatched (c.c.Value);
                p = c.c.Value;
                //star_target followed by a lookahead token
                c.c.Save ();
                var ch = c.c.CreateFragment ();
                t = StarTarget (ch);
                if (FailOps.MλIsFail(t))
                {
                    c.c.Rollback ();
                    c.c.Reset (m);
                    return (null);
                }
                c.c.Sync ();
                c.c.Commit ();
                x = t;
                // If no token can be read at offset 1, the follow check cannot be made and the
                // rule fails.
                if (!BindingOps.GetRelativeItem (ref c.c, 1, ref @as))
                {
                    c.c.Reset (m);
                    return (null);
                }
                // Clears bits 1 and 0, each marking that one of the later kinds has been tested,
                // so each of the three kinds is checked at most once.
                i &= 4294967293;
                i &= 4294967294;
                // The checks stop at the first kind that matches; MλMatched or MλFailed is
                // reported for every kind that is tested.
                if (@as is {} && @as.MλMatch (56, this, default(RObjectType)))
                {
                    MλMatched (@as);
                    matched = true;
                }
                else
                {
                    MλFailed (@as);
                }
            }
            if (!matched && (i & 1) == 0)
            {
                i |= 1;
                if (@as is {} && @as.MλMatch (62, this, default(RObjectType)))
                {
                    MλMatched (@as);
                    matched = true;
                }
                else
                {
                    MλFailed (@as);
                }
            }
            if (!matched && (i & 2) == 0)
            {
                i |= 2;
                if (@as is {} && @as.MλMatch (55, this, default(RObjectType)))
                {
                    MλMatched (@as);
                    matched = true;
                }
                else
                {
                    MλFailed (@as);
                }
            }
            // No accepted kind follows the target, so the 'as' clause is rejected even though it
            // parsed; WithItem then treats the item as having no target.
            if (!matched)
            {
                c.c.Reset (m);
                return (null);
            }
            c.c.SyncParent ();
            return (CreateAsStarTarget (p, x));
        }

        //raise
        PyRaise Raise (in Fragment<Token> s)
        {
            // Parses 'raise' with an optional raise_expr that must start on the same line, as
            // checked by MatchIfSameLine. A bare raise, or one whose next token lies on a later
            // line, succeeds with a null expression; only a missing 'raise' keyword makes the rule
            // fail.
            CursorForFragment<Token> c = default;
            uint i = 0;
            int m = 0;
            Token p = null;
            PyRaiseExpr t = null;
            PyRaiseExpr x = null;
            PyRaiseExpr @as = x;
            var matched = false;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                if (!c.c.MoveNext ())
                {
                    c.c.Reset (m);
                    return (null);
                }
                if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._RAISE, this, default(RObjectType))))
                {
                    MλFailed (c.c.Value);
                    c.c.Reset (m);
                    return (null);
                }
                MλMatched (c.c.Value);
                p = c.c.Value;
                //[same_line raise_expr]
                c.c.Save ();
                i &= 4294967294;
                @as = x;
                // The same-line test runs before RaiseExpr. When it fails, the sub-rule is never
                // called and control goes to the fallback below.
                if (!NullableFailOps.MλIsFail<bool> (MatchIfSameLine (ref c.c)))
                {
                    c.c.Save ();
                    var ch = c.c.CreateFragment ();
                    t = RaiseExpr (ch);
                    if (FailOps.MλIsFail(t))
                    {
                        c.c.Rollback ();
                    }
                    else
                    {
                        c.c.Sync ();
                        c.c.Commit ();
                        x = t;
                        matched = true;
                    }
                }
            }
            // Fallback for the optional part: return to just after 'raise' and leave x null,
            // copied from @as.
            if (!matched)
            {
                if ((i & 1) != 0)
                {
                    c.c.Rollback ();
                    c.c.Reset (m);
                    return (null);
                }
                i |= 1;
                c.c.Restore ();
                x = @as;
            }
            c.c.SyncParent ();
            return (CreateRaise (p, x));
        }

        //raise_expr
        PyRaiseExpr RaiseExpr (in Fragment<Token> s)
        {
            // Parses a required expr followed by an optional from_expr on the same line, using the
            // same scheme as Raise. The from clause is null if it starts on another line or does
            // not parse, and only a failing expr fails the rule.
            CursorForFragment<Token> c = default;
            uint i = 0;
            int m = 0;
            PyExpr p = null;
            PyExpr t = null;
            PyFromExpr x = null;
            PyFromExpr @as = null;
            PyFromExpr by = @as;
            var matched = false;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                //1: expr
                c.c.Save ();
                var ch = c.c.CreateFragment ();
                p = Expr (ch);
                if (FailOps.MλIsFail(p))
                {
                    c.c.Rollback ();
                    c.c.Reset (m);
                    return (null);
                }
                c.c.Sync ();
                c.c.Commit ();
                t = p;
                //[same_line from_expr]
                c.c.Save ();
                i &= 4294967294;
                by = @as;
                // MatchIfSameLine is tested on the cursor positioned after the expr, so 'from' on
                // a following line is left unconsumed.
                if (!NullableFailOps.MλIsFail<bool> (MatchIfSameLine (ref c.c)))
                {
                    c.c.Save ();
                    ch = c.c.CreateFragment ();
                    x = FromExpr (ch);
                    if (FailOps.MλIsFail(x))
                    {
                        c.c.Rollback ();
                    }
                    else
                    {
                        c.c.Sync ();
                        c.c.Commit ();
                        @as = x;
                        matched = true;
                    }
                }
            }
            // Fallback: return to just after the expr and leave the from part null, copied from
            // by.
            if (!matched)
            {
                if ((i & 1) != 0)
                {
                    c.c.Rollback ();
                    c.c.Reset (m);
                    return (null);
                }
                i |= 1;
                c.c.Restore ();
                @as = by;
            }
            c.c.SyncParent ();
            return (CreateRaiseExpr (t, @as));
        }

        //from_expr
        PyFromExpr FromExpr (in Fragment<Token> s)
        {
            // Matches 'from' followed by an expr; both are required. Any failure, including a
            // fragment with no token, falls through to the reset and the null at the end.
            CursorForFragment<Token> c = default;
            int m = 0;
            Token p = null;
            PyExpr t = null;
            PyExpr x = null;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext ())
                {
                    if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._FROM_, this, default(RObjectType))))
                    {
                        MλFailed (c.c.Value);
                    }
                    else
                    {
                        MλMatched (c.c.Value);
                        p = c.c.Value;
                        //expr
                        c.c.Save ();
                        var @as = c.c.CreateFragment ();
                        t = Expr (@as);
                        if (FailOps.MλIsFail(t))
                        {
                            c.c.Rollback ();
                        }
                        else
                        {
                            c.c.Sync ();
                            c.c.Commit ();
                            x = t;
                            c.c.SyncParent ();
                            return (CreateFromExpr (p, x));
                        }
                    }
                }
            }
            c.c.Reset (m);
            return (null);
        }

        //global_stat
        PyGlobalStat GlobalStat (in Fragment<Token> s)
        {
            // Parses 'global' followed by one or more global_stat_names separated by commas,
            // collecting the names in x and the commas in @as. It uses the same trimmed repetition
            // as WithComma but returns straight after the list without checking any further token,
            // so a dangling comma is left unconsumed for the caller.
            CursorForFragment<Token> c = default;
            int m = 0;
            Token p = null;
            PyGlobalStatName t = null;
            IList<PyGlobalStatName> x = null;
            IList<Token> @as = null;
            PyGlobalStatName by = null;
            GlobalStatCounts<int, int> ch = null;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                if (c.c.MoveNext ())
                {
                    // 'global' must be the first token; otherwise control falls through to the
                    // reset at the end.
                    if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._GLOBAL, this, default(RObjectType))))
                    {
                        MλFailed (c.c.Value);
                    }
                    else
                    {
                        MλMatched (c.c.Value);
                        p = c.c.Value;

                        // global_stat_name
                        c.c.Save ();
                        var ci = c.c.CreateFragment ();
                        t = GlobalStatName (ci);
                        // At least one name is required; if it fails, the rule fails.
                        if (FailOps.MλIsFail(t))
                        {
                            c.c.Rollback ();
                        }
                        else
                        {
                            c.c.Sync ();
                            c.c.Commit ();
                            BindingOps.AddBinding<PyGlobalStatName, PyGlobalStatName> (ref x, t);

                            var atEnd = false;
                            // (',' global_stat_name)*
                            while (true)
                            {
                                c.c.Save ();
                                if (!c.c.MoveNext ())
                                {
                                    atEnd = true;
                                    break;
                                }
                                // Snapshot before the comma, for example (1, 0) after the first
                                // name, which lets SetLength drop a comma not followed by a name.
                                ch = new GlobalStatCounts<int, int> (x is {} ? x.Count: 0, @as is {} ? @as.Count: 0);
                                if (!(c.c.Value is {} && c.c.Value.MλMatch (Tokens._COMMA, this, default(RObjectType))))
                                {
                                    MλFailed (c.c.Value);
                                    break;
                                }
                                MλMatched (c.c.Value);
                                BindingOps.AddBinding<Token, Token> (ref @as, c.c.Value);

                                // global_stat_name
                                c.c.Save ();
                                ci = c.c.CreateFragment ();
                                by = GlobalStatName (ci);
                                if (FailOps.MλIsFail(by))
                                {
                                    c.c.Rollback ();
                                    break;
                                }
                                c.c.Sync ();
                                c.c.Commit ();
                                BindingOps.AddBinding<PyGlobalStatName, PyGlobalStatName> (ref x, by);
                                c.c.Commit ();
                            }
                            if (!atEnd)
                            {
                                BindingOps.SetLength (x, ch.globalStatNames);
                                BindingOps.SetLength (@as, ch.commas);
                            }

                            // Rewinds to the checkpoint of the iteration that ended the loop,
                            // leaving the token that stopped it unconsumed.
                            c.c.Rollback ();
                            c.c.SyncParent ();
                            return (CreateGlobalStat (p, x, @as));
                        }
                    }
                }
            }
            c.c.Reset (m);
            return (null);
        }

        //global_stat_name
        PyGlobalStatName GlobalStatName (in Fragment<Token> s)
        {
            // Parses an optional backslash, a name and another optional backslash. The leading
            // backslash is tried first; if it or the name after it fails, the cursor returns to
            // the start and the name is tried without it. A missing trailing backslash just leaves
            // it null. For backslash then x the result is (backslash, x, null); for x then
            // backslash the first attempt fails, and the retry matches x and then the trailing
            // backslash, giving (null, x, backslash).
            CursorForFragment<Token> c = default;
            // Bit 1 of i marks that the retry without a leading backslash has run; bit 0 marks
            // that a missing trailing backslash has been accepted.
            uint i = 0;
            int m = 0;
            Token p = null;
            Token t = null;
            PyName x = null;
            PyName @as = null;
            Token by = null;
            Token ch = null;
            // ci and cj hold the empty values (null) that are copied back into ch and t when an
            // optional backslash is dropped.
            Token ci = ch;
            Token cj = t;
            Fragment<Token> ck;
            // tryName drives the loop: true when the name should be parsed next, either after a
            // leading backslash or on the retry without one.
            var tryName = false;
            // atOptional signals that the trailing backslash failed and that its fallback should
            // run on the next pass.
            var atOptional = false;
            if (s.MλAlloc (ref c))
            {
                m = c.c.RootIndex;
                //1: backslash?
                c.c.Save ();
                i &= 4294967293;
                cj = t;
                c.c.Save ();
                ck = c.c.CreateFragment ();
                p = BackSlash (ck);
                if (FailOps.MλIsFail(p))
                {
                    c.c.Rollback ();
                }
                else
                {
                    c.c.Sync ();
                    c.c.Commit ();
                    t = p;
                    tryName = true;
                }
            }
            else
            {
                atOptional = true;
            }
            while (true)
            {
                // Trailing backslash missing: return to just after the name, set ch to null and
                // finish successfully.
                if (atOptional)
                {
                    atOptional = false;
                    if ((i & 1) == 0)
                    {
                        i |= 1;
                        c.c.Restore ();
                        ch = ci;
                        break;
                    }
                    c.c.Rollback ();
                }
                else if (tryName)
                {
                    tryName = false;
                    c.c.Save ();
                    ck = c.c.CreateFragment ();
                    // A failing name falls through to the retry check below with tryName already
                    // cleared.
                    x = Name (ck);
                    if (FailOps.MλIsFail(x))
                    {
                        c.c.Rollback ();
                    }
                    else
                    {
                        c.c.Sync ();
                        c.c.Commit ();
                        @as = x;
                        //2: backslash?
                        c.c.Save ();
                        i &= 4294967294;
                        ci = ch;
                        c.c.Save ();
                        ck = c.c.CreateFragment ();
                        by = BackSlash (ck);
                        if (FailOps.MλIsFail(by))
                        {
                            c.c.Rollback ();
                            atOptional = true;
                            continue;
                        }
                        c.c.Sync ();
                        c.c.Commit ();
                        ch = by;
                        break;
                    }
                }
                // The name or the leading backslash failed: retry once from the start without the
                // leading backslash. A second failure returns null below.
                if ((i & 2) == 0)
                {
                    i |= 2;
                    c.c.Restore ();
                    t = cj;
                    tryName = true;
                    continue;
                }
                c.c.Rollback ();
                c.c.Reset (m);
                return (null);
            }
            c.c.SyncParent ();
            return (CreateGlobalStatName (t, @as, ch));
        }

        /// <summary>
        /// Public entry point that parses a whole token sequence as a dotted_name. It builds its
        /// cursor from an IEnumerable through AllocOps, and it succeeds only when DottedName
        /// consumes every token; otherwise the parsed name is discarded, the cursor is reset and
        /// null is returned.
        /// </summary>
        public PyDottedName ParseDottedName (System.Collections.Generic.IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            int i = 0;
            PyDottedName m = null;
            PyDottedName p = null;
            if (AllocOps.MλAlloc (s, ref c))
            {
                i = c.c.RootIndex;
                c.c.Save ();
                var t = c.c.CreateFragment ();
                m = DottedName (t);
                if (FailOps.MλIsFail(m))
                {
                    c.c.Rollback ();
                }
                else
                {
                    c.c.Sync ();
                    c.c.Commit ();
                    p = m;
                    // A token left after the dotted name means the input is more than a dotted
                    // name, so the result is rejected.
                    if (!c.c.MoveNext ())
                    {
                        c.c.SyncParent ();
                        return (p);
                    }
                }
            }
            c.c.Reset (i);
            return (null);
        }
    }
}
