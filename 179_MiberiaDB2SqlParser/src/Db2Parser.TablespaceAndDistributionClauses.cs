/*
 * Parses the DB2 tablespace, distribution and compression clauses of a table definition into AST
 * nodes, one method per grammar rule as shown in each summary. Each method opens a cursor on its
 * Fragment<Token> with MλAlloc, steps through tokens with MoveNext, reports every keyword test
 * through MλMatched or MλFailed, and passes the collected tokens and sub-nodes to a Create*
 * factory. An optional element is tried after a Save. If the rest of the rule then fails, the code
 * calls Restore, resets the token variable it had set, and retries once without that element.
 * TablespaceClause drives TablespaceDefinition, which drives TablespaceDatabaseOption;
 * DistributionClause drives Distribution and DistributionClauseValue; CompressClause uses no other
 * rule here.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Token = Zenletia.Parsers.Coco.Token;
using AnyTypeMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;


namespace Miberia.DB2.Sql.Parser
{
  
    public partial class Db2Parser : SqlParser
    {
        #region MID(member):RWD(1)!TablespaceClause
        /// <summary>
        /// <pre>
        ///   TablespaceClause =
        ///   [ _INDEX | _LONG ] _IN TablespaceDefinition { "," TablespaceDefinition }
        ///   [ [ _NO ] _CYCLE ] ;
        /// </pre>
        /// </summary>
        protected virtual Ast.Db2TablespaceClause TablespaceClause(in Fragment<Token> s)
        {
            // Parses an optional INDEX or LONG prefix, the IN keyword with a comma-separated list
            // of TablespaceDefinition items, and an optional NO CYCLE pair; the only null return
            // comes when the IN list cannot be parsed with or without the prefix.
            CursorForFragment<Token> c = default;
            int root = 0;
            Token prefixToken = null;
            Token inToken = null;
            IList<Ast.Db2TablespaceDefinition> definitions = null;
            IList<Token> separators = null;
            Token noToken = null;
            Token cycleToken = null;
            // These copies hold the token values from before each optional element is tried, so a
            // retry that skips the element can put its token back, which here means back to null.
            Token savedNoToken = noToken;
            Token savedCycleToken = cycleToken;
            Token savedPrefixToken = prefixToken;
            bool noSkipped = false;
            bool tryCycle = false;

            if (s.MλAlloc(ref c))
            {
                // root is kept for the Reset(root) that runs before the null return when no IN
                // list is found.
                root = c.c.RootIndex;
                // longTried makes LONG be tested at most once, even though the loop can come back
                // to the tryLong branch after an IN attempt fails.
                bool longTried = false;
                bool prefixSkipped = false;
                bool tryLong = false;
                bool parsed = false;
                // This Save is paired with the Restore calls that rewind to before the prefix and
                // with the Rollback that ends the loop.
                c.c.Save();
                // With no token left, the prefix counts as skipped; the loop then finds no IN
                // token either, rolls back and the method returns null.
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    prefixSkipped = true;
                }
                else if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    prefixToken = c.c.Value;
                }
                else
                {
                    // A token that is not INDEX is not given up on yet: tryLong makes the loop
                    // test the same token against LONG without another MoveNext. Example: for
                    // "LONG IN ts1" INDEX fails on LONG, LONG matches that same token, and the
                    // next MoveNext reaches IN.
                    this.MλFailed(c.c.Value);
                    tryLong = true;
                }

                // Makes at most two IN attempts: first after a matched INDEX or LONG, then, after
                // Restore, with no prefix. prefixSkipped marks the second attempt, and any failure
                // during it ends the loop with Rollback and parsed still false.
                while (true)
                {
                    if (tryLong)
                    {
                        bool longMatched = false;
                        if (!longTried)
                        {
                            longTried = true;
                            if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LONG, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                prefixToken = c.c.Value;
                                longMatched = true;
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }

                        // Neither prefix fits this token. On the first pass the code rewinds and
                        // clears prefixToken so that the MoveNext below re-reads the same token as
                        // a possible IN; on the second pass it gives up. Example: for "IN ts1"
                        // both INDEX and LONG fail on IN, which is then read again and matched.
                        if (!longMatched)
                        {
                            if (prefixSkipped)
                            {
                                c.c.Rollback();
                                break;
                            }

                            prefixSkipped = true;
                            c.c.Restore();
                            prefixToken = savedPrefixToken;
                        }
                    }

                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            inToken = c.c.Value;
                            c.c.Save();
                            Fragment<Token> fragment = c.c.CreateFragment();
                            // Seq parses TablespaceDefinition items separated by commas into
                            // definitions and separators, asking for at least one item and at most
                            // int.MaxValue. A failed sequence is undone by the Rollback after this
                            // block, paired with the Save just above.
                            if (!NullableMatcherOps.MλIsFail<bool>(base.Seq<Ast.Db2TablespaceDefinition, Db2Parser>(this, ref fragment, new BaseParser.SequenceElementParser<Ast.Db2TablespaceDefinition, Db2Parser>((p, s2) => p.TablespaceDefinition(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref definitions, ref separators, false, 1, int.MaxValue)))
                            {
                                // Sync and Commit keep what the sequence consumed; setting parsed
                                // is the only way out of the loop that lets the method go on past
                                // the null return.
                                c.c.Sync();
                                c.c.Commit();
                                parsed = true;
                                break;
                            }

                            c.c.Rollback();
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }

                    // IN or its list failed after the prefix was already dropped, so nothing is
                    // left to try.
                    if (prefixSkipped)
                    {
                        c.c.Rollback();
                        break;
                    }

                    // Otherwise rewind to before the prefix and loop again; that pass tests LONG
                    // if it was not tried yet and then retries IN with no prefix.
                    c.c.Restore();
                    tryLong = true;
                }

                if (!parsed)
                {
                    c.c.Reset(root);
                    return null;
                }

                // Start of the optional [ NO ] CYCLE part; saving both tokens lets a NO that has
                // no CYCLE after it be dropped.
                savedCycleToken = cycleToken;
                c.c.Save();
                // At end of input NO counts as skipped; the loop below then finds no token for
                // CYCLE and the part is rolled back.
                if (!c.c.MoveNext())
                {
                    noSkipped = true;
                    tryCycle = true;
                }
                else
                {
                    savedNoToken = noToken;
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        noToken = c.c.Value;
                        tryCycle = true;
                    }
                    else
                    {
                        // Not NO: tryCycle stays false, so the loop's first pass rewinds and
                        // re-reads this token as a possible CYCLE. Example: "IN ts1 CYCLE" fails
                        // NO on CYCLE and matches it on the retry.
                        this.MλFailed(c.c.Value);
                    }
                }
            }

            // Tries CYCLE after NO, and on failure once more with NO skipped. Example: "NO CYCLE"
            // matches on the first pass; "NO FOO" fails CYCLE on FOO, rewinds, clears noToken,
            // then fails again reading NO as CYCLE, so neither token is kept.
            bool cycleMatched = false;
            while (true)
            {
                if (tryCycle && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CYCLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        cycleToken = c.c.Value;
                        cycleMatched = true;
                        break;
                    }

                    this.MλFailed(c.c.Value);
                }

                if (noSkipped)
                {
                    break;
                }

                c.c.Restore();
                noSkipped = true;
                noToken = savedNoToken;
                tryCycle = true;
            }

            // When CYCLE is missing, cycleToken goes back to its saved value; noToken was already
            // reset by the retry pass, so a NO is not kept without a CYCLE.
            if (!cycleMatched)
            {
                c.c.Rollback();
                cycleToken = savedCycleToken;
            }

            c.c.SyncParent();
            // Tokens for elements that were not present reach the factory as null; definitions and
            // separators are passed as Seq filled them.
            return CreateTablespaceClause(prefixToken, inToken, definitions, separators, noToken, cycleToken);
        }
        #endregion
        #region MID(member):RWD(1)!TablespaceDefinition
        /// <summary>
        /// <pre>
        ///   TablespaceDefinition =
        ///   [ TablespaceDatabaseOption ] Name ;
        /// </pre>
        /// </summary>
        private Ast.Db2TablespaceDefinition TablespaceDefinition(in Fragment<Token> s)
        {
            // Parses an optional DATABASE option followed by a required name. If the option parses
            // but no name follows it, the name is parsed again from the start with the option
            // dropped.
            CursorForFragment<Token> c = default;
            int root = 0;
            Ast.Db2TablespaceDatabaseOption result = null;
            Ast.Db2TablespaceDatabaseOption databaseOption = null;
            SqlName name = null;
            SqlName tablespaceName = null;
            Ast.Db2TablespaceDatabaseOption savedDatabaseOption = databaseOption;
            bool optionSkipped = false;
            bool tryName = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // Two Saves: one is closed by the option's Commit or Rollback, the other stays
                // open for the Restore that retries without the option and for the Rollback before
                // the null return.
                c.c.Save();
                c.c.Save();
                Fragment<Token> optionFragment = c.c.CreateFragment();
                result = this.TablespaceDatabaseOption(in optionFragment);
                // On failure tryName stays false, so the loop's first pass goes straight to
                // Restore and then parses the name from the start.
                if (AnyTypeMatcherOps.MλIsFail(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    databaseOption = result;
                    tryName = true;
                }
            }

            // At most two name attempts: after the option, then without it. Example: for "DATABASE
            // db1 ts1" the option takes DATABASE db1 and Name takes ts1; for "ts1" the option
            // fails and Name is tried once from the start.
            while (true)
            {
                if (tryName)
                {
                    c.c.Save();
                    Fragment<Token> nameFragment = c.c.CreateFragment();
                    // Unlike the Name call in TablespaceDatabaseOption, this one passes
                    // PartitionValidation.
                    name = this.Name(ref nameFragment, PartitionValidation);
                    if (!AnyTypeMatcherOps.MλIsFail(name))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        tablespaceName = name;
                        c.c.SyncParent();
                        return CreateTablespaceDefinition(databaseOption, tablespaceName);
                    }

                    c.c.Rollback();
                }

                // The second failed attempt ends the loop; the remaining open Save is rolled back
                // before Reset(root).
                if (optionSkipped)
                {
                    break;
                }

                optionSkipped = true;
                c.c.Restore();
                databaseOption = savedDatabaseOption;
                tryName = true;
            }

            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }
        #endregion
        #region MID(member):RWD(1)!TablespaceDatabaseOption
        /// <summary>
        /// <pre>
        ///   TablespaceDatabaseOption =
        ///   _DATABASE Name ;
        /// </pre>
        /// </summary>
        private Ast.Db2TablespaceDatabaseOption TablespaceDatabaseOption(in Fragment<Token> s)
        {
            // Parses DATABASE followed by a name, and returns null after Reset(root) when either
            // part is missing.
            CursorForFragment<Token> c = default;
            int root = 0;
            Token databaseToken = null;
            SqlName name = null;
            SqlName databaseName = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        databaseToken = c.c.Value;
                        // The name is parsed in its own fragment after a Save; a failed name is
                        // rolled back and control falls through to the null return.
                        c.c.Save();
                        Fragment<Token> nameFragment = c.c.CreateFragment();
                        name = this.Name(ref nameFragment);
                        if (AnyTypeMatcherOps.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            databaseName = name;
                            c.c.SyncParent();
                            return CreateTablespaceDatabaseOption(databaseToken, databaseName);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }

            c.c.Reset(root);
            return null;
        }
        #endregion 

        #region MID(member):RWD(1)!DistributionClause
        /// <summary>
        /// <pre>
        ///   DistributionClause =
        ///   ( Distribution DistributionClauseValue ) | _REPLICATED ;
        /// </pre>
        /// </summary>
        protected virtual Ast.Db2DistributionClauseOption DistributionClause(in Fragment<Token> s)
        {
            // Tries two alternatives in order: a Distribution followed by a required
            // DistributionClauseValue, then the single REPLICATED keyword. Example: "DISTRIBUTE BY
            // HASH (c1)" takes the first path; "REPLICATED" fails Distribution and is matched by
            // the second.
            CursorForFragment<Token> c = default;
            int root = 0;
            Ast.Db2Distribution result = null;
            Ast.Db2Distribution distribution = null;
            Ast.Db2DistributionClauseValue valueResult = null;
            Ast.Db2DistributionClauseValue clauseValue = null;
            // One fragment variable serves both sub-rules, each created right after its own Save.
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                result = this.Distribution(in fragment);
                if (AnyTypeMatcherOps.MλIsFail(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    distribution = result;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // A Distribution without a valid value does not succeed alone: the value's
                    // Rollback is followed by Reset(root) and the REPLICATED attempt.
                    valueResult = this.DistributionClauseValue(in fragment);
                    if (AnyTypeMatcherOps.MλIsFail(valueResult))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        clauseValue = valueResult;
                        c.c.SyncParent();
                        return CreateDistributionClause(distribution, clauseValue);
                    }
                }
            }

            // Reset(root) and a fresh MλAlloc on the same input let the second alternative start
            // again at the first token.
            c.c.Reset(root);

            Token replicatedToken = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._REPLICATED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        replicatedToken = c.c.Value;
                        c.c.SyncParent();
                        return CreateReplicated(replicatedToken);
                    }

                    this.MλFailed(c.c.Value);
                }
            }

            c.c.Reset(root);
            return null;
        }
        #endregion
        #region MID(member):RWD(1)!Distribution
        /// <summary>
        /// <pre>
        ///   Distribution =
        ///   ( _DISTRIBUTE ( _BY | _ON ) ) | ( _PARTITIONING _KEY ) ;
        /// </pre>
        /// </summary>
        protected virtual Ast.Db2Distribution Distribution(in Fragment<Token> s)
        {
            // Matches DISTRIBUTE followed by BY or ON, else PARTITIONING KEY, and builds the node
            // with CreateDistributeByOn or CreatePartitioningKey.
            CursorForFragment<Token> c = default;
            int root = 0;
            Token distributeToken = null;
            Token byOnToken = null;
            bool allocated = s.MλAlloc(ref c);
            bool tryOn = !allocated;
            bool matched = false;
            if (allocated)
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DISTRIBUTE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        distributeToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // This Save is undone by Rollback only when neither BY nor ON matches
                            // the token after DISTRIBUTE.
                            c.c.Save();
                            if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                matched = true;
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                                // ON is tested on the same token that failed as BY, without
                                // another MoveNext, so "DISTRIBUTE ON" is matched.
                                tryOn = true;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            else
            {
                c.c.Restore();
            }

            if (tryOn)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    c.c.Rollback();
                }
            }

            if (matched)
            {
                // byOnToken is read from the current token, which is whichever of BY or ON
                // matched; neither branch stores it earlier.
                byOnToken = c.c.Value;
                c.c.SyncParent();
                return CreateDistributeByOn(distributeToken, byOnToken);
            }

            // Restart at the first token for the PARTITIONING KEY alternative, dropping any
            // DISTRIBUTE already read. Example: "DISTRIBUTE x" fails the first alternative here
            // and then fails PARTITIONING as well, ending with null.
            c.c.Reset(root);

            Token partitioningToken = null;
            Token keyToken = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._PARTITIONING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        partitioningToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                keyToken = c.c.Value;
                                c.c.SyncParent();
                                // Both PARTITIONING and KEY are required; a PARTITIONING alone
                                // falls through to Reset(root) and null.
                                return CreatePartitioningKey(partitioningToken, keyToken);
                            }

                            this.MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }

            c.c.Reset(root);
            return null;
        }
        #endregion
        #region MID(member):RWD(1)!DistributionClauseValue
        /// <summary>
        /// <pre>
        ///   DistributionClauseValue =
        ///   ( _REPLICATION | _RANDOM ) | ( [ _HASH ] ColumnNameList [ _USING _HASHING ] ) ;
        /// </pre>
        /// </summary>
        protected virtual Ast.Db2DistributionClauseValue DistributionClauseValue(in Fragment<Token> s)
        {
            // Tries REPLICATION or RANDOM as a single keyword, else an optional HASH, a required
            // column name list and an optional USING HASHING pair.
            CursorForFragment<Token> c = default;
            int root = 0;
            Token keywordToken = null;
            bool allocated = s.MλAlloc(ref c);
            bool tryRandom = !allocated;
            bool matched = false;
            if (allocated)
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    c.c.Save();
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._REPLICATION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        // RANDOM is tested on the same token that failed as REPLICATION, without
                        // another MoveNext.
                        tryRandom = true;
                    }
                }
            }
            else
            {
                c.c.Restore();
            }

            if (tryRandom)
            {
                if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._RANDOM, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                    c.c.Rollback();
                }
            }

            if (matched)
            {
                // keywordToken is whichever of REPLICATION or RANDOM matched.
                keywordToken = c.c.Value;
                c.c.SyncParent();
                return CreateDistributionClauseKeyword(keywordToken);
            }

            // Restart at the first token for the column-list alternative.
            c.c.Reset(root);

            Token hashToken = null;
            SqlColumnNameList columnList = null;
            SqlColumnNameList columns = null;
            Token usingToken = null;
            Token hashingToken = null;
            Token savedUsingToken = null;
            Token savedHashingToken = null;
            Token savedHashToken = hashToken;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                bool hashSkipped = false;
                bool tryColumns = false;
                bool parsed = false;
                c.c.Save();
                // At end of input HASH counts as skipped and the column list is tried at once.
                if (!c.c.MoveNext())
                {
                    hashSkipped = true;
                    tryColumns = true;
                }
                else
                {
                    savedHashToken = hashToken;
                    if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._HASH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        hashToken = c.c.Value;
                        tryColumns = true;
                    }
                    else
                    {
                        // Not HASH: tryColumns stays false, so the loop's first pass rewinds and
                        // parses the column list starting at this same token.
                        this.MλFailed(c.c.Value);
                    }
                }

                // ColumnNameList is tried at most twice: after HASH, then from the start with
                // hashToken cleared. Example: "HASH (c1, c2)" parses on the first try; "(c1)"
                // fails as HASH and is parsed as a list after the rewind.
                while (true)
                {
                    if (tryColumns)
                    {
                        c.c.Save();
                        Fragment<Token> columnsFragment = c.c.CreateFragment();
                        columnList = this.ColumnNameList(ref columnsFragment);
                        if (!AnyTypeMatcherOps.MλIsFail(columnList))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            columns = columnList;
                            parsed = true;
                            break;
                        }

                        c.c.Rollback();
                    }

                    if (hashSkipped)
                    {
                        break;
                    }

                    c.c.Restore();
                    hashSkipped = true;
                    hashToken = savedHashToken;
                    tryColumns = true;
                }

                if (!parsed)
                {
                    // Both tries failed: Rollback pairs with the Save before HASH, then
                    // Reset(root) precedes the null return.
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }

                c.c.Save();
                // USING HASHING is optional; at end of input the list is returned with both tokens
                // null.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreateDistributionClauseColumnName(hashToken, columns, usingToken, hashingToken);
                }

                savedHashingToken = hashingToken;
                savedUsingToken = usingToken;
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    usingToken = c.c.Value;
                    // USING alone is not enough: when HASHING does not follow, control falls to
                    // the Restore below.
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._HASHING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            hashingToken = c.c.Value;
                            c.c.SyncParent();
                            return CreateDistributionClauseColumnName(hashToken, columns, usingToken, hashingToken);
                        }

                        this.MλFailed(c.c.Value);
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }

            // Rewind to before USING and clear usingToken and hashingToken, so the node holds only
            // HASH and the column list. Example: "(c1) USING x" yields the list with both tokens
            // null; a first token other than USING ends the same way.
            c.c.Restore();
            hashingToken = savedHashingToken;
            usingToken = savedUsingToken;
            c.c.SyncParent();
            return CreateDistributionClauseColumnName(hashToken, columns, usingToken, hashingToken);
        }
        #endregion 
        #region MID(member):RWD(1)!CompressClause
        /// <summary>
        /// <pre>
        ///   CompressClause =
        ///   _COMPRESS ( _YES | _NO ) [ _ADAPTIVE | _STATIC ] ;
        /// </pre>
        /// </summary>
        protected virtual Ast.Db2CompressClause CompressClause(in Fragment<Token> s)
        {
            // Parses COMPRESS, then YES or NO, then an optional ADAPTIVE or STATIC mode.
            CursorForFragment<Token> c = default;
            int root = 0;
            Token compressToken = null;
            Token optionToken = null;
            Token modeToken = null;
            Token savedModeToken = modeToken;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                bool matched = false;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMPRESS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        compressToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // This Save is undone by Rollback only when neither YES nor NO
                            // matches.
                            c.c.Save();
                            if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._YES, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                matched = true;
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                                // NO is tested on the same token that failed as YES.
                                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                {
                                    this.MλMatched(c.c.Value);
                                    matched = true;
                                }
                                else
                                {
                                    this.MλFailed(c.c.Value);
                                    c.c.Rollback();
                                }
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }

                // COMPRESS missing, or no YES or NO after it, ends with Reset(root) and null.
                if (!matched)
                {
                    c.c.Reset(root);
                    return null;
                }

                // optionToken is the YES or NO token just matched, read from the current token.
                optionToken = c.c.Value;
                c.c.Save();
                // End of input after YES or NO: Restore pairs with the Save above and the node is
                // built with modeToken null.
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    c.c.SyncParent();
                    return CreateCompressClause(compressToken, optionToken, modeToken);
                }

                savedModeToken = modeToken;
                // ADAPTIVE returns at once; any other token falls through to the STATIC test on
                // this same token.
                if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._ADAPTIVE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    modeToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateCompressClause(compressToken, optionToken, modeToken);
                }

                this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }

            // Example: "COMPRESS YES STATIC" fails ADAPTIVE on STATIC and matches here; "COMPRESS
            // NO ROW" fails both, so Restore pairs with the Save after NO and modeToken goes back
            // to null.
            if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STATIC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(c.c.Value);
                modeToken = c.c.Value;
            }
            else
            {
                this.MλFailed(c.c.Value);
                c.c.Restore();
                modeToken = savedModeToken;
            }

            c.c.SyncParent();
            return CreateCompressClause(compressToken, optionToken, modeToken);
        }
        #endregion 
    }
}
