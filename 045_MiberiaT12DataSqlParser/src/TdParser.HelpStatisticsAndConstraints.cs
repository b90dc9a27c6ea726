/*
 * Parses the parts that follow an already-matched leading keyword in HELP STATISTICS, DROP
 * CONSTRAINT and CREATE CONSTRAINT statements, plus two helper clauses. Each method receives a
 * token fragment, allocates a cursor over it and matches tokens one by one with MλMatch, reporting
 * each one through MλMatched or MλFailed. Sub-clauses go to other parser methods, each on a
 * fragment created at the cursor; a failed sub-parse is rolled back, and a successful one is kept
 * with Sync and Commit. Optional leading keywords use a two-pass while loop: the first pass
 * includes the keyword, and the second Restores to a mark and runs without it. Success ends in
 * SyncParent and a Create factory call; failure Resets the cursor to its root index and returns
 * null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using ObjectMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser
{
    /// <summary>
    /// Matches an optional IN, then SINGLE or MULTIPLE, then SESSION, and passes all three tokens
    /// to CreateInSingleOrMultipleSession. inToken is null when the match succeeds on the pass
    /// without IN. The method is protected virtual, so a derived parser can replace it.
    /// </summary>
    protected virtual TdIsolatedLoadingInSession InSingleOrMultipleSession(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        // If no cursor can be allocated over the fragment, the method returns null, the same value
        // it returns for a failed match.
        if (!s.MλAlloc(ref cursor))
            return null;
        // Kept so that every failing exit can Reset the cursor to where this method began.
        int rootIndex = cursor.c.RootIndex;
        Token value;
        Token inToken = null;
        Token kind = null;
        Token session = null;
        bool found = false;
        // Mark taken before the first token. The retry pass Restores to it so that the token
        // tested as IN is read again as SINGLE or MULTIPLE.
        cursor.c.Save();
        bool tryIn = cursor.c.MoveNext();
        // Runs at most two passes: first with IN, then without it if the first does not complete.
        // Example: for MULTIPLE SESSION, pass one fails to match MULTIPLE as IN, and Restore
        // rewinds. Pass two then matches MULTIPLE at alternative 1, followed by SESSION.
        while (true)
        {
            // Cleared on each pass so that an IN matched in a failed first pass does not reach the
            // factory after the second pass succeeds.
            inToken = null;
            bool inMatched = true;
            if (tryIn)
            {
                value = cursor.c.Value;
                inMatched = value is not null && value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IN, this, default(Matcher.RObjectType));
                if (inMatched)
                {
                    this.MλMatched(value);
                    inToken = value;
                }
                else
                    this.MλFailed(value);
            }
            // On the pass without IN, inMatched stays true and this MoveNext reads the first
            // token; on the IN pass it steps past the IN.
            if (inMatched && cursor.c.MoveNext())
            {
                // Mark on the SINGLE/MULTIPLE token. An alternative that fails after moving on
                // Restores here, so the next alternative reads the same token.
                cursor.c.Save();
                // Alternative 0 tries SINGLE and alternative 1 tries MULTIPLE. The !found
                // condition ends the loop once SESSION has matched.
                for (int alternative = 0; alternative < 2 && !found; alternative++)
                {
                    value = cursor.c.Value;
                    bool kindMatched = value is not null && (alternative == 0
                        ? value.MλMatch<Matcher.RObjectType>(Tokens._SINGLE, this, default(Matcher.RObjectType))
                        : value.MλMatch<Matcher.RObjectType>(Tokens._MULTIPLE, this, default(Matcher.RObjectType)));
                    if (!kindMatched)
                    {
                        this.MλFailed(value);
                        // No token was consumed by this failed test, so the next alternative needs
                        // no Restore first.
                        continue;
                    }
                    this.MλMatched(value);
                    kind = value;
                    if (cursor.c.MoveNext())
                    {
                        value = cursor.c.Value;
                        if (value is not null && value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SESSION, this, default(Matcher.RObjectType)))
                        {
                            this.MλMatched(value);
                            session = value;
                            found = true;
                        }
                        else
                            this.MλFailed(value);
                    }
                    // SINGLE or MULTIPLE matched, but SESSION did not follow or the fragment
                    // ended, so the cursor rewinds to the mark for the next alternative.
                    if (!found)
                        cursor.c.Restore();
                }
                // Neither alternative completed, so this pass's mark is discarded.
                if (!found)
                    cursor.c.Rollback();
            }
            // Stops after a success or after the pass without IN; otherwise the cursor rewinds to
            // the start mark for the second pass.
            if (found || !tryIn)
                break;
            cursor.c.Restore();
            tryIn = false;
        }
        // Both passes failed: the start mark is discarded and the cursor returns to rootIndex
        // before null is reported.
        if (!found)
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        // Every successful exit in this file calls SyncParent just before its Create factory.
        cursor.c.SyncParent();
        return CreateInSingleOrMultipleSession(inToken, kind, session);
    }

    /// <summary>
    /// Matches [CURRENT] STATS|STATISTICS [ON] name FROM name, then the optional ForQuery, SampleId
    /// and UsingModified clauses. These are passed, with the caller's HELP token, to
    /// CreateHelpStatisticsQcd, and any skipped optional part is passed as null.
    /// </summary>
    private TdHelpStatisticsQcd HelpStatisticsQcd(Token help, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
            return null;
        int rootIndex = cursor.c.RootIndex;
        Token value;
        Fragment<Token> fragment;
        Token current = null;
        Token stats = null;
        Token on = null;
        SqlName name = null;
        Token from = null;
        SqlName fromName = null;
        TdForQuery forQuery = null;
        TdSampleId sampleId = null;
        TdUsingModified usingModified = null;
        bool found = false;
        cursor.c.Save();
        // Outer two-pass loop for the optional CURRENT, built the same way as the IN loop in
        // InSingleOrMultipleSession.
        bool tryCurrent = cursor.c.MoveNext();
        while (true)
        {
            // Reset on each pass so that a CURRENT matched in a failed first pass is not kept.
            current = null;
            bool currentMatched = true;
            if (tryCurrent)
            {
                value = cursor.c.Value;
                currentMatched = value is not null && value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(Matcher.RObjectType));
                if (currentMatched)
                {
                    this.MλMatched(value);
                    current = value;
                }
                else
                    this.MλFailed(value);
            }
            if (currentMatched && cursor.c.MoveNext())
            {
                cursor.c.Save();
                // Alternative 0 accepts STATS and alternative 1 accepts STATISTICS. A failure
                // further on Restores to the keyword mark before the next alternative is tried.
                for (int alternative = 0; alternative < 2 && !found; alternative++)
                {
                    value = cursor.c.Value;
                    bool statsMatched = value is not null && (alternative == 0
                        ? value.MλMatch<Matcher.RObjectType>(Tokens._STATS, this, default(Matcher.RObjectType))
                        : value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._STATISTICS, this, default(Matcher.RObjectType)));
                    if (!statsMatched)
                    {
                        this.MλFailed(value);
                        continue;
                    }
                    this.MλMatched(value);
                    stats = value;
                    // Mark after the STATS/STATISTICS token, used by the inner two-pass loop for
                    // the optional ON.
                    cursor.c.Save();
                    bool tryOn = cursor.c.MoveNext();
                    // The inner loop first tries ON followed by the names, then Restores and tries
                    // the names directly. Example: for STATISTICS t FROM d, the ON test fails on
                    // t, the cursor rewinds, and the second pass hands t to Name.
                    while (true)
                    {
                        on = null;
                        bool onMatched = true;
                        if (tryOn)
                        {
                            value = cursor.c.Value;
                            onMatched = value is not null && value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Matcher.RObjectType));
                            if (onMatched)
                            {
                                this.MλMatched(value);
                                on = value;
                            }
                            else
                                this.MλFailed(value);
                        }
                        // On the pass without ON, onMatched is still true, so Name receives a
                        // fragment that begins right after the STATS/STATISTICS keyword.
                        if (onMatched)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            name = Name(ref fragment);
                            if (ObjectMatcherOps.MλIsFail(name))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // FROM must directly follow the first name. If the fragment ends
                                // here, found stays false and the pass without ON follows.
                                if (cursor.c.MoveNext())
                                {
                                    value = cursor.c.Value;
                                    if (value is null || !value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(Matcher.RObjectType)))
                                        this.MλFailed(value);
                                    else
                                    {
                                        this.MλMatched(value);
                                        from = value;
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        fromName = Name(ref fragment);
                                        if (ObjectMatcherOps.MλIsFail(fromName))
                                            cursor.c.Rollback();
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();

                                            // Each optional trailing clause takes two marks. On
                                            // failure, Rollback drops the inner mark and Restore
                                            // rewinds to the outer one, leaving the cursor where
                                            // the clause began, and the variable is set back to
                                            // null.
                                            cursor.c.Save();
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            forQuery = ForQuery(in fragment);
                                            if (ObjectMatcherOps.MλIsFail(forQuery))
                                            {
                                                cursor.c.Rollback();
                                                cursor.c.Restore();
                                                forQuery = null;
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                            }

                                            // SampleId is tried whether or not ForQuery matched,
                                            // so each clause may be absent independently. Their
                                            // order is fixed: ForQuery, then SampleId, then
                                            // UsingModified.
                                            cursor.c.Save();
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            sampleId = SampleId(in fragment);
                                            if (ObjectMatcherOps.MλIsFail(sampleId))
                                            {
                                                cursor.c.Rollback();
                                                cursor.c.Restore();
                                                sampleId = null;
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                            }

                                            cursor.c.Save();
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            usingModified = UsingModified(in fragment);
                                            if (ObjectMatcherOps.MλIsFail(usingModified))
                                            {
                                                cursor.c.Rollback();
                                                cursor.c.Restore();
                                                usingModified = null;
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                            }
                                            // Success is decided once FROM and its name have
                                            // matched; the three optional clauses never cause
                                            // failure.
                                            found = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Leaves the ON loop after a success or after the pass without ON;
                        // otherwise the cursor rewinds to the mark after STATS/STATISTICS.
                        if (found || !tryOn)
                            break;
                        cursor.c.Restore();
                        tryOn = false;
                    }
                    // Both ON passes failed for this alternative: the ON-loop mark is dropped and
                    // the cursor rewinds to the keyword mark so the next alternative can run.
                    if (!found)
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                }
                if (!found)
                    cursor.c.Rollback();
            }
            if (found || !tryCurrent)
                break;
            cursor.c.Restore();
            tryCurrent = false;
        }
        // No pass matched: the remaining mark is discarded and the cursor returns to rootIndex.
        if (!found)
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.SyncParent();
        return CreateHelpStatisticsQcd(help, current, stats, on, name, from, fromName, forQuery, sampleId, usingModified);
    }

    /// <summary>
    /// Uses the same CURRENT, STATS|STATISTICS and optional ON prefix as HelpStatisticsQcd, but
    /// finishes with a single TdTemporaryOptional clause instead of the name FROM name tail. The
    /// result is built by CreateHelpStatistics.
    /// </summary>
    private TdHelpStatistics HelpStatistics(Token help, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
            return null;
        int rootIndex = cursor.c.RootIndex;
        Token value;
        Fragment<Token> fragment;
        Token current = null;
        Token stats = null;
        Token on = null;
        TdTemporary temporary = null;
        bool found = false;
        cursor.c.Save();
        bool tryCurrent = cursor.c.MoveNext();
        while (true)
        {
            current = null;
            bool currentMatched = true;
            if (tryCurrent)
            {
                value = cursor.c.Value;
                currentMatched = value is not null && value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(Matcher.RObjectType));
                if (currentMatched)
                {
                    this.MλMatched(value);
                    current = value;
                }
                else
                    this.MλFailed(value);
            }
            if (currentMatched && cursor.c.MoveNext())
            {
                cursor.c.Save();
                for (int alternative = 0; alternative < 2 && !found; alternative++)
                {
                    value = cursor.c.Value;
                    bool statsMatched = value is not null && (alternative == 0
                        ? value.MλMatch<Matcher.RObjectType>(Tokens._STATS, this, default(Matcher.RObjectType))
                        : value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._STATISTICS, this, default(Matcher.RObjectType)));
                    if (!statsMatched)
                    {
                        this.MλFailed(value);
                        continue;
                    }
                    this.MλMatched(value);
                    stats = value;
                    cursor.c.Save();
                    bool tryOn = cursor.c.MoveNext();
                    while (true)
                    {
                        on = null;
                        bool onMatched = true;
                        if (tryOn)
                        {
                            value = cursor.c.Value;
                            onMatched = value is not null && value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Matcher.RObjectType));
                            if (onMatched)
                            {
                                this.MλMatched(value);
                                on = value;
                            }
                            else
                                this.MλFailed(value);
                        }
                        if (onMatched)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // found depends only on TdTemporaryOptional not returning a fail
                            // value. If it fails after ON, the pass without ON tries it again
                            // starting at the ON token.
                            temporary = TdTemporaryOptional(in fragment);
                            if (ObjectMatcherOps.MλIsFail(temporary))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                found = true;
                            }
                        }
                        if (found || !tryOn)
                            break;
                        cursor.c.Restore();
                        tryOn = false;
                    }
                    if (!found)
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                }
                if (!found)
                    cursor.c.Rollback();
            }
            if (found || !tryCurrent)
                break;
            cursor.c.Restore();
            tryCurrent = false;
        }
        if (!found)
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.SyncParent();
        return CreateHelpStatistics(help, current, stats, on, temporary);
    }

    /// <summary>
    /// Matches CONSTRAINT followed by a name and builds the node, together with the caller's DROP
    /// token, through CreateDropConstraint. There is no optional part and no retry, so any mismatch
    /// or an empty fragment ends in Reset and null.
    /// </summary>
    private TdDropConstraint DropConstraint(Token drop, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
            return null;
        int rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            Token constraint = cursor.c.Value;
            if (constraint is null || !constraint.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default(Matcher.RObjectType)))
                this.MλFailed(constraint);
            else
            {
                this.MλMatched(constraint);
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlName name = Name(ref fragment);
                // If Name fails, its mark is rolled back and control falls through to the Reset
                // below.
                if (ObjectMatcherOps.MλIsFail(name))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateDropConstraint(drop, constraint, name);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches CONSTRAINT name type, a comma, an optional not-null clause, a values clause, another
    /// comma, and then a comma-separated list of AlterFunctionValuesOption items. Every token and
    /// part, including both commas and the list separators, is passed to CreateCreateConstraint.
    /// </summary>
    protected TdCreateConstraint CreateConstraint(Token create, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
            return null;
        int rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            Token constraint = cursor.c.Value;
            if (constraint is null || !constraint.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default(Matcher.RObjectType)))
                this.MλFailed(constraint);
            else
            {
                this.MλMatched(constraint);
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlName name = Name(ref fragment);
                if (ObjectMatcherOps.MλIsFail(name))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlDataType type = Type(ref fragment);
                    if (ObjectMatcherOps.MλIsFail(type))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // The first comma is required right after the type; a missing comma or the
                        // end of the fragment fails the whole method.
                        if (cursor.c.MoveNext())
                        {
                            Token comma = cursor.c.Value;
                            if (comma is null || !comma.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(Matcher.RObjectType)))
                                this.MλFailed(comma);
                            else
                            {
                                this.MλMatched(comma);
                                TdConstraintNotNull notNull = null;
                                TdAlterOption alterValues = null;
                                Token separator = null;
                                IList<TdAlterFunctionValuesOption> options = null;
                                IList<Token> separators = null;
                                bool found = false;
                                // Unlike the keyword loops, tryNotNull starts true without reading
                                // a token, because ConstraintNotNull reads from its own fragment.
                                bool tryNotNull = true;
                                cursor.c.Save();
                                // Runs two passes: with a ConstraintNotNull clause, then without
                                // one. The retry also happens when the clause matched but a later
                                // part failed, so the second pass starts AlterValues right after
                                // the first comma.
                                while (true)
                                {
                                    notNull = null;
                                    bool notNullMatched = true;
                                    if (tryNotNull)
                                    {
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        notNull = ConstraintNotNull(in fragment);
                                        // A failed ConstraintNotNull sets notNullMatched to false,
                                        // which skips the rest of this pass and goes straight to
                                        // the retry.
                                        if (ObjectMatcherOps.MλIsFail(notNull))
                                        {
                                            cursor.c.Rollback();
                                            notNull = null;
                                            notNullMatched = false;
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                        }
                                    }
                                    if (notNullMatched)
                                    {
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        alterValues = AlterValues(in fragment);
                                        if (ObjectMatcherOps.MλIsFail(alterValues))
                                            cursor.c.Rollback();
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            // A comma after AlterValues is required before the
                                            // option list.
                                            if (cursor.c.MoveNext())
                                            {
                                                separator = cursor.c.Value;
                                                if (separator is null || !separator.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(Matcher.RObjectType)))
                                                    this.MλFailed(separator);
                                                else
                                                {
                                                    this.MλMatched(separator);
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    // Seq parses AlterFunctionValuesOption items through
                                                    // the lambda, using COMMA as the separator and
                                                    // filling options and separators by ref; it is
                                                    // called with false, 0 and int.MaxValue. Only a fail
                                                    // result from Seq, tested with the nullable
                                                    // matcher's fail check, rejects the statement.
                                                    if (!NullableMatcherOps.MλIsFail<bool>(Seq<TdAlterFunctionValuesOption, TdParser>(this, ref fragment, (TdParser p, Fragment<Token> s2) => p.AlterFunctionValuesOption(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref separators, false, 0, int.MaxValue)))
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                        found = true;
                                                    }
                                                    else
                                                        cursor.c.Rollback();
                                                }
                                            }
                                        }
                                    }
                                    // Breaks after a success or after the pass without the
                                    // not-null clause; otherwise the cursor rewinds to the mark
                                    // taken after the first comma.
                                    if (found || !tryNotNull)
                                        break;
                                    cursor.c.Restore();
                                    tryNotNull = false;
                                }
                                if (found)
                                {
                                    cursor.c.SyncParent();
                                    return CreateCreateConstraint(create, constraint, name, type, comma, notNull, alterValues, separator, options, separators);
                                }
                                // Both passes failed: the loop mark is dropped, and the Reset
                                // below returns the cursor to rootIndex.
                                cursor.c.Rollback();
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Element parser for the option list in CreateConstraint: an AlterFunctionValues keyword
    /// followed by a name, both required, built by CreateAlterFunctionValuesOption.
    /// </summary>
    protected TdAlterFunctionValuesOption AlterFunctionValuesOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref cursor))
            return null;
        int rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        TdFunctionValuesKeyword keyword = AlterFunctionValues(in fragment);
        // If either part fails, its mark is rolled back and the cursor is Reset to rootIndex, so
        // the caller receives null with no tokens consumed.
        if (ObjectMatcherOps.MλIsFail(keyword))
            cursor.c.Rollback();
        else
        {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlName name = Name(ref fragment);
            if (ObjectMatcherOps.MλIsFail(name))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateAlterFunctionValuesOption(keyword, name);
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
}
