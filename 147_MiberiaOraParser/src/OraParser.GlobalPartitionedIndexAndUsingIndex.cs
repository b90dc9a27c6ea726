/*
 * Recursive-descent rules for partitioned-table subpartition lists, GLOBAL partitioned indexes,
 * index partitioning clauses and USING INDEX clauses. Each rule takes a token fragment, allocates
 * a cursor over it, then matches keywords or calls other rules. On success it calls SyncParent and
 * builds its node through a Create... factory. On failure it resets to the root index and returns
 * null, or a default Choice. The calls chain as GlobalPartitionedIndex →
 * GlobalPartitionedRangeOrHash → GlobalPartitionedRange → IndexPartitioningClause,
 * OnPartitionedTableSequenceSubpartition → OnPartitionedTableSubpartitionItem, and
 * UsingIndexClause → UsingIndexElement. Every sub-rule attempt is bracketed by Save, then either
 * Rollback on failure or Sync and Commit on success.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Param_sourceTokens = Zenletia.Parsers.Coco.Token;
namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Matches "(" item { "," item } ")", where each item comes from
    /// OnPartitionedTableSubpartitionItem. At least one item is required. A missing opening
    /// parenthesis, first item or closing parenthesis resets the cursor and yields null.
    /// </summary>
    protected virtual OraOnPartitionedTableSequence? OnPartitionedTableSequenceSubpartition(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        int rootIndex = 0;
        Param_sourceTokens fToken0 = null;
        OraOnPartitionedTableItem? item1 = null;
        IList<OraOnPartitionedTableItem?>? items0 = null;
        Param_sourceTokens comma0Token = null;
        IList<Param_sourceTokens>? commas0 = null;
        OraOnPartitionedTableItem? item2 = null;
        Param_sourceTokens fToken1 = null;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    // The "is true" test turns a null current token into a failed match rather
                    // than an exception.
                    var matchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default) is true;
                    if (matchResult == false)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        fToken0 = c.c.Value;

                        // Checkpoint before the sub-rule, so a failed first item can be rolled
                        // back to just after "(".
                        c.c.Save();
                        item1 = OnPartitionedTableSubpartitionItem(c.c.CreateFragment());
                        if (item1.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            // The first item is appended before the loop, so a successful result
                            // always carries at least one item.
                            MatcherOps.AddBinding(ref items0, item1);
                            int commasLen = 0;
                            int itemsLen = 0;
                            Param_sourceTokens comma = null;
                            // Each pass tries one ", item" pair. The first pair that fails ends
                            // the loop, and the cursor is then taken back to where that pass
                            // started.
                            while (true)
                            {
                                // Per-iteration checkpoint. The lengths and last comma recorded
                                // just after it are restored if the pass fails partway.
                                c.c.Save();
                                if (c.c.MoveNext() == false)
                                {
                                    // Running out of tokens skips the truncation step. The
                                    // Rollback at EndOfLoop still undoes this iteration's Save,
                                    // and ")" is then looked for.
                                    goto EndOfLoop;
                                }
                                (commasLen, itemsLen, comma) = (commas0?.Count ?? 0, items0?.Count ?? 0, comma0Token);

                                {
                                    var commaMatchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default) is true;
                                    if (commaMatchResult == false)
                                    {
                                        MλFailed(c.c.Value);
                                        // A token other than "," ends the list. It stays
                                        // unconsumed because the outer checkpoint is rolled back
                                        // at EndOfLoop.
                                        break;
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        comma0Token = c.c.Value;

                                        c.c.Save();
                                        // A comma must be followed by another item. For "(a, )"
                                        // the item fails here, the loop ends, and ")" is then
                                        // matched against the token after the first item, which is
                                        // the comma, so the whole rule fails.
                                        item2 = OnPartitionedTableSubpartitionItem(c.c.CreateFragment());
                                        if (item2.MλIsFail())
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();

                                            MatcherOps.AddBinding(ref items0, item2);
                                            // comma0Token was just assigned from a matched token,
                                            // so this check only stops the loop if MλIsFail treats
                                            // that token as a failure.
                                            if (comma0Token.MλIsFail())
                                            {
                                                break;
                                            }
                                            MatcherOps.AddBinding(ref commas0, comma0Token);
                                            c.c.Commit();
                                        }
                                    }
                                }
                            }

                            // The lists are trimmed back to the counts taken at the start of the
                            // failed pass, and the last good comma is put back. For example, after
                            // two items and one comma the snapshot is (1, 2), so a failed third
                            // pass leaves exactly 2 items and 1 comma.
                            MatcherOps.SetLength(commas0, commasLen);
                            MatcherOps.SetLength(items0, itemsLen);
                            comma0Token = comma;
                        EndOfLoop:

                            {
                                // Undoes the Save from the last loop iteration, putting the cursor
                                // back before the token that ended the list, so it can be checked
                                // as ")".
                                c.c.Rollback();
                                if (c.c.MoveNext())
                                {
                                    var rparMatchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default) is true;
                                    if (rparMatchResult == false)
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        fToken1 = c.c.Value;
                                        goto EndOfMethod;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every failure path converges here: the cursor returns to where this rule started,
            // and null is returned.
            c.c.Reset(rootIndex);
            goto EOF;
        }

    EndOfMethod:
        c.c.SyncParent();
        // The factory receives both parenthesis tokens together with the parallel item and comma
        // lists.
        return (CreateOnPartitionedTableSequence(fToken0, items0, commas0, fToken1));
    EOF:
        return null;
    }

    /// <summary>
    /// Matches SUBPARTITION [name] description, with the name optional. Bit 0 of mορψιAlt records
    /// whether the no-name alternative has already been tried. If the name fails, or the
    /// description after a parsed name fails, the cursor returns to just after SUBPARTITION and the
    /// description is tried once more without a name. A second failure yields null.
    /// </summary>
    protected virtual OraOnPartitionedTableItem? OnPartitionedTableSubpartitionItem(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        uint mορψιAlt = default;
        int rootIndex = 0;
        Param_sourceTokens fToken0 = null;
        SqlName? subpartitionName = null;
        SqlName? currentSubpartitionName = default;
        OraOnPartitionedTableItemDescription? desc0 = null;
        OraOnPartitionedTableItemDescription? desc1 = default;
        // currentSubpartitionName holds the name value from before the optional attempt, so it can
        // be put back when that attempt is abandoned.
        currentSubpartitionName = subpartitionName;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    var matchResult = c.c.Value?.MλMatch<RObjectType>(Tokens._SUBPARTITION, this, default) is true;
                    if (matchResult == false)
                    {
                        MλFailed(c.c.Value);
                        goto EOX1;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        fToken0 = c.c.Value;

                        // This checkpoint sits right after the SUBPARTITION keyword. ALTB0
                        // restores to it before retrying without a name.
                        c.c.Save();
                        // Clears the "no-name alternative used" bit, so one retry is allowed.
                        mορψιAlt &= ~1u;

                        currentSubpartitionName = subpartitionName;
                        c.c.Save();
                        var nameFragment = c.c.CreateFragment();
                        subpartitionName = Name(ref nameFragment);
                        if (subpartitionName.MλIsFail())
                        {
                            c.c.Rollback();
                            goto ALTB0;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        goto EOX0;
                    }
                }
                else
                {
                    goto EOX1;
                }
            }
        // Reached when Name fails or when the description after it fails. Trace for SUBPARTITION
        // followed by a non-name: Name fails, bit 0 is clear, so the bit is set, the cursor is
        // restored and the name is cleared. The description is then parsed from the token after
        // SUBPARTITION. If that also fails, control returns here with the bit set and falls
        // through to failure.
        ALTB0:
            if ((mορψιAlt & 1u) == 0)
            {
                mορψιAlt |= 1u;
                c.c.Restore();
                // Drops any name parsed in the abandoned attempt, so the node is built with the
                // earlier, null, name.
                subpartitionName = currentSubpartitionName;
                goto EOX0;
            }
            // Both alternatives have failed: the post-keyword checkpoint is discarded and the rule
            // fails.
            c.c.Rollback();
            goto EOX1;
        EOX0:

            c.c.Save();
            // The description is required in both alternatives; its failure sends control back to
            // ALTB0.
            desc0 = OnPartitionedTableItemDescription(c.c.CreateFragment());
            if (desc0.MλIsFail())
            {
                c.c.Rollback();
                goto ALTB0;
            }
            c.c.Sync();
            c.c.Commit();
            desc1 = desc0;
            goto EndOfMethod;
        EOX1:

            c.c.Reset(rootIndex);
            goto EOF;
        }

    EndOfMethod:
        c.c.SyncParent();
        // subpartitionName is null when the no-name alternative was taken.
        return (CreateOnPartitionedTableItem(fToken0, subpartitionName, desc1));
    EOF:
        return null;
    }

    /// <summary>
    /// Matches GLOBAL followed by either a range-partitioned or a composite-hash partition
    /// specification.
    /// </summary>
    protected virtual OraGlobalPartitionedIndex? GlobalPartitionedIndex(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        int rootIndex = 0;
        Param_sourceTokens fToken0 = null;
        Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> globalPartitionedRangeOrHash0 = default;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    var matchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._GLOBAL, this, default) is true;
                    if (matchResult == false)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        fToken0 = c.c.Value;

                        c.c.Save();
                        globalPartitionedRangeOrHash0 = GlobalPartitionedRangeOrHash(c.c.CreateFragment());
                        if (globalPartitionedRangeOrHash0.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // A Choice with both slots null is treated as no match, even if
                            // MλIsFail did not flag it. This catches the default value
                            // GlobalPartitionedRangeOrHash returns when neither alternative
                            // parses.
                            if ((globalPartitionedRangeOrHash0.Value1 != null || globalPartitionedRangeOrHash0.Value2 != null) == true)
                            {
                                goto EndOfMethod;
                            }
                        }
                    }
                }
            }

            c.c.Reset(rootIndex);
            goto EOF;
        }

    EndOfMethod:
        c.c.SyncParent();
        return (CreateGlobalPartitionedIndex(fToken0, globalPartitionedRangeOrHash0));
    EOF:
        return null;
    }

    /// <summary>
    /// Ordered choice with two alternatives. GlobalPartitionedRange is tried first, and only if it
    /// fails is CompositeHashPartitions tried from the same starting token. The first success is
    /// wrapped in the Choice, and a default Choice signals that both failed.
    /// </summary>
    protected virtual Choice<OraGlobalPartitionedRange, OraCompositeHashPartition> GlobalPartitionedRangeOrHash(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        int rootIndex = 0;
        OraGlobalPartitionedRange? globalPartitionedRange0 = null;
        OraGlobalPartitionedRange? globalPartitionedRange1 = default;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                // Any input that GlobalPartitionedRange accepts never reaches the hash
                // alternative, so the order of the two attempts decides which form wins.
                globalPartitionedRange0 = GlobalPartitionedRange(c.c.CreateFragment());
                if (globalPartitionedRange0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    globalPartitionedRange1 = globalPartitionedRange0;
                    goto EndOfMethod0;
                }
            }

            c.c.Reset(rootIndex);
            goto EOX0;
        }

    EndOfMethod0:
        c.c.SyncParent();
        // The range result is converted to the Choice type, filling its first slot.
        return ((Choice<OraGlobalPartitionedRange, OraCompositeHashPartition>)globalPartitionedRange1);

    EOX0:

        OraCompositeHashPartition? compositeHashPartitions0 = null;
        OraCompositeHashPartition? compositeHashPartitions1 = default;
        {
            // The cursor is allocated again from the same fragment, so the second alternative
            // starts at the same position as the first.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                compositeHashPartitions0 = CompositeHashPartitions(c.c.CreateFragment());
                if (compositeHashPartitions0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    compositeHashPartitions1 = compositeHashPartitions0;
                    goto EndOfMethod1;
                }
            }

            c.c.Reset(rootIndex);
            goto EOX1;
        }

    EndOfMethod1:
        c.c.SyncParent();
        // The hash result is converted to the Choice type, filling its second slot.
        return ((Choice<OraGlobalPartitionedRange, OraCompositeHashPartition>)compositeHashPartitions1);
    // Both alternatives failed; the returned default Choice has no value in either slot.
    EOX1:

        return default;
    }

    /// <summary>
    /// Matches a range-partitioning specification followed by "(" clause { "," clause } ")", where
    /// each clause comes from IndexPartitioningClause. A failure at any point resets the cursor and
    /// yields null.
    /// </summary>
    protected virtual OraGlobalPartitionedRange? GlobalPartitionedRange(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        int rootIndex = 0;
        OraPartitionByRange? partitionByRange0 = null;
        OraPartitionByRange? partitionByRange1 = default;
        Param_sourceTokens lparToken0 = null;
        IList<OraIndexPartitioningClause>? indexPartitioningClauses0 = null;
        IList<Param_sourceTokens>? commas0 = null;
        Param_sourceTokens rparToken0 = null;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                partitionByRange0 = PartitionByRange(c.c.CreateFragment());
                if (partitionByRange0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    partitionByRange1 = partitionByRange0;

                    if (c.c.MoveNext())
                    {
                        var matchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default) is true;
                        if (matchResult == false)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            lparToken0 = c.c.Value;

                            {
                                c.c.Save();
                                var clausesFragment = c.c.CreateFragment();
                                // Seq collects comma-separated IndexPartitioningClause results
                                // into the clause and comma lists. The bounds 1 and int.MaxValue
                                // require at least one clause, so "()" fails here.
                                if (Seq<OraIndexPartitioningClause, OraParser>(this, ref clausesFragment, (p, s2) => p.IndexPartitioningClause(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref indexPartitioningClauses0, ref commas0, false, 1, int.MaxValue).MλIsFail())
                                {
                                    c.c.Rollback();
                                    // A failed clause list drops its checkpoint and joins the
                                    // common failure path.
                                    goto EOX1;
                                }
                                c.c.Sync();
                                c.c.Commit();
                            }

                            if (c.c.MoveNext())
                            {
                                var rparMatchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default) is true;
                                if (rparMatchResult == false)
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    rparToken0 = c.c.Value;
                                    goto EndOfMethod;
                                }
                            }
                        }
                    }
                }
            }

        // All failure paths of this rule converge here and reset to the rule's starting position.
        EOX1:
            c.c.Reset(rootIndex);
            goto EOX0;
        }

    EndOfMethod:
        c.c.SyncParent();
        // The factory gets the range specification, both parenthesis tokens and the parallel
        // clause and comma lists.
        return (CreateGlobalPartitionedRange(partitionByRange1, lparToken0, indexPartitioningClauses0, commas0, rparToken0));
    EOX0:

        return null;
    }

    /// <summary>
    /// Matches PARTITION [name] RangeValuesClause followed by zero or more segment-attribute or
    /// index-compression items. The optional name uses the same single-retry scheme as
    /// OnPartitionedTableSubpartitionItem, driven by bit 0 of mορψιAlt.
    /// </summary>
    protected virtual OraIndexPartitioningClause? IndexPartitioningClause(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        uint mορψιAlt = default;
        int rootIndex = 0;
        Param_sourceTokens fToken0 = null;
        SqlName? partitionName = null;
        SqlName? currentPartitionName = default;
        OraRangeValuesClause? rangeClause0 = null;
        OraRangeValuesClause? rangeClause1 = default;
        IList<OraSegmentAttrOrIndexCompression>? segmentAttribute0 = null;
        // The list starts null, so its recorded length starts at 0.
        int segmentAttribute0Len = segmentAttribute0?.Count ?? 0;
        currentPartitionName = partitionName;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    var matchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default) is true;
                    if (matchResult == false)
                    {
                        MλFailed(c.c.Value);
                        goto EOX1;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        fToken0 = c.c.Value;

                        c.c.Save();
                        mορψιAlt &= ~1u;

                        currentPartitionName = partitionName;
                        c.c.Save();
                        var nameFragment = c.c.CreateFragment();
                        partitionName = Name(ref nameFragment);
                        if (partitionName.MλIsFail())
                        {
                            c.c.Rollback();
                            goto ALTC0;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        goto EOX0;
                    }
                }
                else
                {
                    goto EOX1;
                }
            }
        // Reached when Name fails or when RangeValuesClause fails after a name. On the first visit
        // the cursor is restored to just after PARTITION and the range clause is retried without a
        // name. On the second visit the rule fails.
        ALTC0:
            if ((mορψιAlt & 1u) == 0)
            {
                mορψιAlt |= 1u;
                c.c.Restore();
                partitionName = currentPartitionName;
                goto EOX0;
            }
            c.c.Rollback();
            goto EOX1;
        EOX0:
            c.c.Save();
            // The range-values clause is required in both alternatives; a failure here returns
            // control to ALTC0.
            rangeClause0 = RangeValuesClause(c.c.CreateFragment());
            if (rangeClause0.MλIsFail())
            {
                c.c.Rollback();
                goto ALTC0;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                rangeClause1 = rangeClause0;
                segmentAttribute0Len = segmentAttribute0?.Count ?? 0;

                // Repetition with no minimum count. Each successful SegmentAttrOrIndexCompression
                // is appended and the length is updated. The first failure rolls back only that
                // attempt and ends the loop, so trailing tokens stay unconsumed.
                while (true)
                {
                    c.c.Save();
                    var segmentAttribute1 = SegmentAttrOrIndexCompression(c.c.CreateFragment());
                    if (segmentAttribute1.MλIsFail())
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref segmentAttribute0, segmentAttribute1);
                    segmentAttribute0Len = segmentAttribute0?.Count ?? 0;
                }
                // Keeps the list at the count recorded after the last successful item.
                MatcherOps.SetLength(segmentAttribute0, segmentAttribute0Len);
                goto EndOfMethod;
            }
        EOX1:

            c.c.Reset(rootIndex);
            goto EOF;
        }
    EndOfMethod:
        c.c.SyncParent();
        // segmentAttribute0 stays null when no attribute matched, because it is only ever assigned
        // through AddBinding.
        return (CreateIndexPartitioningClause(fToken0, partitionName, rangeClause1, segmentAttribute0));
    EOF:
        return null;
    }

    /// <summary>
    /// Matches the keywords USING and INDEX, followed by an optional element. If UsingIndexElement
    /// fails, the cursor is restored to just after INDEX and the clause still succeeds with a null
    /// element. Only a missing USING or INDEX makes this rule return null.
    /// </summary>
    protected virtual OraUsingIndexClause? UsingIndexClause(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        uint mορψιAlt = default;
        int rootIndex = 0;
        Param_sourceTokens fToken0 = null;
        Param_sourceTokens fToken1 = null;
        OraUsingIndexElement? element0 = null;
        OraUsingIndexElement? element1 = null;
        OraUsingIndexElement? currentElement1 = default;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    var matchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this, default) is true;
                    if (matchResult == false)
                    {
                        MλFailed(c.c.Value);
                        goto EOX1;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        fToken0 = c.c.Value;
                    }
                }
                else
                {
                    goto EOX1;
                }

                // INDEX must be the very next token after USING; any other token fails the whole
                // clause.
                if (c.c.MoveNext())
                {
                    var matchResult = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default) is true;
                    if (matchResult == false)
                    {
                        MλFailed(c.c.Value);
                        goto EOX1;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        fToken1 = c.c.Value;

                        // This checkpoint sits right after INDEX. ALTD0 restores to it when the
                        // element cannot be parsed.
                        c.c.Save();
                        mορψιAlt &= ~1u;

                        // element1 is still null at this point, so currentElement1 holds null for
                        // the no-element alternative.
                        currentElement1 = element1;
                        c.c.Save();
                        element0 = UsingIndexElement(c.c.CreateFragment());
                        if (element0.MλIsFail())
                        {
                            c.c.Rollback();
                            goto ALTD0;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        element1 = element0;
                        goto EndOfMethod;
                    }
                }
                else
                {
                    goto EOX1;
                }
            }
        // Reached when UsingIndexElement fails. Unlike the other optional parts in this class, the
        // fallback jumps straight to success, so an absent element never fails the clause.
        ALTD0:
            if ((mορψιAlt & 1u) == 0)
            {
                mορψιAlt |= 1u;
                c.c.Restore();
                element1 = currentElement1;
                // The clause is built with the element as it was before the failed attempt, which
                // is null.
                goto EndOfMethod;
            }
            c.c.Rollback();
        EOX1:
            c.c.Reset(rootIndex);
            goto EOX0;
        }

    EndOfMethod:
        c.c.SyncParent();
        // The factory receives both keyword tokens and the element, which may be null.
        return (CreateUsingIndexClause(fToken0, fToken1, element1));

    EOX0:

        return null;
    }

    /// <summary>
    /// Ordered choice with three alternatives: IndexProperties, then CreateIndexWithParenthesis,
    /// then a plain Name wrapped in OraUsingIndexName. Each alternative reallocates the cursor from
    /// the start of the fragment. The first success is returned, and null is returned when none
    /// match.
    /// </summary>
    protected virtual OraUsingIndexElement? UsingIndexElement(in Fragment<Param_sourceTokens> s)
    {
        CursorForFragment<Param_sourceTokens> c = default;
        int rootIndex = 0;
        OraIndexProperties? indexProperties0 = null;
        OraIndexProperties? indexProperties1 = default;
        {
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                // Tried first, so any input that IndexProperties accepts is never read as a
                // parenthesised index definition or as a bare name.
                indexProperties0 = IndexProperties(c.c.CreateFragment());
                if (indexProperties0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    indexProperties1 = indexProperties0;
                    goto EndOfMethod0;
                }
            }

            c.c.Reset(rootIndex);
            goto EOX0;

        EndOfMethod0:
            c.c.SyncParent();
            // The properties result is returned directly as the element.
            return (indexProperties1);
        EOX0:

            OraCreateIndexWithParenthesis? createIndexWithParenthesis0 = null;
            OraCreateIndexWithParenthesis? createIndexWithParenthesis1 = default;
            {
                // Second alternative, starting again from the fragment's first token.
                if (s.MλAlloc(ref c))
                {
                    rootIndex = c.c.RootIndex;
                    c.c.Save();
                    createIndexWithParenthesis0 = CreateIndexWithParenthesis(c.c.CreateFragment());
                    if (createIndexWithParenthesis0.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        createIndexWithParenthesis1 = createIndexWithParenthesis0;
                        goto EndOfMethod1;
                    }
                }

                c.c.Reset(rootIndex);
                goto EOX1;
            EndOfMethod1:
                c.c.SyncParent();
                // The parenthesised index definition is returned directly as the element.
                return (createIndexWithParenthesis1);
            EOX1:

                SqlName? name0 = null;
                SqlName? name1 = default;
                {
                    // Last alternative: a lone name, which is the only alternative this method
                    // wraps itself.
                    if (s.MλAlloc(ref c))
                    {
                        rootIndex = c.c.RootIndex;
                        c.c.Save();
                        var nameFragment = c.c.CreateFragment();
                        name0 = Name(ref nameFragment);
                        if (name0.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            name1 = name0;
                            goto EndOfMethod;
                        }
                    }

                    c.c.Reset(rootIndex);
                    // All three alternatives failed, so the cursor is reset and null is returned.
                    goto EOF;
                }

            EndOfMethod:
                c.c.SyncParent();
                // The bare name is wrapped in OraUsingIndexName so that it can be returned as an
                // element.
                return (new OraUsingIndexName(name1));
            }
        }

    EOF:
        return null;
    }
}
