/*
 * Recognizes a PL type attribute reference and LOB parameter lists by moving a cursor over a token
 * fragment, and builds result nodes through Create factory methods. Each rule method allocates a
 * cursor from its input fragment and records the root index. It then matches tokens and calls
 * nested rules on fragments made from the current cursor. When the rule misses, it resets to that
 * index and returns null. LobParameters repeats LobParametersItem, which tries its alternatives in
 * a fixed order and delegates some of them to LobChunkPctversionFreepools, LobRetentionClause and
 * other rules. Bits in each method's local flag word _g_d record which fallback keyword or
 * optional part has already been tried, so each fallback runs at most once per attempt.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    partial class OraParser
    {
        /// <summary>
        /// Matches a Name, then a % token, then ROWTYPE or TYPE, and passes the three parts to
        /// CreatePlTypeAttributeAccess. For example, Name % ROWTYPE gives the name node, the %
        /// token and the ROWTYPE token. A miss at any step ends at Reset and null.
        /// </summary>
        protected virtual OraPlTypeAttributeAccess PlTypeAttributeAccess(in Fragment<Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> _g_c;
            _g_c = default;
            uint _g_d = 0;
            int _g_j = 0;
            SqlName _g_l = null;
            SqlName _g_m = null;
            Zenletia.Parsers.Coco.Token _g_n = null;
            Zenletia.Parsers.Coco.Token _g_o = null;
            if (!s.MλAlloc(ref _g_c)) goto _g_e;
            // The root index is kept so that every failure path can Reset the cursor to it before
            // returning null.
            _g_j = _g_c.c.RootIndex;
            _g_c.c.Save();
            var _g_i = this;
            // The name is parsed by a nested call on a fragment created at the current cursor. The
            // Save before it is paired with Rollback when the call fails, or with Sync and Commit
            // when it succeeds.
            var _g_h = _g_c.c.CreateFragment();
            _g_l = _g_i.Name(ref _g_h);
            if (_g_l.MλIsFail())
            {
                _g_c.c.Rollback();
                goto _g_g;
            }
            _g_c.c.Sync();
            _g_c.c.Commit();
            _g_m = _g_l;
            // The % must be the very next token. Running out of tokens or a mismatch goes straight
            // to reset and null, without trying the TYPE fallback.
            if (!_g_c.c.MoveNext()) goto _g_g;
            if (_g_c.c.Value == null) {
                 // Avoid warning CS0184
                {
                    var _g_p = Miberia.AnsiSql.Parser.Tokens._PERC;
                }
            }
            if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this)))) {
                this.MλFailed(_g_c.c.Value);
                goto _g_g;
            }
            this.MλMatched(_g_c.c.Value);
            _g_n = _g_c.c.Value;
            if (!_g_c.c.MoveNext()) goto _g_g;
            // Save and clearing bit 0 open a two-way choice. ROWTYPE is tried first, and bit 0
            // later marks that the TYPE fallback has been taken.
            _g_c.c.Save();
            _g_d &= ~0b__1u;
            if (_g_c.c.Value == null) {
                 // Avoid warning CS0184
                {
                    var _g_k = Tokens._ROWTYPE;
                }
            }
            if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._ROWTYPE, this)))) {
                this.MλFailed(_g_c.c.Value);
                goto _g_4;
            }
            this.MλMatched(_g_c.c.Value);
            // Both keyword alternatives join here, so whichever of ROWTYPE or TYPE matched becomes
            // the third argument of the factory call.
            _g_3: 
            _g_o = _g_c.c.Value;
            goto _g_f;
            _g_4: 
            if (((_g_d >> 0) & 0b__1) == 0u) {
                _g_d |= 0b__1u;
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_q = Miberia.AnsiSql.Parser.Tokens._TYPE;
                    }
                }
                if ((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this))) {
                    this.MλMatched(_g_c.c.Value);
                    goto _g_3;
                }
                this.MλFailed(_g_c.c.Value);
            }
            _g_c.c.Rollback();
            _g_g: 
            _g_c.c.Reset(_g_j);
            goto _g_b;
            _g_e: 
            _g_c.c.Restore();
            goto _g_4;
            _g_f: 
            _g_c.c.SyncParent();
            // Reached only after Name, % and one of the two keywords have all matched.
            return CreatePlTypeAttributeAccess(_g_m, _g_n, _g_o);
            _g_b: 
            return null;
        }
        /// <summary>
        /// Collects one or more LobParametersItem results into a list. For example, three accepted
        /// items followed by a token that no item accepts give a list of 3. If the first item
        /// already fails, the result is null.
        /// </summary>
        protected virtual OraLobParameters LobParameters(in Fragment<Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> _g_c;
            _g_c = default;
            uint _g_d = 0;
            int _g_j = 0;
            OraLobParametersItem _g_l = null;
            IList<OraLobParametersItem> _g_m = null;
            int _g_p = 0;
            if (!s.MλAlloc(ref _g_c)) goto _g_e;
            _g_j = _g_c.c.RootIndex;
            // Bit 0 records that at least one item has matched. _g_p holds the list length after
            // the last committed item, and counts a null list as 0.
            _g_d &= ~0b__1u;
            _g_p = _g_m == null ? 0 : _g_m.Count;
            // Loop head. Each pass saves the cursor and asks LobParametersItem for one more item
            // on a fresh fragment.
            _g_2: 
            _g_c.c.Save();
            {
                var _g_o = this;
                var _g_n = _g_c.c.CreateFragment();
                _g_l = _g_o.LobParametersItem(in _g_n);
            }
            // The first failing item ends the loop. It is rolled back, so the tokens it looked at
            // are not consumed.
            if (_g_l.MλIsFail())
            {
                _g_c.c.Rollback();
                goto _g_4;
            }
            _g_c.c.Sync();
            _g_c.c.Commit();
            // AddBinding appends the item to _g_m, which starts as null. The count is then read
            // again into _g_p.
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref _g_m, _g_l);
            _g_d |= 0b__1u;
            _g_p = _g_m == null ? 0 : _g_m.Count;
            goto _g_2;
            _g_4: 
            if (((_g_d >> 0) & 0b__1) == 0u) goto _g_e;
            // Cuts the list back to _g_p, the count taken after the last successful item, before
            // it is handed to CreateLobParameters.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(_g_m, _g_p);
            goto _g_g;
            _g_e: 
            _g_c.c.Reset(_g_j);
            goto _g_f;
            _g_g: 
            _g_c.c.SyncParent();
            return CreateLobParameters(_g_m);
            _g_f: 
            return null;
        }
        /// <summary>
        /// Tries alternatives in a fixed order and returns the first that succeeds: ENABLE or
        /// DISABLE STORAGE IN ROW, the chunk rule, the retention rule, LobDuplicateClause,
        /// LobCompressionClause, ColumnEncrypt, DECRYPT, the CACHE or NOCACHE form, and LOB. Each
        /// alternative allocates the cursor again from s and resets to its root index before
        /// control moves on. If none matches, the method returns null.
        /// </summary>
        protected virtual OraLobParametersItem LobParametersItem(in Fragment<Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> _g_c;
            _g_c = default;
            uint _g_d = 0;
            int _g_j = 0;
            Zenletia.Parsers.Coco.Token _g_p = null;
            Zenletia.Parsers.Coco.Token _g_q = null;
            Zenletia.Parsers.Coco.Token _g_r = null;
            Zenletia.Parsers.Coco.Token _g_s = null;
            if (!s.MλAlloc(ref _g_c)) goto _g_5;
            _g_j = _g_c.c.RootIndex;
            // First alternative. With no token at all, it resets at once and moves on to the chunk
            // rule.
            if (!_g_c.c.MoveNext()) goto _g_b;
            _g_c.c.Save();
            _g_d &= ~0b__1u;
            if (_g_c.c.Value == null) {
                 // Avoid warning CS0184
                {
                    var _g_a = Miberia.AnsiSql.Parser.Tokens._ENABLE;
                }
            }
            if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ENABLE, this)))) {
                this.MλFailed(_g_c.c.Value);
                // If the token is not ENABLE, control jumps to the single DISABLE attempt guarded
                // by bit 0.
                goto _g_7;
            }
            this.MλMatched(_g_c.c.Value);
            _g_3: 
            _g_p = _g_c.c.Value;
            // STORAGE, IN and ROW must follow in that order. Running out of tokens or meeting a
            // different token sends control to _g_5.
            if (_g_c.c.MoveNext()) 
            {
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_t = Tokens._STORAGE;
                    }
                }
                if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._STORAGE, this))))
                {
                    this.MλFailed(_g_c.c.Value);
                    goto _g_5;
                }
                this.MλMatched(_g_c.c.Value);
                _g_q = _g_c.c.Value;
                if (_g_c.c.MoveNext()) 
                {
                    if (_g_c.c.Value == null) {
                         // Avoid warning CS0184
                        {
                            var _g_u = Miberia.AnsiSql.Parser.Tokens._IN;
                        }
                    }
                    if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this))))
                    {
                        this.MλFailed(_g_c.c.Value);
                        goto _g_5;
                    }
                    this.MλMatched(_g_c.c.Value);
                    _g_r = _g_c.c.Value;
                    if (_g_c.c.MoveNext()) 
                    {
                        if (_g_c.c.Value == null) {
                             // Avoid warning CS0184
                            {
                                var _g_v = Miberia.AnsiSql.Parser.Tokens._ROW;
                            }
                        }
                        if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROW, this))))
                        {
                            this.MλFailed(_g_c.c.Value);
                            goto _g_5;
                        }
                        this.MλMatched(_g_c.c.Value);
                        _g_s = _g_c.c.Value;
                        goto _g_1;
                    }
                }
            }
            // A partial match such as ENABLE STORAGE followed by a token other than IN lands here.
            // Restore runs first, and the DISABLE test is then made only if bit 0 is still clear;
            // otherwise the alternative rolls back and fails.
            _g_5: 
            _g_c.c.Restore();
            _g_7: 
            if (((_g_d >> 0) & 0b__1) == 0u) {
                _g_d |= 0b__1u;
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_h = Miberia.AnsiSql.Parser.Tokens._DISABLE;
                    }
                }
                if ((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLE, this))) {
                    this.MλMatched(_g_c.c.Value);
                    goto _g_3;
                }
                this.MλFailed(_g_c.c.Value);
            }
            _g_c.c.Rollback();
            _g_b: 
            _g_c.c.Reset(_g_j);
            goto _g_6;
            _g_1: 
            _g_c.c.SyncParent();
            // All four tokens are passed on. The first is the ENABLE or DISABLE keyword that
            // matched.
            return CreateLobEnableDisableStorageInRow(_g_p, _g_q, _g_r, _g_s);
            _g_6: 
            OraLobChunkPctversionFreepools _g_h_0 = null;
            OraLobChunkPctversionFreepools _g_i_0 = null;
            Fragment<Zenletia.Parsers.Coco.Token> _g_j_0;
            // Second alternative. A successful nested result is returned as it is, with no factory
            // call around it.
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                _g_c.c.Save();
                var _g_k_0 = this;
                _g_j_0 = _g_c.c.CreateFragment();
                _g_h_0 = _g_k_0.LobChunkPctversionFreepools(in _g_j_0);
                if (_g_h_0.MλIsFail())
                {
                    _g_c.c.Rollback();
                }
                else
                {
                    _g_c.c.Sync();
                    _g_c.c.Commit();
                    _g_i_0 = _g_h_0;
                    goto _g_8;
                }
            }
            // Reached when the allocation fails or when the nested rule fails. The cursor is reset
            // and the next alternative is tried. The next four alternatives repeat this shape with
            // other nested rules.
            _g_c.c.Reset(_g_j);
            goto _g_9;
            _g_8: 
            _g_c.c.SyncParent();
            return _g_i_0;
            _g_9: 
            OraLobRetentionClause _g_k_1 = null;
            OraLobRetentionClause _g_l_0 = null;
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                _g_c.c.Save();
                var _g_m_0 = this;
                _g_j_0 = _g_c.c.CreateFragment();
                _g_k_1 = _g_m_0.LobRetentionClause(in _g_j_0);
                if (_g_k_1.MλIsFail())
                {
                    _g_c.c.Rollback();
                }
                else
                {
                    _g_c.c.Sync();
                    _g_c.c.Commit();
                    _g_l_0 = _g_k_1;
                    goto _g_10;
                }
            }
            _g_c.c.Reset(_g_j);
            goto _g_11;
            _g_10: 
            _g_c.c.SyncParent();
            return _g_l_0;
            _g_11: 
            OraLobDeduplicatedClause _g_m_1 = null;
            OraLobDeduplicatedClause _g_n_0 = null;
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                _g_c.c.Save();
                var _g_o_0 = this;
                _g_j_0 = _g_c.c.CreateFragment();
                // The rule called here returns an OraLobDeduplicatedClause, which is what this
                // alternative passes back.
                _g_m_1 = _g_o_0.LobDuplicateClause(in _g_j_0);
                if (_g_m_1.MλIsFail())
                {
                    _g_c.c.Rollback();
                }
                else
                {
                    _g_c.c.Sync();
                    _g_c.c.Commit();
                    _g_n_0 = _g_m_1;
                    goto _g_20;
                }
            }
            _g_c.c.Reset(_g_j);
            goto _g_21;
            _g_20: 
            _g_c.c.SyncParent();
            return _g_n_0;
            _g_21: 
            OraLobCompressionClause _g_o_1 = null;
            OraLobCompressionClause _g_p_0 = null;
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                _g_c.c.Save();
                var _g_q_0 = this;
                _g_j_0 = _g_c.c.CreateFragment();
                _g_o_1 = _g_q_0.LobCompressionClause(in _g_j_0);
                if (_g_o_1.MλIsFail())
                {
                    _g_c.c.Rollback();
                }
                else
                {
                    _g_c.c.Sync();
                    _g_c.c.Commit();
                    _g_p_0 = _g_o_1;
                    goto _g_22;
                }
            }
            _g_c.c.Reset(_g_j);
            goto _g_23;
            _g_22: 
            _g_c.c.SyncParent();
            return _g_p_0;
            _g_23: 
            OraColumnEncrypt _g_q_1 = null;
            OraColumnEncrypt _g_r_0 = null;
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                _g_c.c.Save();
                var _g_s_0 = this;
                _g_j_0 = _g_c.c.CreateFragment();
                _g_q_1 = _g_s_0.ColumnEncrypt(in _g_j_0);
                if (_g_q_1.MλIsFail())
                {
                    _g_c.c.Rollback();
                }
                else
                {
                    _g_c.c.Sync();
                    _g_c.c.Commit();
                    _g_r_0 = _g_q_1;
                    goto _g_24;
                }
            }
            _g_c.c.Reset(_g_j);
            goto _g_25;
            _g_24: 
            _g_c.c.SyncParent();
            // The ColumnEncrypt result is wrapped by CreateEncryptDecrypt. The DECRYPT alternative
            // below passes its bare token to the same factory name.
            return CreateEncryptDecrypt(_g_r_0);
            _g_25: 
            Zenletia.Parsers.Coco.Token _g_s_1 = null;
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                // DECRYPT alternative: one token that must be DECRYPT; anything else resets and
                // moves on.
                if (_g_c.c.MoveNext()) 
                {
                    if (_g_c.c.Value == null) {
                         // Avoid warning CS0184
                        {
                            var _g_t_0 = Tokens._DECRYPT;
                        }
                    }
                    if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._DECRYPT, this))))
                    {
                        this.MλFailed(_g_c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_g_c.c.Value);
                        _g_s_1 = _g_c.c.Value;
                        goto _g_26;
                    }
                }
            }
            _g_c.c.Reset(_g_j);
            goto _g_27;
            _g_26: 
            _g_c.c.SyncParent();
            return CreateEncryptDecrypt(_g_s_1);
            _g_27: 
            Zenletia.Parsers.Coco.Token _g_t_1 = null;
            Zenletia.Parsers.Coco.Token _g_u_0 = null;
            OraLoggingClause _g_v_0 = null;
            OraLoggingClause _g_w = null;
            // _g_x and _g_y keep backups of the logging result and the READS token, so a failed
            // optional part can be undone by copying the backup back.
            OraLoggingClause _g_x = _g_w;
            Zenletia.Parsers.Coco.Token _g_y = _g_u_0;
            if (!s.MλAlloc(ref _g_c)) goto _g_15;
            _g_j = _g_c.c.RootIndex;
            if (!_g_c.c.MoveNext()) goto _g_17;
            _g_c.c.Save();
            // Clearing bit 3 allows one NOCACHE attempt if the first token is not CACHE.
            _g_d &= ~0b__1000u;
            if (_g_c.c.Value == null) {
                 // Avoid warning CS0184
                {
                    var _g_za = Miberia.AnsiSql.Parser.Tokens._CACHE;
                }
            }
            if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CACHE, this))))
            {
                this.MλFailed(_g_c.c.Value);
                goto _g_aa;
            }
            this.MλMatched(_g_c.c.Value);
            // CACHE and NOCACHE both rejoin here, and the matched keyword is stored as the first
            // argument.
            _g_14: 
            _g_t_1 = _g_c.c.Value;
            _g_c.c.Save();
            // If no token follows the keyword, bit 2 is set so the READS step counts as already
            // skipped, and control falls through to the logging part.
            if (!_g_c.c.MoveNext()) _g_d |= 0b__100u;
            else {
                _g_d &= ~0b__100u;
                _g_y = _g_u_0;
                // READS is accepted only after CACHE. After NOCACHE, control jumps to _g_ab, which
                // skips READS.
                if (_g_t_1.kind != Miberia.AnsiSql.Parser.Tokens._CACHE) goto _g_ab;
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_ok = Miberia.AnsiSql.Parser.Tokens._READS;
                    }
                }
                if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._READS, this))))
                {
                    this.MλFailed(_g_c.c.Value);
                    goto _g_ab;
                }
                this.MλMatched(_g_c.c.Value);
                _g_u_0 = _g_c.c.Value;
            }
            // The logging clause is optional. Bit 1 is cleared here and later marks that the
            // missing-logging path has been taken.
            _g_12: 
            _g_c.c.Save();
            _g_d &= ~0b__10u;
            _g_x = _g_w;
            _g_c.c.Save();
            OraParser _g_pk = this;
            _g_j_0 = _g_c.c.CreateFragment();
            _g_v_0 = _g_pk.LoggingClause(in _g_j_0);
            if (_g_v_0.MλIsFail())
            {
                _g_c.c.Rollback();
            }
            else
            {
                _g_c.c.Sync();
                _g_c.c.Commit();
                _g_w = _g_v_0;
                goto _g_18;
            }
            // When LoggingClause fails the first time, the item still succeeds: the logging value
            // is copied back from _g_x. For example, CACHE READS followed by a token LoggingClause
            // rejects gives CreateCacheNoCacheCacheReads(CACHE, READS, null).
            _g_15: 
            if (((_g_d >> 1) & 0b__1) == 0u) {
                _g_d |= 0b__10u;
                _g_c.c.Restore();
                _g_w = _g_x;
                goto _g_18;
            }
            _g_c.c.Rollback();
            // If READS did not match and has not yet been skipped, the READS value is copied back
            // from _g_y and control goes to logging. This lets CACHE stand alone.
            _g_ab: 
            if (((_g_d >> 2) & 0b__1) == 0u) {
                _g_c.c.Restore();
                _g_d |= 0b__100u;
                _g_u_0 = _g_y;
                goto _g_12;
            }
            _g_c.c.Rollback();
            _g_c.c.Restore();
            // Entered when the first token is not CACHE. NOCACHE gets its one try here, guarded by
            // bit 3.
            _g_aa: 
            if (((_g_d >> 3) & 0b__1) == 0u) {
                _g_d |= 0b__1000u;
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_la = Miberia.AnsiSql.Parser.Tokens._NOCACHE;
                    }
                }
                if ((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOCACHE, this))) {
                    this.MλMatched(_g_c.c.Value);
                    goto _g_14;
                }
                this.MλFailed(_g_c.c.Value);
            }
            _g_c.c.Rollback();
            _g_17: 
            _g_c.c.Reset(_g_j);
            goto _g_16;
            _g_18: 
            _g_c.c.SyncParent();
            // Receives the keyword, the READS token if one matched, and the logging clause if one
            // parsed.
            return CreateCacheNoCacheCacheReads(_g_t_1, _g_u_0, _g_w);
            _g_16: 
            Zenletia.Parsers.Coco.Token _g_z_0 = null;
            // Last alternative: a single LOB token is wrapped by CreateLobAsItem.
            if (s.MλAlloc(ref _g_c)) 
            {
                _g_j = _g_c.c.RootIndex;
                if (_g_c.c.MoveNext()) 
                {
                    if (_g_c.c.Value == null) {
                         // Avoid warning CS0184
                        {
                            var _g_aa_0 = Tokens._LOB;
                        }
                    }
                    if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._LOB, this))))
                    {
                        this.MλFailed(_g_c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_g_c.c.Value);
                        _g_z_0 = _g_c.c.Value;
                        goto _g_1b;
                    }
                }
            }
            _g_c.c.Reset(_g_j);
            goto _g_1c;
            _g_1b: 
            _g_c.c.SyncParent();
            return CreateLobAsItem(_g_z_0);
            _g_1c: 
            return null;
        }
        /// <summary>
        /// Matches CHUNK, PCTVERSION or FREEPOOLS followed by an integer constant, and passes the
        /// keyword token and the integer token to CreateLobChunkPctversionFreepools. For example,
        /// CHUNK 8192 gives the CHUNK token and the 8192 token.
        /// </summary>
        protected virtual OraLobChunkPctversionFreepools LobChunkPctversionFreepools(in Fragment<Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> _g_c;
            _g_c = default;
            uint _g_d = 0;
            int _g_j = 0;
            Zenletia.Parsers.Coco.Token _g_o = null;
            Zenletia.Parsers.Coco.Token _g_p = null;
            if (!s.MλAlloc(ref _g_c)) goto _g_j_0;
            _g_j = _g_c.c.RootIndex;
            if (!_g_c.c.MoveNext()) goto _g_14;
            _g_c.c.Save();
            // Clears bits 0 and 1. Each bit guards one fallback keyword, PCTVERSION and FREEPOOLS
            // in that order.
            _g_d &= ~0b__11u;
            if (_g_c.c.Value == null) {
                 // Avoid warning CS0184
                {
                    var _g_a = Tokens._CHUNK;
                }
            }
            if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._CHUNK, this))))
            {
                this.MλFailed(_g_c.c.Value);
                goto _g_f;
            }
            this.MλMatched(_g_c.c.Value);
            _g_8: 
            _g_o = _g_c.c.Value;
            // An integer must follow the keyword. A missing or non-integer token leads through
            // Restore to the fallback keyword tests.
            if (_g_c.c.MoveNext()) 
            {
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_h = Miberia.AnsiSql.Parser.Tokens._INTCON;
                    }
                }
                if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this))))
                {
                    this.MλFailed(_g_c.c.Value);
                    goto _g_j_0;
                }
                this.MλMatched(_g_c.c.Value);
                _g_p = _g_c.c.Value;
                goto _g_10;
            }
            _g_j_0: 
            _g_c.c.Restore();
            // Example: PCTVERSION 10. CHUNK misses, bit 0 is clear, so it is set and PCTVERSION
            // matches. Control rejoins at _g_8, where 10 is matched as the integer.
            _g_f: 
            if (((_g_d >> 0) & 0b__1) == 0u) {
                _g_d |= 0b__1u;
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_l_0 = Tokens._PCTVERSION;
                    }
                }
                if ((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._PCTVERSION, this))) {
                    this.MλMatched(_g_c.c.Value);
                    goto _g_8;
                }
                this.MλFailed(_g_c.c.Value);
            }
            // FREEPOOLS is tested only after the PCTVERSION test has been passed over or has
            // failed, with bit 1 limiting it to one try.
            if (((_g_d >> 1) & 0b__1) == 0u) {
                _g_d |= 0b__10u;
                if (_g_c.c.Value == null) {
                     // Avoid warning CS0184
                    {
                        var _g_ng = Tokens._FREEPOOLS;
                    }
                }
                if ((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._FREEPOOLS, this))) {
                    this.MλMatched(_g_c.c.Value);
                    goto _g_8;
                }
                this.MλFailed(_g_c.c.Value);
            }
            // All three keywords failed, or the integer was missing after each of them. The cursor
            // rolls back and resets, and the method returns null.
            _g_c.c.Rollback();
            _g_14: 
            _g_c.c.Reset(_g_j);
            goto _g_15;
            _g_10: 
            _g_c.c.SyncParent();
            return CreateLobChunkPctversionFreepools(_g_o, _g_p);
            _g_15: 
            return null;
        }
        /// <summary>
        /// Matches RETENTION followed by an optional LobRetentionOption. For example, RETENTION
        /// followed by a token no option accepts gives CreateLobRetentionClause(RETENTION token,
        /// null).
        /// </summary>
        protected virtual OraLobRetentionClause LobRetentionClause(in Fragment<Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> _g_c;
            _g_c = default;
            uint _g_d = 0;
            int _g_j = 0;
            Zenletia.Parsers.Coco.Token _g_o = null;
            OraLobRetentionOption _g_p = null;
            OraLobRetentionOption _g_q = null;
            OraLobRetentionOption _g_r = _g_q;
            if (!s.MλAlloc(ref _g_c)) goto _g_f;
            _g_j = _g_c.c.RootIndex;
            if (!_g_c.c.MoveNext()) goto _g_12;
            if (_g_c.c.Value == null) {
                 // Avoid warning CS0184
                {
                    var _g_a = Tokens._RETENTION;
                }
            }
            // RETENTION is required and has no fallback. A mismatch resets and returns null.
            if (!((_g_c.c.Value != null) && (_g_c.c.Value.MλMatch(Tokens._RETENTION, this))))
            {
                this.MλFailed(_g_c.c.Value);
                goto _g_12;
            }
            this.MλMatched(_g_c.c.Value);
            _g_o = _g_c.c.Value;
            _g_c.c.Save();
            _g_d &= ~0b__1u;
            // _g_r keeps a backup of the option before the attempt, so a failed parse leaves the
            // option as it was.
            _g_r = _g_q;
            _g_c.c.Save();
            var _g_n = this;
            var _g_m = _g_c.c.CreateFragment();
            _g_p = _g_n.LobRetentionOption(in _g_m);
            if (_g_p.MλIsFail())
            {
                _g_c.c.Rollback();
            }
            else
            {
                _g_c.c.Sync();
                _g_c.c.Commit();
                _g_q = _g_p;
                goto _g_h;
            }
            // On the first failed option parse, bit 0 is set, Restore runs and the option is
            // copied back from the backup. The clause then succeeds, so a missing option does not
            // fail it.
            _g_f: 
            if (((_g_d >> 0) & 0b__1) == 0u) {
                _g_d |= 0b__1u;
                _g_c.c.Restore();
                _g_q = _g_r;
                goto _g_h;
            }
            _g_c.c.Rollback();
            _g_12: 
            _g_c.c.Reset(_g_j);
            goto _g_i;
            _g_h: 
            _g_c.c.SyncParent();
            // The option argument is null unless LobRetentionOption succeeded and was committed.
            return CreateLobRetentionClause(_g_o, _g_q);
            _g_i: 
            return null;
        }
    }
}
