/*
 * Parses the option forms that can follow WITH in an UPDATE STATISTICS statement. Each method
 * takes a token fragment and returns an AST node built by a matching Create call, or null when its
 * form is not present. Every method allocates a cursor with MλAlloc, reads tokens with MoveNext,
 * tests each one with MλMatch and reports the outcome through MλMatched or MλFailed. Every
 * successful return is preceded by SyncParent, and every null return by Reset to the root index
 * recorded at the start. Nested rules get a fresh fragment from CreateFragment:
 * UpdateStatisticsWithIncremental and PersistSamplePercent call OnOffKeyword, ResampleOnPartitions
 * calls OnPartitions, and FullscanPersist and SamplePersist call PersistSamplePercent.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;

#pragma warning disable 0612

namespace Miberia.Transact.Parser;

/// <summary>
/// Represents an SQL Parser.
/// </summary>
public partial class TSqlParser : SqlParser
{
    #region "UpdateStatisticsWithKeyword"
    /// <summary>
    /// Matches an optional comma followed by an optional ALL, COLUMNS or INDEX keyword, and builds
    /// a node only when at least one of the two was found. In done, bit 8 marks that the pass
    /// without a comma has been taken, bit 4 that the keyword was skipped, and bits 1 and 2 that
    /// COLUMNS and INDEX were tried. For example ", INDEX" yields (comma, INDEX), ", FOO" yields
    /// (comma, null), and "COLUMNS" yields (null, COLUMNS) on the second pass.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlUpdateStatisticsWithKeyword UpdateStatisticsWithKeyword(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        // Start index handed to CreateSlice; it is set to one past the current root index just
        // before each keyword attempt.
        int start = 0;
        int rootIndex = 0;
        Token comma = null;
        Slice<Token> slice;
        Token keyword = null;
        // The saved copies are taken before the comma or keyword is read, so putting them back on
        // a fallback undoes that match.
        Token savedKeyword = keyword;
        Token savedComma = comma;
        bool tryKeyword = true;
        bool resumeAfterRestore = false;

        if (!s.MλAlloc(out cursor))
        {
            resumeAfterRestore = true;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            // This Save comes before the first token is read; the Restore at the bottom of the
            // outer loop is paired with it when the keyword is retried without a comma.
            cursor.c.Save();

            if (!cursor.c.MoveNext())
            {
                // No token at all. Marking the comma-less pass as taken means the outer loop makes
                // only one keyword attempt, and that attempt also finds no token, so the method
                // returns null.
                done |= 8u;
            }
            else
            {
                done &= ~8u;
                savedComma = comma;
                bool isComma = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));

                // A first token that is not a comma skips the keyword on this pass. The outer loop
                // then restores and tries the keyword from the first token.
                if (!isComma)
                {
                    this.MλFailed(cursor.c.Value);
                    tryKeyword = false;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    comma = cursor.c.Value;
                }
            }
        }

        // The outer loop makes at most two passes. The first follows a matched comma and always
        // returns. The second runs only when the comma was missing, and it tries the keyword from
        // the first token.
        while (true)
        {
            if (tryKeyword)
            {
                bool tryAlternatives;

                if (resumeAfterRestore)
                {
                    resumeAfterRestore = false;
                    cursor.c.Restore();
                    tryAlternatives = true;
                }
                else
                {
                    start = cursor.c.RootIndex + 1;
                    cursor.c.Save();

                    // End of input after the comma. Restore and mark the keyword as skipped, so a
                    // lone comma can still produce a node below.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.Restore();
                        done |= 4u;
                        tryAlternatives = false;
                    }
                    else
                    {
                        done &= ~4u;
                        savedKeyword = keyword;
                        // Clear the COLUMNS and INDEX flags so both alternatives get one test
                        // against this token.
                        done &= ~2u;
                        done &= ~1u;
                        bool isAll = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));

                        // ALL is tested first. On a match the alternatives branch is skipped and
                        // the node is built at once.
                        if (isAll)
                        {
                            this.MλMatched(cursor.c.Value);
                            keyword = cursor.c.Value;
                            tryAlternatives = false;
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                            tryAlternatives = true;
                        }
                    }
                }

                // The inner loop tries COLUMNS and INDEX, and then the empty keyword. The bits in
                // done stop each of these from being tried twice.
                while (true)
                {
                    if (tryAlternatives)
                    {
                        bool found = false;

                        if ((done & 1u) == 0)
                        {
                            done |= 1u;
                            // COLUMNS and INDEX are tested against the same token that failed ALL.
                            // No MoveNext happens between the three tests.
                            found = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMNS, this, default(RObjectType));

                            if (found)
                                this.MλMatched(cursor.c.Value);
                            else
                                this.MλFailed(cursor.c.Value);
                        }

                        if (!found && (done & 2u) == 0)
                        {
                            done |= 2u;
                            found = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType));

                            if (found)
                                this.MλMatched(cursor.c.Value);
                            else
                                this.MλFailed(cursor.c.Value);
                        }

                        if (found)
                        {
                            keyword = cursor.c.Value;
                        }
                        else if ((done & 4u) == 0)
                        {
                            done |= 4u;
                            cursor.c.Restore();
                            keyword = savedKeyword;
                        }
                        else
                        {
                            // Every alternative, including the empty one, has been used on this
                            // pass.
                            cursor.c.Rollback();
                            break;
                        }
                    }

                    cursor.c.CreateSlice(start, out slice);

                    // A node needs a comma, a keyword or both. With neither, the pass rolls back
                    // and the outer loop decides whether to retry.
                    if (comma != null || keyword != null)
                    {
                        cursor.c.SyncParent();
                        return CreateUpdateStatisticsWithKeyword(comma, keyword);
                    }

                    if ((done & 4u) != 0)
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    cursor.c.Restore();
                    tryAlternatives = true;
                }
            }

            // The comma-less pass has already run, so matching has failed.
            if ((done & 8u) != 0)
                break;

            // Rewind to before the first token and retry the keyword with the comma set back to
            // null.
            cursor.c.Restore();
            done |= 8u;
            comma = savedComma;
            tryKeyword = true;
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "UpdateStatisticsWithNorecompute"
    /// <summary>
    /// Matches an optional comma followed by NORECOMPUTE. The first pass needs the comma. If the
    /// comma is missing, a second pass flagged by bit 1 of done restores and tests NORECOMPUTE
    /// against the first token, so both ", NORECOMPUTE" and "NORECOMPUTE" succeed, the latter with
    /// a null comma. For ", FOO" the retry reads the comma itself as the keyword, fails, and
    /// returns null.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlUpdateStatisticsWithNorecompute UpdateStatisticsWithNorecompute(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        int rootIndex = 0;
        Token comma = null;
        Token norecompute = null;
        Token savedComma = comma;
        bool tryKeyword = true;

        if (!s.MλAlloc(out cursor))
        {
            tryKeyword = false;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            if (!cursor.c.MoveNext())
            {
                // Empty input allows only one pass, and the MoveNext in the loop fails, so the
                // result is null.
                done |= 1u;
            }
            else
            {
                done &= ~1u;
                savedComma = comma;
                bool isComma = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));

                if (!isComma)
                {
                    this.MλFailed(cursor.c.Value);
                    // No leading comma. The first pass skips the keyword, and the loop restores
                    // and retries from the first token.
                    tryKeyword = false;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    comma = cursor.c.Value;
                }
            }
        }

        while (true)
        {
            // On the first pass the token read is the one after the comma. On the retry it is the
            // first token of the fragment.
            if (tryKeyword && cursor.c.MoveNext())
            {
                bool isNorecompute = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NORECOMPUTE, this, default(RObjectType));

                if (!isNorecompute)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    norecompute = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateUpdateStatisticsWithNorecompute(comma, norecompute);
                }
            }

            if ((done & 1u) != 0)
                break;

            // Retry once from before the first token with the comma dropped. Bit 1 keeps this to
            // one retry.
            cursor.c.Restore();
            done |= 1u;
            comma = savedComma;
            tryKeyword = true;
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "UpdateStatisticsWithIncremental"
    /// <summary>
    /// Matches an optional comma, then INCREMENTAL, '=' and a value parsed by OnOffKeyword, using
    /// the same two-pass comma handling as UpdateStatisticsWithNorecompute. On success all four
    /// parts go to the node, e.g. ", INCREMENTAL = x" yields (comma, INCREMENTAL, =, OnOffKeyword's
    /// result). A missing '=' or a failed OnOffKeyword falls through to the retry. The retry only
    /// succeeds when the first token is INCREMENTAL, so after a real comma such a failure returns
    /// null.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlUpdateStatisticsWithIncremental UpdateStatisticsWithIncremental(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        int rootIndex = 0;
        Token comma = null;
        Token incremental = null;
        Token equals = null;
        SqlOnOffKeyword onOffNode = null;
        SqlOnOffKeyword onOff = null;
        Token savedComma = comma;
        bool tryKeyword = true;

        if (!s.MλAlloc(out cursor))
        {
            tryKeyword = false;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            if (!cursor.c.MoveNext())
            {
                done |= 1u;
            }
            else
            {
                done &= ~1u;
                savedComma = comma;
                bool isComma = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));

                if (!isComma)
                {
                    this.MλFailed(cursor.c.Value);
                    // No comma. The first pass skips the keyword, and the retry reads INCREMENTAL
                    // as the first token.
                    tryKeyword = false;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    comma = cursor.c.Value;
                }
            }
        }

        while (true)
        {
            if (tryKeyword && cursor.c.MoveNext())
            {
                bool isIncremental = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._INCREMENTAL, this, default(RObjectType));

                if (!isIncremental)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    incremental = cursor.c.Value;

                    // '=' must directly follow INCREMENTAL. If there is no token, or the token is
                    // not '=', the pass ends without a node.
                    if (cursor.c.MoveNext())
                    {
                        bool isEquals = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType));

                        if (!isEquals)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            equals = cursor.c.Value;
                            // This Save is closed either by the Rollback when OnOffKeyword fails
                            // or by Sync and Commit when it succeeds.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            onOffNode = OnOffKeyword(fragment);

                            // OnOffKeyword's result decides the branch through MλIsFail. A failure
                            // leaves the pass to the retry logic below.
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onOffNode))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                onOff = onOffNode;
                                cursor.c.SyncParent();
                                return CreateUpdateStatisticsWithIncremental(comma, incremental, equals, onOff);
                            }
                        }
                    }
                }
            }

            // The retry without a comma has already run, so give up and return null.
            if ((done & 1u) != 0)
                break;

            cursor.c.Restore();
            done |= 1u;
            comma = savedComma;
            tryKeyword = true;
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "PersistSamplePercent"
    /// <summary>
    /// Matches an optional comma, then PERSIST_SAMPLE_PERCENT, '=' and an OnOffKeyword value, in
    /// the same two-pass shape as UpdateStatisticsWithIncremental. FullscanPersist and
    /// SamplePersist call it after their own tokens. Because of the optional comma, "FULLSCAN,
    /// PERSIST_SAMPLE_PERCENT = x" and "FULLSCAN PERSIST_SAMPLE_PERCENT = x" both reach a node
    /// here.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent PersistSamplePercent(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        int rootIndex = 0;
        Token comma = null;
        Token persistSamplePercent = null;
        Token equals = null;
        SqlOnOffKeyword onOffNode = null;
        SqlOnOffKeyword onOff = null;
        Token savedComma = comma;
        bool tryKeyword = true;

        if (!s.MλAlloc(out cursor))
        {
            tryKeyword = false;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();

            if (!cursor.c.MoveNext())
            {
                done |= 1u;
            }
            else
            {
                done &= ~1u;
                savedComma = comma;
                bool isComma = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));

                if (!isComma)
                {
                    this.MλFailed(cursor.c.Value);
                    // No leading comma. Skip to the retry, which reads PERSIST_SAMPLE_PERCENT as
                    // the first token.
                    tryKeyword = false;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    comma = cursor.c.Value;
                }
            }
        }

        while (true)
        {
            if (tryKeyword && cursor.c.MoveNext())
            {
                bool isPersist = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._PERSIST_SAMPLE_PERCENT, this, default(RObjectType));

                if (!isPersist)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    persistSamplePercent = cursor.c.Value;

                    // A token matching '=' must come right after the keyword. Otherwise this pass
                    // produces nothing.
                    if (cursor.c.MoveNext())
                    {
                        bool isEquals = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType));

                        if (!isEquals)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            equals = cursor.c.Value;
                            // Save before the nested OnOffKeyword call. It is closed by Rollback
                            // on failure or by Sync and Commit on success.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            onOffNode = OnOffKeyword(fragment);

                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onOffNode))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                onOff = onOffNode;
                                cursor.c.SyncParent();
                                return CreatePersistSamplePercent(comma, persistSamplePercent, equals, onOff);
                            }
                        }
                    }
                }
            }

            if ((done & 1u) != 0)
                break;

            // Restore to before the first token and retry once without a comma.
            cursor.c.Restore();
            done |= 1u;
            comma = savedComma;
            tryKeyword = true;
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "ResampleOnPartitions"
    /// <summary>
    /// Matches RESAMPLE followed by an optional part parsed by OnPartitions. A missing RESAMPLE
    /// returns null at once, while a failed OnPartitions still builds the node with a null second
    /// part. For example, bare RESAMPLE yields (RESAMPLE, null).
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlResampleOnPartitions ResampleOnPartitions(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        int rootIndex = 0;
        Token resample = null;
        TSqlOnPartitions onPartitionsNode = null;
        TSqlOnPartitions onPartitions = null;
        TSqlOnPartitions savedOnPartitions = onPartitions;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;

            // Empty fragment: there is nothing to match.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            bool isResample = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RESAMPLE, this, default(RObjectType));

            if (!isResample)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            resample = cursor.c.Value;
            // The first Save marks the point just after RESAMPLE, and the fallback's Restore goes
            // back to it. The second Save below is the one closed around the OnPartitions call.
            cursor.c.Save();
            done &= ~1u;
            savedOnPartitions = onPartitions;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            onPartitionsNode = OnPartitions(fragment);

            // On failure, Rollback closes the inner Save and control drops to the fallback that
            // treats OnPartitions as absent.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onPartitionsNode))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                onPartitions = onPartitionsNode;
                cursor.c.SyncParent();
                return CreateResampleOnPartitions(resample, onPartitions);
            }
        }

        // Bit 1 was cleared above, so after a failed OnPartitions this branch runs once and builds
        // the node with onPartitions set back to its saved null value.
        if ((done & 1u) == 0)
        {
            done |= 1u;
            cursor.c.Restore();
            onPartitions = savedOnPartitions;
            cursor.c.SyncParent();
            return CreateResampleOnPartitions(resample, onPartitions);
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "UpdateStatsStreamOption"
    /// <summary>
    /// Parses a comma-separated list of KeywordEqualsExpr items through the Seq helper. The items
    /// are collected in seq1 and the separator tokens in tokens1, and both go to
    /// CreateUpdateStatsStreamOption. The 1 and int.MaxValue arguments bound how many items the
    /// list may hold, so at least one item is needed.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlUpdateStatsStreamOption UpdateStatsStreamOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        int rootIndex = 0;
        IList<TSqlKeywordEqualsExpr> seq1 = null;
        IList<Token> tokens1 = null;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> frag1 = cursor.c.CreateFragment();

            // Seq's result is tested with FailTest.Nullable, unlike the AnyTypeButStructMatch test
            // used for nested rules elsewhere in this class.
            if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq<TSqlKeywordEqualsExpr, TSqlParser>(this, frag1, new SequenceElementParser<TSqlKeywordEqualsExpr, TSqlParser>((p, s2) => p.KeywordEqualsExpr(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref seq1, ref tokens1, false, 1, int.MaxValue)))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateUpdateStatsStreamOption(seq1, tokens1);
            }

            // The list failed, so close the Save taken before it and return null.
            cursor.c.Rollback();
        }

        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "FullscanPersist"
    /// <summary>
    /// Matches FULLSCAN followed by an optional PersistSamplePercent, in the same structure as
    /// ResampleOnPartitions. Bare FULLSCAN yields (FULLSCAN, null), and FULLSCAN followed by a
    /// persist option carries that node as the second part.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlFullscanPersist FullscanPersist(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        int rootIndex = 0;
        Token fullscan = null;
        TSqlPersistSamplePercent persistNode = null;
        TSqlPersistSamplePercent persistPercent = null;
        TSqlPersistSamplePercent savedPersistPercent = persistPercent;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            bool isFullscan = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._FULLSCAN, this, default(RObjectType));

            if (!isFullscan)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            fullscan = cursor.c.Value;
            // Two Saves again: the outer one is the target of the fallback's Restore, and the
            // inner one is closed around the PersistSamplePercent call.
            cursor.c.Save();
            done &= ~1u;
            savedPersistPercent = persistPercent;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            persistNode = PersistSamplePercent(fragment);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(persistNode))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                persistPercent = persistNode;
                cursor.c.SyncParent();
                return CreateFullscanPersist(fullscan, persistPercent);
            }
        }

        // PersistSamplePercent failed or was absent. Build the node once with persistPercent
        // restored to null.
        if ((done & 1u) == 0)
        {
            done |= 1u;
            cursor.c.Restore();
            persistPercent = savedPersistPercent;
            cursor.c.SyncParent();
            return CreateFullscanPersist(fullscan, persistPercent);
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region "SamplePersist"
    /// <summary>
    /// Matches SAMPLE, a size expression, a unit of PERCENT or ROWS, and an optional
    /// PersistSamplePercent. SAMPLE, the expression and the unit are required, and failing any of
    /// them returns null. For "SAMPLE 1000 ROWS" the node is (SAMPLE, the expression parsed from
    /// 1000, ROWS, null). Adding ", PERSIST_SAMPLE_PERCENT = x" fills the last part.
    /// </summary>
    protected virtual Miberia.Transact.Sql.Ast.TSqlSamplePersist SamplePersist(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor;
        uint done = 0;
        int rootIndex = 0;
        Token sample = null;
        SqlExpr expression = null;
        SqlExpr sampleSize = null;
        Token unit = null;
        TSqlPersistSamplePercent persistNode = null;
        TSqlPersistSamplePercent persistPercent = null;
        TSqlPersistSamplePercent savedPersistPercent = persistPercent;

        if (s.MλAlloc(out cursor))
        {
            rootIndex = cursor.c.RootIndex;

            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            bool isSample = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._SAMPLE, this, default(RObjectType));

            if (!isSample)
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            this.MλMatched(cursor.c.Value);
            sample = cursor.c.Value;
            // The expression is parsed from a fresh fragment. This Save is closed by Rollback if
            // Expression fails, or by Sync and Commit if it succeeds.
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            expression = Expression(fragment);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            sampleSize = expression;

            // A unit token must follow the expression. Running out of tokens here fails the whole
            // rule.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Save();
            // Bit 2 marks ROWS as tried. Because it is cleared just before, ROWS is always tested
            // once PERCENT fails.
            done &= ~2u;
            // PERCENT is tested first and ROWS second, both against this same token.
            bool isUnit = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERCENT, this, default(RObjectType));

            if (isUnit)
            {
                this.MλMatched(cursor.c.Value);
            }
            else
            {
                this.MλFailed(cursor.c.Value);

                if ((done & 2u) == 0)
                {
                    done |= 2u;
                    isUnit = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROWS, this, default(RObjectType));

                    if (isUnit)
                        this.MλMatched(cursor.c.Value);
                    else
                        this.MλFailed(cursor.c.Value);
                }

                if (!isUnit)
                {
                    // Neither unit matched. Close the Save taken before the unit and fail.
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
            }

            // unit holds whichever of PERCENT or ROWS matched.
            unit = cursor.c.Value;
            // The outer Save is the point the fallback restores to. The inner one is closed around
            // the nested PersistSamplePercent call.
            cursor.c.Save();
            done &= ~1u;
            savedPersistPercent = persistPercent;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            persistNode = PersistSamplePercent(fragment);

            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(persistNode))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                persistPercent = persistNode;
                cursor.c.SyncParent();
                return CreateSamplePersist(sample, sampleSize, unit, persistPercent);
            }
        }

        // The persist option is optional. After a failed PersistSamplePercent, this runs once and
        // builds the node with persistPercent set back to null.
        if ((done & 1u) == 0)
        {
            done |= 1u;
            cursor.c.Restore();
            persistPercent = savedPersistPercent;
            cursor.c.SyncParent();
            return CreateSamplePersist(sample, sampleSize, unit, persistPercent);
        }

        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
    #endregion
}
