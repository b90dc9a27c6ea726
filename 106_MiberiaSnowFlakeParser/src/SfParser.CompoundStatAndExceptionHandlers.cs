/*
 * Parses procedural SQL constructs by overriding SqlParser rule methods: LOOP bodies, BEGIN/START
 * transaction statements, BEGIN…END compound statements and their WHEN exception handlers. Each
 * method gets a cursor over its fragment through MλAlloc, steps with MoveNext, tests tokens with
 * MλMatch, and reports each test through MλMatched or MλFailed. A nested rule runs on a
 * sub-fragment made by CreateFragment after Save: a success is kept with Sync and Commit, and a
 * failure is undone with Rollback. Alternatives are retried after Restore, with bits in a local _d
 * recording which ones have already been tried. On success a method calls SyncParent and builds
 * its node through a Create… factory; on failure it resets to its root index and returns null.
 * Statement lists come from LanguageStatement with a follow set, and CompoundStat reaches
 * ExceptionHandler through ExceptionHandlerSection.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        #region Loop statement parser implementation
        /// <summary>
        /// Accepts LOOP, zero or more statements, END LOOP and an optional trailing name; a missing
        /// or wrong keyword resets the cursor to the root and returns null.
        /// </summary>
        protected override SqlLoopBody LoopBody(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int __oldData_root = 0;
            Token _Loop0 = null;
            ISqlStatement _stat = null;
            IList<ISqlStatement> _LoopStatList2 = null;
            Token _End3 = null;
            Token _Loop1 = null;
            SqlName _name = null;
            SqlName _outer_name = null;
            Token _cLon4 = null;
            // Snapshot of the name slot, so the optional-name attempt at the end can be undone.
            var __oldData_cache0 = _outer_name;
            int __oldData_count = 0;

            // When MλAlloc fails, the whole body is skipped and control reaches the Restore and
            // CreateLoopBody at the end, with every captured part still null.
            if (s.MλAlloc(ref c))
            {
                // Root index that every failure path resets to before returning null.
                __oldData_root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(__oldData_root);
                    return null;
                }

                // A null token fails the test just like a token of the wrong kind.
                if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._LOOP, this, default))
                    MλMatched(c.c.Value);
                else
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(__oldData_root);
                    return null;
                }

                _Loop0 = c.c.Value;
                // Count before the repetition starts; it is 0 while no list exists yet.
                __oldData_count = _LoopStatList2 == null ? 0 : _LoopStatList2.Count;
                while (true)
                {
                    // Each statement attempt gets its own save point and sub-fragment, so a
                    // failing LanguageStatement is rolled back to the token before it and the
                    // repetition stops there; zero statements are accepted.
                    c.c.Save();
                    var f0 = c.c.CreateFragment();
                    _stat = this.LanguageStatement(in f0, CompoundStatFollow);
                    if (ObjectFailTest.MλIsFail(_stat))
                    {
                        c.c.Rollback();
                        break;
                    }

                    // Sync and Commit keep the tokens the statement consumed and drop its save
                    // point, so the next attempt starts after it.
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref _LoopStatList2, _stat);
                    __oldData_count = _LoopStatList2 == null ? 0 : _LoopStatList2.Count;
                }

                // Trims the list to the count recorded after the last accepted statement.
                MatcherOps.SetLength(_LoopStatList2, __oldData_count);
                if (!c.c.MoveNext())
                {
                    c.c.Reset(__oldData_root);
                    return null;
                }

                // END and then LOOP must follow the statements; a mismatch on either rejects the
                // whole body.
                if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._END_, this, default))
                    MλMatched(c.c.Value);
                else
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(__oldData_root);
                    return null;
                }

                _End3 = c.c.Value;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(__oldData_root);
                    return null;
                }

                if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._LOOP, this, default))
                    MλMatched(c.c.Value);
                else
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(__oldData_root);
                    return null;
                }

                _Loop1 = c.c.Value;
                // Two save points: the inner one covers the Name attempt, and the outer one is
                // where the Restore below returns when the name is dropped.
                c.c.Save();
                __oldData_cache0 = _outer_name;
                c.c.Save();
                var f1 = c.c.CreateFragment();
                _name = this.Name(in f1);
                if (ObjectFailTest.MλIsFail(_name))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    _outer_name = _name;
                    // The name is kept only if GetRelativeItem finds a next token and that token
                    // is not COLON. For example, END LOOP lbl followed by a colon drops lbl, while
                    // lbl followed by a semicolon keeps it.
                    if (MatcherOps.GetRelativeItem(ref c.c, 1, ref _cLon4))
                    {
                        if (!ReferenceEquals(_cLon4, null) && _cLon4.MλMatch<RObjectType>(Tokens._COLON, this, default))
                            MλMatched(_cLon4);
                        else
                        {
                            MλFailed(_cLon4);
                            c.c.SyncParent();
                            // Returns with the name attached, skipping the Restore below.
                            return CreateLoopBody(_Loop0, _LoopStatList2, _End3, _Loop1, _outer_name);
                        }
                    }
                }
            }

            // Reached when the name is absent, is followed by COLON, or has no next token: the
            // cursor goes back to before the name and the name slot goes back to its snapshot.
            c.c.Restore();
            _outer_name = __oldData_cache0;
            c.c.SyncParent();
            return CreateLoopBody(_Loop0, _LoopStatList2, _End3, _Loop1, _outer_name);
        }
        #endregion

        #region Begin transaction parser implementation
        /// <summary>
        /// Accepts BEGIN or START, then TRANSACTION or WORK, then any number of transaction modes.
        /// The first keyword is stored as the begin token and the second as the transaction token,
        /// whichever spelling matched.
        /// </summary>
        protected override SqlTransaction BeginTransaction(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // Bit 2 marks that START has been tried and bit 1 that WORK has been tried, so each
            // alternative is tried at most once per call.
            uint _d = 0;
            int __oldData_root = 0;
            Token _BEGIN0 = null;
            Token _TRANSACTION1 = null;
            SqlTransactionMode _modifAtor = null;
            IList<SqlTransactionMode> _modifAtorList2 = null;
            int __oldData_count = 0;
            bool keywordMatched = false;
            bool tryWork = false;

            if (s.MλAlloc(ref c))
            {
                __oldData_root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(__oldData_root);
                    return null;
                }

                // Save point at the first keyword, so a failed TRANSACTION/WORK attempt can return
                // here before START is tried.
                c.c.Save();
                _d &= ~2u;
                // BEGIN is tested first; on a miss both flags stay false, and the loop's first
                // pass tests START against this same token.
                if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._BEGIN, this, default))
                {
                    MλMatched(c.c.Value);
                    keywordMatched = true;
                }
                else
                    MλFailed(c.c.Value);
            }
            else
            {
                // With no cursor, tryWork sends the loop's first pass straight to the WORK test.
                c.c.Restore();
                tryWork = true;
            }

            // Each pass either completes the statement or moves to the next alternative. Example:
            // START WORK misses BEGIN, matches START on the second pass, misses TRANSACTION on
            // WORK, then matches WORK.
            while (true)
            {
                if (keywordMatched || tryWork)
                {
                    bool transactionMatched = false;
                    if (keywordMatched)
                    {
                        _BEGIN0 = c.c.Value;
                        // If no token follows the keyword, neither TRANSACTION nor WORK is tested
                        // and the pass ends at the Restore below.
                        if (c.c.MoveNext())
                        {
                            c.c.Save();
                            _d &= ~1u;
                            if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default))
                            {
                                MλMatched(c.c.Value);
                                transactionMatched = true;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                                tryWork = true;
                            }
                        }
                    }

                    if (tryWork)
                    {
                        // WORK is tested against the same token that just failed TRANSACTION, and
                        // only once.
                        if ((_d & 1u) == 0)
                        {
                            _d |= 1u;
                            if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._WORK, this, default))
                            {
                                MλMatched(c.c.Value);
                                transactionMatched = true;
                            }
                            else
                                MλFailed(c.c.Value);
                        }

                        // Drops the save point taken at the second token when neither spelling
                        // matched.
                        if (!transactionMatched)
                            c.c.Rollback();
                    }

                    if (transactionMatched)
                    {
                        // Holds the WORK token as well when that spelling matched.
                        _TRANSACTION1 = c.c.Value;
                        __oldData_count = _modifAtorList2 == null ? 0 : _modifAtorList2.Count;
                        // Zero or more transaction modes; the first one that fails is rolled back
                        // and ends the list.
                        while (true)
                        {
                            c.c.Save();
                            var f0 = c.c.CreateFragment();
                            _modifAtor = this.TransactionMode(in f0);
                            if (ObjectFailTest.MλIsFail(_modifAtor))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref _modifAtorList2, _modifAtor);
                            __oldData_count = _modifAtorList2 == null ? 0 : _modifAtorList2.Count;
                        }

                        MatcherOps.SetLength(_modifAtorList2, __oldData_count);
                        c.c.SyncParent();
                        return CreateBeginTransaction(_BEGIN0, _TRANSACTION1, _modifAtorList2);
                    }

                    // Neither TRANSACTION nor WORK followed, so the cursor returns to the first
                    // keyword's save point before START is tested.
                    c.c.Restore();
                }

                keywordMatched = false;
                tryWork = false;
                // START is tried once. After it has been tried, or if it fails, the statement is
                // rejected and the cursor is reset to the root.
                if ((_d & 2u) == 0)
                {
                    _d |= 2u;
                    if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._START, this, default))
                    {
                        MλMatched(c.c.Value);
                        keywordMatched = true;
                        continue;
                    }

                    MλFailed(c.c.Value);
                }

                c.c.Rollback();
                c.c.Reset(__oldData_root);
                return null;
            }
        }
        #endregion

        #region Compound statement parser implementation
        /// <summary>
        /// Accepts an optional declare section, BEGIN, one or more statements, an optional
        /// exception section, END and an optional trailing name. Alternatives are tried in a fixed
        /// order: first with the declare section, then without it; inside the block, first with the
        /// exception section, then without it.
        /// </summary>
        protected override SqlCompoundStat CompoundStat(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // Bit 64 marks that the no-declare retry has run, bit 8 that at least one statement
            // was parsed, and bit 4 that the no-exception-section retry has run.
            uint _d = 0;
            int __oldData_root = 0;
            SqlDeclareStatement _DecLare0 = null;
            SqlDeclareStatement _decLare1 = null;
            Token _tRansaction3 = null;
            Token _Begin2 = null;
            ISqlStatement _stat = null;
            IList<ISqlStatement> _StatList5 = null;
            SqlExceptionHandlerSection _ExceptionHandlerSection6 = null;
            SqlExceptionHandlerSection _ExceptionHandlerSection7 = null;
            Token __expectationResult1 = null;
            Token _End8 = null;
            SqlName _name = null;
            SqlName _outer_name = null;
            Token _cLon9 = null;
            var __oldData_cache1 = _outer_name;
            var __oldData_cache2 = _ExceptionHandlerSection7;
            int __oldData_count = 0;
            var __oldData_cache3 = _decLare1;

            // When MλAlloc fails, the method returns a node built from all-null parts rather than
            // null.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateCompoundStat(_decLare1, _Begin2, _StatList5, _ExceptionHandlerSection7, _End8, _outer_name);
            }

            __oldData_root = c.c.RootIndex;
            // Outer save point before the declare attempt; the no-declare retry restores to here.
            c.c.Save();
            _d &= ~64u;
            __oldData_cache3 = _decLare1;
            c.c.Save();
            var f0 = c.c.CreateFragment();
            _DecLare0 = this.DeclareStatement(in f0);
            bool tryBlock = false;
            // A failed declare, or a successful one that yields null, leaves tryBlock false, so
            // the first loop pass goes straight to the no-declare retry.
            if (ObjectFailTest.MλIsFail(_DecLare0))
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                if (_DecLare0 is not null)
                {
                    _decLare1 = _DecLare0;
                    tryBlock = true;
                }
            }

            while (true)
            {
                if (tryBlock)
                {
                    bool beginMatched = false;
                    if (c.c.MoveNext())
                    {
                        // BEGIN opens a block only when GetRelativeItem finds a next token that is
                        // neither TRANSACTION nor WORK. BEGIN TRANSACTION, BEGIN WORK, and BEGIN
                        // with no following token are not taken as a block.
                        if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._BEGIN, this, default))
                        {
                            MλMatched(c.c.Value);
                            if (MatcherOps.GetRelativeItem(ref c.c, 1, ref _tRansaction3))
                            {
                                if (!ReferenceEquals(_tRansaction3, null) && _tRansaction3.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default))
                                    MλMatched(_tRansaction3);
                                else
                                {
                                    MλFailed(_tRansaction3);
                                    if (!ReferenceEquals(_tRansaction3, null) && _tRansaction3.MλMatch<RObjectType>(Tokens._WORK, this, default))
                                        MλMatched(_tRansaction3);
                                    else
                                    {
                                        MλFailed(_tRansaction3);
                                        beginMatched = true;
                                    }
                                }
                            }
                        }
                        else
                            MλFailed(c.c.Value);
                    }

                    if (beginMatched)
                    {
                        _Begin2 = c.c.Value;
                        // Bit 8 is cleared here and set by each accepted statement, which makes
                        // the statement list require at least one entry.
                        _d &= ~8u;
                        __oldData_count = _StatList5 == null ? 0 : _StatList5.Count;
                        while (true)
                        {
                            c.c.Save();
                            var f1 = c.c.CreateFragment();
                            _stat = this.LanguageStatement(in f1, CompoundStatFollow);
                            if (ObjectFailTest.MλIsFail(_stat))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref _StatList5, _stat);
                            _d |= 8u;
                            __oldData_count = _StatList5 == null ? 0 : _StatList5.Count;
                        }

                        // With zero statements this alternative fails and control falls through to
                        // the declare retry.
                        if ((_d & 8u) != 0)
                        {
                            MatcherOps.SetLength(_StatList5, __oldData_count);
                            // Outer save point before the optional exception section; the
                            // no-section retry restores to here.
                            c.c.Save();
                            _d &= ~4u;
                            __oldData_cache2 = _ExceptionHandlerSection7;
                            c.c.Save();
                            var f2 = c.c.CreateFragment();
                            _ExceptionHandlerSection6 = this.ExceptionHandlerSection(in f2);
                            // If the section fails to parse, sectionDone is set to false, so the
                            // first pass skips the END test and goes directly to the no-section
                            // retry.
                            bool sectionDone = true;
                            if (ObjectFailTest.MλIsFail(_ExceptionHandlerSection6))
                            {
                                c.c.Rollback();
                                sectionDone = false;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                _ExceptionHandlerSection7 = _ExceptionHandlerSection6;
                            }

                            // Example: for BEGIN s; END the section parse fails, the retry
                            // restores the cursor, and END is expected next. If a section parses
                            // but END does not follow, the same retry drops the section and
                            // expects END where the section began.
                            while (true)
                            {
                                if (sectionDone)
                                {
                                    // The END expectation result is checked with the same fail
                                    // test as nested rules.
                                    __expectationResult1 = EXPECT(ref c.c, EndExpect);
                                    if (!ObjectFailTest.MλIsFail(__expectationResult1))
                                    {
                                        _End8 = __expectationResult1;
                                        c.c.Save();
                                        __oldData_cache1 = _outer_name;
                                        c.c.Save();
                                        var f3 = c.c.CreateFragment();
                                        _name = this.Name(in f3);
                                        if (ObjectFailTest.MλIsFail(_name))
                                            c.c.Rollback();
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            _outer_name = _name;
                                            // Same naming rule as the loop body: the name survives
                                            // only when a next token exists and is not COLON.
                                            if (MatcherOps.GetRelativeItem(ref c.c, 1, ref _cLon9))
                                            {
                                                if (!ReferenceEquals(_cLon9, null) && _cLon9.MλMatch<RObjectType>(Tokens._COLON, this, default))
                                                    MλMatched(_cLon9);
                                                else
                                                {
                                                    MλFailed(_cLon9);
                                                    c.c.SyncParent();
                                                    return CreateCompoundStat(_decLare1, _Begin2, _StatList5, _ExceptionHandlerSection7, _End8, _outer_name);
                                                }
                                            }
                                        }

                                        // The name is absent, followed by COLON, or has no next
                                        // token: the cursor returns to before the name and the
                                        // name slot to its snapshot.
                                        c.c.Restore();
                                        _outer_name = __oldData_cache1;
                                        c.c.SyncParent();
                                        return CreateCompoundStat(_decLare1, _Begin2, _StatList5, _ExceptionHandlerSection7, _End8, _outer_name);
                                    }
                                }

                                // The no-section retry runs once; it clears the section slot back
                                // to its snapshot before END is tried again.
                                if ((_d & 4u) == 0)
                                {
                                    _d |= 4u;
                                    c.c.Restore();
                                    _ExceptionHandlerSection7 = __oldData_cache2;
                                    sectionDone = true;
                                    continue;
                                }

                                // END is missing both with and without the section, so this block
                                // attempt is dropped and control moves on to the declare retry.
                                c.c.Rollback();
                                break;
                            }
                        }
                    }
                }

                // The no-declare retry restores to the save point taken before the declare and
                // clears the declare slot. Once this retry has run, a further failure resets to
                // the root and returns null.
                if ((_d & 64u) == 0)
                {
                    _d |= 64u;
                    c.c.Restore();
                    _decLare1 = __oldData_cache3;
                    tryBlock = true;
                    continue;
                }

                c.c.Rollback();
                c.c.Reset(__oldData_root);
                return null;
            }
        }
        #endregion

        #region Exception handler section parser implementation
        /// <summary>
        /// Accepts EXCEPTION followed by one or more handlers; the factory's two middle arguments
        /// are passed as null.
        /// </summary>
        protected override SqlExceptionHandlerSection ExceptionHandlerSection(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // Bit 1 is set once at least one handler has parsed.
            uint _d = 0;
            int __oldData_root = 0;
            Token _EXCEPTION0 = null;
            SqlExceptionHandler _ExceptionHandler1 = null;
            IList<SqlExceptionHandler> _ExceptionHandlerList2 = null;
            var __oldData_count = 0;

            if (s.MλAlloc(ref c))
            {
                __oldData_root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._EXCEPTION, this, default))
                    {
                        MλMatched(c.c.Value);
                        _EXCEPTION0 = c.c.Value;
                        _d &= ~1u;
                        __oldData_count = _ExceptionHandlerList2 == null ? 0 : _ExceptionHandlerList2.Count;
                        // Each handler attempt runs on its own save point; the first one that
                        // fails is rolled back and ends the list.
                        while (true)
                        {
                            c.c.Save();
                            var f0 = c.c.CreateFragment();
                            _ExceptionHandler1 = this.ExceptionHandler(in f0);
                            if (ObjectFailTest.MλIsFail(_ExceptionHandler1))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref _ExceptionHandlerList2, _ExceptionHandler1);
                            _d |= 1u;
                            __oldData_count = _ExceptionHandlerList2 == null ? 0 : _ExceptionHandlerList2.Count;
                        }

                        // If no handler followed, the code falls through to the reset and returns
                        // null even though EXCEPTION matched.
                        if ((_d & 1u) != 0)
                        {
                            MatcherOps.SetLength(_ExceptionHandlerList2, __oldData_count);
                            c.c.SyncParent();
                            return CreateExceptionHandlerSection
                             (
                           _EXCEPTION0
                           , null
                           , null
                           , _ExceptionHandlerList2
                             );
                        }
                    }
                    else
                        MλFailed(c.c.Value);
                }
            }

            // Also reached when MλAlloc fails; in that case the root index is still 0.
            c.c.Reset(__oldData_root);
            return null;
        }
        #endregion

        #region Exception handler parser implementation
        /// <summary>
        /// Accepts WHEN, a comma-separated list of at least one condition, an optional CONTINUE or
        /// EXIT, THEN, and zero or more statements. Whichever of CONTINUE or EXIT matched goes into
        /// the same slot passed to CreateSfExceptionHandler; with neither, the slot is null.
        /// </summary>
        protected override SqlExceptionHandler ExceptionHandler(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // Bit 1 marks that EXIT has been tried. Bit 2 marks that the no-keyword alternative
            // has been tried, and once it is set, a missing THEN ends the rule with null.
            uint _d = 0;
            int __oldData_root = 0;
            Token _WHEN0 = null;
            IList<SqlExceptionCondition> _exc_cond1 = null;
            IList<Token> __seqDelimiter2 = null;
            Token _CONTINUE3 = null;
            Token _THEN4 = null;
            ISqlStatement _stat = null;
            IList<ISqlStatement> _StatList5 = null;
            int __oldData_count = 0;
            var __oldData_cache0 = _CONTINUE3;
            bool matchThen = false;
            bool thenFailed = false;

            if (s.MλAlloc(ref c))
            {
                __oldData_root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(__oldData_root);
                    return null;
                }

                if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this, default))
                    MλMatched(c.c.Value);
                else
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(__oldData_root);
                    return null;
                }

                _WHEN0 = c.c.Value;
                c.c.Save();
                var f0 = c.c.CreateFragment();
                // Seq reads ExceptionCondition items separated by COMMA, between 1 and
                // int.MaxValue of them, filling both the condition list and the delimiter list;
                // its result is checked with the nullable fail test.
                if (NullableFailTest.MλIsFail(Seq(
                    this, in f0, new SequenceElementParser<SqlExceptionCondition, SfParser>(static (p, s2) => p.ExceptionCondition(in s2)), Tokens._COMMA, ref _exc_cond1, ref __seqDelimiter2, false, 1, int.MaxValue
                    )))
                {
                    c.c.Rollback();
                    c.c.Reset(__oldData_root);
                    return null;
                }

                c.c.Sync();
                c.c.Commit();
                // Save point just after the conditions; each later alternative restores to here.
                c.c.Save();
                // With no token after the conditions, bit 2 is set, so the single THEN attempt
                // that follows is the last one.
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    _d |= 2u;
                    matchThen = true;
                }
                else
                {
                    _d &= ~2u;
                    __oldData_cache0 = _CONTINUE3;
                    _d &= ~1u;
                    // CONTINUE is tested first. A miss leaves both flags false, so the loop then
                    // tests EXIT against the same token.
                    if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._CONTINUE, this, default))
                    {
                        MλMatched(c.c.Value);
                        _CONTINUE3 = c.c.Value;
                        matchThen = true;
                    }
                    else
                        MλFailed(c.c.Value);
                }
            }
            else
                thenFailed = true;

            // Example: for WHEN c THEN s, both CONTINUE and EXIT fail on THEN, so the no-keyword
            // pass restores to just after c and reads THEN. For WHEN c EXIT THEN s, EXIT matches
            // on the second pass. When MλAlloc fails, the first pass begins at the failure branch.
            while (true)
            {
                if (matchThen)
                {
                    if (c.c.MoveNext())
                    {
                        if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._THEN, this, default))
                        {
                            MλMatched(c.c.Value);
                            _THEN4 = c.c.Value;
                            __oldData_count = _StatList5 == null ? 0 : _StatList5.Count;
                            // Statements after THEN are optional; each one is parsed with
                            // ExceptionHandlerFollow, and the first failure is rolled back and
                            // ends the list.
                            while (true)
                            {
                                c.c.Save();
                                var f1 = c.c.CreateFragment();
                                _stat = this.LanguageStatement(in f1, ExceptionHandlerFollow);
                                if (ObjectFailTest.MλIsFail(_stat))
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                c.c.Sync();
                                c.c.Commit();
                                MatcherOps.AddBinding(ref _StatList5, _stat);
                                __oldData_count = _StatList5 == null ? 0 : _StatList5.Count;
                            }

                            MatcherOps.SetLength(_StatList5, __oldData_count);
                            c.c.SyncParent();
                            return CreateSfExceptionHandler
                             (
                           _WHEN0
                           , _exc_cond1
                           , __seqDelimiter2
                           , _CONTINUE3
                           , _THEN4
                           , _StatList5
                             );
                        }

                        MλFailed(c.c.Value);
                    }

                    // Either THEN did not follow the chosen keyword or no token was left; the next
                    // alternative is tried unless this was the last one.
                    thenFailed = true;
                }

                if (thenFailed)
                {
                    // The no-keyword alternative was the last one, so a missing THEN here rejects
                    // the handler.
                    if ((_d & 2u) != 0)
                    {
                        c.c.Rollback();
                        c.c.Reset(__oldData_root);
                        return null;
                    }

                    // Returns to the save point after the conditions before the next alternative
                    // is tried.
                    c.c.Restore();
                }

                matchThen = false;
                thenFailed = false;
                if ((_d & 1u) == 0)
                {
                    _d |= 1u;
                    if (!ReferenceEquals(c.c.Value, null) && c.c.Value.MλMatch<RObjectType>(Tokens._EXIT, this, default))
                    {
                        MλMatched(c.c.Value);
                        _CONTINUE3 = c.c.Value;
                        matchThen = true;
                        continue;
                    }

                    MλFailed(c.c.Value);
                }

                // The no-keyword alternative clears the keyword slot back to its snapshot and then
                // expects THEN directly after the conditions.
                if ((_d & 2u) == 0)
                {
                    _d |= 2u;
                    c.c.Restore();
                    _CONTINUE3 = __oldData_cache0;
                    matchThen = true;
                    continue;
                }

                // Every alternative has been tried, so the save point is dropped and the cursor is
                // reset to the root.
                c.c.Rollback();
                c.c.Reset(__oldData_root);
                return null;
            }
        }
        #endregion
    }
}
