/*
 * Parses several Spark SQL statement fragments: CREATE VIEW and the ALTER TABLE partition actions
 * RENAME TO, SET LOCATION, RECOVER PARTITIONS, DROP PARTITION and ADD PARTITION, plus a plain SET
 * LOCATION. Each method follows the same pattern: allocate a cursor over the incoming fragment,
 * record its root index as origin, then try sub-rules or keyword tokens in order. Each sub-rule
 * call is bracketed by Save, with Rollback on failure and Sync plus Commit on success. Every
 * successful return is preceded by SyncParent. Failure paths call Reset(origin) and return null,
 * except CreateView, which delegates to the base ANSI parser instead.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : SqlParser
    {
        /// <summary>
        /// Matches a view definition in order: ViewStart, Name, zero or more view specifications,
        /// an optional AS followed by a view query, then zero or more view options. ViewStart and
        /// Name are required; if either fails, the cursor is rewound and the base SqlParser rule is
        /// tried instead. Because every other part may be absent, a successful ViewStart and Name
        /// are enough to build the view node.
        /// </summary>
        protected override SqlCreateView CreateView(in Fragment<Token> s, bool isNested)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            SqlViewStart viewStart = null;
            SqlName name = null;
            IList<ISqlViewSpecification> specifications = null;
            Token asToken = null;
            SqlViewQuery query = null;
            IList<ISqlViewOption> options = null;
            // If no cursor can be allocated over s, none of the Spark-specific matching runs and
            // control falls straight through to base.CreateView.
            if (s.MλAlloc(ref cursor))
            {
                // Remembered so that the Reset below can rewind every step already committed if
                // Name fails after ViewStart succeeded.
                origin = cursor.c.RootIndex;
                // A savepoint taken before a sub-rule lets Rollback undo whatever a failed attempt
                // consumed. On success, Sync and Commit keep the consumed tokens before the next
                // part is tried.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlViewStart viewStartResult = ViewStart(in fragment);
                if (AnyTypeFail.MλIsFail<SqlViewStart>(viewStartResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    viewStart = viewStartResult;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName nameResult = Name(in fragment);
                    if (AnyTypeFail.MλIsFail<SqlName>(nameResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = nameResult;
                        // Recorded before the loop so that SetLength below trims to the count
                        // reached after the last successful match, which is zero if no
                        // specification matched.
                        int specificationCount = specifications == null ? 0 : specifications.Count;
                        // Collects specifications greedily until the first failure. The failed
                        // attempt is rolled back, so the token that stopped the loop is still
                        // available for the AS clause.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            ISqlViewSpecification specification = ViewSpecification(in fragment);
                            if (AnyTypeFail.MλIsFail<ISqlViewSpecification>(specification))
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding<ISqlViewSpecification, ISqlViewSpecification>(ref specifications, specification);
                            specificationCount = specifications == null ? 0 : specifications.Count;
                        }

                        // Trims the specification list to the count recorded after the last
                        // successful match.
                        MatcherOps.SetLength<ISqlViewSpecification>(specifications, specificationCount);
                        // The optional AS clause is backtracked as a unit. The savepoint and the
                        // backups of query and asToken let both the cursor and the fields be put
                        // back if only part of the clause matches.
                        cursor.c.Save();
                        if (cursor.c.MoveNext())
                        {
                            SqlViewQuery backupQuery = query;
                            Token backupAsToken = asToken;
                            bool queryMatched = false;
                            // AS must be the next token. asToken is assigned as soon as AS
                            // matches, before the query is known to parse, which is why it is
                            // backed up above.
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                asToken = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlViewQuery queryResult = ViewQuery(in fragment);
                                if (AnyTypeFail.MλIsFail<SqlViewQuery>(queryResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    query = queryResult;
                                    queryMatched = true;
                                }
                            }
                            else
                            {
                                MλFailed(cursor.c.Value);
                            }

                            // Covers both a non-AS token and an AS whose ViewQuery failed. For
                            // example, with AS followed by tokens ViewQuery rejects, asToken
                            // returns to null and the cursor goes back before AS, so AS is not
                            // consumed on its own.
                            if (!queryMatched)
                            {
                                cursor.c.Restore();
                                query = backupQuery;
                                asToken = backupAsToken;
                            }
                        }

                        // Options are gathered the same way as specifications: greedily, stopping
                        // at the first failure, which is rolled back.
                        int optionCount = options == null ? 0 : options.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // ViewOptions receives the negation of isNested, not isNested itself.
                            ISqlViewOption option = ViewOptions(in fragment, !isNested);
                            if (AnyTypeFail.MλIsFail<ISqlViewOption>(option))
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding<ISqlViewOption, ISqlViewOption>(ref options, option);
                            optionCount = options == null ? 0 : options.Count;
                        }

                        MatcherOps.SetLength<ISqlViewOption>(options, optionCount);
                        cursor.c.SyncParent();
                        // Each optional part that did not match reaches CreateCreateView as null;
                        // specifications and options stay null when their loops matched nothing.
                        return CreateCreateView(viewStart, name, specifications, asToken, query, options);
                    }
                }

                // Reached only when ViewStart or Name failed. The cursor is rewound to origin
                // before the input is handed to the base grammar.
                cursor.c.Reset(origin);
            }

            return base.CreateView(in s, isNested);
        }

        /// <summary>
        /// Chooses between two partition actions that follow an already parsed partition clause.
        /// RENAME TO is tried first, then SET LOCATION. Each attempt gets a fresh cursor
        /// allocation, and the same fromPartition is passed to both. Returns null if neither
        /// matches.
        /// </summary>
        protected virtual SqlAlterTableAction RenameOrSetLocation(SparkPartitionClause fromPartition, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SparkRenamePartition renamePartition = RenamePartition(fromPartition, in fragment);
                if (AnyTypeFail.MλIsFail<SparkRenamePartition>(renamePartition))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return renamePartition;
                }
            }

            // Rewinds whatever the first alternative consumed before the second alternative is
            // allocated from the same fragment.
            cursor.c.Reset(origin);
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SparkPartitionSetLocation setLocation = PartitionSetLocation(fromPartition, in fragment);
                if (AnyTypeFail.MλIsFail<SparkPartitionSetLocation>(setLocation))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setLocation;
                }
            }

            cursor.c.Reset(origin);
            // Neither RENAME nor SET LOCATION matched, so the caller gets null with the cursor
            // back at origin.
            return null;
        }

        /// <summary>
        /// Matches RENAME TO followed by a target partition clause. The source partition is not
        /// parsed here; it comes in from the caller and is combined with the new target in the
        /// resulting node.
        /// </summary>
        protected virtual SparkRenamePartition RenamePartition(SparkPartitionClause fromPartition, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Only a single token is read at this point, so no savepoint is needed. On a
                    // mismatch, control falls to the Reset at the end.
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RENAME, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token renameToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType))))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                Token toToken = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                // The target partition is required. Without it, even a matched
                                // RENAME TO pair is discarded by the final Reset.
                                SparkPartitionClause toPartition = PartitionClause(in fragment);
                                if (AnyTypeFail.MλIsFail<SparkPartitionClause>(toPartition))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateRenamePartition(fromPartition, renameToken, toToken, toPartition);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }

        /// <summary>
        /// Matches SET followed by a location for a partition the caller has already parsed. That
        /// partition is attached unchanged to the created node.
        /// </summary>
        protected virtual SparkPartitionSetLocation PartitionSetLocation(SparkPartitionClause partition, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token setToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Location is required after SET. If it fails, the rollback undoes only
                        // the Location attempt, and the final Reset then also gives back the SET
                        // token.
                        SparkLocation location = Location(in fragment);
                        if (AnyTypeFail.MλIsFail<SparkLocation>(location))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreatePartitionSetLocation(partition, setToken, location);
                        }
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }

        /// <summary>
        /// Matches the two-keyword form RECOVER PARTITIONS. RECOVER is taken from the
        /// Spark-specific token set, while PARTITIONS comes from the ANSI tokens.
        /// </summary>
        protected virtual SparkRecoverPartitions RecoverPartitions(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RECOVER, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token recoverToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITIONS, this, default(RObjectType))))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                Token partitionsToken = cursor.c.Value;
                                // Only bare tokens are matched here, with no sub-rules, so no Save
                                // or Commit is needed before returning the two tokens.
                                cursor.c.SyncParent();
                                return CreateRecoverPartitions(recoverToken, partitionsToken);
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }

        /// <summary>
        /// Matches an optional IF EXISTS, a comma-separated list of one or more partition clauses,
        /// and an optional PURGE. If the list fails after IF EXISTS was taken, the parse is retried
        /// once from before IF EXISTS, so the list rule gets to see those tokens too.
        /// </summary>
        protected virtual SparkDropPartition DropPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            SqlIfNotExists ifExists = null;
            IList<SparkPartitionClause> partitions = null;
            IList<Token> separators = null;
            Token purgeToken = null;
            // This early return skips Reset, since no cursor was allocated.
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }

            origin = cursor.c.RootIndex;
            // Outer savepoint marking the position before the optional IF EXISTS; Restore returns
            // here whenever IF EXISTS has to be dropped.
            cursor.c.Save();
            SqlIfNotExists backupIfExists = ifExists;
            bool ifExistsSkipped = false;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlIfNotExists ifExistsResult = IfExist(in fragment);
            // If IF EXISTS does not match, it is marked as skipped right away. A later list
            // failure then has no second attempt left and ends the rule.
            if (AnyTypeFail.MλIsFail<SqlIfNotExists>(ifExistsResult))
            {
                cursor.c.Rollback();
                ifExistsSkipped = true;
                cursor.c.Restore();
                ifExists = backupIfExists;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                ifExists = ifExistsResult;
            }

            // Runs at most twice: once with IF EXISTS consumed, if it matched, and once without
            // it.
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Seq parses PartitionClause items separated by commas, requiring at least 1 and
                // at most int.MaxValue items. Items go into partitions and commas into separators.
                // For example, PARTITION (a=1), PARTITION (b=2) yields two partitions and one
                // separator.
                if (!NullableFail.MλIsFail<bool>(Seq<SparkPartitionClause, SparkParser>(this, fragment, new SequenceElementParser<SparkPartitionClause, SparkParser>((SparkParser parser, Fragment<Token> s2) => parser.PartitionClause(in s2)), AnsiTokens._COMMA, ref partitions, ref separators, false, 1, int.MaxValue)))
                {
                    break;
                }

                // On a list failure with IF EXISTS already skipped, the second Rollback pairs with
                // the outer savepoint. Reset then returns the cursor to origin and the rule fails.
                cursor.c.Rollback();
                if (ifExistsSkipped)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(origin);
                    return null;
                }

                // First failure with IF EXISTS consumed: return to before IF EXISTS, clear
                // ifExists, and parse the list again.
                ifExistsSkipped = true;
                cursor.c.Restore();
                ifExists = backupIfExists;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            // PURGE is optional. A different token is restored and left for the caller, and
            // reaching the end of input leaves purgeToken null.
            cursor.c.Save();
            if (cursor.c.MoveNext())
            {
                Token backupPurgeToken = purgeToken;
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PURGE, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                    purgeToken = backupPurgeToken;
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    purgeToken = cursor.c.Value;
                }
            }

            cursor.c.SyncParent();
            return CreateDropPartition(ifExists, partitions, separators, purgeToken);
        }

        /// <summary>
        /// Matches the two tokens IF EXISTS. It is not virtual, unlike the other rules here.
        /// </summary>
        protected SqlIfNotExists IfExist(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IF_, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token ifToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EXISTS, this, default(RObjectType))))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                Token existsToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                // Only two tokens are matched, so the middle argument is passed as
                                // null.
                                return CreateIfNotExists(ifToken, null, existsToken);
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }

        /// <summary>
        /// Matches ADD, an optional IF NOT EXISTS, then one or more partition-and-location pairs.
        /// If no pair follows a consumed IF NOT EXISTS, the pairs are tried once more from before
        /// IF NOT EXISTS. If there are still none, the whole rule fails, ADD included.
        /// </summary>
        protected virtual SparkAddPartition AddPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            Token addToken = null;
            SqlIfNotExists ifNotExists = null;
            IList<SparkPartitionLocation> locations = null;
            if (!s.MλAlloc(ref cursor))
            {
                return null;
            }

            origin = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    addToken = cursor.c.Value;
                    // Outer savepoint just after ADD; Restore returns here when IF NOT EXISTS has
                    // to be dropped.
                    cursor.c.Save();
                    SqlIfNotExists backupIfNotExists = ifNotExists;
                    bool ifNotExistsSkipped = false;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlIfNotExists ifNotExistsResult = IfNotExists(in fragment);
                    if (AnyTypeFail.MλIsFail<SqlIfNotExists>(ifNotExistsResult))
                    {
                        cursor.c.Rollback();
                        ifNotExistsSkipped = true;
                        cursor.c.Restore();
                        ifNotExists = backupIfNotExists;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        ifNotExists = ifNotExistsResult;
                    }

                    // Runs at most twice, once with and once without IF NOT EXISTS, and exits as
                    // soon as one pass matches at least one pair.
                    while (true)
                    {
                        // Reset on each pass, so a pass that matches nothing is detected even
                        // though the list persists across passes.
                        bool anyLocation = false;
                        int locationCount = locations == null ? 0 : locations.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SparkPartitionLocation location = PartitionLocation(in fragment);
                            if (AnyTypeFail.MλIsFail<SparkPartitionLocation>(location))
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Sync();
                            cursor.c.Commit();
                            // For example, two consecutive PARTITION ... LOCATION ... pairs leave
                            // locations with two entries and anyLocation true.
                            MatcherOps.AddBinding<SparkPartitionLocation, SparkPartitionLocation>(ref locations, location);
                            anyLocation = true;
                            locationCount = locations == null ? 0 : locations.Count;
                        }

                        // At least one pair is required; an ADD with only an IF NOT EXISTS and no
                        // pairs never produces a node.
                        if (anyLocation)
                        {
                            MatcherOps.SetLength<SparkPartitionLocation>(locations, locationCount);
                            cursor.c.SyncParent();
                            return CreateAddPartition(addToken, ifNotExists, locations);
                        }

                        // Both passes found no pairs. Rollback discards the outer savepoint and
                        // the loop exits to the Reset at the end.
                        if (ifNotExistsSkipped)
                        {
                            cursor.c.Rollback();
                            break;
                        }

                        // IF NOT EXISTS is dropped and ifNotExists cleared so that the second pass
                        // starts right after ADD.
                        ifNotExistsSkipped = true;
                        cursor.c.Restore();
                        ifNotExists = backupIfNotExists;
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }

        /// <summary>
        /// Matches a partition clause immediately followed by a location. Both are required, so a
        /// partition clause alone fails. In AddPartition, that failure is what ends the pair list.
        /// </summary>
        protected virtual SparkPartitionLocation PartitionLocation(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SparkPartitionClause partition = PartitionClause(in fragment);
                if (AnyTypeFail.MλIsFail<SparkPartitionClause>(partition))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The partition clause is already committed at this point, but the final Reset
                    // still undoes it if Location fails.
                    SparkLocation location = Location(in fragment);
                    if (AnyTypeFail.MλIsFail<SparkLocation>(location))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreatePartitionLocation(partition, location);
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }

        /// <summary>
        /// Matches SET followed by a location with no partition attached. It has the same shape as
        /// PartitionSetLocation but builds a SparkSetLocation from just the two parts.
        /// </summary>
        protected virtual SparkSetLocation SetLocation(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int origin = 0;
            if (s.MλAlloc(ref cursor))
            {
                origin = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        Token setToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // A bare SET with no valid location fails the rule, and Reset also gives
                        // back the SET token.
                        SparkLocation location = Location(in fragment);
                        if (AnyTypeFail.MλIsFail<SparkLocation>(location))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateSetLocation(setToken, location);
                        }
                    }
                }
            }

            cursor.c.Reset(origin);
            return null;
        }
    }
}
