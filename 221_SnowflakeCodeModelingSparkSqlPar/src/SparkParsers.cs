/*
 * Backtracking recursive-descent rules for Spark SQL statements, ALTER TABLE drop actions and
 * CREATE TABLE definitions, all built on one cursor protocol. Each rule allocates a cursor over
 * its input fragment and records the root index. For every sub-rule it pushes a save point, hands
 * a child fragment to the sub-rule, then rolls back on a fail result or syncs and commits on
 * success. A rule that succeeds calls SyncParent before returning its node, while a failing rule
 * resets the cursor to the root index and returns null so its caller can try the next alternative.
 * Statement and TableDefinition can fall back to the base class's TryRecover, and the drop rules
 * chain from DropTableAlterAction through DropAction to the PRIMARY KEY, FOREIGN KEY and
 * CONSTRAINT forms, whose optional IF EXISTS and CASCADE/RESTRICT parts may be skipped.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Tries Optimize first and Widget second and returns the first result that does not fail,
        /// so input both accept is parsed as Optimize. If both fail, recovery runs over the whole
        /// incoming fragment, and null is returned only when recovery fails too.
        /// </summary>
        protected ISqlStatement Statement (in Fragment<Token> s, FollowSet follow)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Fragment<Token> next;

            // Each alternative allocates a fresh cursor from the same fragment s, so the second
            // attempt starts from the original position rather than wherever the first attempt
            // stopped.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // The save point lets Rollback discard whatever the sub-rule consumed if it fails.
                c.c.Save();
                next = c.c.CreateFragment();
                SparkStat optimized = Optimize(in next);
                if (FailOps.MλIsFail(optimized))
                {
                    c.c.Rollback();
                }
                else
                {
                    // On success the sub-rule's progress is synced into this cursor, the save
                    // point is committed, and the position is pushed up to the parent before
                    // returning.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return optimized;
                }
            }
            // Reached when allocation or Optimize fails; the cursor goes back to the recorded root
            // index before the next alternative is tried.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                next = c.c.CreateFragment();
                SparkStat widget = Widget(in next);
                if (FailOps.MλIsFail(widget))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return widget;
                }
            }
            c.c.Reset(rootIndex);

            // Recovery is labelled STATEMENT and uses StatementStart with the caller's follow set;
            // Unsafe.AsRef lets the read-only s be passed by ref as TryRecover requires.
            SqlStatementWithTermination recovered = base.TryRecover<SqlStatementWithTermination>(
                ref Unsafe.AsRef(in s),
                new RecoverySetup(0, "STATEMENT", StatementStart, follow, StandardNesting),
                SqlStatementWithTermination.Factory);
            if (!FailOps.MλIsFail(recovered))
            {
                return recovered;
            }

            return null;
        }

        /// <summary>
        /// Matches a DROP keyword followed by one or more drop actions, kept in input order; DROP
        /// followed by two actions, for example, yields a node holding a list of two. DROP with no
        /// following action resets to the root index and returns null.
        /// </summary>
        protected SparkDropAlterTableAction DropTableAlterAction (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool anyDropAction = false;
            int rootIndex = 0;
            Token dropToken = null;
            IList<SparkDropAction> dropActions = null;
            int dropActionsLength = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // With no token left at all, the rule fails through the reset below.
                if (c.c.MoveNext())
                {
                    // The null check keeps MλMatch from running on a missing token; a null or
                    // non-DROP token is reported with MλFailed.
                    bool isDrop = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DROP, this, default(RObjectType));
                    if (!isDrop)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        dropToken = c.c.Value;

                        // Greedy loop: actions are parsed until one fails, and that rolled-back
                        // failing attempt simply ends the list without failing the rule.
                        while (true)
                        {
                            c.c.Save();
                            Fragment<Token> next = c.c.CreateFragment();
                            SparkDropAction dropAction = DropAction(in next);
                            if (FailOps.MλIsFail(dropAction))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            // AddBinding receives the list by ref; the length is read back after
                            // each add and guarded against a null list.
                            BindingOps.AddBinding<SparkDropAction, SparkDropAction>(ref dropActions, dropAction);
                            anyDropAction = true;
                            dropActionsLength = dropActions == null ? 0 : dropActions.Count;
                        }

                        // anyDropAction is set only after a successful add, so zero actions skips
                        // construction and falls through to the reset.
                        if (anyDropAction)
                        {
                            // Sets the list length to the count recorded after the last successful
                            // add before the node is built.
                            BindingOps.SetLength<SparkDropAction>(dropActions, dropActionsLength);
                            c.c.SyncParent();
                            return CreateDropAlterTableAction(dropToken, dropActions);
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Ordered choice over five drop forms: primary key, foreign key, constraint, partition,
        /// row filter. The first that succeeds wins, so reordering the blocks changes which form
        /// claims input that more than one could match. Each failed attempt resets to the root
        /// index, and null is returned only after all five fail.
        /// </summary>
        protected SparkDropAction DropAction (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Fragment<Token> next;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                next = c.c.CreateFragment();
                SparkDropPrimaryKey dropPrimaryKey = DropPrimaryKey(in next);
                if (FailOps.MλIsFail(dropPrimaryKey))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dropPrimaryKey;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                next = c.c.CreateFragment();
                SparkDropForeignKey dropForeignKey = DropForeignKey(in next);
                if (FailOps.MλIsFail(dropForeignKey))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dropForeignKey;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                next = c.c.CreateFragment();
                SparkDropConstraint dropConstraint = DropConstraint(in next);
                if (FailOps.MλIsFail(dropConstraint))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dropConstraint;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                next = c.c.CreateFragment();
                SparkDropPartition dropPartition = DropPartition(in next);
                if (FailOps.MλIsFail(dropPartition))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dropPartition;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                next = c.c.CreateFragment();
                SparkDropRowFilter dropRowFilter = DropRowFilter(in next);
                if (FailOps.MλIsFail(dropRowFilter))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dropRowFilter;
                }
            }
            c.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Matches PRIMARY KEY followed by an optional IF EXISTS and an optional CASCADE or
        /// RESTRICT; each optional part stays null when absent. A missing or mismatched PRIMARY or
        /// KEY token resets the cursor and returns null.
        /// </summary>
        protected SparkDropPrimaryKey DropPrimaryKey (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token primaryToken = null;
            Token keyToken = null;
            SqlIfNotExists ifExists = null;
            SqlCascadeRestrictKeyword cascadeRestrict = null;

            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateDropPrimaryKey(primaryToken, keyToken, ifExists, cascadeRestrict);
            }

            rootIndex = c.c.RootIndex;
            // MoveNext failing means input ended before PRIMARY, which fails the rule.
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            bool isPrimary = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PRIMARY, this, default(RObjectType));
            if (!isPrimary)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            primaryToken = c.c.Value;

            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // KEY must immediately follow PRIMARY; anything else undoes the PRIMARY match through
            // the reset.
            bool isKey = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._KEY, this, default(RObjectType));
            if (!isKey)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            keyToken = c.c.Value;

            // Two save points are pushed: the inner one is settled by the Rollback or Commit of
            // the IfExist attempt, and the outer one is what Restore returns to, so an absent IF
            // EXISTS consumes no tokens.
            c.c.Save();
            c.c.Save();
            Fragment<Token> next = c.c.CreateFragment();
            SqlIfNotExists ifExistsResult = IfExist(in next);
            if (FailOps.MλIsFail(ifExistsResult))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ifExists = ifExistsResult;
            }

            // Same pattern for CASCADE or RESTRICT; a failure here leaves cascadeRestrict null and
            // the rule still succeeds.
            c.c.Save();
            c.c.Save();
            next = c.c.CreateFragment();
            SqlCascadeRestrictKeyword cascadeRestrictResult = CascadeOrRestrict(in next);
            if (FailOps.MλIsFail(cascadeRestrictResult))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                cascadeRestrict = cascadeRestrictResult;
            }

            c.c.SyncParent();
            return CreateDropPrimaryKey(primaryToken, keyToken, ifExists, cascadeRestrict);
        }

        /// <summary>
        /// Matches FOREIGN KEY, an optional IF EXISTS and a required parenthesized name list.
        /// ifExistsSkipped records whether IF EXISTS has already been given up, which limits the
        /// loop below to at most two attempts at the list.
        /// </summary>
        protected SparkDropForeignKey DropForeignKey (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool ifExistsSkipped = false;
            int rootIndex = 0;
            Token foreignToken = null;
            Token keyToken = null;
            SqlIfNotExists ifExists = null;
            SqlParenthesizedNameList columns = null;
            Fragment<Token> next;

            if (!s.MλAlloc(ref c))
            {
                ifExistsSkipped = true;
                c.c.Restore();
            }
            else
            {
                rootIndex = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                bool isForeign = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FOREIGN, this, default(RObjectType));
                if (!isForeign)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.c.Value);
                foreignToken = c.c.Value;

                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                bool isKey = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(AnsiTokens._KEY, this, default(RObjectType));
                if (!isKey)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.c.Value);
                keyToken = c.c.Value;

                c.c.Save();
                c.c.Save();
                next = c.c.CreateFragment();
                SqlIfNotExists ifExistsResult = IfExist(in next);
                if (FailOps.MλIsFail(ifExistsResult))
                {
                    c.c.Rollback();
                    ifExistsSkipped = true;
                    c.c.Restore();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    ifExists = ifExistsResult;
                }
            }

            // If the list fails after IF EXISTS was taken, the loop restores to the position
            // before IF EXISTS, clears it and tries the list once more, so the tokens IfExist
            // consumed are offered to ParenthesizedNameList instead. When IF EXISTS was absent or
            // already dropped, a failure breaks out.
            while (true)
            {
                c.c.Save();
                next = c.c.CreateFragment();
                // ParenthesizedNameList takes its fragment by ref, unlike the in-parameter rules
                // in this class.
                SqlParenthesizedNameList columnsResult = ParenthesizedNameList(ref next);
                if (!FailOps.MλIsFail(columnsResult))
                {
                    c.c.Sync();
                    c.c.Commit();
                    columns = columnsResult;
                    c.c.SyncParent();
                    return CreateDropForeignKey(foreignToken, keyToken, ifExists, columns);
                }

                c.c.Rollback();
                if (ifExistsSkipped)
                {
                    break;
                }
                ifExistsSkipped = true;
                c.c.Restore();
                ifExists = null;
            }

            // Reached only when the name list failed both with and without IF EXISTS; no node is
            // built.
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches CONSTRAINT, an optional IF EXISTS, a required name and an optional CASCADE or
        /// RESTRICT. The name step uses the same one-retry backtracking as DropForeignKey: if Name
        /// fails after IF EXISTS was taken, IF EXISTS is dropped and Name is tried again from the
        /// earlier position.
        /// </summary>
        protected SparkDropConstraint DropConstraint (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            bool ifExistsSkipped = false;
            int rootIndex = 0;
            Token constraintToken = null;
            SqlIfNotExists ifExists = null;
            SqlName tableSourceName = null;
            SqlCascadeRestrictKeyword cascadeRestrict = null;

            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateDropConstraint(constraintToken, ifExists, tableSourceName, cascadeRestrict);
            }

            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            bool isConstraint = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CONSTRAINT, this, default(RObjectType));
            if (!isConstraint)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            constraintToken = c.c.Value;

            c.c.Save();
            c.c.Save();
            Fragment<Token> next = c.c.CreateFragment();
            SqlIfNotExists ifExistsResult = IfExist(in next);
            if (FailOps.MλIsFail(ifExistsResult))
            {
                c.c.Rollback();
                ifExistsSkipped = true;
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ifExists = ifExistsResult;
            }

            // Runs at most twice; the break on success continues to the optional CASCADE/RESTRICT
            // step instead of returning.
            while (true)
            {
                c.c.Save();
                next = c.c.CreateFragment();
                SqlName nameResult = Name(ref next);
                if (!FailOps.MλIsFail(nameResult))
                {
                    c.c.Sync();
                    c.c.Commit();
                    tableSourceName = nameResult;
                    break;
                }

                c.c.Rollback();
                // A second failure, or a first failure with no IF EXISTS to give up, fails the
                // whole rule after resetting to the root index.
                if (ifExistsSkipped)
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
                ifExistsSkipped = true;
                c.c.Restore();
                ifExists = null;
            }

            // Optional trailing CASCADE or RESTRICT, handled with the same double save point as IF
            // EXISTS.
            c.c.Save();
            c.c.Save();
            next = c.c.CreateFragment();
            SqlCascadeRestrictKeyword cascadeRestrictResult = CascadeOrRestrict(in next);
            if (FailOps.MλIsFail(cascadeRestrictResult))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                cascadeRestrict = cascadeRestrictResult;
            }

            c.c.SyncParent();
            return CreateDropConstraint(constraintToken, ifExists, tableSourceName, cascadeRestrict);
        }

        /// <summary>
        /// Matches one token that is CASCADE or RESTRICT and converts it with
        /// ToCascadeRestrictKeyword. Both checks look at the same token: when CASCADE does not
        /// match, RESTRICT is tested without advancing, so for a RESTRICT token the failed CASCADE
        /// check is reported first and then the match.
        /// </summary>
        protected SqlCascadeRestrictKeyword CascadeOrRestrict (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            bool isCascade = false;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }

                // The save point pushed here is the one the failing path rolls back before
                // resetting.
                c.c.Save();
                isCascade = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CASCADE, this, default(RObjectType));
                if (!isCascade)
                {
                    this.MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }

            if (!isCascade)
            {
                bool isRestrict = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RESTRICT, this, default(RObjectType));
                if (!isRestrict)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
            }

            // Reached for either keyword; the current token is whichever one matched.
            this.MλMatched(c.c.Value);
            Token keyword = c.c.Value;
            c.c.SyncParent();
            return ToCascadeRestrictKeyword(keyword);
        }

        /// <summary>
        /// Spark form of a table definition: TableStart, Name, TableContentsSource and the table
        /// options must all succeed in that order, each attempted only inside the previous step's
        /// success branch. Any failing step rolls back its own attempt and drops through to the
        /// reset after the nested blocks.
        /// </summary>
        protected override ISqlDdl TableDefinition (in Fragment<Token> s, bool isNested)
        {
            bool tableStartMatched = false;
            CursorForFragment<Token> c = default;
            int rootIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> next = c.c.CreateFragment();
                // TableStart takes its fragment by ref; success here sets tableStartMatched, which
                // decides later whether recovery is allowed.
                ISqlCreateTableStart tableStart = TableStart(ref next);
                if (FailOps.MλIsFail(tableStart))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    tableStartMatched = true;

                    c.c.Save();
                    next = c.c.CreateFragment();
                    SqlName name = Name(ref next);
                    if (FailOps.MλIsFail(name))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        c.c.Save();
                        next = c.c.CreateFragment();
                        ISqlTableContentsSource contentsSource = TableContentsSource(ref next);
                        if (FailOps.MλIsFail(contentsSource))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            c.c.Save();
                            next = c.c.CreateFragment();
                            // The flag given to CreateSparkTableOptions is !isNested, so it is
                            // true for a top-level definition and false for a nested one.
                            IList<ISqlCreateTableOption> tableOptions = CreateSparkTableOptions(in next, !isNested);
                            if (FailOps.MλIsFail(tableOptions))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateCreateTable(tableStart, name, null, contentsSource, tableOptions);
                            }
                        }
                    }
                }
            }
            // Any failed step lands here, and the cursor returns to the root index however many
            // earlier steps had committed.
            c.c.Reset(rootIndex);

            // Recovery is attempted only once TableStart has matched, so input that does not begin
            // a table definition fails with null and other rules can try it, while a broken
            // definition is recovered through CreateTableRecovery.
            if (tableStartMatched)
            {
                SqlCreateTable recovered = base.TryRecover<SqlCreateTable>(ref Unsafe.AsRef(in s), CreateTableRecovery, SqlCreateTable.Factory);
                if (!FailOps.MλIsFail(recovered))
                {
                    return recovered;
                }
            }

            return null;
        }
    }
}
