/*
 * Matches a handful of small SQL grammar rules: error conditions, INCLUDE/EXCLUDE NULLS, the
 * MATERIALIZED VIEW prefix, ON/OFF keywords, temporary scope, statement labels and dynamic-SQL
 * variable references. Each method allocates a cursor over its token fragment and records the
 * cursor's root index. It then tries its rule token by token with MλMatch, or by calling another
 * rule method on a child fragment. A sub-rule call is bracketed by Save, then Rollback on failure
 * or Sync and Commit on success, and a whole-rule success ends with SyncParent before a Create
 * method builds the AST node. On failure the cursor is Reset to the recorded root index and null
 * is returned, which callers test with MatcherOps.MλIsFail; MaterializedOption feeds
 * CreateMaterializedViewStart, and DynamicSqlVarRef feeds DynamicSqlVarRefExpr and
 * DynamicSqlVarRefFactor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using AST= Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<Miberia.AnsiSql.AST.SqlSource> , ISqlParser
    {
        /// <summary>
        /// Ordered choice between ErrorStateCondition and Name: the first alternative that succeeds
        /// wins, so input accepted by both becomes an SqlErrorStateCondition, never an SqlName.
        /// Returns null when neither matches.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlExceptionValue ErrorCondition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Miberia.AnsiSql.AST.SqlErrorStateCondition r0 = null;
            // Each alternative allocates its own cursor from s, and a failed first attempt is
            // Reset to its root index beforehand, so the Name attempt starts at the same place.
            if (s.MλAlloc(out c))//[114:5): ErrorStateCondition | Name
            {
                i0 = c.RootIndex;
                // Save marks the position before the sub-rule so Rollback can undo it on failure;
                // on success Sync and Commit keep the cursor's advance instead.
                c.Save();
                SqlParser _this = this;
                // The sub-rule gets a child fragment created at the current cursor position and
                // reports failure only through its return value.
                var g0 = c.CreateFragment();
                var m0_0 = _this.ErrorStateCondition(g0);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r0 = m0_0;
                    goto __block_0;
                }
            }
            c.Reset(i0);
            goto __block_1;
        // Reached only after a committed match; SyncParent is called before the result leaves the
        // method, as on every success path in this file.
        __block_0:
            c.SyncParent();
            return r0;
        __block_1:
            Miberia.AnsiSql.AST.SqlName r1 = null;
            if (s.MλAlloc(out c))//[114:5): ErrorStateCondition | Name
            {
                i0 = c.RootIndex;
                c.Save();
                SqlParser _this = this;
                var g0 = c.CreateFragment();
                // Name is called here with NamesValidation as a second argument, unlike
                // LabelNameColon, LabelTagged and DynamicSqlVarRef, which use the one-argument
                // overload.
                var m0_0 = _this.Name(g0, NamesValidation);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r1 = m0_0;
                    goto __block_2;
                }
            }
            c.Reset(i0);
            goto __block_3;
        __block_2:
            c.SyncParent();
            return r1;
        // Both alternatives failed; the default of the interface type is null.
        __block_3:
            return default(Miberia.AnsiSql.AST.ISqlExceptionValue);
        }
        /// <summary>
        /// Matches IncludeExcludeKeywords followed by the NULLS token and passes both to
        /// CreateIncludeExcludeNulls. If the keyword rule succeeds but the next token is missing or
        /// not NULLS, the cursor is Reset to its root index and null is returned, even though the
        /// keyword part had been committed.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlIncludeExcludeNulls IncludeExcludeNulls(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Miberia.AnsiSql.AST.SqlIncludeExcludeKeyword m0_0 = null;
            Miberia.AnsiSql.AST.SqlIncludeExcludeKeyword r0 = null;
            Token n0 = null;
            if (s.MλAlloc(out c))//[124:5): IncludeExcludeKeywords '<NULLS>'
            {
                i0 = c.RootIndex;
                c.Save();
                SqlParser _this = this;
                var g0 = c.CreateFragment();
                m0_0 = _this.IncludeExcludeKeywords(g0);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r0 = m0_0;
                    // MoveNext advances to the token after the keyword; when there is none,
                    // control falls through to the reset below.
                    if (c.MoveNext())
                    {
                        // The null check on c.Value comes before MλMatch, so a null entry counts
                        // as a mismatch and is reported to MλFailed like any other.
                        if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._NULLS, this, new RObjectType())))))//[126:7): NULLS
                        {
                            // MλFailed and MλMatched are called on every token test in this file,
                            // reporting the failing or the matching token respectively.
                            MλFailed(c.Value);
                            goto __block_1;
                        }
                        MλMatched(c.Value);
                        n0 = c.Value;
                        goto __block_0;
                    }
                }
            }
        __block_1:
            c.Reset(i0);
            goto __block_2;
        __block_0:
            c.SyncParent();
            return CreateIncludeExcludeNulls(r0,n0);
        __block_2:
            return null;
        }
        /// <summary>
        /// Single-token rule: succeeds only when the next token matches MATERIALIZED, and wraps
        /// that token with CreateMaterializedOption.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlMaterializedOption MaterializedOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Token r0 = null;
            if (s.MλAlloc(out c))//[176:5): MATERIALIZED
            {
                i0 = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._MATERIALIZED, this, new RObjectType())))))//[178:7): MATERIALIZED
                    {
                        MλFailed(c.Value);
                        goto __block_2;
                    }
                    MλMatched(c.Value);
                    r0 = c.Value;
                    goto __block_0;
                }
            }
        __block_2:
            c.Reset(i0);
            goto __block_1;
        __block_0:
            c.SyncParent();
            return CreateMaterializedOption(r0);
        __block_1:
            return null;
        }
        /// <summary>
        /// Parses MaterializedOption followed by VIEW; the init token comes from the caller and is
        /// not read from the fragment. The option is wrapped in a one-element start-option list and
        /// the if-not-exists argument is passed as its default value, so CreateCreateViewStart
        /// receives init, that list, the VIEW token and no IF NOT EXISTS part.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlViewStart CreateMaterializedViewStart(Token init, in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Miberia.AnsiSql.AST.SqlMaterializedOption m0_0 = null;
            Miberia.AnsiSql.AST.SqlMaterializedOption r0 = null;
            Token n0 = null;
            if (s.MλAlloc(out c))//[171:5): MaterializedOption 'VIEW'
            {
                i0 = c.RootIndex;
                c.Save();
                SqlParser _this = this;
                var g0 = c.CreateFragment();
                m0_0 = _this.MaterializedOption(g0);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r0 = m0_0;
                    if (c.MoveNext())
                    {
                        if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._VIEW, this, new RObjectType())))))//[176:7): VIEW
                        {
                            MλFailed(c.Value);
                            goto __block_1;
                        }
                        MλMatched(c.Value);
                        n0 = c.Value;
                        goto __block_0;
                    }
                }
            }
        __block_1:
            c.Reset(i0);
            goto __block_2;
        __block_0:
            c.SyncParent();
            return CreateCreateViewStart(init,new List<Miberia.AnsiSql.AST.SqlStartOption>(){r0},n0,default(Miberia.AnsiSql.AST.SqlIfNotExists));
        __block_2:
            return null;
        }
        /// <summary>
        /// Two alternatives tried in order. The first matches ON or OFF followed by a '.' token
        /// and, when it succeeds, returns null without trying the second. The second matches a bare
        /// ON or OFF and wraps it with CreateOnOffKeyword. Trace: for OFF x the first alternative
        /// fails ON, matches OFF, fails the dot test, rolls back and resets; the second then fails
        /// ON, tries OFF and returns CreateOnOffKeyword(OFF).
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlOnOffKeyword OnOffKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // ou0 records which OFF branches have been tried: bit value 1 for the first ON | OFF
            // group, 2 for the second, so each OFF branch runs at most once.
            uint ou0 = 0;
            int i0 = 0;
            if (!s.MλAlloc(out c))//[186:5): (ON | OFF) '.' | ON | OFF
            {
                goto __block_9;
            }
            i0 = c.RootIndex;
            if (!c.MoveNext())
            {
                goto __block_3;
            }
            c.Save();
            // The mask is every bit but the lowest, so this clears bit value 1 and leaves OFF
            // untried for this group.
            ou0 &= 4294967294u;
            if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._ON, this, new RObjectType())))))//[186:5): ON
            {
                MλFailed(c.Value);
                goto __block_5;
            }
            MλMatched(c.Value);
        // Shared continuation after ON or OFF matched: GetRelativeItem fetches the item at
        // relative offset 1 into q0, and only a DOT there completes this alternative.
        __block_8:
            { 
                Token q0 = null;
                // If no such item exists the if is skipped and control falls into the same Restore
                // path as a mismatched dot.
                if (MatcherOps.GetRelativeItem(ref c,1,ref q0))
                {
                    if (!(((null != q0) && (q0.MλMatch(Tokens._DOT, this, new RObjectType())))))//[186:11): '.'
                    {
                        MλFailed(q0);
                        goto __block_9;
                    }
                    else
                    {
                        MλMatched(q0);
                        goto __block_6;
                    }
                }
            }
        __block_9:
            c.Restore();
        // Entered after ON fails or after the dot check fails; ou0 == 0 means OFF has not been
        // tried yet, and setting ou0 to 1 before the test stops a second try when the dot check
        // sends control back here.
        __block_5:
            if (ou0 == 0u)
            {
                ou0 = 1u;
                if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._OFF, this, new RObjectType())))))//[186:21): OFF
                {
                    MλFailed(c.Value);
                    goto __block_12;
                }
                MλMatched(c.Value);
                goto __block_8;
            }
        // Both ON and OFF exhausted, or neither was followed by a dot: undo the Save and rewind to
        // the root index before the second alternative.
        __block_12:
            c.Rollback();
        __block_3:
            c.Reset(i0);
            goto __block_1;
        // A complete ON. or OFF. match ends here; null is returned, the same value the last
        // failure path of the method returns.
        __block_6:
            c.SyncParent();
            return null;
        // Second alternative starts from a freshly allocated cursor; n0 receives whichever of ON
        // or OFF matched.
        __block_1:
            Token n0 = null;
            if (!s.MλAlloc(out c))//[186:5): (ON | OFF) '.' | ON | OFF
            {
                goto __block_16;
            }
            i0 = c.RootIndex;
            if (!c.MoveNext())
            {
                goto __block_15;
            }
            c.Save();
            // Clears bit value 2 so this group's OFF branch is available regardless of what the
            // first alternative left in ou0.
            ou0 &= 4294967293u;
            if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._ON, this, new RObjectType())))))//[186:31): ON
            {
                MλFailed(c.Value);
                goto __block_17;
            }
            MλMatched(c.Value);
        __block_18:
            n0 = c.Value;
            goto __block_14;
        __block_17:
            if ((ou0 & 2u) == 0u)
            {
                ou0 |= 2u;
                if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._OFF, this, new RObjectType())))))//[186:41): OFF
                {
                    MλFailed(c.Value);
                    goto __block_20;
                }
                MλMatched(c.Value);
                goto __block_18;
            }
        __block_20:
            c.Rollback();
        __block_15:
            c.Reset(i0);
            goto __block_13;
        __block_16:
            c.Restore();
            goto __block_17;
        __block_14:
            c.SyncParent();
            return CreateOnOffKeyword(n0);
        __block_13:
            return null;
        }
        /// <summary>
        /// Matches an optional LOCAL or GLOBAL followed by TEMPORARY or TEMP, backtracking through
        /// the choices with the flags in ou0, and builds the node from the prefix token r2 (null
        /// when absent) and the required token r1. Traces: GLOBAL TEMP fails LOCAL, matches GLOBAL,
        /// fails TEMPORARY and matches TEMP, returning CreateTemporaryScope(GLOBAL, TEMP);
        /// TEMPORARY alone fails LOCAL and GLOBAL, sets the skip flag, restores to the start and
        /// returns CreateTemporaryScope(null, TEMPORARY).
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlTemporaryScope TemporaryScope(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // ou0 bits: value 1 means TEMP was tried, 2 means GLOBAL was tried, 4 means the
            // optional prefix is being skipped.
            uint ou0 = 0;
            int i0 = 0;
            Token r1 = null;
            Token r2 = null;
            Token n0 = null;
            // n0 keeps the null value r2 had on entry; it is copied back into r2 when the prefix
            // is skipped, discarding a LOCAL token matched on an earlier try.
            n0 = r2;
            if (!s.MλAlloc(out c))//[196:5): (LOCAL | GLOBAL)? (TEMPORARY | TEMP)
            {
                goto __block_19;
            }
            i0 = c.RootIndex;
            c.Save();
            // With no token at all, the prefix is marked skipped (bit value 4) and the required
            // part is tried directly.
            if (!c.MoveNext())
            {
                c.Restore();
                ou0 |= 4u;
                goto __block_2;
            }
            ou0 &= 4294967291u;
            n0 = r2;
            ou0 &= 4294967293u;
            if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._LOCAL, this, new RObjectType())))))//[196:13): LOCAL?
            {
                MλFailed(c.Value);
                goto __block_5;
            }
            MλMatched(c.Value);
        // LOCAL or GLOBAL matched; keep it as the prefix.
        __block_8:
            r2 = c.Value;
        // Required part: the next token must be TEMPORARY or, failing that, TEMP.
        __block_2:
            if (!c.MoveNext())
            {
                goto __block_11;
            }
            c.Save();
            // Clears bit value 1 so TEMP can be tried again each time the required part is
            // re-entered after backtracking.
            ou0 &= 4294967294u;
            if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._TEMPORARY, this, new RObjectType())))))//[196:31): TEMPORARY
            {
                MλFailed(c.Value);
                goto __block_14;
            }
            MλMatched(c.Value);
        __block_17:
            r1 = c.Value;
            goto __block_15;
        __block_14:
            if ((ou0 & 1u) == 0u)
            {
                ou0 |= 1u;
                if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._TEMP, this, new RObjectType())))))//[196:43): TEMP
                {
                    MλFailed(c.Value);
                    goto __block_18;
                }
                MλMatched(c.Value);
                goto __block_17;
            }
        __block_18:
            c.Rollback();
        // The required part failed. If the prefix is already being skipped nothing is left to try,
        // so the rule rolls back and fails; otherwise the cursor is restored to before the prefix
        // so its next choice can be tried.
        __block_11:
            if ((ou0 & 4u) != 0u)
            {
                c.Rollback();
                goto __block_12;
            }
            else
            {
                c.Restore();
            }
        // GLOBAL is tried once, after LOCAL fails or after the required part failed behind a LOCAL
        // prefix.
        __block_5:
            if ((ou0 & 2u) == 0u)
            {
                ou0 |= 2u;
                if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._GLOBAL, this, new RObjectType())))))//[196:58): GLOBAL
                {
                    MλFailed(c.Value);
                    goto __block_21;
                }
                MλMatched(c.Value);
                goto __block_8;
            }
        // Both prefix choices failed: set the skip flag, restore to before the prefix, drop any
        // prefix token and retry the required part from there; if already skipping, the rule
        // fails.
        __block_21:
            if ((ou0 & 4u) == 0u)
            {
                ou0 |= 4u;
                c.Restore();
                r2 = n0;
                goto __block_2;
            }
            else
            {
                c.Rollback();
            }
        __block_12:
            c.Reset(i0);
            goto __block_1;
        __block_19:
            c.Restore();
            goto __block_14;
        __block_15:
            c.SyncParent();
            return CreateTemporaryScope(r2,r1);
        __block_1:
            return null;
        }
        /// <summary>
        /// Matches a Name followed by ':' and passes both to CreateLabelNameColon; a Name without
        /// the colon resets the cursor and returns null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlLabelNameColon LabelNameColon(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Miberia.AnsiSql.AST.SqlName m0_0 = null;
            Miberia.AnsiSql.AST.SqlName r0 = null;
            Token n0 = null;
            if (s.MλAlloc(out c))//[317:5): Name ':'
            {
                i0 = c.RootIndex;
                c.Save();
                SqlParser _this = this;
                var g0 = c.CreateFragment();
                m0_0 = _this.Name(g0);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r0 = m0_0;
                    if (c.MoveNext())
                    {
                        if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._COLON, this, new RObjectType())))))//[317:8): ':'
                        {
                            MλFailed(c.Value);
                            goto __block_1;
                        }
                        MλMatched(c.Value);
                        n0 = c.Value;
                        goto __block_0;
                    }
                }
            }
        __block_1:
            c.Reset(i0);
            goto __block_2;
        __block_0:
            c.SyncParent();
            return CreateLabelNameColon(r0,n0);
        __block_2:
            return null;
        }
        /// <summary>
        /// Matches the five-token shape '&lt;' '&lt;' Name '&gt;' '&gt;' and hands every piece,
        /// including each angle-bracket token, to CreateLabelTagged in source order. The brackets
        /// are matched as separate LT and GT tokens, and a failure at any step resets to the root
        /// index and returns null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlLabelTagged LabelTagged(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Token r0 = null;
            Token r1 = null;
            Miberia.AnsiSql.AST.SqlName m1_0 = null;
            Miberia.AnsiSql.AST.SqlName r2 = null;
            Token r3 = null;
            Token n0 = null;
            if (s.MλAlloc(out c))//[322:16): '<' '<' Name '>' '>'
            {
                i0 = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._LT, this, new RObjectType())))))//[322:16): '<'
                    {
                        MλFailed(c.Value);
                        goto __block_1;
                    }
                    MλMatched(c.Value);
                    r0 = c.Value;
                    if (c.MoveNext())
                    {
                        if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._LT, this, new RObjectType())))))//[322:16): '<'
                        {
                            MλFailed(c.Value);
                            goto __block_1;
                        }
                        MλMatched(c.Value);
                        r1 = c.Value;
                        // If the Name sub-rule fails it is only rolled back; control falls out of
                        // the nested ifs to the reset with r2 still null.
                        c.Save();
                        SqlParser _this = this;
                        var g0 = c.CreateFragment();
                        m1_0 = _this.Name(g0);
                        if(MatcherOps.MλIsFail(m1_0))
                        {
                            c.Rollback();
                        }
                        else
                        {
                            c.Sync();
                            c.Commit();
                            r2 = m1_0;
                            if (c.MoveNext())
                            {
                                if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._GT, this, new RObjectType())))))//[322:23): '>'
                                {
                                    MλFailed(c.Value);
                                    goto __block_1;
                                }
                                MλMatched(c.Value);
                                r3 = c.Value;
                                if (c.MoveNext())
                                {
                                    if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._GT, this, new RObjectType())))))//[322:23): '>'
                                    {
                                        MλFailed(c.Value);
                                        goto __block_1;
                                    }
                                    MλMatched(c.Value);
                                    n0 = c.Value;
                                    goto __block_0;
                                }
                            }
                        }
                    }
                }
            }
        __block_1:
            c.Reset(i0);
            goto __block_2;
        __block_0:
            c.SyncParent();
            return CreateLabelTagged(r0,r1,r2,r3,n0);
        __block_2:
            return null;
        }
        /// <summary>
        /// Same '&lt;' '&lt;' Name '&gt;' '&gt;' shape as LabelTagged, built with
        /// CreateDynamicSqlVarRef, but accepted only while IsDynamicSqlContext is true.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDynamicSqlVarRef DynamicSqlVarRef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Token r0 = null;
            Token r1 = null;
            Miberia.AnsiSql.AST.SqlName m1_0 = null;
            Miberia.AnsiSql.AST.SqlName r2 = null;
            Token r3 = null;
            Token n0 = null;
            // Outside a dynamic SQL context the rule returns null before a cursor is allocated, so
            // nothing in the fragment is examined.
            if (!IsDynamicSqlContext)
            {
                goto __block_2;
            }
            if (s.MλAlloc(out c))//[338:16): '<' '<' Name '>' '>'
            {
                i0 = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._LT, this, new RObjectType())))))//[338:16): '<'
                    {
                        MλFailed(c.Value);
                        goto __block_1;
                    }
                    MλMatched(c.Value);
                    r0 = c.Value;
                    if (c.MoveNext())
                    {
                        if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._LT, this, new RObjectType())))))//[338:16): '<'
                        {
                            MλFailed(c.Value);
                            goto __block_1;
                        }
                        MλMatched(c.Value);
                        r1 = c.Value;
                        c.Save();
                        SqlParser _this = this;
                        var g0 = c.CreateFragment();
                        m1_0 = _this.Name(g0);
                        if(MatcherOps.MλIsFail(m1_0))
                        {
                            c.Rollback();
                        }
                        else
                        {
                            c.Sync();
                            c.Commit();
                            r2 = m1_0;
                            if (c.MoveNext())
                            {
                                if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._GT, this, new RObjectType())))))//[338:23): '>'
                                {
                                    MλFailed(c.Value);
                                    goto __block_1;
                                }
                                MλMatched(c.Value);
                                r3 = c.Value;
                                if (c.MoveNext())
                                {
                                    if (!(((null != c.Value) && (c.Value.MλMatch(Tokens._GT, this, new RObjectType())))))//[338:23): '>'
                                    {
                                        MλFailed(c.Value);
                                        goto __block_1;
                                    }
                                    MλMatched(c.Value);
                                    n0 = c.Value;
                                    goto __block_0;
                                }
                            }
                        }
                    }
                }
            }
        __block_1:
            c.Reset(i0);
            goto __block_2;
        __block_0:
            c.SyncParent();
            return CreateDynamicSqlVarRef(r0,r1,r2,r3,n0);
        __block_2:
            return null;
        }
        /// <summary>
        /// Succeeds exactly when DynamicSqlVarRef does and wraps its node with
        /// CreateDynamicSqlVarRefExpr, so it also returns null outside a dynamic SQL context.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDynamicSqlVarRefExpr DynamicSqlVarRefExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Miberia.AnsiSql.AST.SqlDynamicSqlVarRef r0 = null;
            if (s.MλAlloc(out c))//[344:7): DynamicSqlVarRef
            {
                i0 = c.RootIndex;
                c.Save();
                SqlParser _this = this;
                var g0 = c.CreateFragment();
                var m0_0 = _this.DynamicSqlVarRef(g0);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r0 = m0_0;
                    goto __block_0;
                }
            }
            c.Reset(i0);
            goto __block_1;
        __block_0:
            c.SyncParent();
            return CreateDynamicSqlVarRefExpr(r0);
        __block_1:
            return null;
        }
        /// <summary>
        /// A DynamicSqlVarRef optionally followed by table-factor options from
        /// SeqTableFactorOption. The option list comes back through an out parameter; a failed
        /// option parse is rolled back but does not fail the rule.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDynamicSqlVarRefFactor DynamicSqlVarRefFactor(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            int i0 = 0;
            Miberia.AnsiSql.AST.SqlDynamicSqlVarRef m0_0 = null;
            Miberia.AnsiSql.AST.SqlDynamicSqlVarRef r0 = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> r1 = null;
            if (s.MλAlloc(out c))//[320:5): DynamicSqlVarRef SeqTableFactorOption?
            {
                i0 = c.RootIndex;
                c.Save();
                SqlParser _this = this;
                var g0 = c.CreateFragment();
                m0_0 = _this.DynamicSqlVarRef(g0);
                if(MatcherOps.MλIsFail(m0_0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    r0 = m0_0;
                    {
                        c.Save();
                        g0 = c.CreateFragment();
                        // SeqTableFactorOption reports success through its return value and fills
                        // r1 through out.
                        if(!MatcherOps.MλIsFail(_this.SeqTableFactorOption(g0,out r1)))
                        {
                            c.Sync();
                            c.Commit();
                            goto __block_0;
                        }
                        else
                        {
                            c.Rollback();
                            // r1 is cleared after rollback so an out value written by the failed
                            // attempt does not reach CreateDynamicSqlVarRefFactor; null means no
                            // options.
                            r1 = null;
                            goto __block_0;
                        }
                    }
                }
            }
            // Reached only when DynamicSqlVarRef fails, since both branches of the option check
            // jump to __block_0.
            c.Reset(i0);
            goto __block_1;
        __block_0:
            c.SyncParent();
            return CreateDynamicSqlVarRefFactor(r0,r1);
        __block_1:
            return null;
        }
    }
}
