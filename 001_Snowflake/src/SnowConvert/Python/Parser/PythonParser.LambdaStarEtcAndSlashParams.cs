/*
 * Parses the starred and slash-marked parts of a Python lambda parameter list from a token
 * sequence and builds nodes through the Create* methods. Each public Parse* method binds a cursor
 * to an IEnumerable of tokens and runs one private rule. It succeeds only when that rule leaves no
 * token unread. Each private rule runs its sub-rules on fragments of one shared cursor, taking a
 * save point before each attempt so a failed sub-rule can roll back without consuming tokens. On
 * failure a rule resets to the index it recorded on entry and returns null, which callers detect
 * with MλIsFail. LambdaStarEtc tries three alternatives in a fixed order, and LambdaParamsStarEtc
 * wraps its result.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using MatcherOps=Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType=Zenletia.Matchine.Runtime.Matcher.RObjectType;


#pragma warning disable 1591

namespace Snowflake.SnowConvert.Python.Parser {
    public partial class PythonParser: BaseParser<PySource> {
        /// <summary>
        /// Matches a token accepted by MλMatch with 65, a Comma, one or more
        /// LambdaParamMaybeDefault items and an optional LambdaKwds, then passes the token, the
        /// comma, the list and the kwds (null when absent) to CreateLambdaStarEtcStarComma.
        /// </summary>
        private PyLambdaStarEtcStarComma LambdaStarEtcStarComma(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint _r1_state_0 = 0;
            var _i0 = 0;
            Zenletia.Parsers.Coco.Token _g1 = null;
            PyComma _g2 = null;
            PyComma _g3 = null;
            PyLambdaParamMaybeDefault _g4 = null;
            IList<PyLambdaParamMaybeDefault> _g5 = null;
            PyLambdaParamMaybeDefault _g6 = null;
            PyLambdaKwds _g7 = null;
            PyLambdaKwds _g8 = null;
            PyLambdaKwds _g9 = default;
            int _g10 = default;
            // MλAlloc binds the cursor c to the fragment. Every later step reads, saves and moves
            // through c.c.
            if (s.MλAlloc(ref c))
            {
                // _i0 records where the rule started, so the failure path can Reset to it and
                // leave the caller's position as it was.
                _i0 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto _fail_0;
                }
                // A missing token (null Value) counts as a mismatch through the ?? false, so the
                // rule fails instead of throwing.
                if (!(c.c.Value?.MλMatch<RObjectType>(65, this) ?? false))
                {
                    MλFailed(c.c.Value);
                    goto _fail_0;
                }
                MλMatched(c.c.Value);
                _g1 = c.c.Value;
                // Each sub-rule runs on a fragment made after Save. On failure Rollback returns to
                // that point. On success Sync then Commit keep the tokens the sub-rule read.
                c.c.Save();
                {
                    var _c0 = c.c.CreateFragment();
                    _g2 = Comma(in _c0);
                }
                if (_g2.MλIsFail())
                {
                    c.c.Rollback();
                    goto _fail_0;
                }
                c.c.Sync();
                c.c.Commit();
                _g3 = _g2;
                c.c.Save();
                {
                    var _c1 = c.c.CreateFragment();
                    // The first parameter is required: its failure fails the whole rule, unlike
                    // failures in the loop below. AddBinding takes the list by reference, so _g5
                    // is filled through it.
                    _g4 = LambdaParamMaybeDefault(in _c1);
                }
                if (_g4.MλIsFail())
                {
                    c.c.Rollback();
                    goto _fail_0;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref _g5, _g4);
                _g10 = _g5?.Count ?? 0;
                // Collects further parameters until one fails. The failing attempt is rolled back,
                // so it consumes nothing. _g10 holds the count after each committed item; with
                // three parameters in all it ends at 3, and that value goes to SetLength.
                while (true)
                {
                    c.c.Save();
                    {
                        var _c2 = c.c.CreateFragment();
                        _g6 = LambdaParamMaybeDefault(in _c2);
                    }
                    if (_g6.MλIsFail())
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _g5, _g6);
                    _g10 = _g5?.Count ?? 0;
                }
                MatcherOps.SetLength(_g5, _g10);
                // The optional LambdaKwds begins here. The outer Save marks where to return if it
                // is absent. Clearing bit 0 of _r1_state_0 records that the empty alternative is
                // still untried, and _g9 keeps _g8's current null so the fallback can put it back.
                c.c.Save();
                _r1_state_0 &= 0xfffffffe;
                _g9 = _g8;
                c.c.Save();
                {
                    var _c3 = c.c.CreateFragment();
                    _g7 = LambdaKwds(in _c3);
                }
                if (_g7.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g8 = _g7;
                    // With keyword parameters matched, control skips the fallback and goes
                    // straight to building the node.
                    goto _cont_0;
                }
            }
            // Reached when LambdaKwds fails. Setting bit 0 marks the empty alternative as taken.
            // Restore returns to the outer save point, and copying _g9 back leaves _g8 null, so
            // the rule still succeeds without keyword parameters.
            if ((_r1_state_0 & 1u) == 0)
            {
                _r1_state_0 |= 1;
                c.c.Restore();
                _g8 = _g9;
                goto _cont_0;
            }
            // If the empty alternative had already been taken, the outer save point is dropped and
            // the rule fails.
            c.c.Rollback();
            _fail_0:;
            // Every failure path returns the cursor to the entry index before returning null, so
            // the caller can try another alternative from the same place.
            c.c.Reset(_i0);
            goto _fail;
            _cont_0:;
            // SyncParent passes the position reached back to the caller's cursor before the node
            // is built, so the caller continues after the tokens this rule consumed.
            c.c.SyncParent();
            return CreateLambdaStarEtcStarComma(_g1, _g3, _g5, _g8);
            _fail:;
            
            return null;
        }
        /// <summary>
        /// Runs LambdaStarEtcStar over the whole token sequence. It returns the node only when no
        /// token remains afterwards. On failure or on a partial match it resets to the entry index
        /// and returns default (null).
        /// </summary>
        public PyLambdaStarEtcStar ParseLambdaStarEtcStar(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
            var _i1 = 0;
            PyLambdaStarEtcStar _g11 = null;
            PyLambdaStarEtcStar _g12 = null;
            if (s.MλAlloc(ref c))
            {
                _i1 = c.c.RootIndex;
                c.c.Save();
                {
                    var _c4 = c.c.CreateFragment();
                    _g11 = LambdaStarEtcStar(in _c4);
                }
                if (_g11.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g12 = _g11;
                    // MoveNext returning false means the input is used up. Any remaining token
                    // makes the parse fail even though the rule itself matched.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _succ;
                    }
                }
            }
            c.c.Reset(_i1);
            goto _fail;
            _succ:;
            return _g12;
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Matches a token accepted by MλMatch with 65, one required LambdaParamNoDefault, zero or
        /// more LambdaParamMaybeDefault items and an optional LambdaKwds, then passes them to
        /// CreateLambdaStarEtcStar. On failure it returns null after resetting to the entry index.
        /// </summary>
        private PyLambdaStarEtcStar LambdaStarEtcStar(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint _r2_state_0 = 0;
            var _i2 = 0;
            Zenletia.Parsers.Coco.Token _g13 = null;
            PyLambdaParamNoDefault _g14 = null;
            PyLambdaParamNoDefault _g15 = null;
            PyLambdaParamMaybeDefault _g16 = null;
            IList<PyLambdaParamMaybeDefault> _g17 = null;
            PyLambdaKwds _g18 = null;
            PyLambdaKwds _g19 = null;
            PyLambdaKwds _g20 = _g19;
            int _g21 = default;
            if (s.MλAlloc(ref c))
            {
                _i2 = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto _fail_0;
                }
                if (!(c.c.Value?.MλMatch<RObjectType>(65, this) ?? false))
                {
                    MλFailed(c.c.Value);
                    goto _fail_0;
                }
                MλMatched(c.c.Value);
                _g13 = c.c.Value;
                c.c.Save();
                {
                    var _c5 = c.c.CreateFragment();
                    _g14 = LambdaParamNoDefault(in _c5);
                }
                if (_g14.MλIsFail())
                {
                    c.c.Rollback();
                    goto _fail_0;
                }
                c.c.Sync();
                c.c.Commit();
                _g15 = _g14;
                // Unlike the comma form, this list may stay empty. When no parameter follows, _g17
                // is still null and is passed as null to SetLength and CreateLambdaStarEtcStar.
                _g21 = _g17?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    {
                        var _c6 = c.c.CreateFragment();
                        _g16 = LambdaParamMaybeDefault(in _c6);
                    }
                    if (_g16.MλIsFail())
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _g17, _g16);
                    _g21 = _g17?.Count ?? 0;
                }
                MatcherOps.SetLength(_g17, _g21);
                // The optional LambdaKwds uses the same scheme as in LambdaStarEtcStarComma. The
                // outer Save, bit 0 of _r2_state_0 and the null saved in _g20 let a failed attempt
                // fall back to no keyword parameters.
                c.c.Save();
                _r2_state_0 &= 0xfffffffe;
                _g20 = _g19;
                c.c.Save();
                {
                    var _c7 = c.c.CreateFragment();
                    _g18 = LambdaKwds(in _c7);
                }
                if (_g18.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g19 = _g18;
                    goto _cont_0;
                }
            }
            // This fallback runs when LambdaKwds fails. It restores the outer save point and
            // leaves _g19 null, so the node is built without keyword parameters.
            if ((_r2_state_0 & 1u) == 0)
            {
                _r2_state_0 |= 1;
                c.c.Restore();
                _g19 = _g20;
                goto _cont_0;
            }
            c.c.Rollback();
            _fail_0:;
            c.c.Reset(_i2);
            goto _fail;
            _cont_0:;
            c.c.SyncParent();
            return CreateLambdaStarEtcStar(_g13, _g15, _g17, _g19);
            _fail:;
            
            return null;
        }
        /// <summary>
        /// Whole-input entry point for LambdaSlashWithDefault. It succeeds only when the rule
        /// consumes every token, and otherwise resets and returns default.
        /// </summary>
        public PyLambdaSlashWithDefault ParseLambdaSlashWithDefault(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
            var _i3 = 0;
            PyLambdaSlashWithDefault _g22 = null;
            PyLambdaSlashWithDefault _g23 = null;
            if (s.MλAlloc(ref c))
            {
                _i3 = c.c.RootIndex;
                c.c.Save();
                {
                    var _c8 = c.c.CreateFragment();
                    _g22 = LambdaSlashWithDefault(in _c8);
                }
                if (_g22.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g23 = _g22;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _succ;
                    }
                }
            }
            c.c.Reset(_i3);
            goto _fail;
            _succ:;
            return _g23;
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Matches zero or more LambdaParamNoDefault items, then one or more LambdaParamWithDefault
        /// items, then a SlashCommaOrSlash. It passes both lists and the slash node to
        /// CreateLambdaSlashWithDefault and returns default on any failure.
        /// </summary>
        private PyLambdaSlashWithDefault LambdaSlashWithDefault(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var _i4 = 0;
            PyLambdaParamNoDefault _g24 = null;
            IList<PyLambdaParamNoDefault> _g25 = null;
            PyLambdaParamWithDefault _g26 = null;
            IList<PyLambdaParamWithDefault> _g27 = null;
            PyLambdaParamWithDefault _g28 = null;
            PySlashCommaOrSlash _g29 = null;
            PySlashCommaOrSlash _g30 = null;
            int _g31 = default;
            int _g32 = default;
            if (s.MλAlloc(ref c))
            {
                _i4 = c.c.RootIndex;
                // The first list is optional. If the first attempt fails, _g25 stays null and _g32
                // stays 0.
                _g32 = _g25?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    {
                        var _c9 = c.c.CreateFragment();
                        _g24 = LambdaParamNoDefault(in _c9);
                    }
                    if (_g24.MλIsFail())
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _g25, _g24);
                    _g32 = _g25?.Count ?? 0;
                }
                MatcherOps.SetLength(_g25, _g32);
                c.c.Save();
                {
                    var _c10 = c.c.CreateFragment();
                    // At least one parameter with a default is required. If this attempt fails,
                    // control skips the rest and resets to the entry index.
                    _g26 = LambdaParamWithDefault(in _c10);
                }
                if (_g26.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _g27, _g26);
                    _g31 = _g27?.Count ?? 0;
                    // Trace: for two no-default parameters, then one with a default, then the
                    // slash, the first loop ends with _g32 = 2. This loop adds nothing beyond the
                    // first item, so _g31 = 1.
                    while (true)
                    {
                        c.c.Save();
                        {
                            var _c11 = c.c.CreateFragment();
                            _g28 = LambdaParamWithDefault(in _c11);
                        }
                        if (_g28.MλIsFail())
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref _g27, _g28);
                        _g31 = _g27?.Count ?? 0;
                    }
                    MatcherOps.SetLength(_g27, _g31);
                    c.c.Save();
                    {
                        var _c12 = c.c.CreateFragment();
                        // The trailing SlashCommaOrSlash is required. Its failure is rolled back
                        // and the rule fails through the Reset below.
                        _g29 = SlashCommaOrSlash(in _c12);
                    }
                    if (_g29.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        _g30 = _g29;
                        goto _succ;
                    }
                }
            }
            c.c.Reset(_i4);
            goto _fail;
            _succ:;
            c.c.SyncParent();
            // The lists hold only committed items, because each loop's failed attempt was rolled
            // back before SetLength received the final count.
            return CreateLambdaSlashWithDefault(_g25, _g27, _g30);
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Whole-input entry point for LambdaSlashNoDefault. Leftover tokens after a match make it
        /// reset and return default.
        /// </summary>
        public PyLambdaSlashNoDefault ParseLambdaSlashNoDefault(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
            var _i5 = 0;
            PyLambdaSlashNoDefault _g33 = null;
            PyLambdaSlashNoDefault _g34 = null;
            if (s.MλAlloc(ref c))
            {
                _i5 = c.c.RootIndex;
                c.c.Save();
                {
                    var _c13 = c.c.CreateFragment();
                    _g33 = LambdaSlashNoDefault(in _c13);
                }
                if (_g33.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g34 = _g33;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _succ;
                    }
                }
            }
            c.c.Reset(_i5);
            goto _fail;
            _succ:;
            return _g34;
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Matches zero or more LambdaParamNoDefault items followed by a required
        /// SlashCommaOrSlash, then passes the list and the slash node to
        /// CreateLambdaSlashNoDefault. It returns default on failure.
        /// </summary>
        private PyLambdaSlashNoDefault LambdaSlashNoDefault(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var _i6 = 0;
            PyLambdaParamNoDefault _g35 = null;
            IList<PyLambdaParamNoDefault> _g36 = null;
            PySlashCommaOrSlash _g37 = null;
            PySlashCommaOrSlash _g38 = null;
            int _g39 = default;
            if (s.MλAlloc(ref c))
            {
                _i6 = c.c.RootIndex;
                // When no parameter matches before the slash, _g36 is still null, _g39 is 0, and
                // null is what SetLength and CreateLambdaSlashNoDefault receive.
                _g39 = _g36?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    {
                        var _c14 = c.c.CreateFragment();
                        _g35 = LambdaParamNoDefault(in _c14);
                    }
                    if (_g35.MλIsFail())
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _g36, _g35);
                    _g39 = _g36?.Count ?? 0;
                }
                MatcherOps.SetLength(_g36, _g39);
                c.c.Save();
                {
                    var _c15 = c.c.CreateFragment();
                    // The slash is the only required element, so its failure alone decides whether
                    // the rule fails.
                    _g37 = SlashCommaOrSlash(in _c15);
                }
                if (_g37.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g38 = _g37;
                    goto _succ;
                }
            }
            c.c.Reset(_i6);
            goto _fail;
            _succ:;
            c.c.SyncParent();
            return CreateLambdaSlashNoDefault(_g36, _g38);
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Ordered choice among LambdaStarEtcStar, LambdaStarEtcStarComma and LambdaStarEtcKwds.
        /// The first alternative that succeeds is returned as is, and null is returned when none
        /// matches.
        /// </summary>
        private PyLambdaStarEtc LambdaStarEtc(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var _i7 = 0;
            PyLambdaStarEtcStar _g40 = null;
            PyLambdaStarEtcStar _g41 = null;
            {
                // Each alternative binds c to the same fragment again and records _i7. A failed
                // alternative resets to that index, so the next one starts from the same token.
                if (s.MλAlloc(ref c))
                {
                    _i7 = c.c.RootIndex;
                    c.c.Save();
                    var _c16 = c.c.CreateFragment();
                    _g40 = LambdaStarEtcStar(in _c16);
                    if (_g40.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        _g41 = _g40;
                        goto _succ_0;
                    }
                }
                c.c.Reset(_i7);
                goto _fail_0;
                _succ_0:;
                c.c.SyncParent();
                return _g41;
                _fail_0:;
                ;
            }
            PyLambdaStarEtcStarComma _g42 = null;
            PyLambdaStarEtcStarComma _g43 = null;
            {
                // Tried only after the Star form fails. Both forms start with the same MλMatch(65)
                // check; the Star form then needs a LambdaParamNoDefault where this form needs a
                // Comma.
                if (s.MλAlloc(ref c))
                {
                    _i7 = c.c.RootIndex;
                    c.c.Save();
                    var _c17 = c.c.CreateFragment();
                    _g42 = LambdaStarEtcStarComma(in _c17);
                    if (_g42.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        _g43 = _g42;
                        goto _succ_1;
                    }
                }
                c.c.Reset(_i7);
                goto _fail_1;
                _succ_1:;
                c.c.SyncParent();
                return _g43;
                _fail_1:;
                ;
            }
            PyLambdaStarEtcKwds _g44 = null;
            PyLambdaStarEtcKwds _g45 = null;
            {
                // Last alternative. Its failure falls through to the final null.
                if (s.MλAlloc(ref c))
                {
                    _i7 = c.c.RootIndex;
                    c.c.Save();
                    var _c18 = c.c.CreateFragment();
                    _g44 = LambdaStarEtcKwds(in _c18);
                    if (_g44.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        _g45 = _g44;
                        goto _succ_2;
                    }
                }
                c.c.Reset(_i7);
                goto _fail_2;
                _succ_2:;
                c.c.SyncParent();
                return _g45;
                _fail_2:;
                ;
            }
            // None of the three alternatives matched, and each one reset the cursor before giving
            // up.
            return null;
        }
        /// <summary>
        /// Whole-input entry point for LambdaParamsStarEtc, with the same requirement that no token
        /// remains after the match.
        /// </summary>
        public PyLambdaParamsStarEtc ParseLambdaParamsStarEtc(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
            var _i8 = 0;
            PyLambdaParamsStarEtc _g46 = null;
            PyLambdaParamsStarEtc _g47 = null;
            if (s.MλAlloc(ref c))
            {
                _i8 = c.c.RootIndex;
                c.c.Save();
                {
                    var _c19 = c.c.CreateFragment();
                    _g46 = LambdaParamsStarEtc(in _c19);
                }
                if (_g46.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g47 = _g46;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _succ;
                    }
                }
            }
            c.c.Reset(_i8);
            goto _fail;
            _succ:;
            return _g47;
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Wraps LambdaStarEtc. Whichever of its three node types matched goes to
        /// CreateLambdaParamsStarEtc, so callers get one node type whatever alternative was taken.
        /// </summary>
        private PyLambdaParamsStarEtc LambdaParamsStarEtc(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var _i9 = 0;
            PyLambdaStarEtc _g48 = null;
            PyLambdaStarEtc _g49 = null;
            if (s.MλAlloc(ref c))
            {
                _i9 = c.c.RootIndex;
                c.c.Save();
                {
                    var _c20 = c.c.CreateFragment();
                    _g48 = LambdaStarEtc(in _c20);
                }
                if (_g48.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g49 = _g48;
                    goto _succ;
                }
            }
            c.c.Reset(_i9);
            goto _fail;
            _succ:;
            c.c.SyncParent();
            return CreateLambdaParamsStarEtc(_g49);
            _fail:;
            
            return default;
        }
        /// <summary>
        /// Whole-input entry point for the LambdaParamsWithDefault rule. It follows the same Save,
        /// Rollback and Commit pattern as the other Parse* methods.
        /// </summary>
        public PyLambdaParamsWithDefault ParseLambdaParamsWithDefault(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            
            var c = default(CursorForEnum<Zenletia.Parsers.Coco.Token>);
            var _i10 = 0;
            PyLambdaParamsWithDefault _g50 = null;
            PyLambdaParamsWithDefault _g51 = null;
            if (s.MλAlloc(ref c))
            {
                _i10 = c.c.RootIndex;
                c.c.Save();
                {
                    var _c21 = c.c.CreateFragment();
                    _g50 = LambdaParamsWithDefault(in _c21);
                }
                if (_g50.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _g51 = _g50;
                    // The parse succeeds only if the token sequence is exhausted here. Otherwise
                    // control reaches the Reset and the method returns default.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _succ;
                    }
                }
            }
            c.c.Reset(_i10);
            goto _fail;
            _succ:;
            return _g51;
            _fail:;
            
            return default;
        }
    }
}

#pragma warning restore 1591
