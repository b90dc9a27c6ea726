/*
 * Parses one importing option from a token fragment by trying a fixed list of alternatives in
 * order, and returns the node built by the first alternative that fully matches, or null when none
 * does. Most alternatives start with an option keyword, sometimes with two accepted spellings. The
 * keyword is followed by one value token from a small set, by a literal expression, by a Name, or
 * by nothing. The last two alternatives take a parenthesised partition argument or a bare function
 * expression. Each alternative allocates a cursor from the fragment, records its root index and
 * rewinds to that index when it fails, so the next alternative starts at the same token. The
 * locals bits0, bits1 and bits2 form one flag set: each choice among spellings owns distinct bits,
 * clears them on entry and sets a bit before testing that spelling, so looping back into a choice
 * never retests a spelling.
 */
#pragma warning disable IDE0051, CS0219

namespace Miberia.DB2.Sql.Parser {
    #line default
    using System;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using System.Linq.Expressions;
    using Object = System.Object;
    using Value = string;
    using Reference = string;
    
    using Miberia.DB2.Sql.Ast;
    using System.Collections.Immutable;



    using System.Diagnostics.CodeAnalysis;

    #line default
     
    public partial class Db2Parser: Miberia.AnsiSql.Parser.SqlParser {
        /// <summary>
        /// Returns the result of a Create call for the first alternative that succeeds, or null.
        /// Alternatives are tried from top to bottom and the first success returns at once, so
        /// order settles overlaps. Any keyword alternative that matches returns before the
        /// function-expression fallback at the end is reached. Spellings that several options
        /// share, such as INTERNAL, GZIP, LZ4 and YES, are only tested after the keyword of the
        /// option that lists them. Every success path calls SyncParent on the inner cursor just
        /// before the node is built.
        /// </summary>
        protected virtual Db2ImportingOption ImportingOption(in Fragment<Token> s) {
            // Cursor handle that MλAlloc reassigns through its out parameter at the start of each
            // alternative. All matching goes through the inner cursor c.c. After each MoveNext,
            // its Value is the token under test, and that token is what is handed to MλMatched or
            // MλFailed.
            CursorForFragment<Token> c;
            // Root index captured right after each allocation. Every failing alternative passes it
            // to Reset, so the next alternative begins at the token where this one began, not at
            // the point where the failed attempt stopped.
            int index = 0;
            // Flag bits for the spelling choices. A set bit means that spelling has already been
            // tested in the current entry into its choice. Each choice uses different bits: 0x1
            // guards BOOLEAN_STYLE, 0x2 and 0x4 guard NO and LZ4 after COMPRESS, and the bits
            // continue upward through the later options. The word is full by the INCLUDEHIDDEN
            // alternative.
            uint bits0 = 0;
            // Continues the flags once bits0 has used all 32 bits. The INCLUDEHIDDEN choice keeps
            // ON and OFF in the top two bits of bits0 and places its third spelling, FALSE, in bit
            // 0x1 here. Later options up to TRIMBLANKS use the higher bits in turn.
            uint bits1 = 0;
            // Only bit 0x1 is used here, for the NONE spelling after TRIMBLANKS. That is the
            // fourth value of a choice whose other two guarded spellings already take the top two
            // bits of bits1.
            uint bits2 = 0;
            { // Alt #1
                Token first = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value135 = null;
                // MλAlloc assigns c through its out parameter whether it succeeds or not. If it
                // fails, the nested ifs are skipped and the Reset below runs, so the alternative
                // simply fails.
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        // The first token must be CARDINALITY. Any other token goes to MλFailed,
                        // and control drops to the Reset that ends this alternative.
                        if (!Tokens._CARDINALITY.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first = c.c.Value;
                            // Save point taken before the sub-rule, so that a failed
                            // LiteralExpression can be undone by Rollback. No MoveNext comes
                            // first: the sub-rule receives a fragment created from the cursor
                            // while it still stands on the keyword.
                            c.c.Save();
                            var value134 = LiteralExpression(c.c.CreateFragment());
                            // On success, Sync brings the sub-rule's progress into this cursor and
                            // Commit keeps the save point's work. On failure, the else branch
                            // rolls back instead.
                            if (!value134.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                // A successful sub-result is kept only if it is a SqlLiteralExpr.
                                // Any other expression kind skips the goto and reaches Reset, so
                                // the alternative is rejected even though the save point was
                                // already committed.
                                if (value134 is Miberia.AnsiSql.AST.SqlLiteralExpr value_47) {
                                    value135 = value_47; 
                                    goto _0;
                                }
                            } else {
                                // A failed literal discards the save point, and execution then
                                // reaches the Reset below like every other failure path of this
                                // alternative.
                                c.c.Rollback();
                            }
                        }
                    }
                }
                // Every failure path of this alternative meets here. The cursor is rewound to the
                // recorded root index, and control jumps over the success block to the next
                // alternative.
                c.c.Reset(index); goto _1;

                _0: {
                    // Success path: the cursor's progress is synced into its parent before
                    // CreateCardinalityOption receives the CARDINALITY token and the literal.
                    c.c.SyncParent();
                    return 
                                CreateCardinalityOption(first, value135)
                    
                        ;
                }

