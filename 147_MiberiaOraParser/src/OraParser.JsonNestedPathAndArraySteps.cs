/*
 * Matches a NESTED clause by recursive descent: a NESTED token, an optional PATH token, an
 * identifier, an optional comma-literal or dot/array path, any number of error behaviors, a
 * required columns clause and an optional correlation name. Each rule allocates a cursor from its
 * fragment, records its start in pos0, and hands each sub-rule a child fragment created after a
 * Save. A sub-rule that fails is answered with Rollback; one that succeeds is answered with Sync
 * and Commit. On success a rule calls SyncParent and builds its node through a Create method. On
 * failure it resets to pos0 and returns null, so the caller sees no tokens consumed. Optional
 * parts are handled by rewinding to a saved mark and retrying without them, with a bit in MλFlags
 * recording that the shorter alternative was already taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

#pragma warning disable CS0162
#pragma warning disable CS0219

namespace Miberia.Ora.Parser {
public partial class OraParser : SqlParser {
    /// <summary>
    /// Grammar: NESTED [PATH] IDENT [NestedIdentifierExt] JsonTableErrorBehavior*
    /// JSONTableColumnsClause [AsCorrelationName]. tr is not examined here and goes unchanged into
    /// CreateNestedClause. Any optional part left out is passed to CreateNestedClause as null.
    /// </summary>
    protected virtual OraNestedClause NestedClause(SqlTableReference tr, in Fragment<Token> s) {
        CursorForFragment<Token> c = default;
        // Bit 0x4 marks that the pass without PATH was taken. Bit 0x2 marks that the pass without
        // the identifier extension was taken. Bit 0x1 marks that the correlation name was dropped.
        uint MλFlags = 0u;
        int pos0 = 0;
        Token t1 = null;
        Token t2 = null;
        Token t3 = null;
        OraNestedIdentifierExt t4 = null;
        OraNestedIdentifierExt pvBinder4 = null;
        SqlJsonTableBehavior t5 = null;
        IList<SqlJsonTableBehavior> lst5 = null;
        SqlJsonTableColumnsClause t6 = null;
        SqlJsonTableColumnsClause pvBinder6 = null;
        SqlAsCorrelationName t7 = null;
        SqlAsCorrelationName pvBinder7 = null;
        // Each pvWhere value is captured before its optional part is tried, so it still holds
        // null; it is copied back when that part is dropped.
        SqlAsCorrelationName pvWhere7 = pvBinder7;
        int c_t5 = 0;
        OraNestedIdentifierExt pvWhere4 = pvBinder4;
        Token pvWhere2 = t2;
        bool matched = false;
        Fragment<Token> pvfg;
        // When the fragment cannot be allocated, nothing can match and the method returns null.
        if (!s.MλAlloc(ref c)) {
            return null;
            MλFlags |= 0x1u;
            c.c.Restore();
            pvBinder7 = pvWhere7;
            matched = true;
        } else {
            // pos0 is the root index that Reset returns to when the clause does not match.
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._NESTED_, this, default(RObjectType)) != true) 
                {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);

                    t1 = c.c.Value; 
                    // This mark sits just after NESTED. The retry without PATH rewinds here so
                    // that the same token can be read again as the identifier.
                    c.c.Save();
                    bool tryIdent;
                    // When NESTED is the last token, 0x4 is set at once so no PATH-less retry
                    // follows; the loop then cannot read an identifier and ends unmatched.
                    if (!c.c.MoveNext()) {
                        MλFlags |= 0x4u;
                        tryIdent = true;
                    } else {
                        MλFlags &= 0xFFFFFFFBu;
                        pvWhere2 = t2;
                        if (c.c.Value?.MλMatch(Tokens._PATH, this, default(RObjectType)) != true) 
                        {
                            MλFailed(c.c.Value);
                            // A token other than PATH skips the identifier on this pass. Because
                            // 0x4 is still clear, the loop then rewinds and reads that token as
                            // IDENT.
                            tryIdent = false;
                        } else {
                            MλMatched(c.c.Value);

                            t2 = c.c.Value;
                            tryIdent = true;
                        }
                    }
                    // Runs at most two passes: first with PATH consumed, then, after a failure,
                    // with PATH treated as absent and t2 put back to null.
                    for (;;) {
                        if (tryIdent && c.c.MoveNext()) {
                            if (c.c.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) != true) 
                            {
                                MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);

                                t3 = c.c.Value; 
                                // Marks the position just after IDENT, which the retry without the
                                // identifier extension rewinds to.
                                c.c.Save();
                                MλFlags &= 0xFFFFFFFDu;
                                pvWhere4 = pvBinder4;
                                c.c.Save();
                                pvfg = c.c.CreateFragment();
                                // The extension is optional; when it fails, tryColumns is false
                                // and the inner loop goes straight to its retry without it.
                                t4 = this.NestedIdentifierExt(in pvfg);
                                bool tryColumns;
                                if (FailOps.MλIsFail(t4)) {
                                    c.c.Rollback();
                                    tryColumns = false;
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    pvBinder4 = t4;
                                    tryColumns = true;
                                }
                                // Runs at most two passes: first with the extension if it matched,
                                // then once more with pvBinder4 set back to null, guarded by bit
                                // 0x2.
                                for (;;) {
                                    if (tryColumns) {
                                        // Empties the list before the error behaviors, so entries
                                        // added during a pass that was later rolled back are dropped.
                                        c_t5 = 0;
                                        MatcherOps.SetLength<SqlJsonTableBehavior>(lst5, c_t5);
                                        // Collects error behaviors until one fails. Zero behaviors
                                        // is allowed, because only the columns clause below is
                                        // required.
                                        for (;;) {
                                            c.c.Save();
                                            pvfg = c.c.CreateFragment();
                                            t5 = this.JsonTableErrorBehavior(ref pvfg);
                                            if (FailOps.MλIsFail(t5)) {
                                                c.c.Rollback();
                                                break;
                                            }
                                            c.c.Sync();
                                            c.c.Commit();
                                            MatcherOps.AddBinding<SqlJsonTableBehavior, SqlJsonTableBehavior>(ref lst5, t5);
                                            // c_t5 keeps the list count current, so the SetLength
                                            // after the loop keeps every committed behavior.
                                            c_t5 = lst5 == null ? 0 : lst5.Count;
                                        }
                                        MatcherOps.SetLength<SqlJsonTableBehavior>(lst5, c_t5);
                                        c.c.Save();
                                        pvfg = c.c.CreateFragment();
                                        // The columns clause is required. If it fails, control
                                        // falls to the 0x2 retry, then to the 0x4 retry, and after
                                        // both to an unmatched result.
                                        t6 = this.JSONTableColumnsClause(ref pvfg);
                                        if (FailOps.MλIsFail(t6)) {
                                            c.c.Rollback();
                                        } else {
                                            c.c.Sync();
                                            c.c.Commit();
                                            pvBinder6 = t6;
                                            // Marks the position after the columns clause, which
                                            // is restored when no correlation name follows.
                                            c.c.Save();
                                            MλFlags &= 0xFFFFFFFEu;
                                            pvWhere7 = pvBinder7;
                                            c.c.Save();
                                            pvfg = c.c.CreateFragment();
                                            t7 = this.AsCorrelationName(ref pvfg);
                                            if (FailOps.MλIsFail(t7)) {
                                                c.c.Rollback();
                                            } else {
                                                c.c.Sync();
                                                c.c.Commit();
                                                pvBinder7 = t7;
                                                matched = true;
                                                break;
                                            }
                                            // When AsCorrelationName fails, the cursor is restored
                                            // to just after the columns clause. The clause is then
                                            // accepted with a null correlation name taken from
                                            // pvWhere7.
                                            if ((MλFlags & 0x1u) == 0) {
                                                MλFlags |= 0x1u;
                                                c.c.Restore();
                                                pvBinder7 = pvWhere7;
                                                matched = true;
                                                break;
                                            }
                                            c.c.Rollback();
                                        }
                                    }
                                    // Reached when the columns clause failed with the extension in
                                    // place. The first time, the cursor rewinds to just after
                                    // IDENT and the rest is tried again without the extension; the
                                    // second time, it rolls back and leaves the inner loop.
                                    if ((MλFlags & 0x2u) == 0) {
                                        MλFlags |= 0x2u;
                                        c.c.Restore();
                                        pvBinder4 = pvWhere4;
                                        tryColumns = true;
                                        continue;
                                    }
                                    c.c.Rollback();
                                    break;
                                }
                            }
                        }
                        if (matched)
                            break;
                        // Example: in "NESTED x COLUMNS ...", x is not PATH, so the first pass
                        // fails. This branch rewinds to just after NESTED, and the second pass
                        // reads x as IDENT.
                        if ((MλFlags & 0x4u) == 0) {
                            c.c.Restore();
                            MλFlags |= 0x4u;
                            t2 = pvWhere2;
                            tryIdent = true;
                            continue;
                        }
                        c.c.Rollback();
                        break;
                    }
                }
            }
            // An unmatched clause rewinds to pos0, so the caller's position is unchanged.
            if (!matched)
                c.c.Reset(pos0);
        }
        if (!matched)
            return null;
        // Only a matched clause reaches SyncParent and the node builder, which receives every
        // captured token and sub-node; dropped optional parts arrive as null.
        c.c.SyncParent();
        return CreateNestedClause(tr, t1, t2, t3, pvBinder4, lst5, pvBinder6, pvBinder7);
    }
    
    /// <summary>
    /// An ordered choice: the comma-literal path is tried first, then the key sequence. The first
    /// match is returned as the shared base type, and null is returned when neither matches.
    /// </summary>
    protected virtual OraNestedIdentifierExt NestedIdentifierExt(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        int pos0 = 0;
        OraNestedIdentifierPath t1 = null;
        OraNestedIdentifierPath pvBinder = null;
        Fragment<Token> pvfg;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            c.c.Save();
            {
                pvfg = c.c.CreateFragment();
                t1 = this.NestedIdentifierPath(in pvfg);
            }
            if (FailOps.MλIsFail(t1)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                pvBinder = t1;
                c.c.SyncParent();
                return pvBinder;
            }
        }
        // Rewinds to the start, so the key sequence alternative begins at the same token the
        // comma-literal path did.
        c.c.Reset(pos0);
        OraJsonObjectKeySequence t2 = null;
        OraJsonObjectKeySequence pvBinder1 = null;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            c.c.Save();
            {
                pvfg = c.c.CreateFragment();
                t2 = this.JsonObjectKeySequence(in pvfg);
            }
            if (FailOps.MλIsFail(t2)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                pvBinder1 = t2;
                c.c.SyncParent();
                return pvBinder1;
            }
        }
        c.c.Reset(pos0);
        return null;
    }
    
    /// <summary>
    /// Matches one or more JsonObjectArray steps in a row. For example, ".a[0].b" gives two
    /// entries: a with an array step and b without. Every step must consume a DOT and an IDENT, so
    /// the loop cannot spin without consuming tokens.
    /// </summary>
    protected virtual OraJsonObjectKeySequence JsonObjectKeySequence(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        uint MλFlags = 0u;
        int pos0 = 0;
        OraJsonObjectArray t0 = null;
        IList<OraJsonObjectArray> lst1 = null;
        int c_t0 = 0;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            MλFlags &= 0xFFFFFFFEu;
            // lst1 is still null here, so c_t0 starts at 0.
            c_t0 = lst1 == null ? 0 : lst1.Count;
            for (;;){
                c.c.Save();
                {
                    Fragment<Token> pvfg = c.c.CreateFragment();
                    t0 = this.JsonObjectArray(in pvfg);
                }
                if (FailOps.MλIsFail(t0)) {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding<OraJsonObjectArray, OraJsonObjectArray>(ref lst1, t0);
                // Bit 0x1 records that at least one step matched. Without it the sequence returns
                // null, even though an empty loop consumed nothing.
                MλFlags |= 0x1u;
                c_t0 = lst1 == null ? 0 : lst1.Count;
            }
            if ((MλFlags & 0x1u) != 0) {
                MatcherOps.SetLength<OraJsonObjectArray>(lst1, c_t0);
                c.c.SyncParent();
                return CreateJsonObjectKeySequence(lst1);
            }
        }
        c.c.Reset(pos0);
        return null;
    }
    
    /// <summary>
    /// Grammar: DOT IDENT [ArrayStep]. ".a[*]" yields both tokens and an array step; ".a" yields
    /// both tokens and a null step.
    /// </summary>
    protected virtual OraJsonObjectArray JsonObjectArray(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        uint MλFlags = 0u;
        int pos0 = 0;
        Token t1 = null;
        Token t2 = null;
        OraArrayStep t3 = null;
        OraArrayStep pvBinder = null;
        OraArrayStep pvWhere = pvBinder;
        bool matched = false;
        // tryFallback is cleared once the cursor is allocated and set again only when ArrayStep
        // fails. A missing DOT or IDENT therefore leaves matched false, and the method returns
        // null.
        bool tryFallback = true;
        Fragment<Token> pvfg;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            tryFallback = false;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._DOT, this, default(RObjectType)) != true) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);

                    t1 = c.c.Value;
                    if (c.c.MoveNext()) {
                        if (c.c.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) != true) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);

                            t2 = c.c.Value; 
                            // Marks the position just after IDENT, which the fallback restores
                            // when no array step follows.
                            c.c.Save();
                            MλFlags &= 0xFFFFFFFEu;
                            pvWhere = pvBinder;
                            c.c.Save();
                            {
                                pvfg = c.c.CreateFragment();
                                t3 = this.ArrayStep(in pvfg);
                            }
                            if (FailOps.MλIsFail(t3)) {
                                c.c.Rollback();
                                tryFallback = true;
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                pvBinder = t3;
                                matched = true;
                            }
                        }
                    }
                }
            }
        }
        // On the first fallback, the cursor is restored to just after IDENT and the step is
        // accepted with pvBinder set back to the null captured in pvWhere.
        if (tryFallback) {
            if ((MλFlags & 0x1u) == 0) {
                MλFlags |= 0x1u;
                c.c.Restore();
                pvBinder = pvWhere;
                matched = true;
            } else {
                c.c.Rollback();
            }
        }
        if (!matched) {
            c.c.Reset(pos0);
            return null;
        }
        c.c.SyncParent();
        return CreateJsonObjectArray(t1, t2, pvBinder);
    }
    
    /// <summary>
    /// Grammar: LBRACK ArrayStepElement RBRACK, with all three required. A missing closing bracket
    /// resets to pos0 even though the element already committed.
    /// </summary>
    protected virtual OraArrayStep ArrayStep(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        int pos0 = 0;
        Token t1 = null;
        OraArrayStepElement t2 = null;
        OraArrayStepElement t4 = null;
        Token t5 = null;
        Fragment<Token> pvfg;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._LBRACK, this, default(RObjectType)) != true) 
                {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);

                    t1 = c.c.Value; 
                    c.c.Save();
                    {
                        pvfg = c.c.CreateFragment();
                        t2 = this.ArrayStepElement(in pvfg);
                    }
                    if (FailOps.MλIsFail(t2)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        t4 = t2;
                        if (c.c.MoveNext()) {
                            if (c.c.Value?.MλMatch(Tokens._RBRACK, this, default(RObjectType)) != true) 
                            {
                                MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);

                                t5 = c.c.Value;
                                c.c.SyncParent();
                                return CreateArrayStep(t1, t4, t5);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(pos0);
        return null;
    }
    
    /// <summary>
    /// An ordered choice: the integer sequence is tried before the TIMES pointer. The cursor is
    /// reset between the two tries, so both alternatives start at the token after LBRACK.
    /// </summary>
    protected virtual OraArrayStepElement ArrayStepElement(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        int pos0 = 0;
        OraArrayIntegerSequence t0 = null;
        OraArrayIntegerSequence pvBinder = null;
        Fragment<Token> pvfg;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            c.c.Save();
            {
                pvfg = c.c.CreateFragment();
                t0 = this.ArrayIntegerSequence(in pvfg);
            }
            if (FailOps.MλIsFail(t0)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                pvBinder = t0;
                c.c.SyncParent();
                return pvBinder;
            }
        }
        c.c.Reset(pos0);
        OraArrayStepPointer t1 = null;
        OraArrayStepPointer pvBinder1 = null;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            c.c.Save();
            {
                pvfg = c.c.CreateFragment();
                t1 = this.ArrayStepPointer(in pvfg);
            }
            if (FailOps.MλIsFail(t1)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                pvBinder1 = t1;
                c.c.SyncParent();
                return pvBinder1;
            }
        }
        c.c.Reset(pos0);
        return null;
    }
    
    /// <summary>
    /// Matches a single TIMES token, as in "[*]", and wraps it in a pointer node.
    /// </summary>
    protected virtual OraArrayStepPointer ArrayStepPointer(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        int pos0 = 0;
        Token t0 = null;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._TIMES, this, default(RObjectType)) != true) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);

                    t0 = c.c.Value; 
                    c.c.SyncParent();
                    return CreateArrayStepPointer(t0);
                }
            }
        }
        c.c.Reset(pos0);
        return null;
    }
    
    /// <summary>
    /// Delegates to the base Seq helper, with ArrayInteger as the item rule, COMMA as the
    /// separator, and the arguments false, 1 and int.MaxValue. The lst0 and sep0 lists it fills are
    /// passed together to CreateArrayIntegerSequence.
    /// </summary>
    protected virtual OraArrayIntegerSequence ArrayIntegerSequence(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        int pos0 = 0;
        IList<OraArrayInteger> lst0 = null;
        IList<Token> sep0 = null;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> pvfg = c.c.CreateFragment();
            if (!NullableFailOps.MλIsFail(base.Seq<OraArrayInteger, OraParser>(this, ref pvfg, (p, s2) =>
                            p.ArrayInteger(in s2), 
                            Tokens._COMMA, ref lst0, ref sep0, false, 1, int.MaxValue))){
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateArrayIntegerSequence(lst0, sep0);
            }
            c.c.Rollback();
        }
        c.c.Reset(pos0);
        return null;
    }
    
    /// <summary>
    /// Grammar: Expression [TO Expression]. "[0]" gives t1 = 0 with a null TO token and a null end.
    /// "[1 TO 3]" gives t1 = 1, t2 = the TO token and pvBinder1 = 3.
    /// </summary>
    protected virtual OraArrayInteger ArrayInteger(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        uint MλFlags = 0u;
        int pos0 = 0;
        SqlExpr t0 = null;
        SqlExpr t1 = null;
        Token t2 = null;
        SqlExpr t4 = null;
        SqlExpr pvBinder1 = null;
        bj<SqlExpr, Token> pvBinder = null;
        bool matched = false;
        bool tryFallback = false;
        Fragment<Token> pvfg;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            tryFallback = false;
            c.c.Save();
            {
                pvfg = c.c.CreateFragment();
                t0 = this.Expression(ref pvfg);
            }
            if (FailOps.MλIsFail(t0)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                t1 = t0;
                c.c.Save();
                // If no token follows the first expression, the single value is accepted at once
                // and flag 0x1 is set.
                if (!c.c.MoveNext()) {
                    MλFlags |= 0x1u;
                    matched = true;
                } else {
                    MλFlags &= 0xFFFFFFFEu;
                    // The bj snapshot holds the current end expression and TO token, both still
                    // null, so the fallback can put them back.
                    pvBinder = new bj<SqlExpr, Token>(pvBinder1, t2);
                    tryFallback = true;
                    if (c.c.Value?.MλMatch(Tokens._TO_, this, default(RObjectType)) != true) {
                        MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);

                        t2 = c.c.Value;
                        c.c.Save();
                        {
                            pvfg = c.c.CreateFragment();
                            t4 = this.Expression(ref pvfg);
                        }
                        if (FailOps.MλIsFail(t4)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            pvBinder1 = t4;
                            matched = true;
                            tryFallback = false;
                        }
                    }
                }
            }
        }
        // The fallback runs when a token follows the first expression but is not TO, or when TO is
        // not followed by an expression. The cursor is restored to just after the first expression
        // and the single value is accepted. In "2, 5", the first integer is 2 alone, and the comma
        // is left for the separator handling in ArrayIntegerSequence.
        if (tryFallback) {
            if ((MλFlags & 0x1u) == 0) {
                c.c.Restore();
                MλFlags |= 0x1u;
                pvBinder1 = pvBinder.expr2;
                t2 = pvBinder.tkt; 
                matched = true;
            } else {
                c.c.Rollback();
            }
        }
        if (!matched) {
            c.c.Reset(pos0);
            return null;
        }
        c.c.SyncParent();
        // t1 is the start expression. t2 is the TO token and pvBinder1 the end expression, both
        // null for a single value.
        return CreateArrayInteger(t1, t2, pvBinder1);
    }
    
    /// <summary>
    /// Grammar: COMMA followed by a literal expression, as in ", 'x'". The literal's node is kept
    /// together with the comma token.
    /// </summary>
    protected virtual OraNestedIdentifierPath NestedIdentifierPath(
        in Fragment<Token> s) {

        CursorForFragment<Token> c = default;
        int pos0 = 0;
        Token t0 = null;
        SqlExpr t1 = null;
        SqlLiteralExpr t2 = null;
        Fragment<Token> pvfg;
        if (s.MλAlloc(ref c)) {
            pos0 = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch(Tokens._COMMA, this, default(RObjectType)) != true) 
                {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);

                    t0 = c.c.Value; 
                    c.c.Save();
                    {
                        pvfg = c.c.CreateFragment();
                        t1 = this.LiteralExpression(ref pvfg);
                    }
                    if (FailOps.MλIsFail(t1)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        // LiteralExpression is typed as SqlExpr. A result that is not an
                        // SqlLiteralExpr falls through to the reset below, and the method returns
                        // null.
                        if (t1 is SqlLiteralExpr pvWhere) {
                            t2 = pvWhere;
                            c.c.SyncParent();
                            return CreateNestedIdentifierPath(t0, t2);
                        }
                    }
                }
            }
        }
        c.c.Reset(pos0);
        return null;
    }
}
}
