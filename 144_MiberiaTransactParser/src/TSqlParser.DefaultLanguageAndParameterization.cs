/*
 * Parses the T-SQL option clauses for a default language, a two-digit year cutoff, a directory
 * name, non-transacted access, parameterization and a query capture policy, as recursive-descent
 * rules on TSqlParser. Each rule gets a cursor from its input fragment with MλAlloc and records
 * the cursor's RootIndex as its start. It then matches single tokens with MoveNext and MλMatch, or
 * calls a sub-rule on a child fragment made by CreateFragment after a Save. A sub-rule result is
 * checked with MλIsFail, with Sync and Commit following success and Rollback following failure. A
 * rule that succeeds calls SyncParent and builds its node through a Create or To method; one that
 * fails calls Reset to its start index and returns default!, which the callers in this file test
 * with MλIsFail.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Lexers = Miberia.Transact.Parser.Tokens;
using SqlLexers = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Accepts either a name or a literal, trying Name first, so input that Name accepts never
    /// reaches the literal branch. The result is a Choice holding whichever alternative matched.
    /// </summary>
    protected virtual Choice<SqlLiteralExpr, SqlName> DefaultLanguageValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        // Start index for both Reset calls; it stays 0 when MλAlloc does not succeed.
        int e = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            e = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName b = this.Name(ref fragment);

            if (b.MλIsFail())
            {
                // A failed Name is rolled back so that the literal alternative starts from the
                // same tokens.
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return (Choice<SqlLiteralExpr, SqlName>)b;
            }
        }

        // Returns the cursor to the rule's start before the literal alternative, whether or not
        // the Name branch ran.
        c.c.Reset(e);

        if (s.MλAlloc(ref c))
        {
            e = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // LiteralExpression returns the wider SqlExpr type, so the result is checked for
            // SqlLiteralExpr below.
            SqlExpr literalExpression = this.LiteralExpression(ref fragment);

            if (literalExpression.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                // A non-failing expression that is not an SqlLiteralExpr still fails the rule:
                // control falls through to the Reset below even though the sub-rule was committed.
                if (literalExpression is SqlLiteralExpr literalExpr)
                {
                    c.c.SyncParent();
                    return (Choice<SqlLiteralExpr, SqlName>)literalExpr;
                }
            }
        }

        // Both alternatives failed, so the cursor goes back to the start index and default!
        // signals failure to the caller.
        c.c.Reset(e);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  DefaultLanguageKeyword
    ///      = _DEFAULT_LANGUAGE
    ///      | _DEFAULT_FULLTEXT_LANGUAGE
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlDefaultLanguageKeyword DefaultLanguageKeyword(
        in Fragment<Token> s
    )
    {
        CursorForFragment<Token> value = default;
        // Bit 0 records that the second alternative has been tried; it starts clear, so the second
        // test runs whenever the first keyword did not match.
        uint RuleDefaultLanguageKeywordState = 0;
        int RuleDefaultLanguageKeywordSP = 0;
        bool matched = false;

        if (s.MλAlloc(ref value))
        {
            RuleDefaultLanguageKeywordSP = value.c.RootIndex;
            // With no token left the rule fails at once, before any checkpoint is saved.
            if (!value.c.MoveNext())
            {
                value.c.Reset(RuleDefaultLanguageKeywordSP);
                return default!;
            }

            // Both alternatives test this same current token; the cursor is not advanced between
            // them.
            value.c.Save();
            RuleDefaultLanguageKeywordState &= ~0b1u;

            if (value.c.Value?.MλMatch(Lexers._DEFAULT_LANGUAGE, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }
        else
        {
            value.c.Restore();
        }

        // Taken only when _DEFAULT_LANGUAGE did not match; the bit is set first so this
        // alternative runs at most once.
        if (!matched && (RuleDefaultLanguageKeywordState & 0b1u) == 0)
        {
            RuleDefaultLanguageKeywordState |= 0b1u;

            if (value.c.Value?.MλMatch(Lexers._DEFAULT_FULLTEXT_LANGUAGE, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }

        if (matched)
        {
            // Despite its name, this local holds whichever of the two keywords matched, and that
            // token is what ToDefaultLanguageKeyword receives.
            Token _DEFAULT_LANGUAGE = value.c.Value;
            value.c.SyncParent();
            return ToDefaultLanguageKeyword(_DEFAULT_LANGUAGE);
        }

        // Neither keyword matched, so the saved checkpoint is rolled back and the cursor returns
        // to the start index.
        value.c.Rollback();
        value.c.Reset(RuleDefaultLanguageKeywordSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  TwoDigitYear
    ///      = _TWO_DIGIT_YEAR_CUTOFF __EQ SeqOfLiteralExpr
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlTwoDigitYear TwoDigitYear(in Fragment<Token> s)
    {
        CursorForFragment<Token> value = default;
        int RuleTwoDigitYearSP = 0;
        // Passed by ref to Seq, which fills them with the parsed items and their separators; they
        // are handed on unchanged to CreateTwoDigitYear.
        IList<SqlExpr> seqOfLiteralExpr = default!;
        IList<Token> seqOfLiteralExprSeparators = default!;

        if (s.MλAlloc(ref value))
        {
            RuleTwoDigitYearSP = value.c.RootIndex;
            // The token tests are nested, so a missing token at any position falls straight to the
            // Reset below without a call to MλFailed.
            if (value.c.MoveNext())
            {
                if (value.c.Value?.MλMatch(Lexers._TWO_DIGIT_YEAR_CUTOFF, this, default(RObjectType)) ?? false)
                {
                    MλMatched(value.c.Value);
                    Token _TWO_DIGIT_YEAR_CUTOFF = value.c.Value;
                    if (value.c.MoveNext())
                    {
                        if (value.c.Value?.MλMatch(SqlLexers._EQ, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(value.c.Value);
                            Token _EQ = value.c.Value;
                            value.c.Save();
                            Fragment<Token> fragment = value.c.CreateFragment();

                            // Parses a list of literal expressions with _COMMA as the separator
                            // token, at least 1 and at most int.MaxValue items; for example, a
                            // cutoff of 2049 gives a list of one item.
                            if (!Seq<SqlExpr, TSqlParser>(this, ref fragment, (p, s2) => p.LiteralExpression(ref s2), SqlLexers._COMMA, ref seqOfLiteralExpr, ref seqOfLiteralExprSeparators, false, 1, int.MaxValue).MλIsFail())
                            {
                                value.c.Sync();
                                value.c.Commit();
                                value.c.SyncParent();
                                return CreateTwoDigitYear(_TWO_DIGIT_YEAR_CUTOFF, _EQ, seqOfLiteralExpr, seqOfLiteralExprSeparators);
                            }

                            // The keyword and = were already consumed, but without at least one
                            // literal the whole rule fails and is reset to its start.
                            value.c.Rollback();
                        }
                        else
                        {
                            MλFailed(value.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(value.c.Value);
                }
            }
        }

        // Reached on every failure path: no token, a wrong keyword or =, or a failing list.
        value.c.Reset(RuleTwoDigitYearSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  DirectoryNameOption
    ///      = _DIRECTORY_NAME __EQ Name
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlDirectoryNameOption DirectoryNameOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> value = default;
        int RuleDirectoryNameOptionSP = 0;

        if (s.MλAlloc(ref value))
        {
            RuleDirectoryNameOptionSP = value.c.RootIndex;
            if (value.c.MoveNext())
            {
                if (value.c.Value?.MλMatch(Lexers._DIRECTORY_NAME, this, default(RObjectType)) ?? false)
                {
                    MλMatched(value.c.Value);
                    Token _DIRECTORY_NAME = value.c.Value;
                    if (value.c.MoveNext())
                    {
                        if (value.c.Value?.MλMatch(SqlLexers._EQ, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(value.c.Value);
                            Token _EQ = value.c.Value;
                            value.c.Save();
                            Fragment<Token> fragment = value.c.CreateFragment();
                            // The value after = is parsed with the same Name rule used elsewhere
                            // in this class, so any form Name accepts is allowed here.
                            SqlName p = this.Name(ref fragment);

                            if (p.MλIsFail())
                            {
                                value.c.Rollback();
                            }
                            else
                            {
                                value.c.Sync();
                                value.c.Commit();
                                value.c.SyncParent();
                                return CreateDirectoryNameOption(_DIRECTORY_NAME, _EQ, p);
                            }
                        }
                        else
                        {
                            MλFailed(value.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(value.c.Value);
                }
            }
        }

        // Reached on every failure path: no token, a wrong keyword or =, or a failing Name.
        value.c.Reset(RuleDirectoryNameOptionSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  NonTransactedAccess
    ///      = _NON_TRANSACTED_ACCESS __EQ NonTransactedAccessKeyword
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlNonTransactedAccess NonTransactedAccess(in Fragment<Token> s)
    {
        CursorForFragment<Token> value = default;
        int RuleNonTransactedAccessSP = 0;

        if (s.MλAlloc(ref value))
        {
            RuleNonTransactedAccessSP = value.c.RootIndex;
            if (value.c.MoveNext())
            {
                if (value.c.Value?.MλMatch(Lexers._NON_TRANSACTED_ACCESS, this, default(RObjectType)) ?? false)
                {
                    MλMatched(value.c.Value);
                    Token _NON_TRANSACTED_ACCESS = value.c.Value;
                    if (value.c.MoveNext())
                    {
                        if (value.c.Value?.MλMatch(SqlLexers._EQ, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(value.c.Value);
                            Token _EQ = value.c.Value;
                            value.c.Save();
                            Fragment<Token> fragment = value.c.CreateFragment();
                            // The value must be one of the keywords accepted by
                            // NonTransactedAccessKeyword; its default! result on failure is what
                            // MλIsFail detects below.
                            TSqlNonTransactedAccessKeyword p = this.NonTransactedAccessKeyword(in fragment);

                            if (p.MλIsFail())
                            {
                                value.c.Rollback();
                            }
                            else
                            {
                                value.c.Sync();
                                value.c.Commit();
                                value.c.SyncParent();
                                return CreateNonTransactedAccess(_NON_TRANSACTED_ACCESS, _EQ, p);
                            }
                        }
                        else
                        {
                            MλFailed(value.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(value.c.Value);
                }
            }
        }

        // Resets to the start on a missing token, a wrong keyword or =, or an unaccepted value
        // keyword.
        value.c.Reset(RuleNonTransactedAccessSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  NonTransactedAccessKeyword
    ///      = _OFF
    ///      | _FULL
    ///      | _READ_ONLY
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlNonTransactedAccessKeyword NonTransactedAccessKeyword(
        in Fragment<Token> s
    )
    {
        CursorForFragment<Token> value = default;
        // Bit 0 guards the FULL alternative and bit 1 the READ_ONLY alternative; each bit is set
        // just before its test, so each alternative is tried at most once.
        uint RuleNonTransactedAccessKeywordState = 0;
        int RuleNonTransactedAccessKeywordSP = 0;
        bool matched = false;

        if (s.MλAlloc(ref value))
        {
            RuleNonTransactedAccessKeywordSP = value.c.RootIndex;
            if (!value.c.MoveNext())
            {
                value.c.Reset(RuleNonTransactedAccessKeywordSP);
                return default!;
            }

            value.c.Save();
            // Clearing both bits on a state that starts at 0 leaves it 0, so both later
            // alternatives stay eligible.
            RuleNonTransactedAccessKeywordState &= ~0b11u;

            // All three alternatives are tested against this one current token, in the order OFF,
            // FULL, READ_ONLY; OFF and FULL come from the SqlLexers token set.
            if (value.c.Value?.MλMatch(SqlLexers._OFF, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }
        else
        {
            value.c.Restore();
        }

        if (!matched && (RuleNonTransactedAccessKeywordState & 0b1u) == 0)
        {
            RuleNonTransactedAccessKeywordState |= 0b1u;

            if (value.c.Value?.MλMatch(SqlLexers._FULL, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }

        if (!matched && (RuleNonTransactedAccessKeywordState & 0b10u) == 0)
        {
            RuleNonTransactedAccessKeywordState |= 0b10u;

            // READ_ONLY is taken from the Lexers token set, unlike OFF and FULL.
            if (value.c.Value?.MλMatch(Lexers._READ_ONLY, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }

        if (matched)
        {
            // The matched token is passed as it is to ToNonTransactedAccessKeyword, which builds
            // the result from it.
            Token keyword = value.c.Value;
            value.c.SyncParent();
            return ToNonTransactedAccessKeyword(keyword);
        }

        // No alternative matched, so the checkpoint is rolled back and the cursor returns to the
        // start index.
        value.c.Rollback();
        value.c.Reset(RuleNonTransactedAccessKeywordSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  SimpleForcedKeyword
    ///      = _SIMPLE | _FORCED
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlSimpleForcedKeyword SimpleForcedKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> value = default;
        // Bit 0 guards the FORCED alternative so that it runs at most once, and only when SIMPLE
        // did not match.
        uint RuleSimpleForcedKeywordState = 0;
        int RuleSimpleForcedKeywordSP = 0;
        bool matched = false;

        if (s.MλAlloc(ref value))
        {
            RuleSimpleForcedKeywordSP = value.c.RootIndex;
            if (!value.c.MoveNext())
            {
                value.c.Reset(RuleSimpleForcedKeywordSP);
                return default!;
            }

            value.c.Save();
            RuleSimpleForcedKeywordState &= ~0b1u;

            // SIMPLE comes from SqlLexers while FORCED below comes from Lexers; both are tested
            // against the same current token.
            if (value.c.Value?.MλMatch(SqlLexers._SIMPLE, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }
        else
        {
            value.c.Restore();
        }

        if (!matched && (RuleSimpleForcedKeywordState & 0b1u) == 0)
        {
            RuleSimpleForcedKeywordState |= 0b1u;

            if (value.c.Value?.MλMatch(Lexers._FORCED, this, default(RObjectType)) ?? false)
            {
                MλMatched(value.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(value.c.Value);
            }
        }

        if (matched)
        {
            // The matched SIMPLE or FORCED token is passed to ToSimpleForcedKeyword.
            Token keyword = value.c.Value;
            value.c.SyncParent();
            return ToSimpleForcedKeyword(keyword);
        }

        // Neither keyword matched, so the rule rolls back and resets to its start.
        value.c.Rollback();
        value.c.Reset(RuleSimpleForcedKeywordSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  ParameterizationOption
    ///      = _PARAMETERIZATION SimpleForcedKeyword
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlParameterizationOption ParameterizationOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> value = default;
        int RuleParameterizationOptionSP = 0;

        if (s.MλAlloc(ref value))
        {
            RuleParameterizationOptionSP = value.c.RootIndex;
            // Unlike most options here there is no = token, so PARAMETERIZATION is followed
            // directly by SIMPLE or FORCED, as in PARAMETERIZATION FORCED.
            if (value.c.MoveNext())
            {
                if (value.c.Value?.MλMatch(Lexers._PARAMETERIZATION, this, default(RObjectType)) ?? false)
                {
                    MλMatched(value.c.Value);
                    Token _PARAMETERIZATION = value.c.Value;
                    value.c.Save();
                    Fragment<Token> fragment = value.c.CreateFragment();
                    // The keyword after PARAMETERIZATION is delegated to SimpleForcedKeyword on a
                    // child fragment.
                    TSqlSimpleForcedKeyword p = this.SimpleForcedKeyword(in fragment);

                    if (p.MλIsFail())
                    {
                        value.c.Rollback();
                    }
                    else
                    {
                        value.c.Sync();
                        value.c.Commit();
                        value.c.SyncParent();
                        return CreateParameterizationOption(_PARAMETERIZATION, p);
                    }
                }
                else
                {
                    MλFailed(value.c.Value);
                }
            }
        }

        // Resets to the start when no token is left, the first keyword is wrong, or
        // SimpleForcedKeyword fails.
        value.c.Reset(RuleParameterizationOptionSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  QueryCapturePolicyOptionList
    ///      = KeywordEqualNumber [ RetentionPeriodKeyword ]
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlQueryCapturePolicyOptionList QueryCapturePolicyOptionList(
        in Fragment<Token> s
    )
    {
        CursorForFragment<Token> value = default;
        // Bit 0 starts set, meaning there is no fallback yet; it is cleared only after
        // KeywordEqualNumber succeeds, which allows the fallback at the end to build the node
        // without a retention period.
        uint RuleQueryCapturePolicyOptionListState = 0b1u;
        int RuleQueryCapturePolicyOptionListSP = 0;
        TSqlKeywordEqualNumber keywordEqualNumber = default!;
        TSqlRetentionPeriodKeyword retentionPeriodKeyword = default!;
        // Snapshot that the fallback restores; it holds default!, so the node is then built with
        // no retention period keyword.
        TSqlRetentionPeriodKeyword savedRetentionPeriodKeyword = retentionPeriodKeyword;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref value))
        {
            RuleQueryCapturePolicyOptionListSP = value.c.RootIndex;
            value.c.Save();
            fragment = value.c.CreateFragment();
            // ListKeywordQueryCapturePolicyOption is passed as the set of names the leading key
            // may take.
            TSqlKeywordEqualNumber a = this.KeywordEqualNumber(in fragment, ListKeywordQueryCapturePolicyOption);

            // Without the required first part the rule fails at once.
            if (a.MλIsFail())
            {
                value.c.Rollback();
                value.c.Reset(RuleQueryCapturePolicyOptionListSP);
                return default!;
            }

            value.c.Sync();
            value.c.Commit();
            keywordEqualNumber = a;
            // Checkpoint taken before the optional part, followed by a second Save for the
            // sub-rule itself; the fallback below calls Restore after the sub-rule's Rollback.
            value.c.Save();
            RuleQueryCapturePolicyOptionListState &= ~0b1u;
            savedRetentionPeriodKeyword = retentionPeriodKeyword;
            value.c.Save();
            fragment = value.c.CreateFragment();
            TSqlRetentionPeriodKeyword b = this.RetentionPeriodKeyword(in fragment);

            if (b.MλIsFail())
            {
                // A missing retention period is not an error, because control reaches the fallback
                // below with bit 0 clear.
                value.c.Rollback();
            }
            else
            {
                value.c.Sync();
                value.c.Commit();
                retentionPeriodKeyword = b;
                value.c.SyncParent();
                return CreateQueryCapturePolicyOptionList(keywordEqualNumber, retentionPeriodKeyword);
            }
        }

        // True only when the first part matched and the optional part failed; for example, an
        // allowed name = 30 with no retention keyword after it yields a node whose retention part
        // is the default.
        if ((RuleQueryCapturePolicyOptionListState & 0b1u) == 0)
        {
            RuleQueryCapturePolicyOptionListState |= 0b1u;
            value.c.Restore();
            retentionPeriodKeyword = savedRetentionPeriodKeyword;
            value.c.SyncParent();
            return CreateQueryCapturePolicyOptionList(keywordEqualNumber, retentionPeriodKeyword);
        }

        // Reached only when MλAlloc failed, because bit 0 then stays set.
        value.c.Rollback();
        value.c.Reset(RuleQueryCapturePolicyOptionListSP);
        return default!;
    }

    /// <summary>
    /// <code>
    ///  KeywordEqualNumber
    ///      = Name __EQ LiteralExpression
    /// ;
    /// </code>
    /// </summary>
    protected virtual TSqlKeywordEqualNumber KeywordEqualNumber(
        in Fragment<Token> s,
        HashSet<string> validNames)
    {
        CursorForFragment<Token> value = default;
        int RuleKeywordEqualNumberSP = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref value))
        {
            RuleKeywordEqualNumberSP = value.c.RootIndex;
            value.c.Save();
            fragment = value.c.CreateFragment();
            // The key is parsed as a general Name and only afterwards checked against validNames.
            SqlName b = this.Name(ref fragment);

            if (b.MλIsFail())
            {
                value.c.Rollback();
            }
            else
            {
                value.c.Sync();
                value.c.Commit();
                SqlName name = b;

                // ValidateNameWithList must accept the name before MoveNext reads the next token;
                // a rejected name ends the rule through the Reset below without calling MλFailed.
                if (ValidateNameWithList(name, validNames) && value.c.MoveNext())
                {
                    if (value.c.Value?.MλMatch(SqlLexers._EQ, this, default(RObjectType)) ?? false)
                    {
                        MλMatched(value.c.Value);
                        Token _EQ = value.c.Value;
                        value.c.Save();
                        fragment = value.c.CreateFragment();
                        // The right-hand side is parsed as any literal expression and narrowed
                        // below.
                        SqlExpr literalExpression = this.LiteralExpression(ref fragment);

                        if (literalExpression.MλIsFail())
                        {
                            value.c.Rollback();
                        }
                        else
                        {
                            value.c.Sync();
                            value.c.Commit();

                            // As in DefaultLanguageValue, only an SqlLiteralExpr is accepted; any
                            // other non-failing SqlExpr makes the rule fail even after the commit.
                            if (literalExpression is SqlLiteralExpr literalExpr)
                            {
                                value.c.SyncParent();
                                return CreateKeywordEqualNumber(name, _EQ, literalExpr);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(value.c.Value);
                    }
                }
            }
        }

        // Every failure path ends here, resetting the cursor to the rule's start and returning
        // default!.
        value.c.Reset(RuleKeywordEqualNumberSP);
        return default!;
    }
}