                _1: ;
            }
            { // Alt #2
                // Accepts BOOLSTYLE or BOOLEAN_STYLE followed by a Name. Both spellings continue
                // at label _2, so first holds whichever keyword token matched, and the node does
                // not need to know which spelling was used.
                Token first = null;
                Miberia.AnsiSql.AST.SqlName value137 = null;
                if (!s.MλAlloc(out c)) goto _3;
                index = c.c.RootIndex;
                // If there is no first token, there is nothing to match, so the alternative goes
                // directly to the Reset at _5 and skips the save point and the flags.
                if (!c.c.MoveNext()) goto _5;
                // Save point for the keyword choice. It is released by the Rollback at the end of
                // the failure path once both spellings have been tried.
                c.c.Save();
                // Clears bit 0x1 so that BOOLEAN_STYLE counts as untested on this entry. Without
                // the clear, a bit left over from an earlier call pattern would make the choice
                // skip that spelling.
                bits0 &= 0xfffffffe;
                if (!Tokens._BOOLSTYLE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _4;
                }
                MλMatched(c.c.Value);
                // Re-entry point for both spellings. The fallback test below jumps back here after
                // BOOLEAN_STYLE matches, so the Name is parsed the same way after either keyword.
                _2:
                first = c.c.Value;
                // Second save point, around the Name sub-rule only. Its Rollback undoes Name's
                // partial work and leaves the outer keyword save point in place.
                c.c.Save();
                var value136 = Name(c.c.CreateFragment());
                if (!value136.MλIsFail()) {
                    c.c.Sync();
                    c.c.Commit();
                    value137 = value136;  goto _6;
                } else {
                    c.c.Rollback();
                }

                // When Name fails, Restore goes back to the state saved before the keyword choice,
                // so the fallback below tests the other spelling against the keyword position
                // rather than against whatever Name consumed.
                _3:
                c.c.Restore();
                _4:
                if ((bits0 & 0x1) == 0) {
                    bits0 |= 0x1;
                    if (Tokens._BOOLEAN_STYLE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _2;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // Both spellings are exhausted. The keyword save point is dropped before the
                // cursor is rewound to the root index.
                c.c.Rollback();
                _5:
                c.c.Reset(index); goto _7;

                _6: {
                    c.c.SyncParent();
                    return 
                                CreateBoolStyleOption(first, value137)
                    
                        ;
                }

                _7: ;
            }
            { // Alt #3
                // Accepts COMPRESS followed by exactly one of GZIP, NO or LZ4. The value is kept
                // as the raw token and is not parsed into an expression.
                Token first1 = null;
                Token value138 = null;
                if (!s.MλAlloc(out c)) goto _11;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _10;
                if (!Tokens._COMPRESS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _10;
                }
                MλMatched(c.c.Value);
                first1 = c.c.Value;
                // The value must be a further token. COMPRESS at the end of the fragment fails the
                // alternative through Reset.
                if (!c.c.MoveNext()) goto _10;
                // Save point taken on the value token. The Rollback after the last failed spelling
                // drops it again.
                c.c.Save();
                // These two masks clear 0x4, used for LZ4, and 0x2, used for NO. GZIP needs no
                // flag because it is tested first and unconditionally.
                bits0 &= 0xfffffffb;
                bits0 &= 0xfffffffd;
                if (!Tokens._GZIP.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _9;
                }
                MλMatched(c.c.Value);
                _8:
                value138 = c.c.Value;  goto _12;

                // Trace for 'COMPRESS LZ4': GZIP fails, NO is flagged with 0x2 and fails, then LZ4
                // is flagged with 0x4 and matches. Label _8 stores the LZ4 token, and the node is
                // built from the COMPRESS and LZ4 tokens. A matched value jumps straight to the
                // result, so each spelling is tested at most once, in the order GZIP, NO, LZ4.
                _9:
                if ((bits0 & 0x2) == 0) {
                    bits0 |= 0x2;
                    if (Miberia.AnsiSql.Parser.Tokens._NO.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _8;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x4) == 0) {
                    bits0 |= 0x4;
                    if (Tokens._LZ4.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _8;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // No value spelling matched. The value save point is dropped and the cursor is
                // rewound for the next alternative.
                c.c.Rollback();
                _10:
                c.c.Reset(index); goto _13;
                _11:
                c.c.Restore(); goto _9;

                _12: {
                    c.c.SyncParent();
                    return 
                                CreateCompressOption(first1, value138)
                    
                        ;
                }

                _13: ;
            }
            { // Alt #4
                // CRINSTRING takes one switch token: ON, OFF, TRUE or FALSE, tested in that order.
                // OFF, TRUE and FALSE are guarded by 0x8, 0x10 and 0x20 in bits0.
                Token first2 = null;
                Token value139 = null;
                if (!s.MλAlloc(out c)) goto _17;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _16;
                if (!Tokens._CRINSTRING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _16;
                }
                MλMatched(c.c.Value);
                first2 = c.c.Value;
                if (!c.c.MoveNext()) goto _16;
                c.c.Save();
                // Each mask removes exactly one bit: 0xffffffdf drops 0x20, 0xffffffef drops 0x10
                // and 0xfffffff7 drops 0x8. No other bit of bits0 is touched.
                bits0 &= 0xffffffdf;
                bits0 &= 0xffffffef;
                bits0 &= 0xfffffff7;
                if (!Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _15;
                }
                MλMatched(c.c.Value);
                _14:
                value139 = c.c.Value;  goto _18;

                // Reached when ON does not match. Each untested spelling is flagged before its
                // test, and a match jumps back to _14, which takes the current token as the value.
                _15:
                if ((bits0 & 0x8) == 0) {
                    bits0 |= 0x8;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _14;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x10) == 0) {
                    bits0 |= 0x10;
                    if (Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _14;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x20) == 0) {
                    bits0 |= 0x20;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _14;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _16:
                c.c.Reset(index); goto _19;
                _17:
                c.c.Restore(); goto _15;

                _18: {
                    c.c.SyncParent();
                    return 
                                CreateCrInStringOption(first2, value139)
                    
                        ;
                }

                _19: ;
            }
            { // Alt #5
                // CTRLCHARS uses the same ON/OFF/TRUE/FALSE choice as CRINSTRING but with its own
                // flags 0x40, 0x80 and 0x100. The two choices therefore never read each other's
                // state.
                Token first3 = null;
                Token value140 = null;
                if (!s.MλAlloc(out c)) goto _23;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _22;
                if (!Tokens._CTRLCHARS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _22;
                }
                MλMatched(c.c.Value);
                first3 = c.c.Value;
                if (!c.c.MoveNext()) goto _22;
                c.c.Save();
                bits0 &= 0xfffffeff;
                bits0 &= 0xffffff7f;
                bits0 &= 0xffffffbf;
                if (!Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _21;
                }
                MλMatched(c.c.Value);
                _20:
                value140 = c.c.Value;  goto _24;

                // Example 'CTRLCHARS FALSE': ON fails, OFF fails with 0x40 set, TRUE fails with
                // 0x80 set, and FALSE matches with 0x100 set. The FALSE token becomes value140 and
                // is passed to CreateCtrlCharsOption.
                _21:
                if ((bits0 & 0x40) == 0) {
                    bits0 |= 0x40;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _20;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x80) == 0) {
                    bits0 |= 0x80;
                    if (Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _20;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x100) == 0) {
                    bits0 |= 0x100;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _20;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _22:
                c.c.Reset(index); goto _25;
                _23:
                c.c.Restore(); goto _21;

                _24: {
                    c.c.SyncParent();
                    return 
                                CreateCtrlCharsOption(first3, value140)
                    
                        ;
                }

                _25: ;
            }
            { // Alt #6
                // DECPLUSBLANK takes NONE, PLUS_ or BLANK as its single value token and passes it
                // with the keyword to CreateDecPlusBlankOption.
                Token first4 = null;
                Token value141 = null;
                if (!s.MλAlloc(out c)) goto _29;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _28;
                if (!Tokens._DECPLUSBLANK.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _28;
                }
                MλMatched(c.c.Value);
                first4 = c.c.Value;
                if (!c.c.MoveNext()) goto _28;
                c.c.Save();
                bits0 &= 0xfffffbff;
                bits0 &= 0xfffffdff;
                if (!Miberia.AnsiSql.Parser.Tokens._NONE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _27;
                }
                MλMatched(c.c.Value);
                _26:
                value141 = c.c.Value;  goto _30;

                // Only two flags are needed, 0x200 for PLUS_ and 0x400 for BLANK, because NONE is
                // tested unconditionally before this point.
                _27:
                if ((bits0 & 0x200) == 0) {
                    bits0 |= 0x200;
                    if (Tokens._PLUS_.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _26;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x400) == 0) {
                    bits0 |= 0x400;
                    if (Tokens._BLANK.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _26;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _28:
                c.c.Reset(index); goto _31;
                _29:
                c.c.Restore(); goto _27;

                _30: {
                    c.c.SyncParent();
                    return 
                                CreateDecPlusBlankOption(first4, value141)
                    
                        ;
                }

                _31: ;
            }
            { // Alt #7
                // ENCODING accepts UTF8, LATIN9, INTERNAL or DBCS_GRAPHIC. INTERNAL is also a
                // FORMAT value further down, but the two never compete, because each is only
                // reached after its own keyword has matched.
                Token first5 = null;
                Token value142 = null;
                if (!s.MλAlloc(out c)) goto _35;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _34;
                if (!Tokens._ENCODING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _34;
                }
                MλMatched(c.c.Value);
                first5 = c.c.Value;
                if (!c.c.MoveNext()) goto _34;
                c.c.Save();
                // The masks 0xffffdfff, 0xffffefff and 0xfffff7ff clear 0x2000, 0x1000 and 0x800,
                // the flags for DBCS_GRAPHIC, INTERNAL and LATIN9. UTF8, tested first, has no
                // flag.
                bits0 &= 0xffffdfff;
                bits0 &= 0xffffefff;
                bits0 &= 0xfffff7ff;
                if (!Tokens._UTF8.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _33;
                }
                MλMatched(c.c.Value);
                _32:
                value142 = c.c.Value;  goto _36;

                _33:
                if ((bits0 & 0x800) == 0) {
                    bits0 |= 0x800;
                    if (Tokens._LATIN9.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _32;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x1000) == 0) {
                    bits0 |= 0x1000;
                    if (Tokens._INTERNAL.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _32;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x2000) == 0) {
                    bits0 |= 0x2000;
                    if (Tokens._DBCS_GRAPHIC.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _32;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _34:
                c.c.Reset(index); goto _37;
                _35:
                c.c.Restore(); goto _33;

                _36: {
                    c.c.SyncParent();
                    return 
                                CreateEncodingOption(first5, value142)
                    
                        ;
                }

                _37: ;
            }
            { // Alt #8
                // DATAOBJECT followed by a literal. It uses the same steps as the CARDINALITY
                // alternative: save, run LiteralExpression, commit or roll back, then type-test.
                // The literal goes to CreateDateObjectOption.
                Token first6 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value144 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DATAOBJECT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first6 = c.c.Value;
                            c.c.Save();
                            var value143 = LiteralExpression(c.c.CreateFragment());
                            if (!value143.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                // A successful parse that is not a SqlLiteralExpr leaves this
                                // alternative through Reset, exactly like a parse failure.
                                if (value143 is Miberia.AnsiSql.AST.SqlLiteralExpr value_48) {
                                    value144 = value_48; 
                                    goto _38;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _39;

                _38: {
                    c.c.SyncParent();
                    return 
                                CreateDateObjectOption(first6, value144)
                    
                        ;
                }

                _39: ;
            }
            { // Alt #9
                // FILENAME plus a literal, with the same shape as the DATAOBJECT alternative. A
                // non-literal expression after the keyword also makes it fail.
                Token first7 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value146 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._FILENAME.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first7 = c.c.Value;
                            c.c.Save();
                            var value145 = LiteralExpression(c.c.CreateFragment());
                            if (!value145.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value145 is Miberia.AnsiSql.AST.SqlLiteralExpr value_49) {
                                    value146 = value_49; 
                                    goto _40;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _41;

                _40: {
                    c.c.SyncParent();
                    return 
                                CreateFileNameOption(first7, value146)
                    
                        ;
                }

                _41: ;
            }
            { // Alt #10
                // DATEDELIM plus a literal. The keyword token and the literal are handed to
                // CreateDatedelim.
                Token first8 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value148 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DATEDELIM.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first8 = c.c.Value;
                            c.c.Save();
                            var value147 = LiteralExpression(c.c.CreateFragment());
                            if (!value147.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value147 is Miberia.AnsiSql.AST.SqlLiteralExpr value_50) {
                                    value148 = value_50; 
                                    goto _42;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _43;

                _42: {
                    c.c.SyncParent();
                    return 
                                CreateDatedelim(first8, value148)
                    
                        ;
                }

                _43: ;
            }
            { // Alt #11
                // DATESTYLE plus a literal, matched and rejected in the same way as the other
                // keyword-literal alternatives.
                Token first9 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value150 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DATESTYLE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first9 = c.c.Value;
                            c.c.Save();
                            var value149 = LiteralExpression(c.c.CreateFragment());
                            if (!value149.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value149 is Miberia.AnsiSql.AST.SqlLiteralExpr value_51) {
                                    value150 = value_51; 
                                    goto _44;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _45;

                _44: {
                    c.c.SyncParent();
                    return 
                                CreateDateStyleOption(first9, value150)
                    
                        ;
                }

                _45: ;
            }
            { // Alt #12
                // DATE_FORMAT plus a literal, passed to CreateDateFormatOption once the type test
                // accepts it.
                Token first10 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value152 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DATE_FORMAT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first10 = c.c.Value;
                            c.c.Save();
                            var value151 = LiteralExpression(c.c.CreateFragment());
                            if (!value151.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value151 is Miberia.AnsiSql.AST.SqlLiteralExpr value_52) {
                                    value152 = value_52; 
                                    goto _46;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _47;

                _46: {
                    c.c.SyncParent();
                    return 
                                CreateDateFormatOption(first10, value152)
                    
                        ;
                }

                _47: ;
            }
            { // Alt #13
                // DECIMAL_CHARACTER plus a literal. Any parse failure or non-literal result
                // rewinds to the recorded root index.
                Token first11 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value154 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DECIMAL_CHARACTER.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first11 = c.c.Value;
                            c.c.Save();
                            var value153 = LiteralExpression(c.c.CreateFragment());
                            if (!value153.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value153 is Miberia.AnsiSql.AST.SqlLiteralExpr value_53) {
                                    value154 = value_53; 
                                    goto _48;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _49;

                _48: {
                    c.c.SyncParent();
                    return 
                                CreateDecimalCharacter(first11, value154)
                    
                        ;
                }

                _49: ;
            }
            { // Alt #14
                // DELIMITER plus a literal, handed to CreateDelimiter together with the keyword
                // token.
                Token first12 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value156 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DELIMITER.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first12 = c.c.Value;
                            c.c.Save();
                            var value155 = LiteralExpression(c.c.CreateFragment());
                            if (!value155.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value155 is Miberia.AnsiSql.AST.SqlLiteralExpr value_54) {
                                    value156 = value_54; 
                                    goto _50;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _51;

                _50: {
                    c.c.SyncParent();
                    return 
                                CreateDelimiter(first12, value156)
                    
                        ;
                }

                _51: ;
            }
            { // Alt #15
                // COLUMN_DELIMITER plus a literal, with the same save, commit and type-test
                // sequence as the other keyword-literal alternatives.
                Token first13 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value158 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._COLUMN_DELIMITER.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first13 = c.c.Value;
                            c.c.Save();
                            var value157 = LiteralExpression(c.c.CreateFragment());
                            if (!value157.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value157 is Miberia.AnsiSql.AST.SqlLiteralExpr value_55) {
                                    value158 = value_55; 
                                    goto _52;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _53;

                _52: {
                    c.c.SyncParent();
                    return 
                                CreateColumnDelimiter(first13, value158)
                    
                        ;
                }

                _53: ;
            }
            { // Alt #16
                // DATETIMEDELIM plus a literal for CreateDateTimeDelimOption.
                Token first14 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value160 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DATETIMEDELIM.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first14 = c.c.Value;
                            c.c.Save();
                            var value159 = LiteralExpression(c.c.CreateFragment());
                            if (!value159.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value159 is Miberia.AnsiSql.AST.SqlLiteralExpr value_56) {
                                    value160 = value_56; 
                                    goto _54;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _55;

                _54: {
                    c.c.SyncParent();
                    return 
                                CreateDateTimeDelimOption(first14, value160)
                    
                        ;
                }

                _55: ;
            }
            { // Alt #17
                // TIMEDELIM plus a literal for CreateTimeDelimOption.
                Token first15 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value162 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._TIMEDELIM.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first15 = c.c.Value;
                            c.c.Save();
                            var value161 = LiteralExpression(c.c.CreateFragment());
                            if (!value161.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value161 is Miberia.AnsiSql.AST.SqlLiteralExpr value_57) {
                                    value162 = value_57; 
                                    goto _56;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _57;

                _56: {
                    c.c.SyncParent();
                    return 
                                CreateTimeDelimOption(first15, value162)
                    
                        ;
                }

                _57: ;
            }
            { // Alt #18
                // DECIMALDELIM plus a literal for CreateDecimalDelimOption.
                Token first16 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value164 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._DECIMALDELIM.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first16 = c.c.Value;
                            c.c.Save();
                            var value163 = LiteralExpression(c.c.CreateFragment());
                            if (!value163.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value163 is Miberia.AnsiSql.AST.SqlLiteralExpr value_58) {
                                    value164 = value_58; 
                                    goto _58;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _59;

                _58: {
                    c.c.SyncParent();
                    return 
                                CreateDecimalDelimOption(first16, value164)
                    
                        ;
                }

                _59: ;
            }
            { // Alt #19
                // TIMESTAMPFORMAT plus a literal for CreateTimestampFormatOption.
                Token first17 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value166 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._TIMESTAMPFORMAT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first17 = c.c.Value;
                            c.c.Save();
                            var value165 = LiteralExpression(c.c.CreateFragment());
                            if (!value165.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value165 is Miberia.AnsiSql.AST.SqlLiteralExpr value_59) {
                                    value166 = value_59; 
                                    goto _60;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _61;

                _60: {
                    c.c.SyncParent();
                    return 
                                CreateTimestampFormatOption(first17, value166)
                    
                        ;
                }

                _61: ;
            }
            { // Alt #20
                // TIME_FORMAT plus a literal for CreateTimeFormatOption.
                Token first18 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value168 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._TIME_FORMAT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first18 = c.c.Value;
                            c.c.Save();
                            var value167 = LiteralExpression(c.c.CreateFragment());
                            if (!value167.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value167 is Miberia.AnsiSql.AST.SqlLiteralExpr value_60) {
                                    value168 = value_60; 
                                    goto _62;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _63;

                _62: {
                    c.c.SyncParent();
                    return 
                                CreateTimeFormatOption(first18, value168)
                    
                        ;
                }

                _63: ;
            }
            { // Alt #21
                // MERIDIANDELIM plus a literal for CreateMeridianDelimOption. It is the last of
                // the consecutive keyword-literal alternatives.
                Token first19 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value170 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._MERIDIANDELIM.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first19 = c.c.Value;
                            c.c.Save();
                            var value169 = LiteralExpression(c.c.CreateFragment());
                            if (!value169.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value169 is Miberia.AnsiSql.AST.SqlLiteralExpr value_61) {
                                    value170 = value_61; 
                                    goto _64;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _65;

                _64: {
                    c.c.SyncParent();
                    return 
                                CreateMeridianDelimOption(first19, value170)
                    
                        ;
                }

                _65: ;
            }
            { // Alt #23
                // FILLRECORD takes ON, OFF, TRUE or FALSE. OFF, TRUE and FALSE are guarded by
                // 0x4000, 0x8000 and 0x10000 in bits0.
                Token first20 = null;
                Token value171 = null;
                if (!s.MλAlloc(out c)) goto _69;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _68;
                if (!Tokens._FILLRECORD.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _68;
                }
                MλMatched(c.c.Value);
                first20 = c.c.Value;
                if (!c.c.MoveNext()) goto _68;
                c.c.Save();
                // Clears 0x10000, 0x8000 and 0x4000 in that order, so that all three guarded
                // switch spellings are untested on entry.
                bits0 &= 0xfffeffff;
                bits0 &= 0xffff7fff;
                bits0 &= 0xffffbfff;
                if (!Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _67;
                }
                MλMatched(c.c.Value);
                _66:
                value171 = c.c.Value;  goto _70;

                _67:
                if ((bits0 & 0x4000) == 0) {
                    bits0 |= 0x4000;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _66;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x8000) == 0) {
                    bits0 |= 0x8000;
                    if (Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _66;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x10000) == 0) {
                    bits0 |= 0x10000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _66;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _68:
                c.c.Reset(index); goto _71;
                _69:
                c.c.Restore(); goto _67;

                _70: {
                    c.c.SyncParent();
                    return 
                                CreateFillRecordOption(first20, value171)
                    
                        ;
                }

                _71: ;
            }
            { // Alt #24
                // Two nested choices. The option keyword is FORMAT or FILE_FORMAT, then the value
                // is TEXT, INTERNAL, BINARY or FIXED. The outer choice is flagged with 0x100000
                // and the inner one with 0x20000, 0x40000 and 0x80000.
                Token first21 = null;
                Token value173 = null;
                if (!s.MλAlloc(out c)) goto _78;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _77;
                // Outer save point, taken on the keyword token so that a failed value can be
                // undone back to the keyword.
                c.c.Save();
                // Clears only the outer flag 0x100000 for FILE_FORMAT. The inner flags are cleared
                // later, each time the value choice is entered.
                bits0 &= 0xffefffff;
                if (!Miberia.AnsiSql.Parser.Tokens._FORMAT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _76;
                }
                MλMatched(c.c.Value);
                // Both keyword spellings continue here. If no value token follows, control jumps
                // to _75, which restores and offers the other keyword spelling.
                _72:
                first21 = c.c.Value;
                if (!c.c.MoveNext()) goto _75;
                c.c.Save();
                // The inner flags are cleared every time control passes this point, including
                // after the loop back from FILE_FORMAT. The value choice therefore starts fresh
                // for each keyword spelling, while the outer flag 0x100000 stays set.
                bits0 &= 0xfff7ffff;
                bits0 &= 0xfffbffff;
                bits0 &= 0xfffdffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TEXT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _74;
                }
                MλMatched(c.c.Value);
                _73:
                value173 = c.c.Value;  goto _79;

                // Trace for 'FILE_FORMAT BINARY': FORMAT fails, 0x100000 is set and FILE_FORMAT
                // matches, so control loops to _72. The value choice is cleared, TEXT fails,
                // INTERNAL fails with 0x20000 set, and BINARY matches with 0x40000 set. Control
                // reaches _73, and the node is built from the FILE_FORMAT and BINARY tokens.
                _74:
                if ((bits0 & 0x20000) == 0) {
                    bits0 |= 0x20000;
                    if (Tokens._INTERNAL.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _73;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x40000) == 0) {
                    bits0 |= 0x40000;
                    if (Miberia.AnsiSql.Parser.Tokens._BINARY.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _73;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x80000) == 0) {
                    bits0 |= 0x80000;
                    if (Tokens._FIXED.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _73;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                // The inner choice is exhausted. The Rollback above dropped the value save point,
                // and Restore returns to the outer state so that the keyword fallback sees the
                // keyword token.
                _75:
                c.c.Restore();
                // Trace for 'FORMAT XYZ': every value fails and control restores and arrives here
                // with 0x100000 clear. FILE_FORMAT is tested against the keyword token and fails,
                // and control falls through to the final Rollback and Reset. The outer flag stops
                // a second pass.
                _76:
                if ((bits0 & 0x100000) == 0) {
                    bits0 |= 0x100000;
                    if (Tokens._FILE_FORMAT.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _72;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // Drops the outer save point once neither keyword spelling led to a full match.
                c.c.Rollback();
                _77:
                c.c.Reset(index); goto _80;
                _78:
                c.c.Restore(); goto _74;

                _79: {
                    c.c.SyncParent();
                    return 
                                CreateFormatFileFormatOption(first21, value173)
                    
                        ;
                }

                _80: ;
            }
            { // Alt #25
                // IGNOREZERO or TRIM_NULLS, followed by TRUE, ON, OFF, FALSE or KEEP. The outer
                // choice uses 0x2000000, and the four guarded values use 0x200000 through
                // 0x1000000.
                Token first22 = null;
                Token value174 = null;
                if (!s.MλAlloc(out c)) goto _87;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _86;
                c.c.Save();
                // Clears the flag for TRIM_NULLS. It stays set once TRIM_NULLS has been tried,
                // which ends the outer loop after at most one extra pass.
                bits0 &= 0xfdffffff;
                if (!Tokens._IGNOREZERO.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _85;
                }
                MλMatched(c.c.Value);
                _81:
                first22 = c.c.Value;
                if (!c.c.MoveNext()) goto _84;
                c.c.Save();
                // Four masks clear 0x1000000, 0x800000, 0x400000 and 0x200000, so that KEEP,
                // FALSE, OFF and ON are all untested again each time the value choice is entered.
                bits0 &= 0xfeffffff;
                bits0 &= 0xff7fffff;
                bits0 &= 0xffbfffff;
                bits0 &= 0xffdfffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _83;
                }
                MλMatched(c.c.Value);
                _82:
                value174 = c.c.Value;  goto _88;

                _83:
                if ((bits0 & 0x200000) == 0) {
                    bits0 |= 0x200000;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _82;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x400000) == 0) {
                    bits0 |= 0x400000;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _82;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x800000) == 0) {
                    bits0 |= 0x800000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _82;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                // KEEP is the fifth value spelling and is tested after the four switch spellings.
                // Its flag 0x1000000 is the highest of this inner choice.
                if ((bits0 & 0x1000000) == 0) {
                    bits0 |= 0x1000000;
                    if (Miberia.AnsiSql.Parser.Tokens._KEEP.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _82;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _84:
                c.c.Restore();
                // Reached after the value choice fails for IGNOREZERO. TRIM_NULLS is tried once,
                // and on a match the loop to _81 runs the value choice again with its flags
                // cleared.
                _85:
                if ((bits0 & 0x2000000) == 0) {
                    bits0 |= 0x2000000;
                    if (Tokens._TRIM_NULLS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _81;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _86:
                c.c.Reset(index); goto _89;
                _87:
                c.c.Restore(); goto _83;

                _88: {
                    c.c.SyncParent();
                    return 
                                CreateIgnoreZeroTrimNullsOption(first22, value174)
                    
                        ;
                }

                _89: ;
            }
            { // Alt #26
                // INCLUDEHEADER or COLUMN_NAMES, followed by TRUE, ON, OFF or FALSE. The outer
                // flag is 0x20000000, and the inner flags are 0x4000000, 0x8000000 and 0x10000000.
                Token first23 = null;
                Token value176 = null;
                if (!s.MλAlloc(out c)) goto _96;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _95;
                c.c.Save();
                bits0 &= 0xdfffffff;
                if (!Tokens._INCLUDEHEADER.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _94;
                }
                MλMatched(c.c.Value);
                _90:
                first23 = c.c.Value;
                if (!c.c.MoveNext()) goto _93;
                c.c.Save();
                // Clears the three inner flags so that ON, OFF and FALSE are retested after a loop
                // back from COLUMN_NAMES.
                bits0 &= 0xefffffff;
                bits0 &= 0xf7ffffff;
                bits0 &= 0xfbffffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _92;
                }
                MλMatched(c.c.Value);
                _91:
                value176 = c.c.Value;  goto _97;

                _92:
                if ((bits0 & 0x4000000) == 0) {
                    bits0 |= 0x4000000;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _91;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x8000000) == 0) {
                    bits0 |= 0x8000000;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _91;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x10000000) == 0) {
                    bits0 |= 0x10000000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _91;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _93:
                c.c.Restore();
                // Example 'COLUMN_NAMES OFF': INCLUDEHEADER fails and control reaches here with
                // 0x20000000 clear. COLUMN_NAMES matches and control loops to _90, where TRUE
                // fails, ON fails and OFF matches. The OFF token becomes value176.
                _94:
                if ((bits0 & 0x20000000) == 0) {
                    bits0 |= 0x20000000;
                    if (Tokens._COLUMN_NAMES.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _90;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _95:
                c.c.Reset(index); goto _98;
                _96:
                c.c.Restore(); goto _92;

                _97: {
                    c.c.SyncParent();
                    return 
                                CreateIncludeHeaderColumnNamesOption(first23, value176)
                    
                        ;
                }

                _98: ;
            }
            { // Alt #27
                // INCLUDEHIDDEN takes TRUE, ON, OFF or FALSE as one value token and passes it with
                // the keyword to CreateIncludeHiddenOption.
                Token first24 = null;
                Token value177 = null;
                if (!s.MλAlloc(out c)) goto _102;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _101;
                if (!Tokens._INCLUDEHIDDEN.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _101;
                }
                MλMatched(c.c.Value);
                first24 = c.c.Value;
                if (!c.c.MoveNext()) goto _101;
                c.c.Save();
                // This choice spans two flag words. FALSE uses bit 0x1 of bits1, while ON and OFF
                // use 0x40000000 and 0x80000000 of bits0, so the clears touch both words.
                bits1 &= 0xfffffffe;
                bits0 &= 0x7fffffff;
                bits0 &= 0xbfffffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _100;
                }
                MλMatched(c.c.Value);
                _99:
                value177 = c.c.Value;  goto _103;

                _100:
                if ((bits0 & 0x40000000) == 0) {
                    bits0 |= 0x40000000;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _99;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits0 & 0x80000000) == 0) {
                    bits0 |= 0x80000000;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _99;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x1) == 0) {
                    bits1 |= 0x1;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _99;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _101:
                c.c.Reset(index); goto _104;
                _102:
                c.c.Restore(); goto _100;

                _103: {
                    c.c.SyncParent();
                    return 
                                CreateIncludeHiddenOption(first24, value177)
                    
                        ;
                }

                _104: ;
            }
            { // Alt #28
                // LFINSTRING takes TRUE, ON, OFF or FALSE, with ON, OFF and FALSE flagged in bits1
                // by 0x2, 0x4 and 0x8. TRUE is tested first here, whereas CRINSTRING tests ON
                // first.
                Token first25 = null;
                Token value178 = null;
                if (!s.MλAlloc(out c)) goto _108;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _107;
                if (!Tokens._LFINSTRING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _107;
                }
                MλMatched(c.c.Value);
                first25 = c.c.Value;
                if (!c.c.MoveNext()) goto _107;
                c.c.Save();
                // Clears 0x8, 0x4 and 0x2 of bits1 so that all three guarded spellings are
                // untested on entry.
                bits1 &= 0xfffffff7;
                bits1 &= 0xfffffffb;
                bits1 &= 0xfffffffd;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _106;
                }
                MλMatched(c.c.Value);
                _105:
                value178 = c.c.Value;  goto _109;

                _106:
                if ((bits1 & 0x2) == 0) {
                    bits1 |= 0x2;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _105;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x4) == 0) {
                    bits1 |= 0x4;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _105;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x8) == 0) {
                    bits1 |= 0x8;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _105;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _107:
                c.c.Reset(index); goto _110;
                _108:
                c.c.Restore(); goto _106;

                _109: {
                    c.c.SyncParent();
                    return 
                                CreateLfInStringOption(first25, value178)
                    
                        ;
                }

                _110: ;
            }
            { // Alt #29
                // MAXERRORS or MAX_ERRORS on its own. This alternative reads no value token, and
                // CreateMaxErrorsOption receives only the matched keyword.
                Token first26 = null;
                if (!s.MλAlloc(out c)) goto _114;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _113;
                c.c.Save();
                bits1 &= 0xffffffef;
                // MAXERRORS is tested first. If it fails, the single flag 0x10 lets MAX_ERRORS be
                // tried once.
                if (!Tokens._MAXERRORS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _112;
                }
                MλMatched(c.c.Value);
                // Both spellings land here. With nothing further to parse, the alternative
                // succeeds as soon as either spelling matches.
                _111:
                first26 = c.c.Value;  goto _115;

                _112:
                if ((bits1 & 0x10) == 0) {
                    bits1 |= 0x10;
                    if (Tokens._MAX_ERRORS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _111;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _113:
                c.c.Reset(index); goto _116;
                _114:
                c.c.Restore(); goto _112;

                _115: {
                    c.c.SyncParent();
                    return 
                                CreateMaxErrorsOption(first26)
                    
                        ;
                }

                _116: ;
            }
            { // Alt #30
                // MAXROWS or MAX_ROWS alone. It is handled like the MAXERRORS alternative, with
                // flag 0x20 guarding the second spelling.
                Token first27 = null;
                if (!s.MλAlloc(out c)) goto _120;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _119;
                c.c.Save();
                bits1 &= 0xffffffdf;
                if (!Tokens._MAXROWS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _118;
                }
                MλMatched(c.c.Value);
                _117:
                first27 = c.c.Value;  goto _121;

                _118:
                if ((bits1 & 0x20) == 0) {
                    bits1 |= 0x20;
                    if (Tokens._MAX_ROWS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _117;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _119:
                c.c.Reset(index); goto _122;
                _120:
                c.c.Restore(); goto _118;

                _121: {
                    c.c.SyncParent();
                    return 
                                CreateMaxRowsOption(first27)
                    
                        ;
                }

                _122: ;
            }
            { // Alt #31
                // NOLOG accepts only TRUE or FALSE, with flag 0x40 for FALSE. ON and OFF are not
                // in this choice, so 'NOLOG ON' fails the alternative.
                Token first28 = null;
                Token value181 = null;
                if (!s.MλAlloc(out c)) goto _126;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _125;
                if (!Tokens._NOLOG.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _125;
                }
                MλMatched(c.c.Value);
                first28 = c.c.Value;
                if (!c.c.MoveNext()) goto _125;
                c.c.Save();
                bits1 &= 0xffffffbf;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _124;
                }
                MλMatched(c.c.Value);
                _123:
                value181 = c.c.Value;  goto _127;

                _124:
                if ((bits1 & 0x40) == 0) {
                    bits1 |= 0x40;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _123;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _125:
                c.c.Reset(index); goto _128;
                _126:
                c.c.Restore(); goto _124;

                _127: {
                    c.c.SyncParent();
                    return 
                                CreateNoLogOption(first28, value181)
                    
                        ;
                }

                _128: ;
            }
            { // Alt #32
                // NULLVALUE or NULL_VALUE alone, flagged with 0x80. Only the keyword token reaches
                // CreateNullValueOption.
                Token first29 = null;
                if (!s.MλAlloc(out c)) goto _132;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _131;
                c.c.Save();
                bits1 &= 0xffffff7f;
                if (!Tokens._NULLVALUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _130;
                }
                MλMatched(c.c.Value);
                _129:
                first29 = c.c.Value;  goto _133;

                _130:
                if ((bits1 & 0x80) == 0) {
                    bits1 |= 0x80;
                    if (Tokens._NULL_VALUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _129;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _131:
                c.c.Reset(index); goto _134;
                _132:
                c.c.Restore(); goto _130;

                _133: {
                    c.c.SyncParent();
                    return 
                                CreateNullValueOption(first29)
                    
                        ;
                }

                _134: ;
            }
            { // Alt #33
                // QUOTEDNULL takes TRUE, ON, OFF or FALSE, with ON, OFF and FALSE flagged by
                // 0x100, 0x200 and 0x400 in bits1.
                Token first30 = null;
                Token value183 = null;
                if (!s.MλAlloc(out c)) goto _138;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _137;
                if (!Tokens._QUOTEDNULL.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _137;
                }
                MλMatched(c.c.Value);
                first30 = c.c.Value;
                if (!c.c.MoveNext()) goto _137;
                c.c.Save();
                // Clears 0x400, 0x200 and 0x100 so that the three guarded spellings of this choice
                // start untested.
                bits1 &= 0xfffffbff;
                bits1 &= 0xfffffdff;
                bits1 &= 0xfffffeff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _136;
                }
                MλMatched(c.c.Value);
                _135:
                value183 = c.c.Value; goto _139;

                _136:
                if ((bits1 & 0x100) == 0) {
                    bits1 |= 0x100;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _135;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x200) == 0) {
                    bits1 |= 0x200;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _135;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x400) == 0) {
                    bits1 |= 0x400;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _135;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _137:
                c.c.Reset(index); goto _140;
                _138:
                c.c.Restore(); goto _136;

                _139: {
                    c.c.SyncParent();
                    return 
                                CreateQuotedNullOption(first30, value183)
                    
                        ;
                }

                _140: ;
            }
            { // Alt #34
                // QUOTEDVALUE or STRING_DELIMITER, followed by SINGLE, YES, DOUBLE or NO. The
                // outer flag is 0x4000, and the inner flags are 0x800, 0x1000 and 0x2000.
                Token first31 = null;
                Token value185 = null;
                if (!s.MλAlloc(out c)) goto _147;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _146;
                c.c.Save();
                bits1 &= 0xffffbfff;
                if (!Tokens._QUOTEDVALUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _145;
                }
                MλMatched(c.c.Value);
                _141:
                first31 = c.c.Value;
                if (!c.c.MoveNext()) goto _144;
                c.c.Save();
                // Inner clears for NO, DOUBLE and YES. They run again whenever STRING_DELIMITER
                // loops back to _141.
                bits1 &= 0xffffdfff;
                bits1 &= 0xffffefff;
                bits1 &= 0xfffff7ff;
                if (!Tokens._SINGLE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _143;
                }
                MλMatched(c.c.Value);
                _142:
                value185 = c.c.Value;  goto _148;

                _143:
                if ((bits1 & 0x800) == 0) {
                    bits1 |= 0x800;
                    if (Tokens._YES.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _142;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x1000) == 0) {
                    bits1 |= 0x1000;
                    if (Miberia.AnsiSql.Parser.Tokens._DOUBLE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _142;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x2000) == 0) {
                    bits1 |= 0x2000;
                    if (Miberia.AnsiSql.Parser.Tokens._NO.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _142;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _144:
                c.c.Restore();
                // Example 'STRING_DELIMITER DOUBLE': QUOTEDVALUE fails and control arrives here
                // with 0x4000 clear. STRING_DELIMITER matches and control loops to _141, where
                // SINGLE fails, YES fails and DOUBLE matches.
                // CreateQuotedValueStringDelimiterOption receives the STRING_DELIMITER and DOUBLE
                // tokens.
                _145:
                if ((bits1 & 0x4000) == 0) {
                    bits1 |= 0x4000;
                    if (Tokens._STRING_DELIMITER.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _141;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _146:
                c.c.Reset(index); goto _149;
                _147:
                c.c.Restore(); goto _143;

                _148: {
                    c.c.SyncParent();
                    return 
                                CreateQuotedValueStringDelimiterOption(first31, value185)
                    
                        ;
                }

                _149: ;
            }
            { // Alt #35
                // RECORDDELIM or RECORD_DELIMITER, followed by a literal expression. The outer
                // flag 0x8000 guards the second spelling.
                Token first32 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value186 = null;
                if (!s.MλAlloc(out c)) goto _151;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _153;
                c.c.Save();
                bits1 &= 0xffff7fff;
                if (!Tokens._RECORDDELIM.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _152;
                }
                MλMatched(c.c.Value);
                // Both spellings meet here. As in the other keyword-literal alternatives, the
                // literal is parsed from a fragment created without a MoveNext past the keyword.
                _150:
                first32 = c.c.Value;
                c.c.Save();
                var value188 = LiteralExpression(c.c.CreateFragment());
                if (!value188.MλIsFail()) {
                    c.c.Sync();
                    c.c.Commit();
                    // A successful result that is not a SqlLiteralExpr skips this goto. Here it
                    // then falls into the Restore below, and RECORD_DELIMITER may be tried if it
                    // has not been tried yet.
                    if (value188 is Miberia.AnsiSql.AST.SqlLiteralExpr value_62) {
                        value186 = value_62; goto _154;
                    }
                } else {
                    c.c.Rollback();
                }

                _151:
                c.c.Restore();
                // Trace for 'RECORD_DELIMITER x': RECORDDELIM fails and 0x8000 is set.
                // RECORD_DELIMITER matches and control loops to _150 to parse the literal. A
                // second failure comes back here with 0x8000 set, and the alternative ends at
                // Rollback and Reset.
                _152:
                if ((bits1 & 0x8000) == 0) {
                    bits1 |= 0x8000;
                    if (Tokens._RECORD_DELIMITER.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _150;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _153:
                c.c.Reset(index); goto _155;

                _154: {
                    c.c.SyncParent();
                    return 
                                CreateRecordDelimOption(first32, value186)
                    
                        ;
                }

                _155: ;
            }
            { // Alt #36
                // REMOTESOURCE takes LOCAL, GZIP, YES or LZ4. GZIP and LZ4 are also COMPRESS
                // values and YES is a QUOTEDVALUE value, but each set is only reached after its
                // own keyword.
                Token first33 = null;
                Token value189 = null;
                if (!s.MλAlloc(out c)) goto _159;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _158;
                if (!Tokens._REMOTESOURCE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _158;
                }
                MλMatched(c.c.Value);
                first33 = c.c.Value;
                if (!c.c.MoveNext()) goto _158;
                c.c.Save();
                // Clears 0x40000, 0x20000 and 0x10000 in bits1, the flags for LZ4, YES and GZIP.
                bits1 &= 0xfffbffff;
                bits1 &= 0xfffdffff;
                bits1 &= 0xfffeffff;
                if (!Miberia.AnsiSql.Parser.Tokens._LOCAL.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _157;
                }
                MλMatched(c.c.Value);
                _156:
                value189 = c.c.Value;  goto _160;

                _157:
                if ((bits1 & 0x10000) == 0) {
                    bits1 |= 0x10000;
                    if (Tokens._GZIP.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _156;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x20000) == 0) {
                    bits1 |= 0x20000;
                    if (Tokens._YES.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _156;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x40000) == 0) {
                    bits1 |= 0x40000;
                    if (Tokens._LZ4.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _156;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _158:
                c.c.Reset(index); goto _161;
                _159:
                c.c.Restore(); goto _157;

                _160: {
                    c.c.SyncParent();
                    return 
                                CreateRemoteSourceOption(first33, value189)
                    
                        ;
                }

                _161: ;
            }
            { // Alt #37
                // REQUIREQUOTES takes TRUE, ON, OFF or FALSE, with ON, OFF and FALSE flagged by
                // 0x80000, 0x100000 and 0x200000 in bits1.
                Token first34 = null;
                Token value190 = null;
                if (!s.MλAlloc(out c)) goto _165;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _164;
                if (!Tokens._REQUIREQUOTES.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _164;
                }
                MλMatched(c.c.Value);
                first34 = c.c.Value;
                if (!c.c.MoveNext()) goto _164;
                c.c.Save();
                bits1 &= 0xffdfffff;
                bits1 &= 0xffefffff;
                bits1 &= 0xfff7ffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _163;
                }
                MλMatched(c.c.Value);
                _162:
                value190 = c.c.Value;  goto _166;

                _163:
                if ((bits1 & 0x80000) == 0) {
                    bits1 |= 0x80000;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _162;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x100000) == 0) {
                    bits1 |= 0x100000;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _162;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x200000) == 0) {
                    bits1 |= 0x200000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _162;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _164:
                c.c.Reset(index); goto _167;
                _165:
                c.c.Restore(); goto _163;

                _166: {
                    c.c.SyncParent();
                    return 
                                CreateRequireQuotesOption(first34, value190)
                    
                        ;
                }

                _167: ;
            }
            { // Alt #38
                // SKIPROWS or SKIP_ROWS alone, with flag 0x400000 for the second spelling. Only
                // the keyword token is passed on.
                Token first35 = null;
                if (!s.MλAlloc(out c)) goto _171;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _170;
                c.c.Save();
                bits1 &= 0xffbfffff;
                if (!Tokens._SKIPROWS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _169;
                }
                MλMatched(c.c.Value);
                _168:
                first35 = c.c.Value;  goto _172;

                _169:
                if ((bits1 & 0x400000) == 0) {
                    bits1 |= 0x400000;
                    if (Tokens._SKIP_ROWS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _168;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _170:
                c.c.Reset(index); goto _173;
                _171:
                c.c.Restore(); goto _169;

                _172: {
                    c.c.SyncParent();
                    return 
                                CreateSkipRowsOption(first35)
                    
                        ;
                }

                _173: ;
            }
            { // Alt #39
                // SOCKETBUFSIZE plus a literal, with the same steps as the other keyword-literal
                // alternatives. It ends in CreateSocketBufSizeOption.
                Token first36 = null;
                Miberia.AnsiSql.AST.SqlLiteralExpr value193 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Tokens._SOCKETBUFSIZE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first36 = c.c.Value;
                            c.c.Save();
                            var value192 = LiteralExpression(c.c.CreateFragment());
                            if (!value192.MλIsFail()) {
                                c.c.Sync();
                                c.c.Commit();
                                if (value192 is Miberia.AnsiSql.AST.SqlLiteralExpr value_63) {
                                    value193 = value_63; 
                                    goto _174;
                                }
                            } else {
                                c.c.Rollback();
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _175;

                _174: {
                    c.c.SyncParent();
                    return 
                                CreateSocketBufSizeOption(first36, value193)
                    
                        ;
                }

                _175: ;
            }
            { // Alt #40
                // STRICTNUMERIC takes TRUE, ON, OFF or FALSE, with ON, OFF and FALSE flagged by
                // 0x800000, 0x1000000 and 0x2000000 in bits1.
                Token first37 = null;
                Token value194 = null;
                if (!s.MλAlloc(out c)) goto _179;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _178;
                if (!Tokens._STRICTNUMERIC.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _178;
                }
                MλMatched(c.c.Value);
                first37 = c.c.Value;
                if (!c.c.MoveNext()) goto _178;
                c.c.Save();
                bits1 &= 0xfdffffff;
                bits1 &= 0xfeffffff;
                bits1 &= 0xff7fffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _177;
                }
                MλMatched(c.c.Value);
                _176:
                value194 = c.c.Value;  goto _180;

                _177:
                if ((bits1 & 0x800000) == 0) {
                    bits1 |= 0x800000;
                    if (Miberia.AnsiSql.Parser.Tokens._ON.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _176;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x1000000) == 0) {
                    bits1 |= 0x1000000;
                    if (Miberia.AnsiSql.Parser.Tokens._OFF.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _176;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x2000000) == 0) {
                    bits1 |= 0x2000000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _176;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _178:
                c.c.Reset(index); goto _181;
                _179:
                c.c.Restore(); goto _177;

                _180: {
                    c.c.SyncParent();
                    return 
                                CreateStrictNumericOption(first37, value194)
                    
                        ;
                }

                _181: ;
            }
            { // Alt #41
                // TIMEROUNDNANOS or TIMEEXTRAZEROS, followed by TRUE or FALSE. The outer flag is
                // 0x8000000, and the single inner flag is 0x4000000.
                Token first38 = null;
                Token value196 = null;
                if (!s.MλAlloc(out c)) goto _188;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _187;
                c.c.Save();
                bits1 &= 0xf7ffffff;
                if (!Tokens._TIMEROUNDNANOS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _186;
                }
                MλMatched(c.c.Value);
                _182:
                first38 = c.c.Value;
                if (!c.c.MoveNext()) goto _185;
                c.c.Save();
                // Only the inner flag for FALSE is cleared here. It is cleared again when
                // TIMEEXTRAZEROS loops back to _182, so FALSE is retested for the second spelling.
                bits1 &= 0xfbffffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _184;
                }
                MλMatched(c.c.Value);
                _183:
                value196 = c.c.Value;  goto _189;

                _184:
                if ((bits1 & 0x4000000) == 0) {
                    bits1 |= 0x4000000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _183;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _185:
                c.c.Restore();
                _186:
                if ((bits1 & 0x8000000) == 0) {
                    bits1 |= 0x8000000;
                    if (Tokens._TIMEEXTRAZEROS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _182;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _187:
                c.c.Reset(index); goto _190;
                _188:
                c.c.Restore(); goto _184;

                _189: {
                    c.c.SyncParent();
                    return 
                                CreateTimeRoundNanosOrTimeExtraZerosOption(first38, value196)
                    
                        ;
                }

                _190: ;
            }
            { // Alt #42
                // TRUNCSTRING or TRUNCATE_STRING, followed by TRUE or FALSE. The outer flag is
                // 0x20000000, and 0x10000000 guards FALSE.
                Token first39 = null;
                Token value198 = null;
                if (!s.MλAlloc(out c)) goto _197;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _196;
                c.c.Save();
                bits1 &= 0xdfffffff;
                if (!Tokens._TRUNCSTRING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _195;
                }
                MλMatched(c.c.Value);
                _191:
                first39 = c.c.Value;
                if (!c.c.MoveNext()) goto _194;
                c.c.Save();
                bits1 &= 0xefffffff;
                if (!Miberia.AnsiSql.Parser.Tokens._TRUE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _193;
                }
                MλMatched(c.c.Value);
                _192:
                value198 = c.c.Value;  goto _198;

                _193:
                if ((bits1 & 0x10000000) == 0) {
                    bits1 |= 0x10000000;
                    if (Miberia.AnsiSql.Parser.Tokens._FALSE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _192;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _194:
                c.c.Restore();
                _195:
                if ((bits1 & 0x20000000) == 0) {
                    bits1 |= 0x20000000;
                    if (Tokens._TRUNCATE_STRING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _191;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _196:
                c.c.Reset(index); goto _199;
                _197:
                c.c.Restore(); goto _193;

                _198: {
                    c.c.SyncParent();
                    return 
                                CreateTruncStringOption(first39, value198)
                    
                        ;
                }

                _199: ;
            }
            { // Alt #43
                // TRIMBLANKS takes LEADING, TRAILING, BOTH or NONE. TRAILING and BOTH use the top
                // two bits of bits1, and NONE uses bit 0x1 of bits2.
                Token first40 = null;
                Token value199 = null;
                if (!s.MλAlloc(out c)) goto _203;
                index = c.c.RootIndex;
                if (!c.c.MoveNext()) goto _202;
                if (!Tokens._TRIMBLANKS.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _202;
                }
                MλMatched(c.c.Value);
                first40 = c.c.Value;
                if (!c.c.MoveNext()) goto _202;
                c.c.Save();
                // Like the INCLUDEHIDDEN choice, this one clears flags in two words, because its
                // third guarded spelling did not fit into bits1.
                bits2 &= 0xfffffffe;
                bits1 &= 0x7fffffff;
                bits1 &= 0xbfffffff;
                if (!Miberia.AnsiSql.Parser.Tokens._LEADING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                    MλFailed(c.c.Value); goto _201;
                }
                MλMatched(c.c.Value);
                _200:
                value199 = c.c.Value;  goto _204;

                _201:
                if ((bits1 & 0x40000000) == 0) {
                    bits1 |= 0x40000000;
                    if (Miberia.AnsiSql.Parser.Tokens._TRAILING.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _200;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits1 & 0x80000000) == 0) {
                    bits1 |= 0x80000000;
                    if (Miberia.AnsiSql.Parser.Tokens._BOTH.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _200;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                if ((bits2 & 0x1) == 0) {
                    bits2 |= 0x1;
                    if (Miberia.AnsiSql.Parser.Tokens._NONE.MλMatch(c.c.Value,this,RObjectType.Default)) {
                        MλMatched(c.c.Value);
                        goto _200;
                    } else {
                        MλFailed(c.c.Value);
                    }
                }
                c.c.Rollback();
                _202:
                c.c.Reset(index); goto _205;
                _203:
                c.c.Restore(); goto _201;

                _204: {
                    c.c.SyncParent();
                    return 
                                CreateTrimBlanksOption(first40, value199)
                    
                        ;
                }

                _205: ;
            }
            { // Alt #44
                // PARTITION, a left parenthesis, a partition argument and a right parenthesis, all
                // required. Because the checks are nested ifs, any missing or unmatched piece
                // falls through to the single Reset below.
                Token first41 = null;
                Token first42 = null;
                Db2PartitionArgument value201 = null;
                Token first43 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext()) {
                        if (!Miberia.AnsiSql.Parser.Tokens._PARTITION.MλMatch(c.c.Value,this,RObjectType.Default)) {
                            MλFailed(c.c.Value);
                        } else {
                            MλMatched(c.c.Value);
                            first41 = c.c.Value;
                            // The parenthesis must be the very next token. PARTITION at the end of
                            // the fragment, or followed by anything else, rejects the alternative.
                            if (c.c.MoveNext()) {
                                if (!Miberia.AnsiSql.Parser.Tokens._LPAR.MλMatch(c.c.Value,this,RObjectType.Default)) {
                                    MλFailed(c.c.Value);
                                } else {
                                    MλMatched(c.c.Value);
                                    first42 = c.c.Value;
                                    c.c.Save();
                                    // PartitionArgument parses from a fragment created after the
                                    // left parenthesis. If it fails, the save point is discarded.
                                    // If it succeeds, it is committed before the closing
                                    // parenthesis is checked, so a missing right parenthesis
                                    // rejects the alternative without any Rollback.
                                    var value200 = PartitionArgument(c.c.CreateFragment());
                                    if (value200.MλIsFail()) {
                                        c.c.Rollback();
                                    } else {
                                        c.c.Sync();
                                        c.c.Commit();
                                        value201 = value200;
                                        // The closing parenthesis is read as the next token after
                                        // the synced cursor, that is, directly after what
                                        // PartitionArgument consumed.
                                        if (c.c.MoveNext()) {
                                            if (!Miberia.AnsiSql.Parser.Tokens._RPAR.MλMatch(c.c.Value,this,RObjectType.Default)) {
                                                MλFailed(c.c.Value);
                                            } else {
                                                MλMatched(c.c.Value);
                                                first43 = c.c.Value;
                                                goto _206;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                c.c.Reset(index); goto _207;

                // The node receives the PARTITION keyword, both parenthesis tokens and the parsed
                // argument.
                _206: {
                    c.c.SyncParent();
                    return 
                                CreatePartitionOption(first41, first42, value201, first43)
                    
                        ;
                }

                _207: ;
            }
            { // Alt #45
                // Fallback with no keyword: any expression that parses as a SqlFunctionExpr
                // becomes a container option. Because it is tried last, input that a keyword
                // alternative accepts never reaches it.
                Miberia.AnsiSql.AST.SqlFunctionExpr value202 = null;
                if (s.MλAlloc(out c)) {
                    index = c.c.RootIndex;
                    c.c.Save();
                    // Unlike the other alternatives, no MoveNext is done first. The expression is
                    // parsed from a fragment created at the alternative's starting position.
                    var value203 = Expression(c.c.CreateFragment());
                    if (!value203.MλIsFail()) {
                        c.c.Sync();
                        c.c.Commit();
                        // Expressions of any other kind are rejected even when they parse
                        // successfully. They go to Reset without a Rollback, since the save point
                        // was already committed.
                        if (value203 is Miberia.AnsiSql.AST.SqlFunctionExpr value_64) {
                            value202 = value_64; goto _208;
                        }
                    } else {
                        c.c.Rollback();
                    }
                }
                c.c.Reset(index); goto _209;

                _208: {
                    c.c.SyncParent();
                    return 
                                CreateContainerOption(value202)
                    
                        ;
                }

                _209: ;
            }
            // Reached only after every alternative has failed and rewound. Null is the method's
            // only no-match result, and apart from the MλFailed calls made along the way, nothing
            // else marks the failure.
            return null;
        }
#line default
    }
#line default
}
