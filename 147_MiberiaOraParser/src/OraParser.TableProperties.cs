/*
 * Parses the table-property part of Oracle DDL into AST clause nodes using a backtracking token
 * cursor. TableProperty tries fifteen alternative sub-parsers in a fixed order, each on a freshly
 * created fragment with the cursor saved first, and returns the first result that is not a
 * failure. The keyword parsers below match one or two fixed token sequences and pass the matched
 * tokens to Create* factory methods. Every parser in the file allocates a cursor from the incoming
 * fragment, records its RootIndex and advances with MoveNext. It calls SyncParent before returning
 * a node, and calls Reset to the recorded root before returning null.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Tries each table-property alternative in turn on the same input and returns the first
        /// result that MatcherOps.MλIsFail does not flag. Because the first success wins, order
        /// matters: EnableDisableClause is attempted before LogicalReplication, which also starts
        /// with ENABLE or DISABLE. Moving an alternative can therefore change which node is
        /// produced for input that both could accept.
        /// </summary>
        protected virtual OraClause TableProperty(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // rootIndex carries over between attempts: if MλAlloc returns false, the Reset after
            // that block uses the root recorded by the last successful allocation, or 0 if none
            // has happened yet.
            int rootIndex = 0;
            Fragment<Token> fragment;

            // Each attempt follows one pattern: allocate a cursor from s, record the root, Save,
            // and hand the sub-parser a fresh fragment created from the cursor. The attempt then
            // calls Rollback on failure, or Sync, Commit and SyncParent on success.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraColumnProperty columnProperty = this.ColumnProperty(in fragment);
                if (MatcherOps.MλIsFail(columnProperty))
                    c.c.Rollback();
                else
                {
                    // Every successful alternative runs Sync, Commit and SyncParent in this order
                    // before returning. New alternatives added to the list should keep that
                    // sequence.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return columnProperty;
                }
            }
            // Reset runs after every attempt, whether allocation succeeded or not, so the next
            // alternative starts from the recorded root rather than wherever the failed sub-parser
            // stopped.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraReadOnlyClause readOnlyClause = this.ReadOnlyClause(in fragment);
                if (MatcherOps.MλIsFail(readOnlyClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return readOnlyClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraIndexingClause indexingClause = this.IndexingClause(in fragment);
                if (MatcherOps.MλIsFail(indexingClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return indexingClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The result must be an OraTablePartitioningClause, although the method called is
                // named TablePartitioningClauses.
                OraTablePartitioningClause partitioningClause = this.TablePartitioningClauses(in fragment);
                if (MatcherOps.MλIsFail(partitioningClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return partitioningClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraAttributeClusteringClause clusteringClause = this.AttributeClustering(in fragment);
                if (MatcherOps.MλIsFail(clusteringClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return clusteringClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraCacheNoCacheClause cacheClause = this.CacheNoCacheClause(in fragment);
                if (MatcherOps.MλIsFail(cacheClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return cacheClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraPlResultCacheClause resultCacheClause = this.PlResultCache(in fragment);
                if (MatcherOps.MλIsFail(resultCacheClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return resultCacheClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraParallelClause parallelClause = this.ParallelClause(in fragment);
                if (MatcherOps.MλIsFail(parallelClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return parallelClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraRowNoRowDependenciesClause dependenciesClause = this.RowNoRowDependenciesClause(in fragment);
                if (MatcherOps.MλIsFail(dependenciesClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dependenciesClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraMonitoringNoMonitoringClause monitoringClause = this.MonitoringNoMonitoringClause(in fragment);
                if (MatcherOps.MλIsFail(monitoringClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return monitoringClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraEnableDisableClause enableDisableClause = this.EnableDisableClause(in fragment);
                if (MatcherOps.MλIsFail(enableDisableClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return enableDisableClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraRowMovementClause rowMovementClause = this.RowMovementClause(in fragment);
                if (MatcherOps.MλIsFail(rowMovementClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return rowMovementClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraFlashbackArchiveClause flashbackArchiveClause = this.FlashbackArchiveClause(in fragment);
                if (MatcherOps.MλIsFail(flashbackArchiveClause))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return flashbackArchiveClause;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraRowArchival rowArchival = this.RowArchival(in fragment);
                if (MatcherOps.MλIsFail(rowArchival))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return rowArchival;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OraLogicalReplication logicalReplication = this.LogicalReplication(in fragment);
                if (MatcherOps.MλIsFail(logicalReplication))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return logicalReplication;
                }
            }
            c.c.Reset(rootIndex);

            // Reached only when all fifteen alternatives either failed or could not allocate a
            // cursor.
            return null;
        }

        /// <summary>
        /// Matches a single CACHE or NOCACHE token and passes it to CreateCacheNoCacheClause. Which
        /// keyword was seen is carried only by that token.
        /// </summary>
        protected virtual OraCacheNoCacheClause CacheNoCacheClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token cacheKeyword = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // An empty fragment returns null at once, before any Save, so there is no saved
                // point to roll back.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Save();
                if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CACHE, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(c.c.Value);
                    cacheKeyword = c.c.Value;
                    c.c.SyncParent();
                    return CreateCacheNoCacheClause(cacheKeyword);
                }
                // No MoveNext or Restore follows a failed CACHE test, so NOCACHE is checked
                // against the same token. For input NOCACHE, the first test fails and the second
                // one matches that token.
                this.MλFailed(c.c.Value);
            }
            else
                c.c.Restore();

            // This second test is reached after a failed CACHE test, and also when MλAlloc
            // returned false, in which case only Restore has been run on the cursor.
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOCACHE, this, default(RObjectType)) ?? false)
            {
                this.MλMatched(c.c.Value);
                cacheKeyword = c.c.Value;
                c.c.SyncParent();
                return CreateCacheNoCacheClause(cacheKeyword);
            }
            this.MλFailed(c.c.Value);

            // Rollback pairs with the Save above, then Reset goes back to the root before null
            // signals failure.
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Has the same two-way shape as CacheNoCacheClause. ROWDEPENDENCIES is tried first, and on
        /// failure NOROWDEPENDENCIES is tested against the same token; the match goes to
        /// CreateRowNoRowDependenciesClause.
        /// </summary>
        protected virtual OraRowNoRowDependenciesClause RowNoRowDependenciesClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token dependenciesKeyword = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // Running out of tokens returns null before Save, as in CacheNoCacheClause.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Save();
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._ROWDEPENDENCIES, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(c.c.Value);
                    dependenciesKeyword = c.c.Value;
                    c.c.SyncParent();
                    return CreateRowNoRowDependenciesClause(dependenciesKeyword);
                }
                this.MλFailed(c.c.Value);
            }
            else
                c.c.Restore();

            if (c.c.Value?.MλMatch<RObjectType>(Tokens._NOROWDEPENDENCIES, this, default(RObjectType)) ?? false)
            {
                this.MλMatched(c.c.Value);
                dependenciesKeyword = c.c.Value;
                c.c.SyncParent();
                return CreateRowNoRowDependenciesClause(dependenciesKeyword);
            }
            this.MλFailed(c.c.Value);

            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Has the same shape again: MONITORING, then NOMONITORING against the same token, with the
        /// result built by CreateMonitoringNoMonitoringClause.
        /// </summary>
        protected virtual OraMonitoringNoMonitoringClause MonitoringNoMonitoringClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token monitoringKeyword = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Save();
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._MONITORING, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(c.c.Value);
                    monitoringKeyword = c.c.Value;
                    c.c.SyncParent();
                    return CreateMonitoringNoMonitoringClause(monitoringKeyword);
                }
                this.MλFailed(c.c.Value);
            }
            else
                c.c.Restore();

            // The NOMONITORING alternative also runs when allocation failed, after Restore,
            // matching the other two-keyword parsers.
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._NOMONITORING, this, default(RObjectType)) ?? false)
            {
                this.MλMatched(c.c.Value);
                monitoringKeyword = c.c.Value;
                c.c.SyncParent();
                return CreateMonitoringNoMonitoringClause(monitoringKeyword);
            }
            this.MλFailed(c.c.Value);

            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches the two-token sequence ROW ARCHIVAL and passes both tokens to CreateRowArchival.
        /// Unlike the single-keyword parsers, it never calls Save or Rollback. Every failure,
        /// whether a missing token or a wrong keyword, falls through to the single Reset at the
        /// end.
        /// </summary>
        protected virtual OraRowArchival RowArchival(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token rowKeyword = null;
            Token archivalKeyword = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType)) ?? false))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        rowKeyword = c.c.Value;
                        // ROW at the end of input also fails: the second MoveNext returns false
                        // and control drops through to the Reset.
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._ARCHIVAL, this, default(RObjectType)) ?? false))
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                archivalKeyword = c.c.Value;
                                c.c.SyncParent();
                                return CreateRowArchival(rowKeyword, archivalKeyword);
                            }
                        }
                    }
                }
            }

            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches ENABLE or DISABLE, then LOGICAL REPLICATION, then an optional ALL KEYS. For
        /// example, ENABLE LOGICAL REPLICATION ALL KEYS fills all five tokens, while DISABLE
        /// LOGICAL REPLICATION leaves allKeyword and keysKeyword null.
        /// </summary>
        protected virtual OraLogicalReplication LogicalReplication(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token switchKeyword = null;
            Token logicalKeyword = null;
            Token replicationKeyword = null;
            Token allKeyword = null;
            Token keysKeyword = null;
            // keysBackup receives the keys and all values from before the optional ALL KEYS
            // attempt, so they can be written back if that attempt is abandoned.
            b<Token, Token> keysBackup = null;

            // Unlike the other parsers, a failed allocation returns immediately. rootIndex is
            // still 0 at this point, so Reset receives 0.
            if (!s.MλAlloc(ref c))
            {
                c.c.Reset(rootIndex);
                return null;
            }

            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // This Save comes before the switch keyword is tested. The Restore after an incomplete
            // ENABLE sequence pairs with it before DISABLE is tried.
            c.c.Save();

            // The loop runs at most twice: first with the ENABLE test result, then with a DISABLE
            // test. disableTried ends the loop after the second pass.
            bool disableTried = false;
            bool keywordMatched = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType)) ?? false;
            while (true)
            {
                if (keywordMatched)
                {
                    this.MλMatched(c.c.Value);
                    switchKeyword = c.c.Value;
                    bool sequenceMatched = false;
                    // sequenceMatched becomes true only when both LOGICAL and REPLICATION follow
                    // the switch keyword. Running out of tokens or meeting any other keyword
                    // leaves it false.
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._LOGICAL, this, default(RObjectType)) ?? false))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            logicalKeyword = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._REPLICATION, this, default(RObjectType)) ?? false))
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    replicationKeyword = c.c.Value;
                                    sequenceMatched = true;
                                }
                            }
                        }
                    }

                    if (sequenceMatched)
                    {
                        // A second Save comes after REPLICATION, so a partial ALL KEYS can be
                        // undone without losing the required part of the clause.
                        c.c.Save();
                        // If no token follows REPLICATION, the optional part is skipped and the
                        // clause is returned with allKeyword and keysKeyword still null.
                        if (c.c.MoveNext())
                        {
                            keysBackup = new b<Token, Token>(keysKeyword, allKeyword);
                            bool keysMatched = false;
                            if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)) ?? false))
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                allKeyword = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._KEYS, this, default(RObjectType)) ?? false))
                                        this.MλFailed(c.c.Value);
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        keysKeyword = c.c.Value;
                                        keysMatched = true;
                                    }
                                }
                            }

                            // ALL without KEYS counts as absent. For ENABLE LOGICAL REPLICATION
                            // ALL followed by anything else, the cursor is restored and allKeyword
                            // reverts to its earlier value, so the clause is built from the three
                            // required tokens only.
                            if (!keysMatched)
                            {
                                c.c.Restore();
                                keysKeyword = keysBackup.keysKeyword;
                                allKeyword = keysBackup.allKeyword;
                            }
                        }

                        // Both the complete ALL KEYS case and the case where it is absent reach
                        // this return. Only a missing LOGICAL REPLICATION sends control back to
                        // the loop.
                        c.c.SyncParent();
                        return CreateLogicalReplication(switchKeyword, logicalKeyword, replicationKeyword, allKeyword, keysKeyword);
                    }

                    // The switch keyword matched but LOGICAL REPLICATION did not follow, so the
                    // cursor is restored before DISABLE is tried.
                    c.c.Restore();
                }
                else
                    this.MλFailed(c.c.Value);

                // After the DISABLE pass, any failure leaves the loop and the method fails.
                if (disableTried)
                    break;
                disableTried = true;
                // When ENABLE did not match, the cursor was not moved, so DISABLE is tested
                // against that same token. Otherwise it is tested against the token current after
                // the Restore above.
                keywordMatched = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType)) ?? false;
            }

            // logicalKeyword or replicationKeyword may have been set during a failed pass, but
            // they are discarded along with the null result. Rollback and Reset undo the Save and
            // return to the root.
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }
    }
}
