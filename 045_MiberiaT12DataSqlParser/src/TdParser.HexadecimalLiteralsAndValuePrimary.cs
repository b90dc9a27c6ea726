/*
 * Recognizes Teradata-specific expression syntax over a token cursor: hexadecimal literals and
 * their postfix type tokens, a NULL literal, a brace-wrapped date cast, and the dialect's
 * value-expression primaries, which fall back to the base ANSI parser. Each rule allocates a
 * cursor from its fragment and, when allocation succeeds, records the cursor's root index. Apart
 * from the primary rule, a mismatch resets to that index and returns null, so a caller can try
 * another alternative from the same place. Sub-rules run on child fragments bracketed by Save,
 * then Sync and Commit on success or Rollback on failure. Apart from delegating to the base
 * parser, every success path calls SyncParent before returning.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
/// A parser for the Teradata SQL AST.
/// </summary>
public partial class TdParser : SqlParser
{
    /// <summary>
    /// Parses an optional character-set keyword, a string constant and a postfix token from
    /// HexadecimalCharacterLiteralType, then builds the node with
    /// CreateHexadecimalCharacterLiteral. The body is attempted at most twice: first after a
    /// successfully parsed prefix, then once more without one.
    /// </summary>
    protected SqlExpr HexadecimalCharacterLiteral(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        uint flags = 0U;
        // Root index at entry; every failure exit resets the cursor to it so nothing this rule
        // consumed stays consumed.
        int __c = default;
        TdCharacterSetKeyword characterSet = default;
        TdCharacterSetKeyword __characterSet = default;
        Token token = default;
        SqlLiteral literal = default;
        SqlLiteral __literal = default;
        Token postfix = default;
        Token __postfix = default;
        // Keeps the "no prefix" value of the character set, which is default here, so the second
        // attempt can clear any prefix the first attempt stored.
        TdCharacterSetKeyword result = __characterSet;
        // tryBody gates the string-and-postfix body; it stays false when the prefix fails, so the
        // first loop pass skips the body and goes straight to the retry.
        bool tryBody = false;
        bool matched = false;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            // Outer mark taken before the prefix is tried; the retry path rewinds with Restore,
            // which lets the body be read again from the start.
            __.c.Save();

            flags &= ~1U;
            result = __characterSet;
            // Inner mark just for the prefix sub-rule; it is released either by Rollback when the
            // prefix fails or by Sync and Commit when it succeeds.
            __.c.Save();
            var __f0 = __.c.CreateFragment();
            characterSet = CharacterSetKeywordValue(__f0);
            if (characterSet.MλIsFail())
            {
                __.c.Rollback();
            }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __characterSet = characterSet;
                // The prefix was found, so the first loop pass may try the body straight after it.
                tryBody = true;
            }
        }

        // At most two passes: bit 1 of flags records that the retry without a prefix has already
        // happened. Example: with no character-set keyword, pass one skips the body, sets the bit
        // and rewinds; pass two matches the string and postfix; if pass two also fails, the bit is
        // already set and the loop exits unmatched.
        while (true)
        {
            // The body needs one more token to exist; at the end of input the pass counts as
            // failed and falls through to the retry check.
            if (tryBody && __.c.MoveNext())
            {
                // The body must start with a string constant token; anything else fails this pass.
                if (!__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this))
                { MλFailed(__.c.Value); }
                else
                {
                    MλMatched(__.c.Value);
                    token = __.c.Value;
                    literal = CreateLiteral(token);
                    // A literal that CreateLiteral marks as failed ends this pass without trying
                    // the postfix.
                    if (!literal.MλIsFail())
                    {
                        __literal = literal;

                        __.c.Save();
                        var __f1 = __.c.CreateFragment();
                        // The postfix is tried on a child fragment; only when it succeeds as well
                        // is the whole literal accepted, and the loop leaves at once with matched
                        // set.
                        postfix = HexadecimalCharacterLiteralType(__f1);
                        if (postfix.MλIsFail())
                        {
                            __.c.Rollback();
                        }
                        else
                        {
                            __.c.Sync();

                            __.c.Commit();
                            __postfix = postfix;
                            matched = true;
                            break;
                        }
                    }
                }
            }

            // Reached when a pass failed; if the retry has already run, give up.
            if (0U != (flags & 1U))
            {
                break;
            }
            flags |= 1U;
            // Rewinds so the second pass reads tokens from the start rather than after a prefix or
            // a partly matched body.
            __.c.Restore();
            // Drops any character set stored by the first pass, so the node built after a
            // prefix-less match carries the default value.
            __characterSet = result;
            tryBody = true;
        }

        // Both passes failed: release the mark and return the cursor to its entry index before
        // reporting null.
        if (!matched)
        {
            __.c.Rollback();

            __.c.Reset(__c);
            return null;
        }
        __.c.SyncParent();

        // __characterSet is default when the match came on the second pass; __literal and
        // __postfix always hold the values from the successful pass.
        return CreateHexadecimalCharacterLiteral(__characterSet, __literal, __postfix);
    }

    /// <summary>
    /// Reads exactly one token and accepts it if it matches any of _X, _XI, _XI1, _XI2, _XI4 or
    /// _XI8, returning that token itself.
    /// </summary>
    protected Token HexadecimalIntegerLiteralType(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        uint flags = 0U;
        int __c = default;
        Token token = default;
        bool matched = false;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            // With no token to read there is nothing to match, so the rule resets and returns null
            // before taking a mark.
            if (!__.c.MoveNext())
            {
                __.c.Reset(__c);
                return null;
            }
            __.c.Save();

            flags &= ~0x10U;

            flags &= ~8U;

            flags &= ~4U;

            flags &= ~1U;

            flags &= ~2U;

            // Every alternative below tests the same current token, since no further MoveNext
            // happens; the first match in this order wins and later tests are skipped by the
            // matched check.
            if (!__.c.Value.MλMatch(Tokens._X, this))
            { MλFailed(__.c.Value); }
            else { MλMatched(__.c.Value); matched = true; }
        }
        else
        {
            __.c.Restore();
        }

        // Each flag bit is set just before its alternative runs, so each alternative is tried at
        // most once.
        if (!matched && 0U == (flags & 1U))
        {
            flags |= 1U;
            if (__.c.Value.MλMatch(Tokens._XI, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched && 0U == (flags & 2U))
        {
            flags |= 2U;
            if (__.c.Value.MλMatch(Tokens._XI1, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched && 0U == (flags & 4U))
        {
            flags |= 4U;
            if (__.c.Value.MλMatch(Tokens._XI2, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched && 0U == (flags & 8U))
        {
            flags |= 8U;
            if (__.c.Value.MλMatch(Tokens._XI4, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched && 0U == (flags & 0x10U))
        {
            flags |= 0x10U;
            if (__.c.Value.MλMatch(Tokens._XI8, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        // No alternative matched: release the mark, reset to the entry index and return null.
        if (!matched)
        {
            __.c.Rollback();

            __.c.Reset(__c);
            return null;
        }
        // The matched token is the one the cursor still points at, because matching does not
        // advance it.
        token = __.c.Value;
        __.c.SyncParent();

        return token;
    }

    /// <summary>
    /// Same single-token choice as HexadecimalIntegerLiteralType, over _XB, _XBF and _XBV, tried in
    /// that order on one token.
    /// </summary>
    protected Token HexadecimalByteLiteralType(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        uint flags = 0U;
        int __c = default;
        Token token = default;
        bool matched = false;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            if (!__.c.MoveNext())
            {
                __.c.Reset(__c);
                return null;
            }
            __.c.Save();

            flags &= ~2U;

            flags &= ~1U;

            if (!__.c.Value.MλMatch(Tokens._XB, this))
            { MλFailed(__.c.Value); }
            else { MλMatched(__.c.Value); matched = true; }
        }
        else
        {
            __.c.Restore();
        }

        // Reached only when _XB failed; the same token is tested against _XBF, then _XBV.
        if (!matched && 0U == (flags & 1U))
        {
            flags |= 1U;
            if (__.c.Value.MλMatch(Tokens._XBF, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched && 0U == (flags & 2U))
        {
            flags |= 2U;
            if (__.c.Value.MλMatch(Tokens._XBV, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched)
        {
            __.c.Rollback();

            __.c.Reset(__c);
            return null;
        }
        token = __.c.Value;
        __.c.SyncParent();

        return token;
    }

    /// <summary>
    /// Single-token choice over _XC, _XCF and _XCV; HexadecimalCharacterLiteral uses it for the
    /// postfix after the string constant.
    /// </summary>
    protected Token HexadecimalCharacterLiteralType(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        uint flags = 0U;
        int __c = default;
        Token token = default;
        bool matched = false;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            if (!__.c.MoveNext())
            {
                __.c.Reset(__c);
                return null;
            }
            __.c.Save();

            flags &= ~2U;

            flags &= ~1U;

            if (!__.c.Value.MλMatch(Tokens._XC, this))
            { MλFailed(__.c.Value); }
            else { MλMatched(__.c.Value); matched = true; }
        }
        else
        {
            __.c.Restore();
        }

        // Fallbacks run against the token already read, so a token matching none of the three
        // makes the rule return null.
        if (!matched && 0U == (flags & 1U))
        {
            flags |= 1U;
            if (__.c.Value.MλMatch(Tokens._XCF, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched && 0U == (flags & 2U))
        {
            flags |= 2U;
            if (__.c.Value.MλMatch(Tokens._XCV, this)) { MλMatched(__.c.Value); matched = true; }
            else { MλFailed(__.c.Value); }
        }

        if (!matched)
        {
            __.c.Rollback();

            __.c.Reset(__c);
            return null;
        }
        token = __.c.Value;
        __.c.SyncParent();

        return token;
    }

    /// <summary>
    /// Ordered choice over thirteen Teradata-specific primaries, with the base ANSI rule last. The
    /// first alternative that succeeds is returned, so an earlier alternative takes precedence over
    /// a later one that could also parse the same tokens.
    /// </summary>
    protected override SqlExpr ValueExpressionPrimary(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        int __c = default;
        TdImplicitConcatenation imc = default;
        TdImplicitConcatenation __imc = default;
        // Every alternative repeats one pattern: allocate a cursor, mark, run the sub-rule on a
        // child fragment, then either commit and return or roll back.
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f0 = __.c.CreateFragment();
            // Implicit concatenation is tried first, ahead of every other alternative here and of
            // the base rule.
            imc = ImplicitConcatenation(__f0);
            if (imc.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __imc = imc;
                __.c.SyncParent();

                return __imc;
            }
        }
        // Returning to the root index before each later alternative makes every attempt start at
        // the same token, whatever a failed attempt consumed.
        __.c.Reset(__c);

        TdSplitToTable splitToTable = default;
        TdSplitToTable __splitToTable = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f1 = __.c.CreateFragment();
            splitToTable = SplitToTable(__f1);
            if (splitToTable.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __splitToTable = splitToTable;
                __.c.SyncParent();

                return __splitToTable;
            }
        }
        __.c.Reset(__c);

        TdUserValueFunction userValueFun = default;
        TdUserValueFunction __userValueFun = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f2 = __.c.CreateFragment();
            userValueFun = UserValueFunction(__f2);
            if (userValueFun.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __userValueFun = userValueFun;
                __.c.SyncParent();

                return __userValueFun;
            }
        }
        __.c.Reset(__c);

        TdPeriodDiffFunctionExpr periodDiffFunc = default;
        TdPeriodDiffFunctionExpr __periodDiffFunc = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f3 = __.c.CreateFragment();
            periodDiffFunc = PeriodRdiffFunction(__f3);
            if (periodDiffFunc.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __periodDiffFunc = periodDiffFunc;
                __.c.SyncParent();

                return __periodDiffFunc;
            }
        }
        __.c.Reset(__c);

        TdPeriodLiteral periodLiteral = default;
        TdPeriodLiteral __periodLiteral = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f4 = __.c.CreateFragment();
            periodLiteral = PeriodLiteral(__f4);
            if (periodLiteral.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __periodLiteral = periodLiteral;
                __.c.SyncParent();

                return __periodLiteral;
            }
        }
        __.c.Reset(__c);

        TdCaseN caseN = default;
        TdCaseN __caseN = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f5 = __.c.CreateFragment();
            caseN = CaseN(__f5);
            if (caseN.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __caseN = caseN;
                __.c.SyncParent();

                return __caseN;
            }
        }
        __.c.Reset(__c);

        TdRangeN rangeN = default;
        TdRangeN __rangeN = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f6 = __.c.CreateFragment();
            rangeN = RangeN(__f6);
            if (rangeN.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __rangeN = rangeN;
                __.c.SyncParent();

                return __rangeN;
            }
        }
        __.c.Reset(__c);

        SqlExpr geometryToRows = default;
        SqlExpr __geometryToRows = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f7 = __.c.CreateFragment();
            geometryToRows = GeometryToRows(__f7);
            if (geometryToRows.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __geometryToRows = geometryToRows;
                __.c.SyncParent();

                return __geometryToRows;
            }
        }
        __.c.Reset(__c);

        SqlExpr json = default;
        SqlExpr __json = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f8 = __.c.CreateFragment();
            json = T12JsonFunction(__f8);
            if (json.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __json = json;
                __.c.SyncParent();

                return __json;
            }
        }
        __.c.Reset(__c);

        SqlExpr dateCastCurlyBraces = default;
        SqlExpr __dateCastCurlyBraces = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f9 = __.c.CreateFragment();
            // Braced date casts are tried before parameter references and named expressions;
            // DateCastCurlyBraces needs an opening brace as its first token.
            dateCastCurlyBraces = DateCastCurlyBraces(__f9);
            if (dateCastCurlyBraces.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __dateCastCurlyBraces = dateCastCurlyBraces;
                __.c.SyncParent();

                return __dateCastCurlyBraces;
            }
        }
        __.c.Reset(__c);

        SqlExpr pp = default;
        SqlExpr __pp = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f10 = __.c.CreateFragment();
            pp = PositionalParameterReference(__f10);
            if (pp.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __pp = pp;
                __.c.SyncParent();

                return __pp;
            }
        }
        __.c.Reset(__c);

        TdAtNameExpr atNameExpr = default;
        TdAtNameExpr __atNameExpr = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f11 = __.c.CreateFragment();
            atNameExpr = AtNameExpr(__f11);
            if (atNameExpr.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __atNameExpr = atNameExpr;
                __.c.SyncParent();

                return __atNameExpr;
            }
        }
        __.c.Reset(__c);

        TdNamedParameter npe = default;
        TdNamedParameter __npe = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            __.c.Save();
            var __f12 = __.c.CreateFragment();
            // Named parameters are the last dialect-specific alternative before the base rule is
            // consulted.
            npe = NamedParameterExpr(__f12);
            if (npe.MλIsFail()) { __.c.Rollback(); }
            else
            {
                __.c.Sync();

                __.c.Commit();
                __npe = npe;
                __.c.SyncParent();

                return __npe;
            }
        }
        __.c.Reset(__c);

        // Nothing dialect-specific matched, so the same fragment is handed unchanged to the base
        // parser's rule.
        return base.ValueExpressionPrimary(s);
    }

    /// <summary>
    /// Accepts one NULL token and wraps it as a literal expression; any other token, or no token,
    /// resets the cursor and returns null.
    /// </summary>
    protected virtual SqlExpr NullLiteral(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        int __c = default;
        Token token = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            if (__.c.MoveNext())
            {
                if (!__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this))
                { MλFailed(__.c.Value); }
                else
                {
                    MλMatched(__.c.Value);
                    token = __.c.Value;
                    __.c.SyncParent();

                    // The token is first turned into a literal by CreateLiteral, then wrapped as
                    // an expression node.
                    return CreateLiteralExpression(CreateLiteral(token));
                }
            }
        }
        __.c.Reset(__c);
        return null;
    }

    /// <summary>
    /// Matches the sequence opening brace, a _D token, a literal and a closing brace, passing all
    /// four parts to CreateDateCastCurlyBraces. A mismatch at any step falls through to the shared
    /// reset and null result.
    /// </summary>
    protected virtual SqlExpr DateCastCurlyBraces(in Fragment<Token> s)
    {
        CursorForFragment<Token> __;
        int __c = default;
        Token lbrace = default;
        Token D = default;
        SqlLiteral literal = default;
        SqlLiteral __literal = default;
        Token rbrace = default;
        if (s.MλAlloc(out __))
        {
            __c = __.c.RootIndex;
            if (__.c.MoveNext())
            {
                if (!__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LBRACE, this))
                { MλFailed(__.c.Value); }
                else
                {
                    MλMatched(__.c.Value);
                    lbrace = __.c.Value;
                    if (__.c.MoveNext())
                    {
                        // The token after the brace must be _D; otherwise the rule fails before
                        // trying the literal.
                        if (!__.c.Value.MλMatch(Tokens._D, this))
                        { MλFailed(__.c.Value); }
                        else
                        {
                            MλMatched(__.c.Value);
                            D = __.c.Value;
                            __.c.Save();
                            var __f0 = __.c.CreateFragment();
                            // The inner value comes from the Literal rule on a child fragment;
                            // when it fails, the mark is rolled back and the rule falls through to
                            // fail.
                            literal = Literal(__f0);
                            if (literal.MλIsFail())
                            {
                                __.c.Rollback();
                            }
                            else
                            {
                                __.c.Sync();

                                __.c.Commit();
                                __literal = literal;
                                // The closing brace has to follow the literal directly; a missing
                                // or different token fails the whole rule even though the literal
                                // was committed.
                                if (__.c.MoveNext())
                                {
                                    if (!__.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RBRACE, this))
                                    { MλFailed(__.c.Value); }
                                    else
                                    {
                                        MλMatched(__.c.Value);
                                        rbrace = __.c.Value;
                                        __.c.SyncParent();

                                        return CreateDateCastCurlyBraces(lbrace, D, __literal, rbrace);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Shared failure exit for every mismatched step above: return the cursor to its entry
        // index so the caller's next alternative starts there.
        __.c.Reset(__c);
        return null;
    }
}
