/*
 * Recognizes three SQL constructs from a token fragment: period keywords following a token passed
 * in as tkon, an ERROR TABLE clause, and a CONSTRAINT ... AS clause whose option is either VALUES
 * or FUNCTION. Each parse method allocates a cursor over its fragment, records the root index, and
 * walks the tokens, reporting every keyword check to MλMatched or MλFailed. Sub-rules run on child
 * fragments between a Save and either a Rollback on failure or a Sync plus Commit on success. On
 * success a method calls SyncParent and builds its node through a Create factory; when matching
 * fails it mostly resets to the recorded index and returns null, so a caller's next alternative
 * starts at the same token. AlterConstraint calls AlterOption, which tries AlterValues (items from
 * AlterValuesExpression) and then AlterFunction.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using FailTestOps=Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTestOps=Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Miberia.T12Data.Sql.Ast;
using static Miberia.T12Data.Sql.Parser.Tokens;
using static Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.T12Data.Sql.Parser 
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Matches the period keywords after tkon in this order: OVERLAPS, MEETS OR OVERLAPS, then
        /// OVERLAPS OR MEETS. The first alternative that matches is returned. The bare OVERLAPS
        /// form consumes one token and is passed over when OR MEETS follows it. Returns null
        /// when none matches.
        /// </summary>
        protected virtual TdOnOverlapsValues OnOverlapsValues(Token tkon, in Fragment<Token> s) 
        {
            // A single cursor serves all three alternatives, re-allocated from s at the start of
            // each one.
            var cur1 = default(CursorForFragment<Token>);
            int rp1 = 0;
            Token token;
            Token tkoverlaps = null;
            if (s.MλAlloc(ref cur1)) {
                // rp1 is the position that Reset goes back to if this alternative fails.
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    // A null token counts as a mismatch and is reported through MλFailed just like
                    // a wrong keyword.
                    if (token is null || !token.MλMatch<RObjectType>(_OVERLAPS,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkoverlaps = cur1.c.Value;
                        // OVERLAPS followed by OR MEETS is left to the third alternative.
                        cur1.c.Save();
                        // This looks ahead without building anything. For OVERLAPS OR MEETS, both
                        // extra MoveNext calls succeed and both matches hold, so orMeets is true.
                        // For OVERLAPS OR X, the MEETS check fails and orMeets is false. If the
                        // input ends after OVERLAPS, the first MoveNext fails and orMeets is
                        // false.
                        bool orMeets = cur1.c.MoveNext() && cur1.c.Value is Token tkor0 && tkor0.MλMatch<RObjectType>(_OR,this,default(RObjectType))
                            && cur1.c.MoveNext() && cur1.c.Value is Token tkmeets0 && tkmeets0.MλMatch<RObjectType>(_MEETS,this,default(RObjectType));
                        // Restore moves the cursor back to the save point taken just after
                        // OVERLAPS, whatever the peek found, so in OVERLAPS OR X the OR is left
                        // for the caller.
                        cur1.c.Restore();
                        cur1.c.Rollback();
                        // When orMeets is true, control falls through to the Reset below. The
                        // MEETS alternative then fails on its first token, and the third
                        // alternative matches all three tokens.
                        if (!orMeets) {
                            cur1.c.SyncParent();
                            return CreateTdOnOverlaps(tkon,tkoverlaps);
                        }
                    }
                }
            }
            // Rewinding to rp1 makes the MEETS OR OVERLAPS attempt start at the same token as the
            // first attempt.
            cur1.c.Reset(rp1);
            Token tkmeets = null;
            Token tkor = null;
            Token tkoverlaps2 = null;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(_MEETS,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkmeets = cur1.c.Value;
                        if (cur1.c.MoveNext()) {
                            token = cur1.c.Value;
                            if (token is null || !token.MλMatch<RObjectType>(_OR,this,default(RObjectType))) {
                                MλFailed(cur1.c.Value);
                            } else {
                                MλMatched(cur1.c.Value);
                                tkor = cur1.c.Value;
                                if (cur1.c.MoveNext()) {
                                    token = cur1.c.Value;
                                    if (token is null || !token.MλMatch<RObjectType>(_OVERLAPS,this,default(RObjectType))) {
                                        MλFailed(cur1.c.Value);
                                    } else {
                                        MλMatched(cur1.c.Value);
                                        tkoverlaps2 = cur1.c.Value;
                                        cur1.c.SyncParent();
                                        // All three matched tokens go into the node in input
                                        // order, together with tkon.
                                        return CreateTdOnMeetsOrOverlaps(tkon,tkmeets,tkor,tkoverlaps2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Rewind again so the OVERLAPS OR MEETS attempt reads from the first token.
            cur1.c.Reset(rp1);
            Token tkoverlaps3 = null;
            Token tkor2 = null;
            Token tkmeets2 = null;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(_OVERLAPS,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkoverlaps3 = cur1.c.Value;
                        if (cur1.c.MoveNext()) {
                            token = cur1.c.Value;
                            if (token is null || !token.MλMatch<RObjectType>(_OR,this,default(RObjectType))) {
                                MλFailed(cur1.c.Value);
                            } else {
                                MλMatched(cur1.c.Value);
                                tkor2 = cur1.c.Value;
                                if (cur1.c.MoveNext()) {
                                    token = cur1.c.Value;
                                    if (token is null || !token.MλMatch<RObjectType>(_MEETS,this,default(RObjectType))) {
                                        MλFailed(cur1.c.Value);
                                    } else {
                                        MλMatched(cur1.c.Value);
                                        tkmeets2 = cur1.c.Value;
                                        cur1.c.SyncParent();
                                        return CreateTdOnOverlapsOnMeets(tkon,tkoverlaps3,tkor2,tkmeets2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // No alternative matched. The cursor is back at the start, and null tells the caller
            // nothing was consumed.
            cur1.c.Reset(rp1);
            return null;
        }
        /// <summary>
        /// Parses ERROR TABLE [name] FOR name [NO RLS] after the caller's token ct, which is passed
        /// through to the node. The first name and the NO RLS tail are optional, and a two-pass
        /// loop plus save points handle them.
        /// </summary>
        protected virtual TdCreateErrorTable CreateErrorTable(Token ct, in Fragment<Token> s) 
        {
            var cur1 = default(CursorForFragment<Token>);
            // Bit 1u is set once the optional NO RLS tail has been settled. Bit 2u is set once the
            // second pass, the one without a first name, has been used.
            uint mark = 0u;
            int rp1 = 0;
            Token token;
            Token tkerror = null;
            Token tktable = null;
            SqlName name = null;
            SqlName name3c = null;
            Token tkfor = null;
            SqlName name2 = null;
            SqlName name2b = null;
            Token tkno2 = null;
            Token tkrls = null;
            // savedRls and savedNo keep the values tkrls and tkno2 held before NO RLS was tried,
            // so a partial match such as NO alone can be undone.
            Token savedRls = null;
            Token savedNo = null;
            // name3b keeps the first-name value from before any name was read, and the second pass
            // puts it back into name3c.
            SqlName name3b = name3c;
            Fragment<Token> sf;
            bool success = false;
            // If the cursor can't be allocated, every local still holds its initial null. The node
            // built here therefore carries ct and nulls, not a null result.
            if (!s.MλAlloc(ref cur1)) {
                cur1.c.Restore();
                mark |= 1u;
                tkrls = savedRls;
                tkno2 = savedNo;
                cur1.c.SyncParent();
                return CreateCreateErrorTable(ct,tkerror,tktable,name3c,tkfor,name2b,tkno2,tkrls);
            }
            rp1 = cur1.c.RootIndex;
            if (cur1.c.MoveNext()) {
                token = cur1.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(_ERROR,this,default(RObjectType))) {
                    MλFailed(cur1.c.Value);
                } else {
                    MλMatched(cur1.c.Value);
                    tkerror = cur1.c.Value;
                    if (cur1.c.MoveNext()) {
                        token = cur1.c.Value;
                        if (token is null || !token.MλMatch<RObjectType>(_TABLE,this,default(RObjectType))) {
                            MλFailed(cur1.c.Value);
                        } else {
                            MλMatched(cur1.c.Value);
                            tktable = cur1.c.Value;
                            // This save point, taken right after TABLE, is where the second pass
                            // restores to.
                            cur1.c.Save();
                            mark &= ~2u;
                            name3b = name3c;
                            cur1.c.Save();
                            sf = cur1.c.CreateFragment();
                            name = Name(ref sf);
                            bool tryFor;
                            // Without a first name the first pass can't go on. With tryFor false
                            // the loop body skips straight to the retry that omits the name.
                            if (FailTestOps.MλIsFail(name)) {
                                cur1.c.Rollback();
                                tryFor = false;
                            } else {
                                cur1.c.Sync();
                                cur1.c.Commit();
                                name3c = name;
                                tryFor = true;
                            }
                            // The loop runs at most two passes: first with the name read after
                            // TABLE, then with no name.
                            while (true) {
                                // Example: for ERROR TABLE e FOR t NO RLS, pass one reads e,
                                // matches FOR, reads t into name2b, and then matches NO and RLS.
                                // The node gets name3c = e, name2b = t, and both tail tokens.
                                if (tryFor && cur1.c.MoveNext()) {
                                    token = cur1.c.Value;
                                    if (token is null || !token.MλMatch<RObjectType>(_FOR,this,default(RObjectType))) {
                                        MλFailed(cur1.c.Value);
                                    } else {
                                        MλMatched(cur1.c.Value);
                                        tkfor = cur1.c.Value;
                                        cur1.c.Save();
                                        sf = cur1.c.CreateFragment();
                                        name2 = Name(ref sf);
                                        // If no name follows FOR, success stays false and the loop
                                        // moves on to its retry check.
                                        if (FailTestOps.MλIsFail(name2)) {
                                            cur1.c.Rollback();
                                        } else {
                                            cur1.c.Sync();
                                            cur1.c.Commit();
                                            name2b = name2;
                                            cur1.c.Save();
                                            // If the input ends right after the second name, the
                                            // tail is absent and the clause is complete as it
                                            // stands.
                                            if (!cur1.c.MoveNext()) {
                                                mark |= 1u;
                                                success = true;
                                            } else {
                                                mark &= ~1u;
                                                // Snapshot the tail tokens before NO is tried, so a
                                                // failed tail can restore them.
                                                savedRls = tkrls;
                                                savedNo = tkno2;
                                                token = cur1.c.Value;
                                                if (token is null || !token.MλMatch<RObjectType>(_NO,this,default(RObjectType))) {
                                                    MλFailed(cur1.c.Value);
                                                } else {
                                                    MλMatched(cur1.c.Value);
                                                    tkno2 = cur1.c.Value;
                                                    if (cur1.c.MoveNext()) {
                                                        token = cur1.c.Value;
                                                        if (token is null || !token.MλMatch<RObjectType>(_RLS,this,default(RObjectType))) {
                                                            MλFailed(cur1.c.Value);
                                                        } else {
                                                            MλMatched(cur1.c.Value);
                                                            tkrls = cur1.c.Value;
                                                            success = true;
                                                        }
                                                    }
                                                }
                                                // Example: ERROR TABLE e FOR t NO followed by
                                                // something other than RLS. tkno2 has been set, but
                                                // success is still false here.
                                                if (!success) {
                                                    if ((mark & 1u) == 0u) {
                                                        // Since NO RLS is optional, the cursor returns to
                                                        // the save point after the second name. NO is left
                                                        // unconsumed, both tail tokens go back to their
                                                        // saved values, and the clause still succeeds.
                                                        cur1.c.Restore();
                                                        mark |= 1u;
                                                        tkrls = savedRls;
                                                        tkno2 = savedNo;
                                                        success = true;
                                                    } else {
                                                        cur1.c.Rollback();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // A match from either pass ends the loop and leads to building the
                                // node.
                                if (success) break;
                                // Second pass: go back to just after TABLE, drop any first name,
                                // and expect FOR at once. Example: ERROR TABLE FOR t succeeds here
                                // with name3c null if Name failed on FOR in pass one.
                                if ((mark & 2u) == 0u) {
                                    mark |= 2u;
                                    cur1.c.Restore();
                                    name3c = name3b;
                                    tryFor = true;
                                } else {
                                    // Both passes failed, so the clause doesn't match and the loop
                                    // stops.
                                    cur1.c.Rollback();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // tkfor, name2b and the tail tokens come from whichever pass succeeded. name3c is null
            // after a second-pass match.
            if (success) {
                cur1.c.SyncParent();
                return CreateCreateErrorTable(ct,tkerror,tktable,name3c,tkfor,name2b,tkno2,tkrls);
            }
            // No pass matched, so the cursor returns to the start and the caller gets null.
            cur1.c.Reset(rp1);
            return null;
        }
        /// <summary>
        /// Parses CONSTRAINT name AS [option] after the caller's alter token. The option after AS
        /// is optional; if it is missing, the node is built with a null option.
        /// </summary>
        protected TdAlterConstraint AlterConstraint(Token alter, in Fragment<Token> s) 
        {
            var cur1 = default(CursorForFragment<Token>);
            // Bit 1u marks that the fallback without an option has been taken.
            uint mark2 = 0u;
            int rp1 = 0;
            Token token;
            Token tkconstraint = null;
            SqlName name = null;
            SqlName name2 = null;
            Token tkas = null;
            TdAlterOption tdalteroption = null;
            TdAlterOption altob3 = null;
            // altob4 keeps the option value from before AlterOption was tried, which is null, and
            // the fallback restores it.
            TdAlterOption altob4 = altob3;
            Fragment<Token> sf;
            bool optionFailed = false;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(_CONSTRAINT,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkconstraint = cur1.c.Value;
                        cur1.c.Save();
                        sf = cur1.c.CreateFragment();
                        name = Name(ref sf);
                        if (FailTestOps.MλIsFail(name)) {
                            cur1.c.Rollback();
                        } else {
                            cur1.c.Sync();
                            cur1.c.Commit();
                            name2 = name;
                            if (cur1.c.MoveNext()) {
                                token = cur1.c.Value;
                                if (token is null || !token.MλMatch<RObjectType>(_AS,this,default(RObjectType))) {
                                    MλFailed(cur1.c.Value);
                                } else {
                                    MλMatched(cur1.c.Value);
                                    tkas = cur1.c.Value;
                                    // This save point after AS is what the fallback restores to
                                    // when no option parses.
                                    cur1.c.Save();
                                    mark2 &= ~1u;
                                    altob4 = altob3;
                                    cur1.c.Save();
                                    sf = cur1.c.CreateFragment();
                                    // AlterOption tries the VALUES form first and then the
                                    // FUNCTION form.
                                    tdalteroption = AlterOption(in sf);
                                    if (FailTestOps.MλIsFail(tdalteroption)) {
                                        cur1.c.Rollback();
                                        optionFailed = true;
                                    } else {
                                        cur1.c.Sync();
                                        cur1.c.Commit();
                                        altob3 = tdalteroption;
                                        cur1.c.SyncParent();
                                        return CreateAlterConstraint(alter,tkconstraint,name2,tkas,altob3);
                                    }
                                }
                            }
                        }
                    }
                }
            } else {
                // Failed allocation also takes the fallback, so the node is built from alter with
                // every other part null.
                optionFailed = true;
            }
            // optionFailed is only set when allocation fails or AlterOption fails. A miss on
            // CONSTRAINT, the name or AS leaves it false, and the method returns null.
            if (optionFailed) {
                if ((mark2 & 1u) == 0u) {
                    mark2 |= 1u;
                    // Example: CONSTRAINT c AS followed by a token that starts neither option. The
                    // cursor goes back to just after AS, and the node gets name c, the AS token
                    // and a null option.
                    cur1.c.Restore();
                    altob3 = altob4;
                    cur1.c.SyncParent();
                    return CreateAlterConstraint(alter,tkconstraint,name2,tkas,altob3);
                }
                cur1.c.Rollback();
            }
            cur1.c.Reset(rp1);
            return null;
        }
        /// <summary>
        /// Ordered choice between the two option forms: the first one that parses is returned as
        /// is, and null comes back only if both fail.
        /// </summary>
        protected TdAlterOption AlterOption(in Fragment<Token> s) 
        {
            var cur1 = default(CursorForFragment<Token>);
            int rp1 = 0;
            TdAlterOption tdalteroption = null;
            TdAlterOption tdalteroption2 = null;
            Fragment<Token> sf;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                cur1.c.Save();
                sf = cur1.c.CreateFragment();
                // The VALUES form is tried in its own child fragment, so a failure rolls back
                // without moving this cursor.
                tdalteroption = AlterValues(in sf);
                if (FailTestOps.MλIsFail(tdalteroption)) {
                    cur1.c.Rollback();
                } else {
                    cur1.c.Sync();
                    cur1.c.Commit();
                    tdalteroption2 = tdalteroption;
                    cur1.c.SyncParent();
                    return tdalteroption2;
                }
            }
            // Rewind so the FUNCTION form sees the same first token the VALUES attempt saw.
            cur1.c.Reset(rp1);
            TdAlterOption tdalteroption3 = null;
            TdAlterOption tdalteroption4 = null;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                cur1.c.Save();
                sf = cur1.c.CreateFragment();
                tdalteroption3 = AlterFunction(in sf);
                if (FailTestOps.MλIsFail(tdalteroption3)) {
                    cur1.c.Rollback();
                } else {
                    cur1.c.Sync();
                    cur1.c.Commit();
                    tdalteroption4 = tdalteroption3;
                    cur1.c.SyncParent();
                    return tdalteroption4;
                }
            }
            cur1.c.Reset(rp1);
            return null;
        }
        /// <summary>
        /// Parses VALUES ( items ) with comma-separated AlterValuesExpression items. Every keyword
        /// and both parentheses are required.
        /// </summary>
        protected TdAlterOption AlterValues(in Fragment<Token> s) 
        {
            var cur1 = default(CursorForFragment<Token>);
            int rp1 = 0;
            Token token;
            Token tkvalues = null;
            Token tklpar = null;
            IList<TdAlterValuesExpression> ex = null;
            IList<Token> tkcommas = null;
            Token tkrpar = null;
            Fragment<Token> sf;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(_VALUES,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkvalues = cur1.c.Value;
                        if (cur1.c.MoveNext()) {
                            token = cur1.c.Value;
                            if (token is null || !token.MλMatch<RObjectType>(_LPAR,this,default(RObjectType))) {
                                MλFailed(cur1.c.Value);
                            } else {
                                MλMatched(cur1.c.Value);
                                tklpar = cur1.c.Value;
                                cur1.c.Save();
                                sf = cur1.c.CreateFragment();
                                // Seq parses the items with AlterValuesExpression and _COMMA,
                                // filling ex and tkcommas through ref. Both lists go unchanged to
                                // CreateAlterValues. A failed Seq rolls back, and the whole rule
                                // then returns null.
                                if (NullableFailTestOps.MλIsFail<bool>(base.Seq<TdAlterValuesExpression,TdParser>(this,ref sf,(p,s2)=>p.AlterValuesExpression(in s2),_COMMA,ref ex,ref tkcommas,false,0,int.MaxValue))) {
                                    cur1.c.Rollback();
                                } else {
                                    cur1.c.Sync();
                                    cur1.c.Commit();
                                    // The closing RPAR is required. Without it, Reset below undoes
                                    // VALUES, LPAR and the items.
                                    if (cur1.c.MoveNext()) {
                                        token = cur1.c.Value;
                                        if (token is null || !token.MλMatch<RObjectType>(_RPAR,this,default(RObjectType))) {
                                            MλFailed(cur1.c.Value);
                                        } else {
                                            MλMatched(cur1.c.Value);
                                            tkrpar = cur1.c.Value;
                                            cur1.c.SyncParent();
                                            return CreateAlterValues(tkvalues,tklpar,ex,tkcommas,tkrpar);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cur1.c.Reset(rp1);
            return null;
        }
        /// <summary>
        /// Parses a pair of expressions joined by COLON. Both expressions are required. For a : b,
        /// expr2 is a and expr3 is b; a alone, or a : with nothing parsable after it, yields null.
        /// </summary>
        protected TdAlterValuesExpression AlterValuesExpression(in Fragment<Token> s) 
        {
            var cur1 = default(CursorForFragment<Token>);
            int rp1 = 0;
            Token token;
            SqlExpr expr = null;
            SqlExpr expr2 = null;
            Token tkcolon = null;
            SqlExpr expr2b = null;
            SqlExpr expr3 = null;
            Fragment<Token> sf;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                cur1.c.Save();
                sf = cur1.c.CreateFragment();
                expr = Expression(ref sf);
                if (FailTestOps.MλIsFail(expr)) {
                    cur1.c.Rollback();
                } else {
                    cur1.c.Sync();
                    cur1.c.Commit();
                    expr2 = expr;
                    // After the first expression, the next token must be the colon. Otherwise the
                    // whole pair fails, and Reset undoes the first expression too.
                    if (cur1.c.MoveNext()) {
                        token = cur1.c.Value;
                        if (token is null || !token.MλMatch<RObjectType>(_COLON,this,default(RObjectType))) {
                            MλFailed(cur1.c.Value);
                        } else {
                            MλMatched(cur1.c.Value);
                            tkcolon = cur1.c.Value;
                            cur1.c.Save();
                            sf = cur1.c.CreateFragment();
                            expr2b = Expression(ref sf);
                            if (FailTestOps.MλIsFail(expr2b)) {
                                cur1.c.Rollback();
                            } else {
                                cur1.c.Sync();
                                cur1.c.Commit();
                                expr3 = expr2b;
                                cur1.c.SyncParent();
                                return CreateAlterValuesExpression(expr2,tkcolon,expr3);
                            }
                        }
                    }
                }
            }
            cur1.c.Reset(rp1);
            return null;
        }
        /// <summary>
        /// Both alternatives start with the FUNCTION keyword and pass it to a sub-rule: first the
        /// drop form, then the add-and-replace form. The first sub-rule result that succeeds is
        /// returned as the option.
        /// </summary>
        protected TdAlterOption AlterFunction(in Fragment<Token> s) 
        {
            var cur1 = default(CursorForFragment<Token>);
            int rp1 = 0;
            Token token;
            Token tkfunction = null;
            TdAlterFunctionAction tdalterfunctionaction = null;
            TdAlterFunctionAction tdalterfunctionaction2 = null;
            Fragment<Token> sf;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(_FUNCTION,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkfunction = cur1.c.Value;
                        cur1.c.Save();
                        // The FUNCTION token goes to the sub-rule, which builds the returned
                        // action. No node is created in this method.
                        Token altb = tkfunction;
                        sf = cur1.c.CreateFragment();
                        tdalterfunctionaction = AlterFunctionDrop(altb,in sf);
                        if (FailTestOps.MλIsFail(tdalterfunctionaction)) {
                            cur1.c.Rollback();
                        } else {
                            cur1.c.Sync();
                            cur1.c.Commit();
                            tdalterfunctionaction2 = tdalterfunctionaction;
                            cur1.c.SyncParent();
                            return tdalterfunctionaction2;
                        }
                    }
                }
            }
            // Rewinding puts FUNCTION back, so the second alternative matches it again before
            // handing it to AlterFunctionAddAndReplace.
            cur1.c.Reset(rp1);
            Token tkfunction2 = null;
            TdAlterFunctionAction tdalterfunctionaction3 = null;
            TdAlterFunctionAction tdalterfunctionaction4 = null;
            if (s.MλAlloc(ref cur1)) {
                rp1 = cur1.c.RootIndex;
                if (cur1.c.MoveNext()) {
                    token = cur1.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(_FUNCTION,this,default(RObjectType))) {
                        MλFailed(cur1.c.Value);
                    } else {
                        MλMatched(cur1.c.Value);
                        tkfunction2 = cur1.c.Value;
                        cur1.c.Save();
                        Token altb2 = tkfunction2;
                        sf = cur1.c.CreateFragment();
                        tdalterfunctionaction3 = AlterFunctionAddAndReplace(altb2,in sf);
                        if (FailTestOps.MλIsFail(tdalterfunctionaction3)) {
                            cur1.c.Rollback();
                        } else {
                            cur1.c.Sync();
                            cur1.c.Commit();
                            tdalterfunctionaction4 = tdalterfunctionaction3;
                            cur1.c.SyncParent();
                            return tdalterfunctionaction4;
                        }
                    }
                }
            }
            // Neither function form matched, so the cursor returns to the start and null tells
            // AlterOption that this choice failed.
            cur1.c.Reset(rp1);
            return null;
        }
    }
}
