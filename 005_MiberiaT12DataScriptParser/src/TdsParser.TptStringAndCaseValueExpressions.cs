/*
 * Parses value expressions from a token fragment by recursive descent, with each rule returning an
 * AST node on success or null on failure. The ordered-choice rules, TptFactorOption and
 * StringValueExpressionOption, try alternatives in a fixed order and return the first that
 * matches. The sequence rules match keyword tokens and sub-rules in turn: NullDataType,
 * ParenthesizedValueExpression, CaseValueExpr, CaseWhenThen, CaseWhenElse and
 * StringValueConcatenation. StringValueExpression and StringValueConcatenation call each other to
 * build a right-nested concatenation chain. Each rule gets a cursor from its fragment through
 * MλAlloc and resets it to the recorded root index on failure. On success it calls SyncParent
 * before a Create factory builds the node.
 */
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Script.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.T12Data.Script.Parser {
    public partial class TdsParser : BaseParser<global::Miberia.T12Data.Script.Ast.TdsSource>, global::SnowFlake.Common.Script.Ast.IScriptParser {
        /// <summary>
        /// Ordered choice for a value factor. It tries NullDataType, CaseValueExpr, SingleAccess,
        /// LiteralExpr, CastNull and ParenthesizedValueExpression in that order and returns the
        /// first result that passes the MλIsFail test. Once one alternative matches, the later ones
        /// are never tried. Reordering the blocks therefore changes which node is produced whenever
        /// two alternatives accept the same leading tokens.
        /// </summary>
        private global::Miberia.T12Data.Script.Ast.TdsExpr TptFactorOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // rootIndex is refreshed from the cursor in every alternative block. It is the
            // position that each failed attempt is reset to, so every alternative starts from the
            // same token.
            int rootIndex = 0;
            global::Miberia.T12Data.Script.Ast.TdsTptNullDatatype nullDatatype = null;
            global::Miberia.T12Data.Script.Ast.TdsTptNullDatatype nullDatatypeResult = null;
            Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            // Every block follows one pattern: Save, open a child fragment, call the sub-rule,
            // then Rollback on failure or Sync plus Commit on success. Sync is reached only when
            // the sub-rule's result passed the fail test.
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                nullDatatype = NullDataType(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptNullDatatype>(nullDatatype)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    nullDatatypeResult = nullDatatype;
                    goto L0;
                }
            }
            // Reached when MλAlloc fails or the NullDataType attempt was rolled back. Resetting to
            // rootIndex before jumping on puts the next alternative at the starting token rather
            // than wherever the failed attempt stopped.
            __cursor.c.Reset(rootIndex);
            goto L1;
        // Labels alternate by role: L0, L2, L4, L6, L8 and L10 are success exits that call
        // SyncParent and return the saved result. L1, L3, L5, L7 and L9 start the next
        // alternative.
        L0:
            __cursor.c.SyncParent();
            return nullDatatypeResult;
        L1:
            global::Miberia.T12Data.Script.Ast.TdsTptCaseValueExpr caseValue = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCaseValueExpr caseValueResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                caseValue = CaseValueExpr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptCaseValueExpr>(caseValue)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    caseValueResult = caseValue;
                    goto L2;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L3;
        L2:
            __cursor.c.SyncParent();
            return caseValueResult;
        L3:
            global::Miberia.T12Data.Script.Ast.TdsSingleAccess singleAccess = null;
            global::Miberia.T12Data.Script.Ast.TdsSingleAccess singleAccessResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                singleAccess = SingleAccess(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsSingleAccess>(singleAccess)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    singleAccessResult = singleAccess;
                    goto L4;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L5;
        L4:
            __cursor.c.SyncParent();
            return singleAccessResult;
        L5:
            global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literal = null;
            global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literalResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                literal = LiteralExpr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsLiteralExpr>(literal)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    literalResult = literal;
                    goto L6;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L7;
        L6:
            __cursor.c.SyncParent();
            return literalResult;
        L7:
            global::Miberia.T12Data.Script.Ast.TdsTptCastNull castNull = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCastNull castNullResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                castNull = CastNull(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptCastNull>(castNull)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    castNullResult = castNull;
                    goto L8;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L9;
        L8:
            __cursor.c.SyncParent();
            return castNullResult;
        L9:
            global::Miberia.T12Data.Script.Ast.TdsTptParenthesizedValueExpression parenthesized = null;
            global::Miberia.T12Data.Script.Ast.TdsTptParenthesizedValueExpression parenthesizedResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                parenthesized = ParenthesizedValueExpression(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptParenthesizedValueExpression>(parenthesized)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    parenthesizedResult = parenthesized;
                    goto L10;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L11;
        L10:
            __cursor.c.SyncParent();
            return parenthesizedResult;
        // No alternative matched. The last block has already reset the cursor to rootIndex, and
        // the rule returns null.
        L11:
            return null;
        }
        /// <summary>
        /// Matches the exact token sequence NULL, left parenthesis, data type, right parenthesis,
        /// and passes all four parts to CreateTptNullDataType. Any mismatch, a null token value or
        /// running out of tokens sends control to the Reset at the end, and the rule returns null
        /// with no partial result. Example: for NULL ( &lt;type&gt; ) the cursor steps over NULL
        /// and the left parenthesis, DataType consumes the type tokens, and the right parenthesis
        /// completes the match.
        /// </summary>
        protected global::Miberia.T12Data.Script.Ast.TdsTptNullDatatype NullDataType(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token nullToken = null;
            global::Zenletia.Parsers.Coco.Token lparToken = null;
            global::Miberia.AnsiSql.AST.SqlDataType dataType = null;
            global::Miberia.AnsiSql.AST.SqlDataType dataTypeResult = null;
            global::Zenletia.Parsers.Coco.Token rparToken = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                // If MoveNext returns false because the tokens have run out, the rule fails
                // directly without calling MλFailed.
                if (__cursor.c.MoveNext()) {
                    bool nullMatched;
                    // A null token value counts as a mismatch, so MλMatch is only called on a
                    // non-null token. MλFailed is still called with the null value.
                    if (__cursor.c.Value == (null)) {
                        nullMatched = (false);
                    }
                    else {
                        nullMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._NULL, this));
                    }
                    if (!nullMatched) {
                        MλFailed(__cursor.c.Value);
                    }
                    else {
                        // MλMatched or MλFailed is called on every token test, with the tested
                        // token, before the rule decides which way to go.
                        MλMatched(__cursor.c.Value);
                        nullToken = __cursor.c.Value;
                        if (__cursor.c.MoveNext()) {
                            bool lparMatched;
                            if (__cursor.c.Value == (null)) {
                                lparMatched = (false);
                            }
                            else {
                                lparMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this));
                            }
                            if (!lparMatched) {
                                MλFailed(__cursor.c.Value);
                            }
                            else {
                                MλMatched(__cursor.c.Value);
                                lparToken = __cursor.c.Value;
                                // DataType receives this rule's cursor by ref instead of a child
                                // fragment, so there is no Save or Rollback around it. If DataType
                                // fails, the Reset to rootIndex at the end of the rule is the only
                                // recovery.
                                dataType = DataType(ref __cursor.c);
                                if (!(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlDataType>(dataType))) {
                                    dataTypeResult = dataType;
                                    if (__cursor.c.MoveNext()) {
                                        bool rparMatched;
                                        if (__cursor.c.Value == (null)) {
                                            rparMatched = (false);
                                        }
                                        else {
                                            rparMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this));
                                        }
                                        if (!rparMatched) {
                                            MλFailed(__cursor.c.Value);
                                        }
                                        else {
                                            MλMatched(__cursor.c.Value);
                                            rparToken = __cursor.c.Value;
                                            // goto L0 is the only success exit; every other path
                                            // reaches the Reset below.
                                            goto L0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failure in the chain ends here: the cursor goes back to rootIndex and L1
            // returns null.
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            // The four parts are passed in source order. rparToken is assigned only on the path
            // that reaches this line.
            return CreateTptNullDataType(nullToken, lparToken, dataTypeResult, rparToken);
        L1:
            return null;
        }
        /// <summary>
        /// Parses a string value: one required operand from StringValueExpressionOption, followed
        /// by an optional StringValueConcatenation tail. A failed operand is rolled back and the
        /// rule returns null. A failed tail still lets the rule succeed, with a null tail. Because
        /// this rule and StringValueConcatenation recurse into each other, the chain is
        /// right-nested. Example: for x CONCAT y CONCAT z the node holds x with a tail of CONCAT
        /// plus a nested expression that holds y with its own tail CONCAT z.
        /// </summary>
        private global::Miberia.T12Data.Script.Ast.TdsTptStringValueExpression StringValueExpression(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bit 0 of flags records whether the fallback to the outer save point has already been
            // taken. It is cleared before the tail attempt and set when the fallback runs, so the
            // fallback runs at most once.
            uint flags = 0U;
            int rootIndex = 0;
            global::Miberia.T12Data.Script.Ast.TdsExpr option = null;
            global::Miberia.T12Data.Script.Ast.TdsExpr optionResult = null;
            global::Miberia.T12Data.Script.Ast.TdsTptStringValueExprConcatenation concatenation = null;
            global::Miberia.T12Data.Script.Ast.TdsTptStringValueExprConcatenation concatenationResult = null;
            // savedConcatenation keeps the tail value from before the optional attempt and is
            // copied back when the attempt fails. Since concatenationResult is still null at that
            // point, the restored tail is null.
            global::Miberia.T12Data.Script.Ast.TdsTptStringValueExprConcatenation savedConcatenation = concatenationResult;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
                fragment = __cursor.c.CreateFragment();
                option = StringValueExpressionOption(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsExpr>(option)) {
                    __cursor.c.Rollback();
                    goto L0;
                }
                __cursor.c.Sync();
                __cursor.c.Commit();
                optionResult = option;
                // This outer Save marks the point right after the operand. The Restore in the
                // fallback below pairs with it when no concatenation follows.
                __cursor.c.Save();
                flags = flags & (~1U);
                savedConcatenation = concatenationResult;
                // A second Save brackets the tail attempt itself. Its Rollback pairs with this
                // inner mark, leaving the outer mark for Restore.
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                // StringValueConcatenation requires the CONCAT token first. When the operand is
                // followed by anything else, this attempt fails at once and the fallback below
                // keeps the operand alone.
                concatenation = StringValueConcatenation(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptStringValueExprConcatenation>(concatenation)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    concatenationResult = concatenation;
                    goto L1;
                }
            }
            // Reached after a failed tail attempt. The flag is still clear, so it is set, the
            // cursor is restored to the outer mark, and the rule succeeds with the operand and the
            // saved null tail.
            if (((flags & 1)) == (0)) {
                flags = flags | 1;
                __cursor.c.Restore();
                concatenationResult = savedConcatenation;
                goto L1;
            }
            __cursor.c.Rollback();
        L0:
            __cursor.c.Reset(rootIndex);
            goto L2;
        L1:
            __cursor.c.SyncParent();
            // concatenationResult is null whenever no CONCAT tail was matched, so the node this
            // builds may carry no tail.
            return CreateTptStringValueExpression(optionResult, concatenationResult);
        L2:
            return null;
        }
        /// <summary>
        /// Matches the CONCAT token and then a whole StringValueExpression, which can carry another
        /// tail, so each extra CONCAT adds one nesting level. Each level consumes its CONCAT token
        /// before re-entering, so the recursion depth is bounded by the number of CONCAT tokens. If
        /// what follows CONCAT does not parse as a string value, this rule returns null.
        /// StringValueExpression then falls back to its bare operand, and the CONCAT is not part of
        /// the result.
        /// </summary>
        protected global::Miberia.T12Data.Script.Ast.TdsTptStringValueExprConcatenation StringValueConcatenation(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token concatToken = null;
            global::Miberia.T12Data.Script.Ast.TdsTptStringValueExpression expression = null;
            global::Miberia.T12Data.Script.Ast.TdsTptStringValueExpression expressionResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                if (__cursor.c.MoveNext()) {
                    bool concatMatched;
                    if (__cursor.c.Value == (null)) {
                        concatMatched = (false);
                    }
                    else {
                        concatMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._CONCAT, this));
                    }
                    if (!concatMatched) {
                        MλFailed(__cursor.c.Value);
                    }
                    else {
                        MλMatched(__cursor.c.Value);
                        concatToken = __cursor.c.Value;
                        __cursor.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
                        fragment = __cursor.c.CreateFragment();
                        // Re-entering StringValueExpression here is what lets x CONCAT y CONCAT z
                        // chain: the nested call takes y and then tries its own tail for CONCAT z.
                        expression = StringValueExpression(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptStringValueExpression>(expression)) {
                            __cursor.c.Rollback();
                        }
                        else {
                            __cursor.c.Sync();
                            __cursor.c.Commit();
                            expressionResult = expression;
                            goto L0;
                        }
                    }
                }
            }
            // A missing CONCAT, a null token or a failed operand all reset to rootIndex and return
            // null.
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            return CreateTptStringValueConcatenation(concatToken, expressionResult);
        L1:
            return null;
        }
        /// <summary>
        /// Ordered choice for a string operand: SingleAccess, LiteralExpr, CaseValueExpr and
        /// CastNull, returning the first that passes MλIsFail. The set is narrower than
        /// TptFactorOption, with no NullDataType and no parenthesized alternative. The order also
        /// differs: here SingleAccess and LiteralExpr are tried before CaseValueExpr, while
        /// TptFactorOption tries CaseValueExpr before both. Changing either order can change which
        /// node a shared prefix yields.
        /// </summary>
        private global::Miberia.T12Data.Script.Ast.TdsExpr StringValueExpressionOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Miberia.T12Data.Script.Ast.TdsSingleAccess singleAccess = null;
            global::Miberia.T12Data.Script.Ast.TdsSingleAccess singleAccessResult = null;
            Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                singleAccess = SingleAccess(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsSingleAccess>(singleAccess)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    singleAccessResult = singleAccess;
                    goto L0;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            return singleAccessResult;
        L1:
            global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literal = null;
            global::Miberia.T12Data.Script.Ast.TdsLiteralExpr literalResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                literal = LiteralExpr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsLiteralExpr>(literal)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    literalResult = literal;
                    goto L2;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L3;
        L2:
            __cursor.c.SyncParent();
            return literalResult;
        L3:
            global::Miberia.T12Data.Script.Ast.TdsTptCaseValueExpr caseValue = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCaseValueExpr caseValueResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                caseValue = CaseValueExpr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptCaseValueExpr>(caseValue)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    caseValueResult = caseValue;
                    goto L4;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L5;
        L4:
            __cursor.c.SyncParent();
            return caseValueResult;
        L5:
            global::Miberia.T12Data.Script.Ast.TdsTptCastNull castNull = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCastNull castNullResult = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                __cursor.c.Save();
                fragment = __cursor.c.CreateFragment();
                castNull = CastNull(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptCastNull>(castNull)) {
                    __cursor.c.Rollback();
                }
                else {
                    __cursor.c.Sync();
                    __cursor.c.Commit();
                    castNullResult = castNull;
                    goto L6;
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L7;
        L6:
            __cursor.c.SyncParent();
            return castNullResult;
        // All four alternatives failed. The last block has already reset to rootIndex, and null is
        // returned.
        L7:
            return null;
        }
        /// <summary>
        /// Matches a left parenthesis, a ValueExpression and a right parenthesis, keeping both
        /// parenthesis tokens in the node built by CreateTptParenthesizedValueExpression. A missing
        /// closing parenthesis fails the whole rule even when the inner expression parsed. Example:
        /// ( a ) gives lparToken, the ValueExpression for a, and rparToken, while ( a with no
        /// closing token returns null.
        /// </summary>
        protected global::Miberia.T12Data.Script.Ast.TdsTptParenthesizedValueExpression ParenthesizedValueExpression(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token lparToken = null;
            global::Miberia.T12Data.Script.Ast.TdsTptValueExpression valueExpression = null;
            global::Miberia.T12Data.Script.Ast.TdsTptValueExpression valueExpressionResult = null;
            global::Zenletia.Parsers.Coco.Token rparToken = null;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                if (__cursor.c.MoveNext()) {
                    bool lparMatched;
                    if (__cursor.c.Value == (null)) {
                        lparMatched = (false);
                    }
                    else {
                        lparMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this));
                    }
                    if (!lparMatched) {
                        MλFailed(__cursor.c.Value);
                    }
                    else {
                        MλMatched(__cursor.c.Value);
                        lparToken = __cursor.c.Value;
                        __cursor.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
                        fragment = __cursor.c.CreateFragment();
                        // The inner expression runs in a child fragment, bracketed by Save and
                        // either Rollback or Sync plus Commit. This differs from DataType in
                        // NullDataType, which works on the rule's own cursor directly.
                        valueExpression = ValueExpression(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptValueExpression>(valueExpression)) {
                            __cursor.c.Rollback();
                        }
                        else {
                            __cursor.c.Sync();
                            __cursor.c.Commit();
                            valueExpressionResult = valueExpression;
                            if (__cursor.c.MoveNext()) {
                                bool rparMatched;
                                if (__cursor.c.Value == (null)) {
                                    rparMatched = (false);
                                }
                                else {
                                    rparMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this));
                                }
                                if (!rparMatched) {
                                    MλFailed(__cursor.c.Value);
                                }
                                else {
                                    MλMatched(__cursor.c.Value);
                                    rparToken = __cursor.c.Value;
                                    goto L0;
                                }
                            }
                        }
                    }
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            return CreateTptParenthesizedValueExpression(lparToken, valueExpressionResult, rparToken);
        L1:
            return null;
        }
        /// <summary>
        /// Matches CASE, one or more WHEN ... THEN clauses, a required ELSE clause and END, in that
        /// order. The WHEN loop calls CaseWhenThen until one attempt fails; that attempt is rolled
        /// back, so CaseWhenElse reads the token that stopped it. If no WHEN clause matched, or
        /// ELSE or END is missing, the rule resets and returns null. Example: CASE WHEN a THEN 1
        /// WHEN b THEN 2 ELSE 3 END adds two clauses, the third CaseWhenThen call meets ELSE and
        /// fails, then ELSE 3 and END complete a node with a two-item list.
        /// </summary>
        protected global::Miberia.T12Data.Script.Ast.TdsTptCaseValueExpr CaseValueExpr(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bit 0 of flags is set after each successful WHEN clause. The check after the loop
            // uses it to require at least one clause.
            uint flags = 0U;
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token caseToken = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenThen whenThen = null;
            // whenThens starts null and is passed by ref to AddBinding, which is reached only
            // after a clause matched. Every count read guards against null for that reason.
            IList<global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenThen> whenThens = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenElse whenElse = null;
            global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenElse whenElseResult = null;
            global::Zenletia.Parsers.Coco.Token endToken = null;
            int whenThenCount = 0;
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                if (__cursor.c.MoveNext()) {
                    bool caseMatched;
                    if (__cursor.c.Value == (null)) {
                        caseMatched = (false);
                    }
                    else {
                        caseMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._CASE, this));
                    }
                    if (!caseMatched) {
                        MλFailed(__cursor.c.Value);
                    }
                    else {
                        MλMatched(__cursor.c.Value);
                        caseToken = __cursor.c.Value;
                        flags = flags & (~1U);
                        // whenThenCount holds the list size after the last accepted clause.
                        // SetLength after the loop sets the list length to that value.
                        whenThenCount = (((whenThens == (null)) ? (0) : (whenThens.Count)));
                        Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
                        while (true) {
                            __cursor.c.Save();
                            fragment = __cursor.c.CreateFragment();
                            whenThen = CaseWhenThen(fragment);
                            // A failed WHEN clause is the loop's normal exit, not an error: the
                            // attempt is rolled back and the loop stops.
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptCaseWhenThen>(whenThen)) {
                                __cursor.c.Rollback();
                                break;
                            }
                            __cursor.c.Sync();
                            __cursor.c.Commit();
                            MatcherOps.AddBinding<TdsTptCaseWhenThen, TdsTptCaseWhenThen>(ref whenThens, (whenThen));
                            flags = flags | 1;
                            whenThenCount = (((whenThens == (null)) ? (0) : (whenThens.Count)));
                        }
                        // With no WHEN clause the flag stays clear, so control skips ELSE and END
                        // and falls to the Reset. As a result, CASE ELSE x END is rejected.
                        if (((flags & 1)) != (0)) {
                            MatcherOps.SetLength<TdsTptCaseWhenThen>(whenThens, whenThenCount);
                            __cursor.c.Save();
                            fragment = __cursor.c.CreateFragment();
                            whenElse = CaseWhenElse(fragment);
                            // When CaseWhenElse fails there is no path to END. The rule falls to
                            // the Reset and returns null, so a CASE without ELSE does not parse
                            // here.
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsTptCaseWhenElse>(whenElse)) {
                                __cursor.c.Rollback();
                            }
                            else {
                                __cursor.c.Sync();
                                __cursor.c.Commit();
                                whenElseResult = whenElse;
                                // END is read on this cursor directly after the ELSE clause. A
                                // missing END, a null token or running out of tokens also fails
                                // the whole CASE.
                                if (__cursor.c.MoveNext()) {
                                    bool endMatched;
                                    if (__cursor.c.Value == (null)) {
                                        endMatched = (false);
                                    }
                                    else {
                                        endMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._END_, this));
                                    }
                                    if (!endMatched) {
                                        MλFailed(__cursor.c.Value);
                                    }
                                    else {
                                        MλMatched(__cursor.c.Value);
                                        endToken = __cursor.c.Value;
                                        goto L0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            // whenThens holds the clauses in source order, one added per successful loop pass.
            return CreateTptCaseValueExpr(caseToken, whenThens, whenElseResult, endToken);
        L1:
            return null;
        }
        /// <summary>
        /// Matches WHEN, a condition, THEN and a result from NullOrValueExpression, and passes all
        /// four to CreateTptCaseWhenThen. The result is a Choice of a value expression or a
        /// keyword; valueResult starts as the default Choice, and the fail test is applied to the
        /// Choice type. Any missing part resets and returns null, and this rule failing is what
        /// ends the WHEN loop in CaseValueExpr. Example: WHEN a THEN b matches WHEN, Expression
        /// consumes a, THEN matches, and NullOrValueExpression consumes b.
        /// </summary>
        protected global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenThen CaseWhenThen(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token whenToken = null;
            global::Miberia.T12Data.Script.Ast.TdsExpr condition = null;
            global::Miberia.T12Data.Script.Ast.TdsExpr conditionResult = null;
            global::Zenletia.Parsers.Coco.Token thenToken = null;
            global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword> value = default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword>);
            global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword> valueResult = default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword>);
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                if (__cursor.c.MoveNext()) {
                    bool whenMatched;
                    if (__cursor.c.Value == (null)) {
                        whenMatched = (false);
                    }
                    else {
                        whenMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this));
                    }
                    if (!whenMatched) {
                        MλFailed(__cursor.c.Value);
                    }
                    else {
                        MλMatched(__cursor.c.Value);
                        whenToken = __cursor.c.Value;
                        __cursor.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
                        fragment = __cursor.c.CreateFragment();
                        // The condition is parsed by Expression rather than by the value rules in
                        // this file, so WHEN accepts whatever that rule accepts.
                        condition = Expression(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdsExpr>(condition)) {
                            __cursor.c.Rollback();
                        }
                        else {
                            __cursor.c.Sync();
                            __cursor.c.Commit();
                            conditionResult = condition;
                            if (__cursor.c.MoveNext()) {
                                bool thenMatched;
                                if (__cursor.c.Value == (null)) {
                                    thenMatched = (false);
                                }
                                else {
                                    thenMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._THEN, this));
                                }
                                if (!thenMatched) {
                                    MλFailed(__cursor.c.Value);
                                }
                                else {
                                    MλMatched(__cursor.c.Value);
                                    thenToken = __cursor.c.Value;
                                    __cursor.c.Save();
                                    fragment = __cursor.c.CreateFragment();
                                    // CaseWhenThen and CaseWhenElse both take their result from
                                    // NullOrValueExpression, so THEN and ELSE accept the same
                                    // forms.
                                    value = NullOrValueExpression(fragment);
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Common.AST.Choice<TdsTptValueExpression, TdsKeyword>>(value)) {
                                        __cursor.c.Rollback();
                                    }
                                    else {
                                        __cursor.c.Sync();
                                        __cursor.c.Commit();
                                        valueResult = value;
                                        goto L0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            return CreateTptCaseWhenThen(whenToken, conditionResult, thenToken, valueResult);
        L1:
            return null;
        }
        /// <summary>
        /// Matches ELSE followed by a NullOrValueExpression result and builds the node with
        /// CreateTptCaseWhenElse. It returns null if the first token is not ELSE or the value
        /// fails. Because CaseValueExpr has no path around a failed ELSE clause, that failure
        /// rejects the whole CASE. Example: ELSE 0 yields elseToken and the Choice holding the
        /// value parsed for 0.
        /// </summary>
        protected global::Miberia.T12Data.Script.Ast.TdsTptCaseWhenElse CaseWhenElse(in Fragment<global::Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __cursor;
            __cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token elseToken = null;
            global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword> value = default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword>);
            global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword> valueResult = default(global::Zenletia.Common.AST.Choice<global::Miberia.T12Data.Script.Ast.TdsTptValueExpression, global::Miberia.T12Data.Script.Ast.TdsKeyword>);
            if (s.MλAlloc(ref __cursor)) {
                rootIndex = __cursor.c.RootIndex;
                if (__cursor.c.MoveNext()) {
                    bool elseMatched;
                    if (__cursor.c.Value == (null)) {
                        elseMatched = (false);
                    }
                    else {
                        elseMatched = (__cursor.c.Value.MλMatch<RObjectType>(Tokens._ELSE, this));
                    }
                    if (!elseMatched) {
                        MλFailed(__cursor.c.Value);
                    }
                    else {
                        MλMatched(__cursor.c.Value);
                        elseToken = __cursor.c.Value;
                        __cursor.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
                        fragment = __cursor.c.CreateFragment();
                        value = NullOrValueExpression(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Zenletia.Common.AST.Choice<TdsTptValueExpression, TdsKeyword>>(value)) {
                            __cursor.c.Rollback();
                        }
                        else {
                            __cursor.c.Sync();
                            __cursor.c.Commit();
                            valueResult = value;
                            goto L0;
                        }
                    }
                }
            }
            __cursor.c.Reset(rootIndex);
            goto L1;
        L0:
            __cursor.c.SyncParent();
            // valueResult is assigned only after the fail test passed, so the node built on this
            // path never receives the default Choice.
            return CreateTptCaseWhenElse(elseToken, valueResult);
        L1:
            return null;
        }
    }
}
