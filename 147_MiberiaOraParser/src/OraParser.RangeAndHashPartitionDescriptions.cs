/*
 * Parses range-partition and hash-partition clauses of the Ora SQL dialect into AST nodes, as part
 * of the OraParser recursive-descent rules. Every rule allocates its own cursor from the token
 * fragment it is given. Sub-rules run on child fragments under one protocol: Save a checkpoint,
 * parse, then Rollback on failure or Sync and Commit on success. Success ends with SyncParent
 * before the node is returned; failure ends with Reset(rootIndex) before null or an empty Choice
 * is returned. RangePartitionDesc and CompositeHashPartitions run small step machines that retry
 * with an optional piece dropped, tracked by bits in a backtracked mask, while the private helpers
 * are ordered choices that wrap the first successful alternative in a Choice.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches PARTITION, an optional name, a required range values clause, an optional table
        /// partition description and a required subpartition choice, in that order. Optional pieces
        /// are parsed greedily first. If a later piece fails, the step loop drops the latest
        /// optional piece and retries from the checkpoint taken just before it, so a name or
        /// description that swallowed tokens a later rule needed gives them back. Returns null when
        /// no combination succeeds.
        /// </summary>
        protected virtual OraRangePartitionDesc RangePartitionDesc(in Fragment<Token> s)
        {
            // Step states for the loop below; Fail is the initial state, so leaving the token
            // match without choosing another step lands in the default branch.
            const int ParseValues = 0;
            const int ParseSubPartitions = 1;
            const int RetryWithoutDescription = 2;
            const int RetryWithoutName = 3;
            const int Fail = 4;

            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Bit 1 records that the description has already been dropped once, and bit 2 that the
            // name has; a set bit turns the next retry request for that piece into a deeper
            // fallback instead of another attempt.
            uint backtracked = 0u;
            int rootIndex = 0;
            Fragment<Token> fragment;
            Token PARTITION = null;
            SqlName PartitionName = null;
            OraRangeValuesClause RangeValuesClause = null;
            OraTablePartitionDescription TablePartitionDescription = null;
            Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> SubPartitionsSequenceOptionsOrHashSubpartsByQuantity = default;
            // Values put back when a retry drops the optional piece; each is captured just before
            // its piece is tried, so a retry restores the value the field had at that moment.
            OraTablePartitionDescription TablePartitionDescriptionSaved = TablePartitionDescription;
            SqlName PartitionNameSaved = PartitionName;

            // Stays Fail unless PARTITION matches, so a missing or different first item goes
            // straight to the default branch, which resets and returns null.
            int step = Fail;
            if (!s.MλAlloc(ref cursor))
            {
                step = RetryWithoutDescription;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A null item counts as a mismatch and is still reported through MλFailed.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        PARTITION = cursor.c.Value;
                        // This checkpoint marks the position right after PARTITION and is the one
                        // RetryWithoutName restores; clearing bit 2 arms that single name retry.
                        cursor.c.Save();
                        backtracked &= ~2u;
                        PartitionNameSaved = PartitionName;
                        // Inner checkpoint for the name attempt itself, closed by Rollback on
                        // failure or by Sync and Commit on success.
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Name takes the fragment by ref, unlike most sub-rules here; fragment is
                        // recreated before every later call, so nothing Name leaves in the
                        // variable carries over.
                        var tmpName = this.Name(ref fragment);
                        if (FailOps.MλIsFail(tmpName))
                        {
                            cursor.c.Rollback();
                            // The name is optional: on this first pass RetryWithoutName clears it
                            // and goes on to the values clause from just after PARTITION.
                            step = RetryWithoutName;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            PartitionName = tmpName;
                            step = ParseValues;
                        }
                    }
                }
            }

            // Each pass runs one step and either returns or sets the next step. A retry sets its
            // bit before looping back. The description bit is re-armed only by a fresh values
            // parse, and the one-time name retry allows at most two of those, which bounds the
            // number of passes.
            while (true)
            {
                switch (step)
                {
                    // The values clause is required; on failure the only fallback is to drop the
                    // name and try again, and once the name has been dropped the rule fails.
                    case ParseValues:
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var tmpRangeValuesClause = this.RangeValuesClause(in fragment);
                        if (FailOps.MλIsFail(tmpRangeValuesClause))
                        {
                            cursor.c.Rollback();
                            step = RetryWithoutName;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        RangeValuesClause = tmpRangeValuesClause;
                        // Checkpoint after the values clause for RetryWithoutDescription; clearing
                        // bit 1 re-arms the description retry for this values parse, including one
                        // made after the name was dropped.
                        cursor.c.Save();
                        backtracked &= ~1u;
                        TablePartitionDescriptionSaved = TablePartitionDescription;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Optional description, parsed greedily; on failure
                        // RetryWithoutDescription clears it and moves on to the subpartition
                        // choice from the checkpoint above.
                        var tmpTablePartitionDescription = this.TablePartitionDescription(in fragment);
                        if (FailOps.MλIsFail(tmpTablePartitionDescription))
                        {
                            cursor.c.Rollback();
                            step = RetryWithoutDescription;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        TablePartitionDescription = tmpTablePartitionDescription;
                        step = ParseSubPartitions;
                        break;

                    // Required subpartition choice. On failure the description is dropped first if
                    // that has not happened yet; otherwise its checkpoint is rolled back and the
                    // name retry reparses from just after PARTITION. Example: a name is parsed and
                    // the values fail, so backtracked becomes 2. The values then succeed, leaving
                    // it 2. The description fails, making it 3. A failing subpartition choice now
                    // finds both bits set, and the rule returns null.
                    case ParseSubPartitions:
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var tmpSubPartitionsSequenceOptionsOrHashSubpartsByQuantity = this.SubPartitionsSequenceOptionsOrHashSubpartsByQuantity(in fragment);
                        if (FailOps.MλIsFail(tmpSubPartitionsSequenceOptionsOrHashSubpartsByQuantity))
                        {
                            cursor.c.Rollback();
                            step = RetryWithoutDescription;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        SubPartitionsSequenceOptionsOrHashSubpartsByQuantity = tmpSubPartitionsSequenceOptionsOrHashSubpartsByQuantity;
                        // The node is built from the matched token and sub-results; PartitionName
                        // and TablePartitionDescription may be null here after a retry dropped
                        // them.
                        cursor.c.SyncParent();
                        return this.CreateRangePartitionDesc(PARTITION, PartitionName, RangeValuesClause, TablePartitionDescription, SubPartitionsSequenceOptionsOrHashSubpartsByQuantity);

                    // The first entry per values parse restores the post-values checkpoint and
                    // retries the subpartition choice with no description. A later entry rolls
                    // back that checkpoint and escalates to the name retry.
                    case RetryWithoutDescription:
                        if ((backtracked & 1u) == 0u)
                        {
                            backtracked |= 1u;
                            cursor.c.Restore();
                            TablePartitionDescription = TablePartitionDescriptionSaved;
                            step = ParseSubPartitions;
                            break;
                        }
                        cursor.c.Rollback();
                        step = RetryWithoutName;
                        break;

                    // The first entry restores the post-PARTITION checkpoint, clears the name and
                    // reparses the values clause. The second entry rolls back and resets to
                    // rootIndex, failing the whole rule.
                    case RetryWithoutName:
                        if ((backtracked & 2u) == 0u)
                        {
                            backtracked |= 2u;
                            cursor.c.Restore();
                            PartitionName = PartitionNameSaved;
                            step = ParseValues;
                            break;
                        }
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;

                    // Reached only while step is still Fail, after PARTITION did not match or no
                    // item could be read.
                    default:
                        cursor.c.Reset(rootIndex);
                        return null;
                }
            }
        }

        /// <summary>
        /// Ordered choice between sequence options and a hash subpartition count. SequenceOptions
        /// is tried first and wins whenever it succeeds, so input both rules could accept yields
        /// the sequence-options alternative. Each alternative allocates a fresh cursor from s. An
        /// empty Choice is returned when neither matches.
        /// </summary>
        private Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> SubPartitionsSequenceOptionsOrHashSubpartsByQuantity(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var tmpSequenceOptions = this.SequenceOptions(in fragment);
                if (FailOps.MλIsFail(tmpSequenceOptions))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    var SequenceOptions = tmpSequenceOptions;
                    cursor.c.SyncParent();
                    return (Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity>)SequenceOptions;
                }
            }
            // Resets before the second alternative so it starts from the same input as the first.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var tmpHashSubpartsByQuantity = this.HashSubpartsByQuantity(in fragment);
                if (FailOps.MλIsFail(tmpHashSubpartsByQuantity))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    var HashSubpartsByQuantity = tmpHashSubpartsByQuantity;
                    cursor.c.SyncParent();
                    return (Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity>)HashSubpartsByQuantity;
                }
            }
            cursor.c.Reset(rootIndex);
            return default(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity>);
        }

        /// <summary>
        /// Matches PARTITION BY HASH ( name list ), then an optional subpartition option, then a
        /// required choice of individual hash partitions or a partition count. The fixed prefix
        /// must match in full: any mismatch leaves step at Fail and the rule returns null. The
        /// option is parsed greedily and dropped at most once if the partitions after it fail.
        /// </summary>
        protected virtual OraCompositeHashPartition CompositeHashPartitions(in Fragment<Token> s)
        {
            const int ParseHashPartitions = 0;
            const int RetryWithoutOption = 1;
            const int Fail = 2;

            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint backtracked = 0u;
            int rootIndex = 0;
            Fragment<Token> fragment;
            Token PARTITION = null;
            Token BY = null;
            Token HASH = null;
            Token LPAR = null;
            SqlNameList NameList = null;
            Token RPAR = null;
            OraSubPartitionOption SubPartitionOption = null;
            Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndiviualHashPartitionsOrPartitionsByQuantity = default;
            // Value put back when the option is dropped; captured right before the option is
            // tried.
            OraSubPartitionOption SubPartitionOptionSaved = SubPartitionOption;

            int step = Fail;
            if (!s.MλAlloc(ref cursor))
            {
                step = RetryWithoutOption;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Each prefix keyword is checked on the next item in turn and reported through
                    // MλMatched or MλFailed. A failed check or running out of items falls out of
                    // the nested ifs with step still Fail.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        PARTITION = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                BY = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._HASH, this, default(RObjectType)))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        HASH = cursor.c.Value;
                                        if (cursor.c.MoveNext())
                                        {
                                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                                            {
                                                this.MλFailed(cursor.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(cursor.c.Value);
                                                LPAR = cursor.c.Value;
                                                cursor.c.Save();
                                                fragment = cursor.c.CreateFragment();
                                                // NameList is required and, like Name, takes the
                                                // fragment by ref. A failed list rolls back and
                                                // leaves step at Fail, so the prefix gets no retry.
                                                var tmpNameList = this.NameList(ref fragment);
                                                if (FailOps.MλIsFail(tmpNameList))
                                                {
                                                    cursor.c.Rollback();
                                                }
                                                else
                                                {
                                                    cursor.c.Sync();
                                                    cursor.c.Commit();
                                                    NameList = tmpNameList;
                                                    if (cursor.c.MoveNext())
                                                    {
                                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                                        {
                                                            this.MλFailed(cursor.c.Value);
                                                        }
                                                        else
                                                        {
                                                            this.MλMatched(cursor.c.Value);
                                                            RPAR = cursor.c.Value;
                                                            // Checkpoint right after RPAR, restored by
                                                            // RetryWithoutOption; clearing bit 1 arms that
                                                            // single retry.
                                                            cursor.c.Save();
                                                            backtracked &= ~1u;
                                                            SubPartitionOptionSaved = SubPartitionOption;
                                                            cursor.c.Save();
                                                            fragment = cursor.c.CreateFragment();
                                                            var tmpSubPartitionOption = this.SubPartitionOption(in fragment);
                                                            if (FailOps.MλIsFail(tmpSubPartitionOption))
                                                            {
                                                                cursor.c.Rollback();
                                                                // A failed option is not fatal: RetryWithoutOption
                                                                // clears it and parses the hash partitions straight
                                                                // after RPAR.
                                                                step = RetryWithoutOption;
                                                            }
                                                            else
                                                            {
                                                                cursor.c.Sync();
                                                                cursor.c.Commit();
                                                                SubPartitionOption = tmpSubPartitionOption;
                                                                step = ParseHashPartitions;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            while (true)
            {
                switch (step)
                {
                    case ParseHashPartitions:
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var tmpIndiviualHashPartitionsOrPartitionsByQuantity = this.IndiviualHashPartitionsOrPartitionsByQuantity(in fragment);
                        if (FailOps.MλIsFail(tmpIndiviualHashPartitionsOrPartitionsByQuantity))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            IndiviualHashPartitionsOrPartitionsByQuantity = tmpIndiviualHashPartitionsOrPartitionsByQuantity;
                            // Success needs a result that passes the fail test and also holds one
                            // of its two alternatives; an empty Choice is routed to
                            // RetryWithoutOption like a failure.
                            if (IndiviualHashPartitionsOrPartitionsByQuantity.Value1 is not null || IndiviualHashPartitionsOrPartitionsByQuantity.Value2 is not null)
                            {
                                cursor.c.SyncParent();
                                return this.CreateCompositeHashPartitions(PARTITION, BY, HASH, LPAR, NameList, RPAR, SubPartitionOption, IndiviualHashPartitionsOrPartitionsByQuantity);
                            }
                        }
                        step = RetryWithoutOption;
                        break;

                    // Example: the option parses and the partitions fail, so bit 1 is 0. The retry
                    // restores the post-RPAR checkpoint and reparses the partitions with no
                    // option. If they fail again, bit 1 is 1, and the rule rolls back, resets to
                    // rootIndex and returns null.
                    case RetryWithoutOption:
                        if ((backtracked & 1u) == 0u)
                        {
                            backtracked |= 1u;
                            cursor.c.Restore();
                            SubPartitionOption = SubPartitionOptionSaved;
                            step = ParseHashPartitions;
                            break;
                        }
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;

                    // Reached while step is still Fail, after a mismatch in the fixed prefix.
                    default:
                        cursor.c.Reset(rootIndex);
                        return null;
                }
            }
        }

        /// <summary>
        /// Wraps SubPartitionOptionChoice into a node. It builds one only when the choice passes
        /// the fail test and holds at least one of its three alternatives; otherwise it resets the
        /// cursor to rootIndex and returns null.
        /// </summary>
        protected virtual OraSubPartitionOption SubPartitionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> SubPartitionOptionChoice = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                var tmpSubPartitionOptionChoice = this.SubPartitionOptionChoice(in fragment);
                if (FailOps.MλIsFail(tmpSubPartitionOptionChoice))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    SubPartitionOptionChoice = tmpSubPartitionOptionChoice;
                    // Guards against a Choice that passed the fail test but carries no
                    // alternative.
                    if (SubPartitionOptionChoice.Value1 is not null || SubPartitionOptionChoice.Value2 is not null || SubPartitionOptionChoice.Value3 is not null)
                    {
                        cursor.c.SyncParent();
                        return this.CreateSubPartitionOption(SubPartitionOptionChoice);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice over SUBPARTITION followed by RANGE, LIST or HASH, tried in that order in
        /// separate blocks that share cursor, rootIndex and fragment. Each block reallocates the
        /// cursor from s and ends with Reset(rootIndex) when it falls through, so the next block
        /// starts from the same place. The matched SUBPARTITION token is passed to the chosen
        /// sub-rule with a fragment from the cursor.
        /// </summary>
        private Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> SubPartitionOptionChoice(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            {
                Token SUBPARTITION = null;
                Token RANGE = null;
                if (s.MλAlloc(ref cursor))
                {
                    rootIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        // SUBPARTITION and LIST are matched against Tokens as resolved through the
                        // namespace and usings, while RANGE and HASH name the AnsiSql token set
                        // explicitly.
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType)))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            SUBPARTITION = cursor.c.Value;
                            // The second keyword is fetched with GetRelativeItem at offset 2
                            // rather than by MoveNext, and only then checked; a failed fetch skips
                            // the block without reporting a mismatch.
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 2, ref RANGE))
                            {
                                if (RANGE is null || !RANGE.MλMatch(Miberia.AnsiSql.Parser.Tokens._RANGE, this, default(RObjectType)))
                                {
                                    this.MλFailed(RANGE);
                                }
                                else
                                {
                                    this.MλMatched(RANGE);
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var tmpSubpartitionByRange = this.SubpartitionByRange(SUBPARTITION, in fragment);
                                    if (FailOps.MλIsFail(tmpSubpartitionByRange))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        var SubpartitionByRange = tmpSubpartitionByRange;
                                        cursor.c.SyncParent();
                                        return (Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash>)SubpartitionByRange;
                                    }
                                }
                            }
                        }
                    }
                }
                // Falls through to the LIST alternative from the same start.
                cursor.c.Reset(rootIndex);
            }
            {
                Token SUBPARTITION = null;
                Token LIST = null;
                if (s.MλAlloc(ref cursor))
                {
                    rootIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType)))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            SUBPARTITION = cursor.c.Value;
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 2, ref LIST))
                            {
                                if (LIST is null || !LIST.MλMatch(Tokens._LIST, this, default(RObjectType)))
                                {
                                    this.MλFailed(LIST);
                                }
                                else
                                {
                                    this.MλMatched(LIST);
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var tmpSubpartitionByList = this.SubpartitionByList(SUBPARTITION, in fragment);
                                    if (FailOps.MλIsFail(tmpSubpartitionByList))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        var SubpartitionByList = tmpSubpartitionByList;
                                        cursor.c.SyncParent();
                                        return (Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash>)SubpartitionByList;
                                    }
                                }
                            }
                        }
                    }
                }
                // Falls through to the HASH alternative from the same start.
                cursor.c.Reset(rootIndex);
            }
            {
                Token SUBPARTITION = null;
                Token HASH = null;
                if (s.MλAlloc(ref cursor))
                {
                    rootIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SUBPARTITION, this, default(RObjectType)))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            SUBPARTITION = cursor.c.Value;
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 2, ref HASH))
                            {
                                if (HASH is null || !HASH.MλMatch(Miberia.AnsiSql.Parser.Tokens._HASH, this, default(RObjectType)))
                                {
                                    this.MλFailed(HASH);
                                }
                                else
                                {
                                    this.MλMatched(HASH);
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var tmpSubpartitionByHash = this.SubpartitionByHash(SUBPARTITION, in fragment);
                                    if (FailOps.MλIsFail(tmpSubpartitionByHash))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        var SubpartitionByHash = tmpSubpartitionByHash;
                                        cursor.c.SyncParent();
                                        return (Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash>)SubpartitionByHash;
                                    }
                                }
                            }
                        }
                    }
                }
                cursor.c.Reset(rootIndex);
            }
            // No alternative matched; each block has already reset the cursor before this point.
            return default(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash>);
        }

        /// <summary>
        /// Ordered choice between individually listed hash partitions and a partition count. The
        /// individual form is tried first, so it wins whenever both could match. Each alternative
        /// allocates a fresh cursor from s, and a failure resets to rootIndex. An empty Choice
        /// means neither matched.
        /// </summary>
        private Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndiviualHashPartitionsOrPartitionsByQuantity(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var tmpIndividualHashPartitions = this.IndividualHashPartitions(in fragment);
                if (FailOps.MλIsFail(tmpIndividualHashPartitions))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    var IndividualHashPartitions = tmpIndividualHashPartitions;
                    cursor.c.SyncParent();
                    return (Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>)IndividualHashPartitions;
                }
            }
            // Resets before trying the count form so it starts from the same input.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var tmpHashPartitionsByQuantity = this.HashPartitionsByQuantity(in fragment);
                if (FailOps.MλIsFail(tmpHashPartitionsByQuantity))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    var HashPartitionsByQuantity = tmpHashPartitionsByQuantity;
                    cursor.c.SyncParent();
                    return (Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>)HashPartitionsByQuantity;
                }
            }
            cursor.c.Reset(rootIndex);
            return default(Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>);
        }
    }
}
