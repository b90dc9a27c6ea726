/*
 * Extends HvParser with Spark SQL rules for SET OWNER TO, ALL before FROM, the INSERT OVERWRITE or
 * INTO body, REPLACE WHERE, FOR [ALL] COLUMNS and COMPUTE STATISTICS. Each rule allocates a cursor
 * over its token fragment, remembers the root index, and steps token by token, testing each
 * against a keyword. Sub-rules run on a fragment created at the current position, inside a Save
 * that ends in Rollback on failure or in Sync plus Commit on success. A rule that matches calls
 * SyncParent to hand its final position to the caller's cursor and builds its node through a
 * Create method; a rule that fails resets to the root index and returns null or defers to the
 * HvParser rule it overrides. Optional parts are tried present first and, if a later step fails,
 * the rule restores the saved position and tries again without them; ComputeStatistics calls
 * ComputeStatisticsOptions, which calls NoscanForClause, which falls through to ForClause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Spark.Sql.Parser
{
    public partial class SparkParser : HvParser
    {
        /// <summary>
        /// Recognizes SET OWNER TO followed by a name and builds the node with CreateOwnerTo. Any
        /// mismatch resets the cursor and hands the same fragment to the base OwnerTo. That
        /// includes a fragment too short to hold the three keywords, or a name the Name rule
        /// rejects.
        /// </summary>
        protected override SqlOwnerTo OwnerTo(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token setToken = null;
            Token ownerToken = null;
            Token toToken = null;
            SqlName nameResult = null;
            SqlName name = null;
            // When MλAlloc cannot bind a cursor to the fragment, no token is tested and control
            // goes straight to the base rule.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null check runs first, so a missing token counts as a mismatch and
                    // MλMatch is never called on null.
                    bool setMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._SET, this, default(RObjectType));
                    if (!setMatched)
                    {
                        // Every keyword test reports its outcome to the parser, through MλFailed
                        // on a mismatch or MλMatched on a match.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        setToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool ownerMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._OWNER, this, default(RObjectType));
                            if (!ownerMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                ownerToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool toMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._TO_, this, default(RObjectType));
                                    if (!toMatched)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        toToken = cursor.c.Value;
                                        // Save marks the position after TO. A failed Name rolls
                                        // back to it; a successful one is synced into this cursor
                                        // and then committed.
                                        cursor.c.Save();
                                        // The Name sub-rule works on its own fragment, so its
                                        // progress only reaches this cursor through the Sync call
                                        // below.
                                        Fragment<Token> nameFragment = cursor.c.CreateFragment();
                                        nameResult = base.Name(ref nameFragment);
                                        if (FailTest.MatcherOps.MλIsFail<SqlName>(nameResult))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            name = nameResult;
                                            // SyncParent passes the position after the name up to
                                            // the caller's cursor before the node is built.
                                            cursor.c.SyncParent();
                                            return CreateOwnerTo(setToken, ownerToken, toToken, name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every mismatch path ends here, and the cursor goes back to the root index so the
            // base rule gets the fragment from its first token.
            cursor.c.Reset(rootIndex);
            return base.OwnerTo(in s);
        }

        /// <summary>
        /// Answers true when the first token is ALL and the token right after it is FROM. For
        /// example, ALL FROM t yields true, while ALL x FROM t, or any fragment not starting with
        /// ALL, gets whatever the base IsQuantifierInvalid returns.
        /// </summary>
        protected override bool? IsQuantifierInvalid(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token nextToken = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool allMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ALL, this, default(RObjectType));
                    if (!allMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        // The token after ALL is read through GetRelativeItem at offset 1 rather
                        // than with MoveNext. If no such token exists, the result falls back to
                        // the base rule.
                        if (MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref nextToken))
                        {
                            bool fromMatched = nextToken is not null && nextToken.MλMatch<RObjectType>(SqlTokens._FROM_, this, default(RObjectType));
                            if (!fromMatched)
                            {
                                this.MλFailed(nextToken);
                            }
                            else
                            {
                                this.MλMatched(nextToken);
                                cursor.c.SyncParent();
                                return new bool?(true);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return base.IsQuantifierInvalid(in s);
        }

        /// <summary>
        /// Parses a keyword (OVERWRITE or INTO), an optional TABLE, an insertion target, an
        /// optional partition clause, an optional by-expression, an optional REPLACE WHERE clause
        /// and a required values part. It works as a backtracking search: each optional part is
        /// tried present first, and when a later step fails, the loop for that part restores the
        /// cursor, drops the value and reruns the remaining steps without it. Returns null when no
        /// combination succeeds.
        /// </summary>
        protected override SparkInsertIntoBody InsertIntoBody(
          in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token keywordToken = null;
            Token tableToken = null;
            SqlInsertionTarget target = null;
            HvPartitionClause partition = null;
            SqlByExpr byExpr = null;
            SparkReplaceWhereClause replaceWhere = null;
            SqlInsertIntoValues values = null;

            // These copies hold each optional part's value from before its attempt, so a skip
            // branch can put it back. Here they all start out as null.
            SparkReplaceWhereClause savedReplaceWhere = replaceWhere;
            SqlByExpr savedByExpr = byExpr;
            HvPartitionClause savedPartition = partition;
            Token savedTableToken = tableToken;

            // When no cursor can be allocated, the method runs in resume mode. The keyword, TABLE,
            // target, partition, by and replace steps are all bypassed, and control falls through
            // to the replace-where skip branch, which clears the flag and tries InsertIntoValues.
            bool resuming = !s.MλAlloc(ref cursor);
            bool keywordMatched = false;
            if (!resuming)
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment cannot hold the keyword, so the rule fails at once with the
                // cursor reset.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Save();
                keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._OVERWRITE, this, default(RObjectType));
                if (!keywordMatched)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                }
            }

            // intoTried allows the INTO alternative only once, so the outer loop runs at most
            // twice: first with OVERWRITE, then with INTO.
            bool intoTried = false;
            while (true)
            {
                if (keywordMatched || resuming)
                {
                    bool tableMatched = false;
                    bool tableSkipped = false;
                    if (!resuming)
                    {
                        // The cursor still sits on whichever keyword made this pass run, OVERWRITE
                        // or INTO.
                        keywordToken = cursor.c.Value;
                        cursor.c.Save();
                        // With nothing after the keyword, TABLE is marked both matched and
                        // skipped. The target step then gets a single try, and no retry without
                        // TABLE follows.
                        if (!cursor.c.MoveNext())
                        {
                            tableSkipped = true;
                            tableMatched = true;
                        }
                        else
                        {
                            // Keeps the pre-attempt TABLE token so the retry without TABLE can
                            // restore it.
                            savedTableToken = tableToken;
                            tableMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._TABLE, this, default(RObjectType));
                            if (!tableMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                tableToken = cursor.c.Value;
                            }
                        }
                    }

                    while (true)
                    {
                        if (tableMatched || resuming)
                        {
                            // In resume mode the target counts as already matched and is not
                            // parsed again.
                            bool targetMatched = resuming;
                            if (!resuming)
                            {
                                cursor.c.Save();
                                Fragment<Token> targetFragment = cursor.c.CreateFragment();
                                SqlInsertionTarget targetResult = InsertionTarget(ref targetFragment);
                                if (FailTest.MatcherOps.MλIsFail<SqlInsertionTarget>(targetResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    target = targetResult;
                                    targetMatched = true;
                                }
                            }

                            if (targetMatched)
                            {
                                bool partitionMatched = false;
                                bool partitionSkipped = false;
                                if (!resuming)
                                {
                                    // The outer Save pairs with the Restore in the partition skip
                                    // branch below; the inner one is closed by the attempt's
                                    // Rollback or Commit. The by and replace steps repeat this
                                    // pairing.
                                    cursor.c.Save();
                                    savedPartition = partition;
                                    cursor.c.Save();
                                    Fragment<Token> partitionFragment = cursor.c.CreateFragment();
                                    HvPartitionClause partitionResult = PartitionClause(ref partitionFragment);
                                    if (FailTest.MatcherOps.MλIsFail<HvPartitionClause>(partitionResult))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        partition = partitionResult;
                                        partitionMatched = true;
                                    }
                                }

                                // At most two passes. The first runs the remaining steps with the
                                // partition if it parsed. The second runs after partitionSkipped
                                // is set, with the partition dropped and the cursor restored.
                                while (true)
                                {
                                    if (partitionMatched || resuming)
                                    {
                                        bool byMatched = false;
                                        bool bySkipped = false;
                                        if (!resuming)
                                        {
                                            // A pass with the partition present and a pass without
                                            // it both parse the by-expression afresh, because this
                                            // block runs on every entry into the partition loop
                                            // body.
                                            cursor.c.Save();
                                            savedByExpr = byExpr;
                                            cursor.c.Save();
                                            Fragment<Token> byFragment = cursor.c.CreateFragment();
                                            SqlByExpr byResult = ByExpr(ref byFragment);
                                            if (FailTest.MatcherOps.MλIsFail<SqlByExpr>(byResult))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                byExpr = byResult;
                                                byMatched = true;
                                            }
                                        }

                                        while (true)
                                        {
                                            if (byMatched || resuming)
                                            {
                                                bool replaceMatched = false;
                                                bool replaceSkipped = false;
                                                if (!resuming)
                                                {
                                                    // Like the by-expression, REPLACE WHERE is parsed
                                                    // again on each pass of the enclosing loops.
                                                    cursor.c.Save();
                                                    savedReplaceWhere = replaceWhere;
                                                    cursor.c.Save();
                                                    Fragment<Token> replaceFragment = cursor.c.CreateFragment();
                                                    SparkReplaceWhereClause replaceResult = ReplaceWhereClause(in replaceFragment);
                                                    if (FailTest.MatcherOps.MλIsFail<SparkReplaceWhereClause>(replaceResult))
                                                    {
                                                        cursor.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                        replaceWhere = replaceResult;
                                                        replaceMatched = true;
                                                    }
                                                }

                                                while (true)
                                                {
                                                    // InsertIntoValues is the only required part after
                                                    // the target. Its success is the single place where
                                                    // the body node is built, with any optional part
                                                    // that was dropped passed as its saved value.
                                                    if (replaceMatched)
                                                    {
                                                        cursor.c.Save();
                                                        Fragment<Token> valuesFragment = cursor.c.CreateFragment();
                                                        SqlInsertIntoValues valuesResult = InsertIntoValues(ref valuesFragment);
                                                        if (FailTest.MatcherOps.MλIsFail<SqlInsertIntoValues>(valuesResult))
                                                        {
                                                            cursor.c.Rollback();
                                                        }
                                                        else
                                                        {
                                                            cursor.c.Sync();
                                                            cursor.c.Commit();
                                                            values = valuesResult;
                                                            cursor.c.SyncParent();
                                                            return CreateInsertIntoBody(keywordToken, tableToken, target, partition, byExpr, replaceWhere, values);
                                                        }
                                                    }

                                                    // After the first values failure, values is retried
                                                    // once without the REPLACE WHERE clause. Clearing
                                                    // resuming here is where resume mode joins the
                                                    // normal path, so later retries parse every step
                                                    // again.
                                                    if (!replaceSkipped)
                                                    {
                                                        replaceSkipped = true;
                                                        cursor.c.Restore();
                                                        replaceWhere = savedReplaceWhere;
                                                        replaceMatched = true;
                                                        resuming = false;
                                                        continue;
                                                    }
                                                    cursor.c.Rollback();
                                                    break;
                                                }
                                            }

                                            // Dropping the by-expression reruns the whole
                                            // replace-where level as well. With TABLE, partition,
                                            // by and replace each tried present and absent, one
                                            // keyword pass can call InsertIntoValues up to 16
                                            // times.
                                            if (!bySkipped)
                                            {
                                                bySkipped = true;
                                                cursor.c.Restore();
                                                byExpr = savedByExpr;
                                                byMatched = true;
                                                continue;
                                            }
                                            // Both by-expression alternatives have failed, so this
                                            // level gives up and the partition level decides
                                            // whether to retry.
                                            cursor.c.Rollback();
                                            break;
                                        }
                                    }

                                    if (!partitionSkipped)
                                    {
                                        partitionSkipped = true;
                                        cursor.c.Restore();
                                        partition = savedPartition;
                                        partitionMatched = true;
                                        continue;
                                    }
                                    cursor.c.Rollback();
                                    break;
                                }
                            }
                        }

                        // The retry without TABLE restores the position after the keyword, so the
                        // target is parsed from the token that TABLE was tested against.
                        if (!tableSkipped)
                        {
                            cursor.c.Restore();
                            tableSkipped = true;
                            tableToken = savedTableToken;
                            tableMatched = true;
                            continue;
                        }
                        // No TABLE alternative produced a body. Rollback and Restore undo this
                        // pass before the INTO alternative is checked.
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        break;
                    }
                }

                // Example: for INTO t VALUES (1), the OVERWRITE test fails and the first pass
                // skips everything; INTO matches here and the loop runs again. TABLE then fails on
                // t, and the retry without TABLE parses t as the target if InsertionTarget accepts
                // it. If partition, by and REPLACE WHERE each fail, they are skipped, and
                // InsertIntoValues can finish a body holding only keyword, target and values.
                if (!intoTried)
                {
                    intoTried = true;
                    bool intoMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._INTO, this, default(RObjectType));
                    if (intoMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                cursor.c.Rollback();
                break;
            }

            // Either neither keyword matched or no combination reached a valid values part. The
            // caller gets null with the cursor back at the start.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognizes REPLACE followed by a clause from WhereClause and builds the node with
        /// CreateReplaceWhereClause. On any mismatch it returns null with the cursor reset; the
        /// caller checks the result with MλIsFail.
        /// </summary>
        protected virtual SparkReplaceWhereClause ReplaceWhereClause(
          in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token replaceToken = null;
            SqlWhereClause whereResult = null;
            SqlWhereClause where = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool replaceMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._REPLACE, this, default(RObjectType));
                    if (!replaceMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        replaceToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> whereFragment = cursor.c.CreateFragment();
                        whereResult = WhereClause(ref whereFragment);
                        if (FailTest.MatcherOps.MλIsFail<SqlWhereClause>(whereResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            where = whereResult;
                            cursor.c.SyncParent();
                            return CreateReplaceWhereClause(replaceToken, where);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognizes FOR, an optional ALL, COLUMNS and an optional name list from NameList. For
        /// example, FOR ALL COLUMNS gives a node whose columnNames is null, and FOR COLUMNS
        /// followed by names gives one whose allToken is null.
        /// </summary>
        protected virtual SparkForClause ForClause(
          in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token forToken = null;
            Token allToken = null;
            Token columnsToken = null;
            SqlNameList columnNames = null;
            SqlNameList savedColumnNames = columnNames;
            Token savedAllToken = allToken;
            // When no cursor can be allocated, a node is still built, from the initial values: the
            // three tokens and the name list are all null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                columnNames = savedColumnNames;
                cursor.c.SyncParent();
                return CreateForClause(forToken, allToken, columnsToken, columnNames);
            }
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                bool forMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._FOR, this, default(RObjectType));
                if (!forMatched)
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    forToken = cursor.c.Value;
                    // Marks the position after FOR, which is where the retry without ALL goes back
                    // to.
                    cursor.c.Save();
                    bool allSkipped = false;
                    bool allMatched;
                    // With no token after FOR, ALL is marked both matched and skipped. The loop
                    // then finds no COLUMNS token and the rule returns null.
                    if (!cursor.c.MoveNext())
                    {
                        allSkipped = true;
                        allMatched = true;
                    }
                    else
                    {
                        savedAllToken = allToken;
                        allMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ALL, this, default(RObjectType));
                        if (!allMatched)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            allToken = cursor.c.Value;
                        }
                    }

                    while (true)
                    {
                        // MoveNext reads the token after ALL, or on the retry the token after FOR;
                        // COLUMNS must be there.
                        if (allMatched && cursor.c.MoveNext())
                        {
                            bool columnsMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COLUMNS, this, default(RObjectType));
                            if (columnsMatched)
                            {
                                this.MλMatched(cursor.c.Value);
                                columnsToken = cursor.c.Value;
                                cursor.c.Save();
                                savedColumnNames = columnNames;
                                cursor.c.Save();
                                Fragment<Token> namesFragment = cursor.c.CreateFragment();
                                SqlNameList namesResult = NameList(ref namesFragment);
                                // A failed name list does not fail the clause. The cursor is
                                // restored and columnNames gets its saved null, so the node is
                                // built with FOR, any ALL and COLUMNS only.
                                if (FailTest.MatcherOps.MλIsFail<SqlNameList>(namesResult))
                                {
                                    cursor.c.Rollback();
                                    cursor.c.Restore();
                                    columnNames = savedColumnNames;
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    columnNames = namesResult;
                                }
                                cursor.c.SyncParent();
                                return CreateForClause(forToken, allToken, columnsToken, columnNames);
                            }
                            this.MλFailed(cursor.c.Value);
                        }

                        // For FOR COLUMNS, the ALL test fails on COLUMNS and the first pass finds
                        // nothing. This restore returns to the position after FOR, and the next
                        // pass finds COLUMNS.
                        if (!allSkipped)
                        {
                            cursor.c.Restore();
                            allSkipped = true;
                            allToken = savedAllToken;
                            allMatched = true;
                            continue;
                        }
                        // Both ALL alternatives have failed to reach COLUMNS, so the rule ends
                        // with the cursor reset and null.
                        cursor.c.Rollback();
                        break;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Chooses between the NOSCAN keyword and a FOR clause. NOSCAN is tested first; only when
        /// it fails is the fragment allocated again and handed to ForClause. When neither matches,
        /// the default Choice is returned.
        /// </summary>
        private Choice<SparkKeyword, SparkForClause> NoscanForClause(
          in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token noscanToken = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // NOSCAN comes from Tokens, not from the SqlTokens alias that the other
                    // keyword tests use.
                    bool noscanMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOSCAN, this, default(RObjectType));
                    if (!noscanMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        noscanToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return (Choice<SparkKeyword, SparkForClause>)CreateNoscanKeyword(noscanToken);
                    }
                }
            }
            // The reset lets ForClause start from the same first token that NOSCAN was tested
            // against.
            cursor.c.Reset(rootIndex);

            SparkForClause forClauseResult = null;
            SparkForClause forClause = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> forFragment = cursor.c.CreateFragment();
                forClauseResult = ForClause(in forFragment);
                if (FailTest.MatcherOps.MλIsFail<SparkForClause>(forClauseResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    forClause = forClauseResult;
                    cursor.c.SyncParent();
                    // The chosen FOR clause travels in the Choice's second slot; NOSCAN uses the
                    // first.
                    return (Choice<SparkKeyword, SparkForClause>)forClause;
                }
            }
            cursor.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Wraps the NOSCAN-or-FOR choice in an options node built by
        /// CreateComputeStatisticsOptions. Returns null, with the cursor reset, when the choice
        /// fails or comes back empty.
        /// </summary>
        protected SparkComputeStatisticsOptions ComputeStatisticsOptions(
          in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Choice<SparkKeyword, SparkForClause> optionResult = default;
            Choice<SparkKeyword, SparkForClause> option = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> optionFragment = cursor.c.CreateFragment();
                optionResult = this.NoscanForClause(in optionFragment);
                if (FailTest.MatcherOps.MλIsFail<Choice<SparkKeyword, SparkForClause>>(optionResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    option = optionResult;
                    // A result counts only if one side of the Choice is set. This rejects an empty
                    // Choice, such as one that NoscanForClause gives when neither alternative
                    // matched.
                    if (option.Value1 is not null || option.Value2 is not null)
                    {
                        cursor.c.SyncParent();
                        return CreateComputeStatisticsOptions(option);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Recognizes COMPUTE STATISTICS followed by optional options. Missing either keyword
        /// returns null after a reset. Once both keywords match, the result is never null, because
        /// a failed options parse only drops the options.
        /// </summary>
        protected virtual SparkComputeStatistics ComputeStatistics(
          in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token computeToken = null;
            Token statisticsToken = null;
            SparkComputeStatisticsOptions optionsResult = null;
            SparkComputeStatisticsOptions options = null;
            SparkComputeStatisticsOptions savedOptions = options;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment, or one ending before STATISTICS, fails with the cursor reset
                // rather than building a partial node.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                bool computeMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COMPUTE, this, default(RObjectType));
                if (!computeMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                computeToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                bool statisticsMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STATISTICS, this, default(RObjectType));
                if (!statisticsMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                statisticsToken = cursor.c.Value;
                // The outer Save is what the Restore at the end returns to when the options fail;
                // the inner one is closed by Rollback or Commit.
                cursor.c.Save();
                savedOptions = options;
                cursor.c.Save();
                Fragment<Token> optionsFragment = cursor.c.CreateFragment();
                optionsResult = this.ComputeStatisticsOptions(in optionsFragment);
                if (FailTest.MatcherOps.MλIsFail<SparkComputeStatisticsOptions>(optionsResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    options = optionsResult;
                    cursor.c.SyncParent();
                    return CreateComputeStatistics(computeToken, statisticsToken, options);
                }
            }
            // Reached when the options are absent or when no cursor was allocated. In the latter
            // case the node is built with null COMPUTE and STATISTICS tokens as well as null
            // options.
            cursor.c.Restore();
            options = savedOptions;
            cursor.c.SyncParent();
            return CreateComputeStatistics(computeToken, statisticsToken, options);
        }
    }
}
