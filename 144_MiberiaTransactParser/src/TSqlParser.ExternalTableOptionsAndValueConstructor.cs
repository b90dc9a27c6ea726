/*
 * Recognizes several T-SQL grammar pieces by recursive descent with backtracking over a token
 * fragment. The pieces are external-table options of the form keyword = value, a name rule with
 * extra double-dot and double-colon forms, a VALUES row constructor and its table-factor use, a
 * parenthesized joined table, and RESTORE VERIFYONLY. Each rule allocates a cursor from its input
 * fragment, records the root index, matches its own tokens and gives each sub-rule a fresh
 * fragment between a Save and a Rollback or Commit. A successful rule calls SyncParent and returns
 * a node, built by a Create factory or, in one case, taken from the sub-rule. A failing rule
 * resets the cursor to the recorded index and returns null, except Name, which falls back to the
 * base rule.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
#nullable disable
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Parses LOCATION = Expression and passes the LOCATION token, the EQ token and the parsed
    /// expression to CreateTableOptionExternalLocation. The four external-table option rules share
    /// this shape and differ only in keyword, value sub-rule and factory. Any failed step, such as
    /// LOCATION followed by a token other than EQ, ends in the reset below and a null result.
    /// </summary>
    protected virtual TSqlTableOptionExternalLocation ExternalTableLocationOption(in Fragment<Token> s)
    {   // s : LOCATION EQ Expression
        CursorForFragment<Token> c = default;
        var t = 0;
        Token ci = null;
        Token ti = null;
        SqlExpr ei = null, raw_value = null;
        // When no cursor can be allocated from s, every step is skipped and the method falls
        // through to the reset and null.
        if (s.MλAlloc(ref c))
        {
            // The root index is kept so that every failing path can rewind the cursor to where
            // this rule started.
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // If Value is null, the null-conditional call yields null, which the is-not-true
                // test treats the same as a mismatch.
                if (c.c.Value?.MλMatch(SqlTokens._LOCATION, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    // ci and ti keep the matched keyword and EQ tokens so they can be handed to
                    // the factory along with the value.
                    ci = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) is not true)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            ti = c.c.Value;
                            // Save marks the position before the value sub-rule and is settled by
                            // exactly one of the Rollback or Commit calls below. The sub-rule
                            // works on its own fragment, created at the current position.
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            ei = Expression(ref fragment);
                            // On failure the mark is rolled back and control drops to the final
                            // reset. On success, Sync and Commit come before SyncParent and the
                            // return, the same order used by every accepting path in this file.
                            if (AnyOps.MλIsFail<SqlExpr>(ei))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                raw_value = ei;
                                c.c.SyncParent();
                                return CreateTableOptionExternalLocation(ci, ti, raw_value);
                            }
                        }
                    }
                }
            }
        }
        // Every failure path reaches this point, rewinds to the recorded root index and signals
        // failure with null.
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Parses FILE_FORMAT = Name into a file-format option through CreateTableOptionFileFormat. The
    /// keyword token comes from Tokens, not from the SqlTokens alias used for EQ.
    /// </summary>
    protected virtual TSqlTableOptionFileFormat ExternalTableFileFormatOption(in Fragment<Token> s)
    {   // s : FILE_FORMAT EQ Name
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        Token ci = null;
        Token ti = null;
        SqlName ei = null;
        SqlName raw_value = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(Tokens._FILE_FORMAT, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ci = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) is not true)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            ti = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            // If the name does not parse, the mark is rolled back and the method
                            // returns null even though FILE_FORMAT and EQ matched, so the whole
                            // option counts as unmatched.
                            ei = Name(ref fragment);
                            if (AnyOps.MλIsFail<SqlName>(ei))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                raw_value = ei;
                                c.c.SyncParent();
                                return CreateTableOptionFileFormat(ci, ti, raw_value);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Parses REJECT_TYPE = Name into a reject-type option through CreateTableOptionRejectType,
    /// with the same match, rollback and reset steps as the file-format rule.
    /// </summary>
    protected virtual TSqlTableOptionRejectType ExternalTableRejectTypeOption(in Fragment<Token> s)
    {   // s : REJECT_TYPE EQ Name
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        Token ci = null;
        Token ti = null;
        SqlName ei = null;
        SqlName raw_value = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(Tokens._REJECT_TYPE, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ci = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) is not true)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            ti = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            ei = Name(ref fragment);
                            if (AnyOps.MλIsFail<SqlName>(ei))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                raw_value = ei;
                                c.c.SyncParent();
                                return CreateTableOptionRejectType(ci, ti, raw_value);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Parses REJECT_VALUE = Expression into a reject-value option through
    /// CreateTableOptionRejectValue.
    /// </summary>
    protected virtual TSqlTableOptionRejectValue ExternalTableRejectValueOption(in Fragment<Token> s)
    {   // s : REJECT_VALUE EQ Expression
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        Token ci = null;
        Token ti = null;
        SqlExpr ei = null, raw_value = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(Tokens._REJECT_VALUE, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ci = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) is not true)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            ti = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            // For REJECT_VALUE = 10, the REJECT_VALUE and EQ tokens land in ci and
                            // ti, and this call parses 10 into what becomes raw_value.
                            ei = Expression(ref fragment);
                            if (AnyOps.MλIsFail<SqlExpr>(ei))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                raw_value = ei;
                                c.c.SyncParent();
                                return CreateTableOptionRejectValue(ci, ti, raw_value);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Tries four alternatives in order, each from the same root index. The first is a NameSeq,
    /// accepted only when HasEmptyPartBeyondThreeParts holds. The second is an optional identifier,
    /// then DOUBLEDOT and an identifier. The third is DOUBLECOLON and an identifier. The last is
    /// the base Name rule. The forbidden set is passed on to every NameSeq, TokenIdent and base
    /// call.
    /// </summary>
    protected override SqlName Name(in Fragment<Token> s, HashSet<int> forbidden)
    {   // s : NameSeq | TokenIdent? DOUBLEDOT TokenIdent | DOUBLECOLON TokenIdent
        uint state = 0;
        var idx = 0;
        IList<Token> il = null, ij = null;
        Token ii = null;
        Token ii0 = null;
        Token ii1 = null;
        Token ii2 = null;
        Token ii3 = null;
        Token i = null;
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        Fragment<Token> ki;
        if (s.MλAlloc(ref c))
        {
            idx = c.c.RootIndex;
            c.c.Save();
            ki = c.c.CreateFragment();
            if (NullableOps.MλIsFail<bool>(NameSeq(ref ki, out il, out ij, forbidden)))
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                // If NameSeq parses but HasEmptyPartBeyondThreeParts is false, nothing is returned
                // here. The cursor is reset, and the later alternatives, ending with base.Name,
                // see the same tokens.
                if (HasEmptyPartBeyondThreeParts(il, ij))
                {
                    c.c.SyncParent();
                    return CreateName(il, ij);
                }
            }
        }
        c.c.Reset(idx);

        // ii4 holds ii1 as it was before the optional identifier, which is still null here, so the
        // retry without that identifier can restore it.
        Token ii4 = ii1;
        var attempt = false;
        if (s.MλAlloc(ref c))
        {
            idx = c.c.RootIndex;
            // Two marks are pushed here. The inner one, taken just below, is settled around the
            // optional TokenIdent. The outer one remains for the Restore in the loop and the
            // Rollback after it.
            c.c.Save();
            // Clears bit 0 of state, the flag that records whether the retry without the leading
            // identifier has already run.
            state &= 4294967294u;
            ii4 = ii1;
            c.c.Save();
            ki = c.c.CreateFragment();
            // The leading identifier is optional. If TokenIdent fails, attempt stays false and the
            // first loop pass goes straight to the retry.
            i = TokenIdent(in ki, forbidden);
            if (AnyOps.MλIsFail<Token>(i))
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                ii1 = i;
                attempt = true;
            }
        }
        // Runs at most twice: first after the optional identifier, then once more from the outer
        // mark without it. For a..b, the first pass matches a, DOUBLEDOT and b and returns
        // CreateDoubleDotName(a, .., b). For ..b, where TokenIdent rejects the first token, the
        // second pass matches DOUBLEDOT and b with ii1 null.
        while (true)
        {
            if (attempt && c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(SqlTokens._DOUBLEDOT, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ii = c.c.Value;
                    c.c.Save();
                    ki = c.c.CreateFragment();
                    i = TokenIdent(in ki, forbidden);
                    if (AnyOps.MλIsFail<Token>(i))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ii0 = i;
                        c.c.SyncParent();
                        // The leading identifier token in ii1 is null when the match came from the
                        // retry pass.
                        return CreateDoubleDotName(ii1, ii, ii0);
                    }
                }
            }
            // Bit 0 already set means the retry has run and also failed, so the loop ends.
            if ((state & 1u) != 0u)
                break;
            state |= 1u;
            // Returns to the outer mark and restores ii1, so the second pass expects DOUBLEDOT as
            // the first token.
            c.c.Restore();
            ii1 = ii4;
            attempt = true;
        }
        // Settles the outer mark, then rewinds to the root index for the DOUBLECOLON alternative.
        c.c.Rollback();
        c.c.Reset(idx);

        // Third alternative: DOUBLECOLON followed by an identifier, such as ::x, built by
        // CreateSysName from both tokens.
        if (s.MλAlloc(ref c))
        {
            idx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(SqlTokens._DOUBLECOLON, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ii2 = c.c.Value;
                    c.c.Save();
                    ki = c.c.CreateFragment();
                    i = TokenIdent(in ki, forbidden);
                    if (AnyOps.MλIsFail<Token>(i))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ii3 = i;
                        c.c.SyncParent();
                        return CreateSysName(ii2, ii3);
                    }
                }
            }
        }
        c.c.Reset(idx);
        // When none of the three forms here matches, the base rule parses the same fragment with
        // the same forbidden set.
        return base.Name(in s, forbidden);
    }
    /// <summary>
    /// Parses VALUES followed by a comma-separated sequence of parenthesized rows. Seq fills il
    /// with the rows and ij with the separators, and both lists go with the VALUES token to
    /// CreateTableValueConstructor.
    /// </summary>
    protected virtual TSqlTableValueConstructor TableValueConstructor(in Fragment<Token> s)
    {   // s : VALUES Seq(ParenthesizedValueExpressionValue, COMMA)
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        Token ii = null;
        IList<SqlParenthesizedExpr> il = null;
        IList<Token> ij = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(SqlTokens._VALUES, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ii = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    // Each item is parsed through a lambda that calls
                    // ParenthesizedValueExpressionValue on the parser it receives. If the sequence
                    // fails, the mark is rolled back and the VALUES token alone does not produce a
                    // match.
                    if (!NullableOps.MλIsFail<bool>(Seq<SqlParenthesizedExpr, TSqlParser>(this, ref fragment, (TSqlParser p, Fragment<Token> s2) => p.ParenthesizedValueExpressionValue(in s2), SqlTokens._COMMA, ref il, ref ij, false, 1, int.MaxValue)))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateTableValueConstructor(ii, il, ij);
                    }
                    c.c.Rollback();
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Wraps the base ParenthesizedValueExpression rule and accepts its result only when it is a
    /// SqlParenthesizedExpr. A successful parse that yields any other SqlExpr kind is still treated
    /// as a failure, with the cursor reset and null returned.
    /// </summary>
    protected virtual SqlParenthesizedExpr ParenthesizedValueExpressionValue(in Fragment<Token> s)
    {   // s : ParenthesizedValueExpression
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        SqlExpr ii = null;
        SqlParenthesizedExpr il = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            ii = base.ParenthesizedValueExpression(ref fragment);
            if (AnyOps.MλIsFail<SqlExpr>(ii))
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                // The type test comes after Commit, so a rejected result has its mark already
                // settled and relies on the reset at the end to rewind.
                if (ii is SqlParenthesizedExpr raw_value)
                {
                    il = raw_value;
                    c.c.SyncParent();
                    return il;
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Parses a VALUES constructor followed by its table-factor options and passes both to
    /// CreateTableValueConstructorTableFactor. The constructor alone is not enough: if the option
    /// sequence fails, the whole rule returns null.
    /// </summary>
    protected virtual TSqlTableValueConstructorTableFactor TableValueConstructorTableFactor(in Fragment<Token> s)
    {   // s : TableValueConstructor SeqTableFactorOption
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        TSqlTableValueConstructor ii = null;
        TSqlTableValueConstructor il = null;
        IList<ISqlTableFactorOption> ij = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            ii = TableValueConstructor(in fragment);
            if (AnyOps.MλIsFail<TSqlTableValueConstructor>(ii))
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                il = ii;
                // A second Save opens a new mark after the constructor, and the Rollback below
                // settles it if the option sequence fails, before the reset to t.
                c.c.Save();
                fragment = c.c.CreateFragment();
                if (!AnyOps.MλIsFail<bool>(SeqTableFactorOption(ref fragment, out ij)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateTableValueConstructorTableFactor(il, ij);
                }
                c.c.Rollback();
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Overrides the base rule for LPAR TableReference RPAR followed by table-factor options,
    /// handing all four parts to CreateParenthesizedJoinedTable. A failure anywhere, such as a
    /// missing RPAR after the table reference, resets to the start and returns null instead of
    /// deferring to the base rule.
    /// </summary>
    protected override SqlParenthesizedJoinedTable ParenthesizedJoinedTable(in Fragment<Token> s)
    {   // s : LPAR TableReference RPAR SeqTableFactorOption
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        Token ii = null;
        SqlTableReference il = null;
        SqlTableReference ij = null;
        Token ik = null;
        IList<ISqlTableFactorOption> lm = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(SqlTokens._LPAR, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ii = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    il = TableReference(ref fragment);
                    if (AnyOps.MλIsFail<SqlTableReference>(il))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ij = il;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(SqlTokens._RPAR, this, default(RObjectType)) is not true)
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                ik = c.c.Value;
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                if (!AnyOps.MλIsFail<bool>(SeqTableFactorOption(ref fragment, out lm)))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateParenthesizedJoinedTable(ii, ij, ik, lm);
                                }
                                c.c.Rollback();
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
    /// <summary>
    /// Parses RESTORE VERIFYONLY followed by a body from RestoreVerifyOnlyBody and passes both
    /// keyword tokens and the body to CreateRestoreVerifyOnly. Both keywords come from Tokens, not
    /// from SqlTokens.
    /// </summary>
    protected virtual TSqlRestoreVerifyOnly RestoreVerifyOnly(in Fragment<Token> s)
    {   // s : RESTORE VERIFYONLY RestoreVerifyOnlyBody
        CursorForFragment<Token> c = default(CursorForFragment<Token>);
        var t = 0;
        Token ii = null;
        Token ii0 = null;
        TSqlRestoreBody ii1 = null;
        TSqlRestoreBody il = null;
        if (s.MλAlloc(ref c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(Tokens._RESTORE, this, default(RObjectType)) is not true)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    ii = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(Tokens._VERIFYONLY, this, default(RObjectType)) is not true)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            ii0 = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            // The body is parsed on its own fragment. If it fails, RESTORE
                            // VERIFYONLY alone yields no node, and the rule resets and returns
                            // null.
                            ii1 = RestoreVerifyOnlyBody(in fragment);
                            if (AnyOps.MλIsFail<TSqlRestoreBody>(ii1))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                il = ii1;
                                c.c.SyncParent();
                                return CreateRestoreVerifyOnly(ii, ii0, il);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(t);
        return null;
    }
}
