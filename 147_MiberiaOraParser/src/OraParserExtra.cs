/*
 * Oracle-specific parse routines for the partial OraParser class, each reading tokens from a
 * Fragment<Token> through a CursorForFragment cursor and returning a token or AST node on a match
 * or null (default) otherwise. After allocating the cursor each routine records its RootIndex,
 * reports every token test through MλMatched or MλFailed, calls SyncParent before returning a
 * match and Reset to the recorded index before returning null. The JSON routines build nodes
 * through the Create* factory methods, and JsonObjectFunction calls JsonObjectContent for its
 * body. Optional JSON elements are handled with a bit mask r and backup locals, so a later failure
 * can retry with an optional element skipped.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using System;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {
        /// <summary>
        /// Multiplicative operator with Oracle-specific handling of '/'.
        /// A slash is accepted when its own spacing is below 1, when the spacing of the
        /// following token is below 1, or when the following token is '('.
        /// </summary>
        protected Token ValidMultiplicativeOperator(in Fragment<Token> s)
        {
            // The alternatives are tried in this order: '*', MOD, then three slash tests. Each
            // block allocates the cursor again, records the start index and resets to it on
            // failure, so every alternative begins at the same token and the first one that
            // matches wins.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int index = 0;
            { // 0
                if (s.MλAlloc(ref c))
                {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        // A '*' or MOD token is returned as soon as it matches, with no spacing or
                        // lookahead test; only '/' carries extra conditions.
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._TIMES, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            Token result = c.c.Value;
                            c.c.SyncParent();
                            return result;
                        }
                        this.MλFailed(c.c.Value);
                    }
                }
                // Reset returns the cursor to the recorded start, so the next block reads the same
                // token again rather than the one after it.
                c.c.Reset(index);
            }
            { // 0.1
                if (s.MλAlloc(ref c))
                {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._MOD, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            Token result = c.c.Value;
                            c.c.SyncParent();
                            return result;
                        }
                        this.MλFailed(c.c.Value);
                    }
                }
                c.c.Reset(index);
            }
            { // 0.2 - '/' with spacing below 1
                if (s.MλAlloc(ref c))
                {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SLASH, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            // A slash that matches but has VSpacing of 1 or more is not reported
                            // through MλFailed. The block only resets and leaves the decision to
                            // the next two slash tests, which look at the token after it.
                            if (c.c.Value.VSpacing < 1)
                            {
                                Token result = c.c.Value;
                                c.c.SyncParent();
                                return result;
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                c.c.Reset(index);
            }
            { // 0.3 - '/' whose following token has spacing below 1
                // slash keeps the matched '/' so that it, and not the following item stored in jp,
                // is what gets returned.
                Token slash = null;
                Token jp = null;
                if (s.MλAlloc(ref c))
                {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SLASH, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            slash = c.c.Value;
                            // GetRelativeItem fetches the item one position after the slash into
                            // jp. The slash is accepted only when that lookup succeeds and jp has
                            // VSpacing below 1. Example: a slash with spacing 2 fails block 0.2
                            // but still passes here if the token after it has spacing 0.
                            if (global::Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref jp) && jp.VSpacing < 1)
                            {
                                c.c.SyncParent();
                                return slash;
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                c.c.Reset(index);
            }
            { // 0.4 - '/' followed by '('
                Token slash = null;
                Token jp2 = null;
                if (s.MλAlloc(ref c))
                {
                    index = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SLASH, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            slash = c.c.Value;
                            // If there is no item after the slash, nothing is reported and the
                            // block goes straight to its reset. If there is one but it is not '(',
                            // MλFailed is reported for that item instead of for the slash.
                            if (global::Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref jp2))
                            {
                                if (jp2 != null && jp2.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                                {
                                    this.MλMatched(jp2);
                                    c.c.SyncParent();
                                    return slash;
                                }
                                this.MλFailed(jp2);
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                c.c.Reset(index);
            }
            // Null means none of the five alternatives matched. The last block has already reset
            // the cursor to the start index.
            return null;
        }

        /// <summary>
        /// Comparison operator for Oracle, including '!' and '^'.
        /// </summary>
        protected override Token ComparisonOperatorToken(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // r holds one flag per alternative after '='. Bit 1 is '>', 2 is '>=', 4 is '<', 8 is
            // '<=', 16 is DIF, 32 is NOTEQ, 64 is '!' and 128 is '^'. Each test sets its bit
            // before running, so with no backward jump each is tried at most once.
            uint r = default(uint);
            int index = 0;
            Token result = null;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                goto L1;
            }
            index = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto R0;
            }
            // This Save pairs with the Rollback before R0. The MoveNext failure above jumps
            // straight to R0 and skips that Rollback, because nothing has been saved at that
            // point.
            c.c.Save();
            // Each mask clears one of the eight flag bits tested below. Since r starts at zero, r
            // stays zero and every alternative is still open.
            r &= 4294967167u;
            r &= 4294967231u;
            r &= 4294967263u;
            r &= 4294967279u;
            r &= 4294967287u;
            r &= 4294967291u;
            r &= 4294967293u;
            r &= 4294967294u;
            // All nine tests inspect the same current token and there is no MoveNext between them,
            // so a match consumes exactly the one token read above.
            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType)))
            {
                this.MλMatched(c.c.Value);
                goto L0;
            }
            // '=' is tested outside the flag chain. Control continues into the flagged tests at L1
            // only after '=' has failed.
            this.MλFailed(c.c.Value);
            L1:
            if((r & 1u)==0)
            {
                r |= 1u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._GT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 2u)==0)
            {
                r |= 2u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._GTEQ, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 4u)==0)
            {
                r |= 4u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 8u)==0)
            {
                r |= 8u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LTEQ, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 16u)==0)
            {
                r |= 16u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DIF, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 32u)==0)
            {
                r |= 32u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._NOTEQ, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 64u)==0)
            {
                r |= 64u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._EXCLAMATIONMARK, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            if((r & 128u)==0)
            {
                r |= 128u;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._CARET, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    goto L0;
                }
                this.MλFailed(c.c.Value);
            }
            // This point is reached only after all nine tests have failed. Rollback undoes the
            // Save made after MoveNext, then Reset moves back to the start index before null is
            // returned.
            c.c.Rollback();
            R0:
            c.c.Reset(index);
            return null;
            L0:
            result = c.c.Value;
            c.c.SyncParent();
            return result;
        }

        /// <summary>
        /// Parses JSON_OBJECT, '(', an optional JsonObjectContent and ')', then builds the node
        /// with CreateJsonObjectFunction. Null is returned when JSON_OBJECT or '(' is missing, or
        /// when ')' cannot be matched either with or without the content.
        /// </summary>
        protected virtual global::Miberia.Ora.Sql.Ast.OraJsonObjectFunction JsonObjectFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint r = default(uint);
            int __coco_memo_index = 0;
            Token __coco_l_JSON_OBJECT = null;
            Token __coco_l_LPAR = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectContent __coco_s_JsonObjectContent = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectContent __coco_l_JsonObjectContent = null;
            Token __coco_l_RPAR = null;
            // __coco_b_JsonObjectContent is the value the content is set back to when the content
            // is skipped. Here it is taken before any content has been parsed.
            global::Miberia.Ora.Sql.Ast.OraJsonObjectContent __coco_b_JsonObjectContent = __coco_l_JsonObjectContent;
            if(!s.MλAlloc(ref c))goto Fail;
            __coco_memo_index = c.c.RootIndex;
            if(!c.c.MoveNext())goto R0;
            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._JSON_OBJECT, this, default(RObjectType)))this.MλMatched(c.c.Value);else { this.MλFailed(c.c.Value); goto R0; }
            __coco_l_JSON_OBJECT = c.c.Value;
            if (!c.c.MoveNext())goto R0;
            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))this.MλMatched(c.c.Value);else { this.MλFailed(c.c.Value); goto R0; }
            __coco_l_LPAR = c.c.Value;
            // The outer Save marks the position before the optional content, and the Fail handler
            // restores it to skip the content. Clearing bit 1 marks that skip as still available;
            // once it is set, a further failure gives up.
            c.c.Save();
            r &= 4294967294u;
            __coco_b_JsonObjectContent = __coco_l_JsonObjectContent;
            c.c.Save();
            // JsonObjectContent parses from a child fragment created from this cursor. On failure
            // Rollback drops the inner save and the skip handler takes over. On success Sync and
            // Commit run before ')' is read and the content is kept.
            __coco_s_JsonObjectContent = JsonObjectContent(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonObjectContent))
            {
                c.c.Rollback();
                goto Fail;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonObjectContent=__coco_s_JsonObjectContent;
            // Both paths arrive here to read ')': the one after parsed content and the one where
            // the content was skipped.
            L0: 
            if (c.c.MoveNext())
            {
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    __coco_l_RPAR = c.c.Value;
                    goto T0;
                }
                this.MλFailed(c.c.Value);
            }
            // On its first visit this handler sets bit 1, restores the position saved before the
            // content, puts the content back to its backup and retries ')'. Example: for
            // JSON_OBJECT ( ) the content call fails, this handler jumps to L0, ')' matches and
            // the node is built with null content. On a second visit it rolls back and returns
            // null.
            Fail:
            if((r & 1u)==0)
            {
                r|=1u;
                c.c.Restore();
                __coco_l_JsonObjectContent = __coco_b_JsonObjectContent;
                goto L0;
            }
            c.c.Rollback();
            R0:
            c.c.Reset(__coco_memo_index);
            return default;
            T0:
            c.c.SyncParent();
            return
            CreateJsonObjectFunction ( __coco_l_JSON_OBJECT, __coco_l_LPAR, __coco_l_JsonObjectContent, __coco_l_RPAR )
            ;
        }

        /// <summary>
        /// Parses JSON_OBJECTAGG and '(' followed by a required RegularEntryWithFormatClause. Then
        /// come optional JsonOnNullClause, JsonValueReturningClause, STRICT and
        /// JsonObjectWithUniqueKeysClause, in that order, and finally ')'. When ')' fails, handlers
        /// _4 to _7 backtrack by skipping the optional parts from the last one backwards.
        /// </summary>
        protected virtual global::Miberia.Ora.Sql.Ast.OraJsonObjectAggFunction JsonObjectAggFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint r = default(uint);
            int __coco_memo_index = 0;
            Token __coco_l_JSON_OBJECTAGG = null;
            Token __coco_l_LPAR = null;
            global::Miberia.Ora.Sql.Ast.OraRegularEntryWithFormatClause __coco_s_RegularEntryWithFormatClause = null;
            global::Miberia.Ora.Sql.Ast.OraRegularEntryWithFormatClause __coco_l_RegularEntryWithFormatClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonOnNullClause __coco_s_JsonOnNullClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonOnNullClause __coco_l_JsonOnNullClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonValueReturningClause __coco_s_JsonValueReturningClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonValueReturningClause __coco_l_JsonValueReturningClause = null;
            Token __coco_l_STRICT = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause __coco_s_JsonObjectWithUniqueKeysClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause __coco_l_JsonObjectWithUniqueKeysClause = null;
            Token __coco_l_RPAR = null;
            // These are the backup locals for the four optional parts. Each is refreshed just
            // before its part is tried and copied back into the live local when that part is
            // skipped.
            global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause __coco_b_JsonObjectWithUniqueKeysClause = __coco_l_JsonObjectWithUniqueKeysClause;
            Token __coco_b_STRICT = __coco_l_STRICT;
            global::Miberia.Ora.Sql.Ast.OraJsonValueReturningClause __coco_b_JsonValueReturningClause = __coco_l_JsonValueReturningClause;
            global::Miberia.Ora.Sql.Ast.OraJsonOnNullClause __coco_b_JsonOnNullClause = __coco_l_JsonOnNullClause;
            if(!s.MλAlloc(ref c))goto _4;
            __coco_memo_index = c.c.RootIndex;
            if(!c.c.MoveNext())goto R0;
            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._JSON_OBJECTAGG, this, default(RObjectType)))this.MλMatched(c.c.Value);else { this.MλFailed(c.c.Value); goto R0; }
            __coco_l_JSON_OBJECTAGG = c.c.Value;
            if (!c.c.MoveNext())goto R0;
            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))this.MλMatched(c.c.Value);else { this.MλFailed(c.c.Value); goto R0; }
            __coco_l_LPAR = c.c.Value;
            // The required entry clause has no skip handler. If it fails, its save is rolled back
            // and the method returns null through R0 without trying any optional part.
            c.c.Save();
            __coco_s_RegularEntryWithFormatClause = RegularEntryWithFormatClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_RegularEntryWithFormatClause))
            {
                c.c.Rollback();
                goto R0;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_RegularEntryWithFormatClause=__coco_s_RegularEntryWithFormatClause;
            c.c.Save();
            // The skip flag for the on-null clause is bit 8, the returning clause bit 4, STRICT
            // bit 2 and the unique-keys clause bit 1. A part's bit is cleared each time the part
            // is entered, so a re-entry after backtracking gets a fresh skip chance.
            r &= 4294967287u;
            __coco_b_JsonOnNullClause = __coco_l_JsonOnNullClause;
            c.c.Save();
            __coco_s_JsonOnNullClause = JsonOnNullClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonOnNullClause))
            {
                c.c.Rollback();
                goto _7;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonOnNullClause=__coco_s_JsonOnNullClause;
            L0:
            c.c.Save();
            r &= 4294967291u;
            __coco_b_JsonValueReturningClause = __coco_l_JsonValueReturningClause;
            c.c.Save();
            __coco_s_JsonValueReturningClause = JsonValueReturningClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonValueReturningClause))
            {
                c.c.Rollback();
                goto _6;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonValueReturningClause=__coco_s_JsonValueReturningClause;
            L1:
            c.c.Save();
            // When no token is left, bit 2 is set, so STRICT counts as already skipped and handler
            // _5 will not offer that skip again.
            if (!c.c.MoveNext())
            {
                r|=2u;
            }
            else
            {
                r &= 4294967293u;
                __coco_b_STRICT = __coco_l_STRICT;
                // STRICT is a single token, so only one Save is made for it. A token that is not
                // STRICT goes to _5, which restores the position before that token and continues
                // at L2 without STRICT.
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._STRICT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    __coco_l_STRICT = c.c.Value;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    goto _5;
                }
            }
            L2:
            c.c.Save();
            r &= 4294967294u;
            __coco_b_JsonObjectWithUniqueKeysClause = __coco_l_JsonObjectWithUniqueKeysClause;
            c.c.Save();
            __coco_s_JsonObjectWithUniqueKeysClause = JsonObjectWithUniqueKeysClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonObjectWithUniqueKeysClause))
            {
                c.c.Rollback();
                goto _4;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonObjectWithUniqueKeysClause=__coco_s_JsonObjectWithUniqueKeysClause;
            L3:
            if (c.c.MoveNext())
            {
                // ')' must follow the optional parts. If it does not, or no token is left, control
                // falls into _4 and the backtracking chain starts.
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    __coco_l_RPAR = c.c.Value;
                    goto T0;
                }
                this.MλFailed(c.c.Value);
            }
            // On its first visit each handler restores the position saved before its part, resets
            // the part to its backup and resumes after it. On a later visit it rolls that save
            // back and falls into the handler of the previous part. Example: for entry STRICT x,
            // ')' fails at x, _4 skips the unique-keys clause, ')' fails again, and _5 then drops
            // STRICT and retries the clause at STRICT's position.
            _4:
            if((r & 1u)==0)
            {
                r|=1u;
                c.c.Restore();
                __coco_l_JsonObjectWithUniqueKeysClause = __coco_b_JsonObjectWithUniqueKeysClause;
                goto L3;
            }
            c.c.Rollback();
            _5:
            if((r & 2u)==0)
            {
                c.c.Restore();
                r|=2u;
                __coco_l_STRICT = __coco_b_STRICT;
                goto L2;
            }
            c.c.Rollback();
            _6:
            if((r & 4u)==0)
            {
                r|=4u;
                c.c.Restore();
                __coco_l_JsonValueReturningClause = __coco_b_JsonValueReturningClause;
                goto L1;
            }
            c.c.Rollback();
            _7:
            if((r & 8u)==0)
            {
                r|=8u;
                c.c.Restore();
                __coco_l_JsonOnNullClause = __coco_b_JsonOnNullClause;
                goto L0;
            }
            // Reaching here means the skip of the on-null clause has also been used and the later
            // attempts failed, so every combination has been tried. With four optional parts, ')'
            // is attempted at most 16 times before null is returned.
            c.c.Rollback();
            R0:
            c.c.Reset(__coco_memo_index);
            return default;
            T0:
            c.c.SyncParent();
            return
            CreateJsonObjectAggFunction ( __coco_l_JSON_OBJECTAGG, __coco_l_LPAR, __coco_l_RegularEntryWithFormatClause, __coco_l_JsonOnNullClause, __coco_l_JsonValueReturningClause, __coco_l_STRICT, __coco_l_JsonObjectWithUniqueKeysClause, __coco_l_RPAR )
            ;
        }

        /// <summary>
        /// Parses a required JsonObjectExpr followed by the same four optional parts as
        /// JsonObjectAggFunction, but with no closing token. Once JsonObjectExpr matches, each
        /// optional part is either taken or skipped, and every path then reaches T0 and builds a
        /// node.
        /// </summary>
        protected virtual global::Miberia.Ora.Sql.Ast.OraJsonObjectContent JsonObjectContent(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint r = default(uint);
            int __coco_memo_index = 0;
            global::Miberia.Ora.Sql.Ast.IOraJsonObjectExpr __coco_s_JsonObjectExpr = null;
            global::Miberia.Ora.Sql.Ast.IOraJsonObjectExpr __coco_l_JsonObjectExpr = null;
            global::Miberia.Ora.Sql.Ast.OraJsonOnNullClause __coco_s_JsonOnNullClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonOnNullClause __coco_l_JsonOnNullClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonValueReturningClause __coco_s_JsonValueReturningClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonValueReturningClause __coco_l_JsonValueReturningClause = null;
            Token __coco_l_STRICT = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause __coco_s_JsonObjectWithUniqueKeysClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause __coco_l_JsonObjectWithUniqueKeysClause = null;
            global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause __coco_b_JsonObjectWithUniqueKeysClause = __coco_l_JsonObjectWithUniqueKeysClause;
            Token __coco_b_STRICT = __coco_l_STRICT;
            global::Miberia.Ora.Sql.Ast.OraJsonValueReturningClause __coco_b_JsonValueReturningClause = __coco_l_JsonValueReturningClause;
            global::Miberia.Ora.Sql.Ast.OraJsonOnNullClause __coco_b_JsonOnNullClause = __coco_l_JsonOnNullClause;
            if(!s.MλAlloc(ref c))goto _3;
            __coco_memo_index = c.c.RootIndex;
            // JsonObjectExpr is required. If it fails, its save is rolled back and the method
            // returns null without trying any optional part.
            c.c.Save();
            __coco_s_JsonObjectExpr = JsonObjectExpr(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonObjectExpr))
            {
                c.c.Rollback();
                goto R0;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonObjectExpr=__coco_s_JsonObjectExpr;
            c.c.Save();
            // The bit layout is the same as in JsonObjectAggFunction: 8 for on-null, 4 for
            // returning, 2 for STRICT and 1 for unique keys. Each bit is cleared as its part is
            // entered, so its handler always takes the skip branch here.
            r &= 4294967287u;
            __coco_b_JsonOnNullClause = __coco_l_JsonOnNullClause;
            c.c.Save();
            __coco_s_JsonOnNullClause = JsonOnNullClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonOnNullClause))
            {
                c.c.Rollback();
                goto _6;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonOnNullClause=__coco_s_JsonOnNullClause;
            L0:
            c.c.Save();
            r &= 4294967291u;
            __coco_b_JsonValueReturningClause = __coco_l_JsonValueReturningClause;
            c.c.Save();
            __coco_s_JsonValueReturningClause = JsonValueReturningClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonValueReturningClause))
            {
                c.c.Rollback();
                goto _5;
            }
            c.c.Sync();
            c.c.Commit();
            __coco_l_JsonValueReturningClause=__coco_s_JsonValueReturningClause;
            L1:
            c.c.Save();
            // With no token left, STRICT is treated as absent and bit 2 is set. Otherwise a token
            // other than STRICT goes to _4, which restores the position before that token and
            // continues at L2.
            if (!c.c.MoveNext())
            {
                r|=2u;
            }
            else
            {
                r &= 4294967293u;
                __coco_b_STRICT = __coco_l_STRICT;
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._STRICT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    __coco_l_STRICT = c.c.Value;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    goto _4;
                }
            }
            L2:
            c.c.Save();
            r &= 4294967294u;
            __coco_b_JsonObjectWithUniqueKeysClause = __coco_l_JsonObjectWithUniqueKeysClause;
            c.c.Save();
            // The unique-keys clause is the last part, so success goes straight to T0, and failure
            // falls into _3, which skips the clause and also goes to T0. Nothing after it can
            // fail, so the greedy choices made for the earlier parts are never revisited.
            __coco_s_JsonObjectWithUniqueKeysClause = JsonObjectWithUniqueKeysClause(c.c.CreateFragment());
            if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__coco_s_JsonObjectWithUniqueKeysClause))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                __coco_l_JsonObjectWithUniqueKeysClause=__coco_s_JsonObjectWithUniqueKeysClause;
                goto T0;
            }
            _3:
            if((r & 1u)==0)
            {
                r|=1u;
                c.c.Restore();
                __coco_l_JsonObjectWithUniqueKeysClause = __coco_b_JsonObjectWithUniqueKeysClause;
                goto T0;
            }
            c.c.Rollback();
            _4:
            if((r & 2u)==0)
            {
                c.c.Restore();
                r|=2u;
                __coco_l_STRICT = __coco_b_STRICT;
                goto L2;
            }
            c.c.Rollback();
            _5:
            if((r & 4u)==0)
            {
                r|=4u;
                c.c.Restore();
                __coco_l_JsonValueReturningClause = __coco_b_JsonValueReturningClause;
                goto L1;
            }
            c.c.Rollback();
            _6:
            if((r & 8u)==0)
            {
                r|=8u;
                c.c.Restore();
                __coco_l_JsonOnNullClause = __coco_b_JsonOnNullClause;
                goto L0;
            }
            c.c.Rollback();
            R0:
            c.c.Reset(__coco_memo_index);
            return default;
            T0:
            c.c.SyncParent();
            // A caller can still discard this node. JsonObjectFunction retries without any content
            // when ')' does not follow what was parsed here.
            return
            CreateJsonObjectContent ( __coco_l_JsonObjectExpr, __coco_l_JsonOnNullClause, __coco_l_JsonValueReturningClause, __coco_l_STRICT, __coco_l_JsonObjectWithUniqueKeysClause )
            ;
        }
    }
}
