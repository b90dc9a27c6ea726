/*
 * Recursive-descent routines that parse a statistics-display statement and a NORMALIZE option,
 * plus the small clauses they use. Each routine gets a cursor over the fragment from MλAlloc,
 * matches keywords with MλMatch, and reports each token through MλMatched or MλFailed. It builds
 * its node with a Creat/Create factory, or rewinds with Reset(rootIndex) and returns null. Every
 * child-fragment parse follows one protocol: Save, CreateFragment, call the child, then Sync and
 * Commit if it succeeded or Rollback if it failed. Optional parts that come before required ones
 * are parsed by backtracking: when a later required part fails, the cursor is restored, the
 * optional result is dropped and the rest is tried again.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// Parses what follows the show token already consumed: an optional InXmlOption, a required
    /// StatisticsStat, optional ValuesSequence and CollectExpr, then ON, TdTemporaryOptional, FROM
    /// and a Name, and last the optional ForQuery, SampleId and UsingModified. Three nested loops
    /// backtrack over the three leading optionals. The three trailing optionals are tried once each
    /// and never make the method fail. It returns null only after every combination of dropped
    /// leading optionals has failed.
    /// </summary>
    protected TdShowStatisticsQCD ShowStatisticsQCD(Token show, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        // Bit mask of the leading optionals already dropped on the current path: 32 for
        // InXmlOption, 16 for ValuesSequence, 8 for CollectExpr. Once a bit is set, the next
        // failure at that level goes outward instead of retrying.
        uint skipped = 0u;
        int rootIndex = 0;
        TdInXmlOption inXmlOption = null;
        TdStatisticsStat statisticsStat = null;
        TdValuesSequence valuesSequence = null;
        TdCollectExpr collectExpr = null;
        Token onToken = null;
        TdTemporary temporary = null;
        Token fromToken = null;
        SqlName name = null;
        TdForQuery forQuery = null;
        TdSampleId sampleId = null;
        TdUsingModified usingModified = null;
        // Snapshots that bring a dropped optional back to its previous value; they are taken again
        // just before each new attempt at that optional.
        TdValuesSequence valuesSequenceBefore = valuesSequence;
        TdCollectExpr collectExprBefore = collectExpr;
        // If no cursor can be allocated, a node is still built, from the show token with every
        // other part null.
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreatShowStatisticsQCD(show, inXmlOption, statisticsStat, valuesSequence, collectExpr, onToken, temporary, fromToken, name, forQuery, sampleId, usingModified);
        }
        // rootIndex is the starting position, so Reset can rewind the whole statement when no
        // combination succeeds.
        rootIndex = cursor.c.RootIndex;
        // The first Save is the mark that Restore returns to when InXmlOption is dropped; the
        // second is closed by the Commit or Rollback of the InXmlOption attempt.
        cursor.c.Save();
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        TdInXmlOption parsedInXmlOption = InXmlOption(in fragment);
        bool success = !parsedInXmlOption.MλIsFail();
        if (success)
        {
            cursor.c.Sync();
            cursor.c.Commit();
            inXmlOption = parsedInXmlOption;
        }
        else
        {
            cursor.c.Rollback();
        }
        // Outer retry loop for InXmlOption. It runs again with success false when InXmlOption
        // itself failed, or when everything after it failed with both inner optionals already
        // dropped.
        while (true)
        {
            if (!success)
            {
                // InXmlOption was already dropped on an earlier pass, so no combination is left
                // and the statement fails.
                if ((skipped & 32u) != 0u)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // First failure at this level: mark InXmlOption as dropped, rewind to the mark
                // taken before it, clear its result and retry StatisticsStat from there.
                skipped |= 32u;
                cursor.c.Restore();
                inXmlOption = null;
            }
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // StatisticsStat is required; when it fails, the outer loop either drops InXmlOption
            // or gives up.
            TdStatisticsStat parsedStatisticsStat = StatisticsStat(in fragment);
            if (parsedStatisticsStat.MλIsFail())
            {
                cursor.c.Rollback();
                success = false;
                continue;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            statisticsStat = parsedStatisticsStat;
            cursor.c.Save();
            // Clearing bit 16 lets ValuesSequence be tried afresh on each outer pass, for example
            // after InXmlOption has been dropped.
            skipped &= ~16u;
            valuesSequenceBefore = valuesSequence;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            TdValuesSequence parsedValuesSequence = ValuesSequence(in fragment);
            success = !parsedValuesSequence.MλIsFail();
            if (success)
            {
                cursor.c.Sync();
                cursor.c.Commit();
                valuesSequence = parsedValuesSequence;
            }
            else
            {
                cursor.c.Rollback();
            }
            // Middle retry loop for ValuesSequence, built like the outer loop. On its second
            // failure it breaks out, and the outer loop, still seeing success false, then drops
            // InXmlOption.
            while (true)
            {
                if (!success)
                {
                    if ((skipped & 16u) != 0u)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    skipped |= 16u;
                    cursor.c.Restore();
                    valuesSequence = valuesSequenceBefore;
                }
                cursor.c.Save();
                // Clearing bit 8 lets CollectExpr be retried after ValuesSequence is dropped, so
                // each ValuesSequence choice is paired with both CollectExpr choices.
                skipped &= ~8u;
                collectExprBefore = collectExpr;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdCollectExpr parsedCollectExpr = CollectExpr(in fragment);
                success = !parsedCollectExpr.MλIsFail();
                if (success)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    collectExpr = parsedCollectExpr;
                }
                else
                {
                    cursor.c.Rollback();
                }
                // Innermost loop for CollectExpr. With all three leading optionals present in the
                // input, attempts run in this order until one reaches the return: all kept;
                // CollectExpr dropped; ValuesSequence dropped and CollectExpr kept; both dropped;
                // then the same four with InXmlOption dropped, eight at most. An optional that
                // fails to parse at first only makes its kept and dropped variants the same.
                while (true)
                {
                    if (!success)
                    {
                        // CollectExpr was already dropped, so break and let the middle loop drop
                        // ValuesSequence or pass the failure outward.
                        if ((skipped & 8u) != 0u)
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        skipped |= 8u;
                        cursor.c.Restore();
                        collectExpr = collectExprBefore;
                    }
                    // success is cleared here, so every continue below counts as a failure of the
                    // required tail and drops CollectExpr first.
                    success = false;
                    // Running out of tokens before ON is handled the same as a token that does not
                    // match.
                    if (!cursor.c.MoveNext())
                    {
                        continue;
                    }
                    // ON is required; a mismatch restarts the backtracking through the loops
                    // above.
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        continue;
                    }
                    MλMatched(cursor.c.Value);
                    onToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // A fail result from TdTemporaryOptional also restarts the backtracking, just
                    // like a failed keyword.
                    TdTemporary parsedTemporary = TdTemporaryOptional(in fragment);
                    if (parsedTemporary.MλIsFail())
                    {
                        cursor.c.Rollback();
                        continue;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    temporary = parsedTemporary;
                    if (!cursor.c.MoveNext())
                    {
                        continue;
                    }
                    // FROM must follow directly; onToken and temporary keep their values from this
                    // pass, and a later pass that reaches the return overwrites them.
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._FROM_, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        continue;
                    }
                    MλMatched(cursor.c.Value);
                    fromToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The required Name after FROM completes the required part of the statement.
                    SqlName parsedName = Name(ref fragment);
                    if (parsedName.MλIsFail())
                    {
                        cursor.c.Rollback();
                        continue;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;

                    // From here on each part is optional and attempted once. On failure, Rollback
                    // closes the attempt's own mark and Restore returns to the position before it,
                    // so the next optional starts at the same token. On success, the consumed
                    // tokens stay consumed.
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    TdForQuery parsedForQuery = ForQuery(in fragment);
                    if (parsedForQuery.MλIsFail())
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        forQuery = parsedForQuery;
                    }

                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    TdSampleId parsedSampleId = SampleId(in fragment);
                    if (parsedSampleId.MλIsFail())
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        sampleId = parsedSampleId;
                    }

                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    TdUsingModified parsedUsingModified = UsingModified(in fragment);
                    if (parsedUsingModified.MλIsFail())
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        usingModified = parsedUsingModified;
                    }

                    // Reaching this point means every required part matched, so the statement node
                    // is built from whatever optionals were kept.
                    cursor.c.SyncParent();
                    return CreatShowStatisticsQCD(show, inXmlOption, statisticsStat, valuesSequence, collectExpr, onToken, temporary, fromToken, name, forQuery, sampleId, usingModified);
                }
            }
        }
    }

    /// <summary>
    /// Parses the keyword VALUES followed by an optional SEQUENCED. A missing or mismatched VALUES
    /// resets to rootIndex and returns null. Without an allocated cursor, control falls through and
    /// a node is built with both tokens null.
    /// </summary>
    private TdValuesSequence ValuesSequence(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token valuesToken = null;
        Token sequencedToken = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._VALUES, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            MλMatched(cursor.c.Value);
            valuesToken = cursor.c.Value;
            // This Save marks the position after VALUES, so a token that is not SEQUENCED can be
            // given back with Restore. If there is no token at all after VALUES, sequencedToken
            // stays null and nothing needs restoring.
            cursor.c.Save();
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._SEQUENCED, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    sequencedToken = cursor.c.Value;
                }
            }
        }
        cursor.c.SyncParent();
        return CreateValuesSequence(valuesToken, sequencedToken);
    }

    /// <summary>
    /// Parses FOR, an optional QUERY keyword and a required Name. querySkipped records whether the
    /// QUERY retry is already used up. Name is tried once with QUERY consumed; if that fails, Name
    /// is tried again from just after FOR, so the QUERY token itself is offered to Name.
    /// </summary>
    private TdForQuery ForQuery(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        bool querySkipped = false;
        int rootIndex = 0;
        Token forToken = null;
        Token queryToken = null;
        SqlName name = null;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            // Without a cursor the QUERY retry counts as used, so a single failure of Name ends
            // the parse.
            querySkipped = true;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            MλMatched(cursor.c.Value);
            forToken = cursor.c.Value;
            // Mark the position after FOR; Restore returns here when QUERY is mismatched or is
            // given up in the loop below.
            cursor.c.Save();
            // No token after FOR: QUERY is treated as absent, and the loop below tries Name only
            // once.
            if (!cursor.c.MoveNext())
            {
                querySkipped = true;
            }
            else if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._QUERY, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                cursor.c.Restore();
                querySkipped = true;
            }
            else
            {
                MλMatched(cursor.c.Value);
                queryToken = cursor.c.Value;
            }
        }
        // Example: for FOR QUERY followed by a token that Name rejects, the first pass fails,
        // Restore rewinds to the QUERY token, queryToken is cleared, and Name is tried on QUERY
        // itself.
        while (true)
        {
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlName parsedName = Name(ref fragment);
            if (!parsedName.MλIsFail())
            {
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
                cursor.c.SyncParent();
                return CreateForQuery(forToken, queryToken, name);
            }
            cursor.c.Rollback();
            // Name has failed with QUERY already treated as absent, so rewind to the start and
            // fail.
            if (querySkipped)
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Restore();
            querySkipped = true;
            queryToken = null;
        }
    }

    /// <summary>
    /// Parses the SAMPLEID keyword followed by a required Name. A missing token, a mismatch, a
    /// failed Name or an unallocated cursor all fall through to Reset(rootIndex) and null.
    /// </summary>
    private TdSampleId SampleId(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token sampleIdToken = null;
        SqlName name = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._SAMPLEID, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    sampleIdToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlName parsedName = Name(ref fragment);
                    if (parsedName.MλIsFail())
                    {
                        // The failed Name attempt is rolled back; control then falls through to
                        // the shared reset below.
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = parsedName;
                        cursor.c.SyncParent();
                        return CreateSampleId(sampleIdToken, name);
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches the two keywords USING MODIFIED in sequence. Both are required, and any other
    /// outcome resets to rootIndex and returns null, which ShowStatisticsQCD treats as the clause
    /// being absent.
    /// </summary>
    private TdUsingModified UsingModified(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token usingToken = null;
        Token modifiedToken = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._USING, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    usingToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._MODIFIED, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            modifiedToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateUsingModified(usingToken, modifiedToken);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses NORMALIZE, an optional ALL BUT clause, a required ON and Name, and then an optional
    /// trailing ON clause that is handed to OnOverlapsValues. allButSkipped plays the role of the
    /// bit mask in ShowStatisticsQCD and allows one retry without ALL BUT.
    /// </summary>
    protected virtual TdNormalizeOption NormalizeOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        bool allButSkipped = false;
        int rootIndex = 0;
        Token normalizeToken = null;
        TdNormalizeAllBut allBut = null;
        Token onToken = null;
        SqlName name = null;
        Token overlapsOnToken = null;
        TdOnOverlapsValues overlaps = null;
        TdOnOverlapsValues overlapsBefore = null;
        Token overlapsOnTokenBefore = null;
        TdNormalizeAllBut allButBefore = allBut;
        // Without a cursor, a node is built with every part null, just as in ShowStatisticsQCD.
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateNormalizeOption(normalizeToken, allBut, onToken, name, overlaps);
        }
        rootIndex = cursor.c.RootIndex;
        // NORMALIZE is required; with no token or a different token, the method rewinds and
        // returns null before any mark is taken.
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._NORMALIZE, this, default(RObjectType)))
        {
            MλFailed(cursor.c.Value);
            cursor.c.Reset(rootIndex);
            return null;
        }
        MλMatched(cursor.c.Value);
        normalizeToken = cursor.c.Value;
        // The outer Save is the mark Restore returns to when ALL BUT is dropped; the inner one is
        // closed by the Commit or Rollback of the NormalizeAllBut attempt.
        cursor.c.Save();
        allButBefore = allBut;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        TdNormalizeAllBut parsedAllBut = NormalizeAllBut(in fragment);
        bool success = !parsedAllBut.MλIsFail();
        if (success)
        {
            cursor.c.Sync();
            cursor.c.Commit();
            allBut = parsedAllBut;
        }
        else
        {
            cursor.c.Rollback();
        }
        // If ON or Name fails while ALL BUT is kept, the loop restores to just after NORMALIZE,
        // drops ALL BUT and tries ON Name again. A failure on that second try returns null.
        while (true)
        {
            if (!success)
            {
                if (allButSkipped)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                allButSkipped = true;
                cursor.c.Restore();
                allBut = allButBefore;
            }
            // Cleared so that every continue below counts as a failure and takes the
            // drop-or-give-up path above.
            success = false;
            if (!cursor.c.MoveNext())
            {
                continue;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                continue;
            }
            MλMatched(cursor.c.Value);
            onToken = cursor.c.Value;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlName parsedName = Name(ref fragment);
            if (parsedName.MλIsFail())
            {
                cursor.c.Rollback();
                continue;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            name = parsedName;
            // Leaving the loop means ON and Name both matched, so the required part is complete.
            break;
        }
        // Marks the position after the required Name. If the next token is not ON, or
        // OnOverlapsValues rejects what follows it, Restore gives the whole trailing clause back
        // and overlaps and overlapsOnToken return to their snapshots.
        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            overlapsBefore = overlaps;
            overlapsOnTokenBefore = overlapsOnToken;
            bool overlapsMatched = false;
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                overlapsOnToken = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The matched ON token is passed in, so OnOverlapsValues gets the keyword this
                // method has already consumed.
                TdOnOverlapsValues parsedOverlaps = OnOverlapsValues(overlapsOnToken, in fragment);
                if (parsedOverlaps.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    overlaps = parsedOverlaps;
                    overlapsMatched = true;
                }
            }
            // Covers both the ON mismatch and the rejected overlaps parse, so a partly matched
            // trailing clause never stays consumed.
            if (!overlapsMatched)
            {
                cursor.c.Restore();
                overlaps = overlapsBefore;
                overlapsOnToken = overlapsOnTokenBefore;
            }
        }
        cursor.c.SyncParent();
        return CreateNormalizeOption(normalizeToken, allBut, onToken, name, overlaps);
    }

    /// <summary>
    /// Parses ALL followed by BUT and an argument list. All three are required, and any failure
    /// resets to rootIndex and returns null. NormalizeOption answers that by dropping the clause.
    /// </summary>
    protected virtual TdNormalizeAllBut NormalizeAllBut(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int rootIndex = 0;
        Token allToken = null;
        Token butToken = null;
        SqlArgumentList arguments = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._ALL, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    allToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._BUT, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            butToken = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            // ArgumentList takes the fragment by ref, like Name, while the other
                            // child parsers take it with in.
                            SqlArgumentList parsedArguments = ArgumentList(ref fragment);
                            if (parsedArguments.MλIsFail())
                            {
                                // A failed argument list is rolled back, and control falls through
                                // to the shared reset, so ALL and BUT are given back as well.
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                arguments = parsedArguments;
                                cursor.c.SyncParent();
                                return CreateNormalizeAllBut(allToken, butToken, arguments);
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
}
