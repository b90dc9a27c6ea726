/*
 * Parses the parameter list of a Python function definition into AST nodes, using ordered-choice
 * recursive descent over a token cursor. ParseParams and ParseSlashNoDefault are the public entry
 * points. Each wraps an IEnumerable<Token> in a cursor, runs one rule, and succeeds only when no
 * token is left afterwards. Params tries five list shapes in a fixed order; each shape combines a
 * slash part, runs of ParamNoDefault and ParamWithDefault, and an optional StarEtc. Calls to other
 * rules all follow one protocol: Save, CreateFragment, call, then Rollback on null or Sync and
 * Commit on success. A rule ends with SyncParent when it succeeds, or with Reset to its entry
 * index before returning null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Generic;
using AllocOps = Zenletia.Matchine.Runtime.Matcher.AllocOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser
    {
        /// <summary>
        /// Matches one token of kind 62 through ContinueIfMatchToken. When NullableFailOps does not
        /// report that result as a failure, it returns a suffix node built with a null argument;
        /// otherwise it returns null with the cursor reset.
        /// </summary>
        PyTypeCommentSuffixSingle TypeCommentSuffixSingle (in Fragment<Token> s)
        {
            var λc0 = default(CursorForFragment<Token>);
            var λi0 = 0;
            if(s.MλAlloc(ref λc0)) {
                // λi0 keeps the root index taken on entry, so a failed match can move the cursor
                // back to it.
                λi0 = λc0.c.RootIndex;
                if(!NullableFailOps.MλIsFail<bool>(ContinueIfMatchToken(ref λc0.c, 62))) {
                    λc0.c.SyncParent();
                    return CreateTypeCommentSuffixSingle(null);
                }
            }
            // Reached when the token does not match or MλAlloc gives no cursor; the Reset leaves
            // the caller at the index it started from.
            λc0.c.Reset(λi0);
            // 1
            return null;
        }
        /// Parse 'Params'
        public PyParams ParseParams (System.Collections.Generic.IEnumerable<Token> s)
        {
            // Entry point over a plain token sequence: AllocOps builds an enumerable-backed
            // cursor, and Params runs on a fragment created from it.
            var λc1 = default(CursorForEnum<Token>);
            var λi1 = 0;
            PyParams disc16;
            PyParams disc17;
            if(AllocOps.MλAlloc<Token>(s, ref λc1)) {
                λi1 = λc1.c.RootIndex;
                λc1.c.Save();
                var λs1 = λc1.c.CreateFragment();
                disc16 = Params(in λs1);
                if(disc16==null) {
                    // A null from Params rolls back the attempt, and control falls through to the
                    // Reset and the null return.
                    λc1.c.Rollback();
                } else {
                    λc1.c.Sync();
                    λc1.c.Commit();
                    disc17 = disc16;
                    // Success requires that the whole input is consumed. If MoveNext still finds a
                    // token after Params, the partial parse is dropped and null is returned. For
                    // example, a token sequence that Params matches except for one stray trailing
                    // token yields null, not the matched prefix.
                    if(!λc1.c.MoveNext()) {
                        λc1.c.SyncParent();
                        return disc17;
                    }
                }
            }
            λc1.c.Reset(λi1);
            // 1
            return null;
        }
        /// <summary>
        /// Ordered choice over five parameter-list shapes: slash without defaults, slash with
        /// defaults, plain without defaults, plain with defaults, and star-only. The first non-null
        /// result is returned at once, and later shapes are never tried, even if one of them would
        /// consume more tokens. Changing the order therefore changes which tree is built for input
        /// that several shapes can match.
        /// </summary>
        PyParams Params (in Fragment<Token> s)
        {
            var λc2 = default(CursorForFragment<Token>);
            var λi2 = 0;
            PyParamsSlashNoDefault disc18;
            PyParamsSlashNoDefault disc19;
            if(s.MλAlloc(ref λc2)) {
                λi2 = λc2.c.RootIndex;
                λc2.c.Save();
                var λs2 = λc2.c.CreateFragment();
                disc18 = ParamsSlashNoDefault(in λs2);
                if(disc18==null) {
                    λc2.c.Rollback();
                } else {
                    λc2.c.Sync();
                    λc2.c.Commit();
                    disc19 = disc18;
                    λc2.c.SyncParent();
                    return disc19;
                }
            }
            // After a failed alternative, the cursor is Reset to the fragment start and MλAlloc is
            // called again into λc2, so every alternative starts from the same token.
            λc2.c.Reset(λi2);
            // 1
            PyParamsSlashWithDefault disc20;
            PyParamsSlashWithDefault disc21;
            if(s.MλAlloc(ref λc2)) {
                λi2 = λc2.c.RootIndex;
                λc2.c.Save();
                var λs3 = λc2.c.CreateFragment();
                disc20 = ParamsSlashWithDefault(in λs3);
                if(disc20==null) {
                    λc2.c.Rollback();
                } else {
                    λc2.c.Sync();
                    λc2.c.Commit();
                    disc21 = disc20;
                    λc2.c.SyncParent();
                    return disc21;
                }
            }
            λc2.c.Reset(λi2);
            // 2
            PyParamsNoDefault disc22;
            PyParamsNoDefault disc23;
            // Plain parameters without defaults. SlashNoDefault itself opens with ParamNoDefault
            // matches, so trying this shape before the slash forms would let a shorter match
            // without the slash win first.
            if(s.MλAlloc(ref λc2)) {
                λi2 = λc2.c.RootIndex;
                λc2.c.Save();
                var λs4 = λc2.c.CreateFragment();
                disc22 = ParamsNoDefault(in λs4);
                if(disc22==null) {
                    λc2.c.Rollback();
                } else {
                    λc2.c.Sync();
                    λc2.c.Commit();
                    disc23 = disc22;
                    λc2.c.SyncParent();
                    return disc23;
                }
            }
            λc2.c.Reset(λi2);
            // 3
            PyParamsWithDefault disc24;
            PyParamsWithDefault disc25;
            // Reached only after the three shapes that can open with a parameter without a default
            // have failed; this shape needs at least one ParamWithDefault.
            if(s.MλAlloc(ref λc2)) {
                λi2 = λc2.c.RootIndex;
                λc2.c.Save();
                var λs5 = λc2.c.CreateFragment();
                disc24 = ParamsWithDefault(in λs5);
                if(disc24==null) {
                    λc2.c.Rollback();
                } else {
                    λc2.c.Sync();
                    λc2.c.Commit();
                    disc25 = disc24;
                    λc2.c.SyncParent();
                    return disc25;
                }
            }
            λc2.c.Reset(λi2);
            // 4
            PyParamsStarEtc disc26;
            PyParamsStarEtc disc27;
            // Last alternative: a list made only of the StarEtc part. If it fails too, Params
            // returns null with the cursor reset.
            if(s.MλAlloc(ref λc2)) {
                λi2 = λc2.c.RootIndex;
                λc2.c.Save();
                var λs6 = λc2.c.CreateFragment();
                disc26 = ParamsStarEtc(in λs6);
                if(disc26==null) {
                    λc2.c.Rollback();
                } else {
                    λc2.c.Sync();
                    λc2.c.Commit();
                    disc27 = disc26;
                    λc2.c.SyncParent();
                    return disc27;
                }
            }
            λc2.c.Reset(λi2);
            // 5
            return null;
        }
        /// <summary>
        /// Sequence of a required SlashNoDefault, any number of ParamNoDefault, any number of
        /// ParamWithDefault, and an optional StarEtc. A missing SlashNoDefault makes the rule fail,
        /// while both lists and StarEtc may be absent.
        /// </summary>
        PyParamsSlashNoDefault ParamsSlashNoDefault (in Fragment<Token> s)
        {
            var λc3 = default(CursorForFragment<Token>);
            uint λf0 = 0u;
            var λi3 = 0;
            PySlashNoDefault disc28 = null;
            PySlashNoDefault disc29 = null;
            // Assigned only through AddBinding, so it stays null when no ParamNoDefault matches,
            // and CreateParamsSlashNoDefault then receives null instead of an empty list.
            IList<PyParamNoDefault> λv1 = null;
            PyParamNoDefault disc30 = null;
            IList<PyParamWithDefault> λv14 = null;
            PyParamWithDefault disc31 = null;
            PyStarEtc disc32 = null;
            PyStarEtc disc33 = null;
            // λv27 keeps the StarEtc value from before the optional attempt (null here), so the
            // absent branch can put disc33 back to it.
            PyStarEtc λv27 = disc33;
            var λi5 = 0;
            var λi6 = 0;
            if(s.MλAlloc(ref λc3)) {
                λi3 = λc3.c.RootIndex;
                λc3.c.Save();
                var λs7 = λc3.c.CreateFragment();
                disc28 = SlashNoDefault(in λs7);
                // The head is required: the attempt is rolled back and the cursor Reset to the
                // entry index before returning null.
                if(disc28==null) {
                    λc3.c.Rollback();
                    λc3.c.Reset(λi3);
                    return null;
                } else {
                    λc3.c.Sync();
                    λc3.c.Commit();
                    disc29 = disc28;
                    // λi6 is the list length to keep. It is refreshed after every successful
                    // match, so the SetLength after the loop keeps every added parameter. For
                    // example, three matches then a failure leave λi6 at 3 and three items.
                    λi6 = λv1==null?0:λv1.Count;
                    // Zero-or-more loop: each attempt has its own Save, and a failing
                    // ParamNoDefault is rolled back, so the loop exits with the cursor just past
                    // the last match.
                    do {
                        λc3.c.Save();
                        var λs8 = λc3.c.CreateFragment();
                        disc30 = ParamNoDefault(in λs8);
                        if(disc30==null) {
                            λc3.c.Rollback();
                            break;
                        } else {
                            λc3.c.Sync();
                            λc3.c.Commit();
                            RuntimeOps.AddBinding<PyParamNoDefault, PyParamNoDefault>(ref λv1, disc30);
                        }
                        λi6 = λv1==null?0:λv1.Count;
                    } while(true);
                    RuntimeOps.SetLength<PyParamNoDefault>(λv1, λi6);
                    // This loop runs after the ParamNoDefault loop, so in this shape no parameter
                    // without a default is accepted after the first one with a default.
                    λi5 = λv14==null?0:λv14.Count;
                    do {
                        λc3.c.Save();
                        var λs9 = λc3.c.CreateFragment();
                        disc31 = ParamWithDefault(in λs9);
                        if(disc31==null) {
                            λc3.c.Rollback();
                            break;
                        } else {
                            λc3.c.Sync();
                            λc3.c.Commit();
                            RuntimeOps.AddBinding<PyParamWithDefault, PyParamWithDefault>(ref λv14, disc31);
                        }
                        λi5 = λv14==null?0:λv14.Count;
                    } while(true);
                    RuntimeOps.SetLength<PyParamWithDefault>(λv14, λi5);
                    // Optional StarEtc: the outer Save marks the point before it, and the mask
                    // clears bit 0 of λf0, recording that the absent branch has not yet been
                    // taken.
                    λc3.c.Save();
                    λf0&=4294967294u;
                    λv27 = disc33;
                    λc3.c.Save();
                    var λs10 = λc3.c.CreateFragment();
                    disc32 = StarEtc(in λs10);
                    // On failure only the inner attempt is rolled back; control leaves the if
                    // blocks and reaches the bit test, which builds the node without StarEtc.
                    if(disc32==null) {
                        λc3.c.Rollback();
                    } else {
                        λc3.c.Sync();
                        λc3.c.Commit();
                        disc33 = disc32;
                        λc3.c.SyncParent();
                        return CreateParamsSlashNoDefault(disc29,λv1,λv14,disc33);
                    }
                }
            }
            // Absent-StarEtc branch: with bit 0 still clear, the bit is set and Restore pairs with
            // the outer Save made before the attempt. disc33 gets back λv27, so the node carries
            // the slash part, both lists and a null StarEtc. For example, a slash part and one
            // parameter with no star section return a node whose StarEtc is null.
            if((λf0&1u)==0u) {
                λf0|=1u;
                λc3.c.Restore();
                disc33 = λv27;
                λc3.c.SyncParent();
                return CreateParamsSlashNoDefault(disc29,λv1,λv14,disc33);
            } else {
                λc3.c.Rollback();
            }
            λc3.c.Reset(λi3);
            // 1
            return null;
        }
        /// <summary>
        /// Same scheme as ParamsSlashNoDefault, with a required SlashWithDefault head followed by
        /// any number of ParamWithDefault and an optional StarEtc. No ParamNoDefault run follows
        /// the slash part here.
        /// </summary>
        PyParamsSlashWithDefault ParamsSlashWithDefault (in Fragment<Token> s)
        {
            var λc4 = default(CursorForFragment<Token>);
            uint λf1 = 0u;
            var λi7 = 0;
            PySlashWithDefault disc34 = null;
            PySlashWithDefault disc35 = null;
            // Stays null when no ParamWithDefault follows the head, since only AddBinding assigns
            // it.
            IList<PyParamWithDefault> λv28 = null;
            PyParamWithDefault disc36 = null;
            PyStarEtc disc37 = null;
            PyStarEtc disc38 = null;
            PyStarEtc λv41 = disc38;
            var λi9 = 0;
            if(s.MλAlloc(ref λc4)) {
                λi7 = λc4.c.RootIndex;
                λc4.c.Save();
                var λs11 = λc4.c.CreateFragment();
                disc34 = SlashWithDefault(in λs11);
                if(disc34==null) {
                    λc4.c.Rollback();
                    λc4.c.Reset(λi7);
                    return null;
                } else {
                    λc4.c.Sync();
                    λc4.c.Commit();
                    disc35 = disc34;
                    // Refreshed after each match, so the SetLength after the loop keeps all
                    // matched parameters.
                    λi9 = λv28==null?0:λv28.Count;
                    do {
                        λc4.c.Save();
                        var λs12 = λc4.c.CreateFragment();
                        disc36 = ParamWithDefault(in λs12);
                        if(disc36==null) {
                            λc4.c.Rollback();
                            break;
                        } else {
                            λc4.c.Sync();
                            λc4.c.Commit();
                            RuntimeOps.AddBinding<PyParamWithDefault, PyParamWithDefault>(ref λv28, disc36);
                        }
                        λi9 = λv28==null?0:λv28.Count;
                    } while(true);
                    RuntimeOps.SetLength<PyParamWithDefault>(λv28, λi9);
                    λc4.c.Save();
                    // Clears bit 0 of λf1 so that a failed StarEtc is handled once by the absent
                    // branch below.
                    λf1&=4294967294u;
                    λv41 = disc38;
                    λc4.c.Save();
                    var λs13 = λc4.c.CreateFragment();
                    disc37 = StarEtc(in λs13);
                    if(disc37==null) {
                        λc4.c.Rollback();
                    } else {
                        λc4.c.Sync();
                        λc4.c.Commit();
                        disc38 = disc37;
                        λc4.c.SyncParent();
                        return CreateParamsSlashWithDefault(disc35,λv28,disc38);
                    }
                }
            }
            // StarEtc did not match: set the bit, Restore to the point saved before the attempt,
            // and build the node with λv41, which is null, as its StarEtc.
            if((λf1&1u)==0u) {
                λf1|=1u;
                λc4.c.Restore();
                disc38 = λv41;
                λc4.c.SyncParent();
                return CreateParamsSlashWithDefault(disc35,λv28,disc38);
            } else {
                λc4.c.Rollback();
            }
            λc4.c.Reset(λi7);
            // 1
            return null;
        }
        /// <summary>
        /// One or more ParamNoDefault, then any number of ParamWithDefault and an optional StarEtc.
        /// The first parameter is matched outside the loop and must succeed; the loop adds the
        /// rest.
        /// </summary>
        PyParamsNoDefault ParamsNoDefault (in Fragment<Token> s)
        {
            var λc5 = default(CursorForFragment<Token>);
            uint λf2 = 0u;
            var λi10 = 0;
            PyParamNoDefault disc39 = null;
            IList<PyParamNoDefault> λv42 = null;
            PyParamNoDefault disc40 = null;
            PyParamWithDefault disc41 = null;
            // Stays null when no ParamWithDefault follows, so the node may receive a null second
            // list.
            IList<PyParamWithDefault> λv55 = null;
            PyStarEtc disc43 = null;
            PyStarEtc disc44 = null;
            PyStarEtc λv68 = disc44;
            var λi12 = 0;
            var λi13 = 0;
            if(s.MλAlloc(ref λc5)) {
                λi10 = λc5.c.RootIndex;
                λc5.c.Save();
                var λs14 = λc5.c.CreateFragment();
                disc39 = ParamNoDefault(in λs14);
                // Without a first parameter the shape does not apply: roll back, Reset to the
                // entry index and return null.
                if(disc39==null) {
                    λc5.c.Rollback();
                    λc5.c.Reset(λi10);
                    return null;
                } else {
                    λc5.c.Sync();
                    λc5.c.Commit();
                    // The first match is added before the loop, so λv42 is non-null from here on
                    // and the loop only appends further parameters.
                    RuntimeOps.AddBinding<PyParamNoDefault, PyParamNoDefault>(ref λv42, disc39);
                    λi12 = λv42==null?0:λv42.Count;
                    do {
                        λc5.c.Save();
                        var λs15 = λc5.c.CreateFragment();
                        disc40 = ParamNoDefault(in λs15);
                        if(disc40==null) {
                            λc5.c.Rollback();
                            break;
                        } else {
                            λc5.c.Sync();
                            λc5.c.Commit();
                            RuntimeOps.AddBinding<PyParamNoDefault, PyParamNoDefault>(ref λv42, disc40);
                        }
                        λi12 = λv42==null?0:λv42.Count;
                    } while(true);
                    RuntimeOps.SetLength<PyParamNoDefault>(λv42, λi12);
                    // Parameters with defaults are gathered only after the run without defaults
                    // has ended.
                    λi13 = λv55==null?0:λv55.Count;
                    do {
                        λc5.c.Save();
                        var λs16 = λc5.c.CreateFragment();
                        disc41 = ParamWithDefault(in λs16);
                        if(disc41==null) {
                            λc5.c.Rollback();
                            break;
                        } else {
                            λc5.c.Sync();
                            λc5.c.Commit();
                            RuntimeOps.AddBinding<PyParamWithDefault, PyParamWithDefault>(ref λv55, disc41);
                        }
                        λi13 = λv55==null?0:λv55.Count;
                    } while(true);
                    RuntimeOps.SetLength<PyParamWithDefault>(λv55, λi13);
                    λc5.c.Save();
                    // Clears bit 0 of λf2 before the optional StarEtc so the absent branch below
                    // can run once.
                    λf2&=4294967294u;
                    λv68 = disc44;
                    λc5.c.Save();
                    var λs17 = λc5.c.CreateFragment();
                    disc43 = StarEtc(in λs17);
                    if(disc43==null) {
                        λc5.c.Rollback();
                    } else {
                        λc5.c.Sync();
                        λc5.c.Commit();
                        disc44 = disc43;
                        λc5.c.SyncParent();
                        return CreateParamsNoDefault(λv42,λv55,disc44);
                    }
                }
            }
            // StarEtc absent: Restore to the saved point and build the node from both lists with
            // λv68, which is null, as StarEtc.
            if((λf2&1u)==0u) {
                λf2|=1u;
                λc5.c.Restore();
                disc44 = λv68;
                λc5.c.SyncParent();
                return CreateParamsNoDefault(λv42,λv55,disc44);
            } else {
                λc5.c.Rollback();
            }
            λc5.c.Reset(λi10);
            // 1
            return null;
        }
        /// <summary>
        /// One or more ParamWithDefault followed by an optional StarEtc; the first parameter is
        /// required and matched before the loop.
        /// </summary>
        PyParamsWithDefault ParamsWithDefault (in Fragment<Token> s)
        {
            var λc6 = default(CursorForFragment<Token>);
            uint λf3 = 0u;
            var λi14 = 0;
            PyParamWithDefault disc45 = null;
            IList<PyParamWithDefault> λv69 = null;
            PyParamWithDefault disc46 = null;
            PyStarEtc disc47 = null;
            PyStarEtc disc48 = null;
            PyStarEtc λv82 = disc48;
            var λi16 = 0;
            if(s.MλAlloc(ref λc6)) {
                λi14 = λc6.c.RootIndex;
                λc6.c.Save();
                var λs18 = λc6.c.CreateFragment();
                disc45 = ParamWithDefault(in λs18);
                // No leading parameter with a default: the attempt is undone and null returned
                // from the entry index.
                if(disc45==null) {
                    λc6.c.Rollback();
                    λc6.c.Reset(λi14);
                    return null;
                } else {
                    λc6.c.Sync();
                    λc6.c.Commit();
                    // The required first parameter seeds λv69, so the node always receives a list
                    // with at least that item.
                    RuntimeOps.AddBinding<PyParamWithDefault, PyParamWithDefault>(ref λv69, disc45);
                    λi16 = λv69==null?0:λv69.Count;
                    do {
                        λc6.c.Save();
                        var λs19 = λc6.c.CreateFragment();
                        disc46 = ParamWithDefault(in λs19);
                        if(disc46==null) {
                            λc6.c.Rollback();
                            break;
                        } else {
                            λc6.c.Sync();
                            λc6.c.Commit();
                            RuntimeOps.AddBinding<PyParamWithDefault, PyParamWithDefault>(ref λv69, disc46);
                        }
                        λi16 = λv69==null?0:λv69.Count;
                    } while(true);
                    RuntimeOps.SetLength<PyParamWithDefault>(λv69, λi16);
                    λc6.c.Save();
                    // Clears bit 0 of λf3 to mark the optional StarEtc as not yet given up on.
                    λf3&=4294967294u;
                    λv82 = disc48;
                    λc6.c.Save();
                    var λs20 = λc6.c.CreateFragment();
                    disc47 = StarEtc(in λs20);
                    if(disc47==null) {
                        λc6.c.Rollback();
                    } else {
                        λc6.c.Sync();
                        λc6.c.Commit();
                        disc48 = disc47;
                        λc6.c.SyncParent();
                        return CreateParamsWithDefault(λv69,disc48);
                    }
                }
            }
            // StarEtc absent: Restore to the saved point and return the node with the parameter
            // list and λv82, which is null.
            if((λf3&1u)==0u) {
                λf3|=1u;
                λc6.c.Restore();
                disc48 = λv82;
                λc6.c.SyncParent();
                return CreateParamsWithDefault(λv69,disc48);
            } else {
                λc6.c.Rollback();
            }
            λc6.c.Reset(λi14);
            // 1
            return null;
        }
        /// <summary>
        /// Wraps a required StarEtc in a ParamsStarEtc node; if StarEtc fails, it resets to the
        /// entry index and returns null.
        /// </summary>
        PyParamsStarEtc ParamsStarEtc (in Fragment<Token> s)
        {
            var λc7 = default(CursorForFragment<Token>);
            var λi17 = 0;
            PyStarEtc disc49 = null;
            PyStarEtc disc50 = null;
            if(s.MλAlloc(ref λc7)) {
                λi17 = λc7.c.RootIndex;
                λc7.c.Save();
                var λs21 = λc7.c.CreateFragment();
                disc49 = StarEtc(in λs21);
                if(disc49==null) {
                    λc7.c.Rollback();
                } else {
                    λc7.c.Sync();
                    λc7.c.Commit();
                    disc50 = disc49;
                    λc7.c.SyncParent();
                    return CreateParamsStarEtc(disc50);
                }
            }
            λc7.c.Reset(λi17);
            // 1
            return null;
        }
        /// Parse 'SlashNoDefault'
        public PySlashNoDefault ParseSlashNoDefault (System.Collections.Generic.IEnumerable<Token> s)
        {
            // Public entry for SlashNoDefault alone, with the same full-input check as
            // ParseParams: any token left after the match gives null.
            var λc8 = default(CursorForEnum<Token>);
            var λi18 = 0;
            PySlashNoDefault disc51;
            PySlashNoDefault disc52;
            if(AllocOps.MλAlloc<Token>(s, ref λc8)) {
                λi18 = λc8.c.RootIndex;
                λc8.c.Save();
                var λs22 = λc8.c.CreateFragment();
                disc51 = SlashNoDefault(in λs22);
                if(disc51==null) {
                    λc8.c.Rollback();
                } else {
                    λc8.c.Sync();
                    λc8.c.Commit();
                    disc52 = disc51;
                    if(!λc8.c.MoveNext()) {
                        λc8.c.SyncParent();
                        return disc52;
                    }
                }
            }
            λc8.c.Reset(λi18);
            // 1
            return null;
        }
        /// <summary>
        /// Any number of ParamNoDefault followed by a required SlashCommaOrSlash. Zero parameters
        /// are accepted, which leaves λv83 null when the node is built.
        /// </summary>
        PySlashNoDefault SlashNoDefault (in Fragment<Token> s)
        {
            var λc9 = default(CursorForFragment<Token>);
            var λi19 = 0;
            PyParamNoDefault disc53 = null;
            IList<PyParamNoDefault> λv83 = null;
            PyParamNoDefault disc54 = null;
            PySlashCommaOrSlash disc55 = null;
            PySlashCommaOrSlash disc56 = null;
            var λi20 = 0;
            if(s.MλAlloc(ref λc9)) {
                λi19 = λc9.c.RootIndex;
                // λi20 is updated after each successful match, so SetLength keeps every matched
                // parameter.
                λi20 = λv83==null?0:λv83.Count;
                // Two attempts per pass, breaking at whichever attempt fails first. With five
                // parameters, the passes match 2, then 2, then 1 before the second attempt in the
                // third pass fails, and λi20 ends at 5.
                do {
                    λc9.c.Save();
                    var λs23 = λc9.c.CreateFragment();
                    disc53 = ParamNoDefault(in λs23);
                    if(disc53==null) {
                        λc9.c.Rollback();
                        break;
                    } else {
                        λc9.c.Sync();
                        λc9.c.Commit();
                        RuntimeOps.AddBinding<PyParamNoDefault, PyParamNoDefault>(ref λv83, disc53);
                    }
                    λi20 = λv83==null?0:λv83.Count;
                    λc9.c.Save();
                    var λs24 = λc9.c.CreateFragment();
                    disc54 = ParamNoDefault(in λs24);
                    if(disc54==null) {
                        λc9.c.Rollback();
                        break;
                    } else {
                        λc9.c.Sync();
                        λc9.c.Commit();
                        RuntimeOps.AddBinding<PyParamNoDefault, PyParamNoDefault>(ref λv83, disc54);
                    }
                    λi20 = λv83==null?0:λv83.Count;
                } while(true);
                // Cuts λv83 back to the count from the last successful match.
                RuntimeOps.SetLength<PyParamNoDefault>(λv83, λi20);
                λc9.c.Save();
                var λs25 = λc9.c.CreateFragment();
                disc55 = SlashCommaOrSlash(in λs25);
                // Without the slash part the whole rule fails, and the parameters already gathered
                // are dropped along with the Reset below.
                if(disc55==null) {
                    λc9.c.Rollback();
                } else {
                    λc9.c.Sync();
                    λc9.c.Commit();
                    disc56 = disc55;
                    λc9.c.SyncParent();
                    return CreateSlashNoDefault(λv83,disc56);
                }
            }
            λc9.c.Reset(λi19);
            // 1
            return null;
        }
    }
}
