/*
 * Parses Snowflake CREATE DATABASE and CREATE SCHEMA statements from token fragments, together
 * with the option clauses that follow the name. Each statement parser is a backtracking matcher.
 * Local functions chained as continuations try OR REPLACE, TRANSIENT, the keyword, IF NOT EXISTS,
 * the name and the option list in that order. When a later step fails, the matching RetryWithout*
 * function rewinds to a saved cursor checkpoint and tries again with that optional part left out.
 * A bit set shared by the local functions through closure limits each "without" branch to one run
 * per attempt, and captured consumed* locals collect the matched pieces, which reach a node
 * factory only after the whole match succeeds. The option parsers are ordered choices that return
 * the first clause that parses.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Parser
{
    /// <summary>
    /// Class implements the Snowflake parsing method.
    /// </summary>
    /// <remarks>
    /// Some methods of the base SQL parser are overridden here, because they require special handling at the time of concrete parsing.
    /// </remarks>
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Parses `[OR REPLACE] [TRANSIENT] DATABASE [IF NOT EXISTS] name option*` following the
        /// already consumed CREATE token. It returns the node built by the CreateStandardDatabase
        /// overload, or null when no combination of the optional parts lets the statement match.
        /// createToken itself is only passed through to that overload.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCreateStandardDatabase CreateStandardDatabase(Zenletia.Parsers.Coco.Token createToken, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Bit flags kept in `retried`. A set bit means the branch that leaves this optional
            // part out has already run, or must not run, at the current position. For example,
            // retried = 6 (2 | 4) means the TRANSIENT and OR REPLACE fallbacks are used up, while
            // IF NOT EXISTS may still be dropped.
            const uint IfNotExistsRetried = 1U;
            const uint TransientRetried = 2U;
            const uint OrReplaceRetried = 4U;

            // One cursor is shared by ref among all local functions. Each Save pushes a checkpoint
            // that is later consumed by Commit, Rollback or Restore, so Saves and their pops must
            // stay paired along every path.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint retried = 0U;
            int rootIndex = 0;
            // These locals are captured by the local functions and hold what each step matched.
            // The saved* copies below let a retry put back the value from before the optional part
            // was tried, so a dropped part does not leak into the built node.
            Miberia.AnsiSql.AST.SqlOrReplace consumedOrReplace = null;
            Zenletia.Parsers.Coco.Token consumedTRANSIENT = null;
            Zenletia.Parsers.Coco.Token consumedDATABASE = null;
            Miberia.AnsiSql.AST.SqlIfNotExists consumedIfNotExists = null;
            Miberia.AnsiSql.AST.SqlName consumedName = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlDdlOption> consumedDatabaseDdlOption = null;
            int consumedDatabaseDdlOption_length = 0;
            Miberia.AnsiSql.AST.SqlIfNotExists savedIfNotExists = consumedIfNotExists;
            Zenletia.Parsers.Coco.Token savedTRANSIENT = consumedTRANSIENT;
            Miberia.AnsiSql.AST.SqlOrReplace savedOrReplace = consumedOrReplace;
            bool matched;

            // MλAlloc binds the cursor to the fragment `s`. Only when it succeeds does parsing
            // start with the OR REPLACE attempt.
            if (s.MλAlloc(ref c))
            {
                // rootIndex records where the fragment starts, so RetryWithoutOrReplace can Reset
                // there when every alternative has failed.
                rootIndex = c.c.RootIndex;
                // Outer checkpoint that RetryWithoutOrReplace restores to when it retries with OR
                // REPLACE absent. The second Save just below is a separate checkpoint for the
                // OrReplace attempt itself and is popped by the Rollback or Commit that follows
                // it.
                c.c.Save();
                // Clearing the bit re-enables the "without OR REPLACE" branch for this fresh
                // attempt.
                retried &= ~OrReplaceRetried;
                savedOrReplace = consumedOrReplace;
                c.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> orReplaceFragment = c.c.CreateFragment();
                // OrReplace parses inside a child fragment. On success, Sync advances this cursor
                // past the tokens that the child consumed before Commit pops the attempt
                // checkpoint.
                Miberia.AnsiSql.AST.SqlOrReplace orReplace = this.OrReplace(in orReplaceFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlOrReplace>(orReplace))
                {
                    c.c.Rollback();
                    // OR REPLACE is absent, so parsing continues from the outer checkpoint along
                    // the path without it.
                    matched = RetryWithoutOrReplace(ref c);
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    consumedOrReplace = orReplace;
                    // If anything after a real OR REPLACE fails, the rest is retried once from the
                    // outer checkpoint with OR REPLACE dropped. The flag prevents a second retry.
                    matched = MatchTransientAndRest(ref c) || RetryWithoutOrReplace(ref c);
                }
            }
            else
            {
                // Runs the same retry chain used on the failure paths, ordered from the innermost
                // optional part outward.
                matched = RetryWithoutIfNotExists(ref c) || RetryWithoutTransient(ref c) || RetryWithoutOrReplace(ref c);
            }

            // null tells the caller that no CREATE DATABASE form matched.
            if (!matched)
            {
                return null;
            }

            // SyncParent passes the final cursor position to the parent fragment, so the caller
            // resumes after the statement. The failure return above skips this step.
            c.c.SyncParent();
            // Parts that were absent or retried away stay null. For `CREATE DATABASE db1`, only
            // consumedDATABASE and consumedName are set, and the option list is still null because
            // AddBinding never ran.
            return CreateStandardDatabase(createToken, consumedOrReplace, consumedTRANSIENT, consumedDATABASE, consumedIfNotExists, consumedName, consumedDatabaseDdlOption);

            // Innermost step of the chain. It parses the name, then greedily parses options. It
            // fails only when the name fails; zero options still counts as success.
            bool MatchNameAndOptions(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> nameFragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlName name = this.Name(in nameFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(name))
                {
                    cursor.c.Rollback();
                    return false;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                consumedName = name;
                // Takes the current list size before the loop. The size is refreshed after each
                // accepted option and passed to SetLength once the loop ends.
                consumedDatabaseDdlOption_length = consumedDatabaseDdlOption == null ? 0 : consumedDatabaseDdlOption.Count;
                // Options are taken one after another until DatabaseDdlConfigurationElement fails
                // or returns null. There is no backtracking into a shorter option list.
                while (true)
                {
                    cursor.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> optionFragment = cursor.c.CreateFragment();
                    Miberia.AnsiSql.AST.ISqlCreateTableOption option = this.DatabaseDdlConfigurationElement(in optionFragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlCreateTableOption>(option))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Miberia.AnsiSql.AST.ISqlDdlOption ddlOption = option;
                    // A null option also ends the loop, but only after Sync and Commit have run,
                    // so the cursor keeps the position from that call.
                    if (ddlOption is null)
                    {
                        break;
                    }
                    // AddBinding receives the list by ref, so the list can change from null to a
                    // new list when the first option arrives.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlDdlOption, Miberia.AnsiSql.AST.ISqlDdlOption>(ref consumedDatabaseDdlOption, ddlOption);
                    consumedDatabaseDdlOption_length = consumedDatabaseDdlOption == null ? 0 : consumedDatabaseDdlOption.Count;
                }
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlDdlOption>(consumedDatabaseDdlOption, consumedDatabaseDdlOption_length);
                return true;
            }

            // Drops IF NOT EXISTS. It goes back to the checkpoint taken right after DATABASE and
            // parses the name from there. This happens at most once per DATABASE match; on a
            // repeat call, or if the name still fails, Rollback pops that checkpoint and the
            // function returns false.
            bool RetryWithoutIfNotExists(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if ((retried & IfNotExistsRetried) == 0U)
                {
                    retried |= IfNotExistsRetried;
                    cursor.c.Restore();
                    // Discards an IF NOT EXISTS that matched before the name failed, so the node
                    // cannot carry a clause whose tokens are being reparsed as the name.
                    consumedIfNotExists = savedIfNotExists;
                    if (MatchNameAndOptions(ref cursor))
                    {
                        return true;
                    }
                }
                cursor.c.Rollback();
                return false;
            }

            // Reads exactly one token and requires it to be DATABASE. A mismatch, or running out
            // of tokens, fails here without a retry and leaves the TRANSIENT and OR REPLACE
            // fallbacks to the callers.
            bool MatchDatabaseAndRest(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if (!cursor.c.MoveNext())
                {
                    return false;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    // MλFailed and MλMatched report the outcome for this token to the parser, on
                    // the failure path and on the success path.
                    this.MλFailed(cursor.c.Value);
                    return false;
                }
                this.MλMatched(cursor.c.Value);
                consumedDATABASE = cursor.c.Value;
                // Checkpoint taken just after DATABASE, which RetryWithoutIfNotExists restores to.
                // The Save that follows covers only the IfNotExists attempt.
                cursor.c.Save();
                // Each new DATABASE position allows IF NOT EXISTS to be dropped again.
                retried &= ~IfNotExistsRetried;
                savedIfNotExists = consumedIfNotExists;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ifNotExistsFragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = this.IfNotExists(in ifNotExistsFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExists))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    consumedIfNotExists = ifNotExists;
                    if (MatchNameAndOptions(ref cursor))
                    {
                        return true;
                    }
                }
                // Reached when IF NOT EXISTS is absent, or when the name or options after it
                // failed. In the first case the retry simply parses the name from the same
                // position.
                return RetryWithoutIfNotExists(ref cursor);
            }

            // Drops TRANSIENT. It goes back to the checkpoint pushed by MatchTransientAndRest,
            // which was taken before that function read its token, and expects DATABASE there
            // instead.
            bool RetryWithoutTransient(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if ((retried & TransientRetried) == 0U)
                {
                    cursor.c.Restore();
                    retried |= TransientRetried;
                    // Puts back the TRANSIENT value from before the attempt, so a token that was
                    // rejected or rewound over is not kept in the node.
                    consumedTRANSIENT = savedTRANSIENT;
                    if (MatchDatabaseAndRest(ref cursor))
                    {
                        return true;
                    }
                }
                cursor.c.Rollback();
                return false;
            }

            // Reads one token and keeps it as TRANSIENT if it matches. Otherwise the same position
            // is reparsed without TRANSIENT. The Save at its start is the checkpoint that
            // RetryWithoutTransient restores to.
            bool MatchTransientAndRest(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                cursor.c.Save();
                // At end of input there is no token to skip, so the flag is set to block the
                // retry. MatchDatabaseAndRest then fails on its own MoveNext, and
                // RetryWithoutTransient only pops the checkpoint.
                if (!cursor.c.MoveNext())
                {
                    retried |= TransientRetried;
                }
                else
                {
                    // A token exists, so a new TRANSIENT attempt begins and the "without
                    // TRANSIENT" branch becomes available again.
                    retried &= ~TransientRetried;
                    savedTRANSIENT = consumedTRANSIENT;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRANSIENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        // For `CREATE DATABASE d`, the DATABASE token fails the TRANSIENT test
                        // here. The cursor is then rewound, so the same token is matched as
                        // DATABASE by MatchDatabaseAndRest.
                        return RetryWithoutTransient(ref cursor);
                    }
                    this.MλMatched(cursor.c.Value);
                    consumedTRANSIENT = cursor.c.Value;
                }
                // After a real TRANSIENT, a later failure goes back once to try without it. For
                // `TRANSIENT SCHEMA` both tries fail: SCHEMA is not DATABASE, and TRANSIENT read
                // as DATABASE fails too.
                return MatchDatabaseAndRest(ref cursor) || RetryWithoutTransient(ref cursor);
            }

            // Outermost fallback. It restores the checkpoint from the method's first Save, clears
            // any OR REPLACE, and reruns the TRANSIENT step from the start of the fragment.
            bool RetryWithoutOrReplace(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if ((retried & OrReplaceRetried) == 0U)
                {
                    retried |= OrReplaceRetried;
                    cursor.c.Restore();
                    consumedOrReplace = savedOrReplace;
                    if (MatchTransientAndRest(ref cursor))
                    {
                        return true;
                    }
                }
                cursor.c.Rollback();
                // When even this fallback fails, the cursor is reset to rootIndex, so the caller
                // sees the fragment as not consumed.
                cursor.c.Reset(rootIndex);
                return false;
            }
        }

        /// <summary>
        /// Ordered choice over the options allowed after a database name: clone, data retention
        /// days, max data extension days, default DDL collation and comment. The first alternative
        /// that parses is returned and later ones are not tried. If none parses, the method returns
        /// null, which ends the option loop in CreateStandardDatabase.
        /// </summary>
        private Miberia.AnsiSql.AST.ISqlCreateTableOption DatabaseDdlConfigurationElement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Every alternative reallocates the cursor from `s`, and the Reset to rootIndex after
            // a failure means each alternative starts at the same token.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The clone form is tried first, so it wins over any later alternative that could
                // parse the same tokens.
                Miberia.SnowFlake.Sql.Ast.SfCloneStatement clone = this.CloneStatement(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCloneStatement>(clone))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // SyncParent runs only on success, which makes the consumed tokens count in
                    // the caller's fragment; the failure branches just Rollback.
                    c.c.SyncParent();
                    return clone;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Tried only after the clone form has failed and the cursor has been reset.
                Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement dataRetentionTimeInDays = this.DataRetentionTimeInDays(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement>(dataRetentionTimeInDays))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dataRetentionTimeInDays;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Runs after the retention alternative; the order decides which element wins when
                // both could parse.
                Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement maxDataExtensionTimeInDays = this.MaxDataExtensionTimeInDays(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement>(maxDataExtensionTimeInDays))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return maxDataExtensionTimeInDays;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Runs only after the clone, retention and extension alternatives have all failed
                // at this position.
                Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement defaultDdlCollation = this.DefaultDdlCollation(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement>(defaultDdlCollation))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return defaultDdlCollation;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Last alternative; the comment clause is tried only after every other database
                // option has failed.
                Miberia.SnowFlake.Sql.Ast.SfCommentClause commentClause = this.CommentClause(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCommentClause>(commentClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return commentClause;
                }
            }
            c.c.Reset(rootIndex);

            // Plain null rather than a fail value. The option loop in CreateStandardDatabase
            // checks for both.
            return null;
        }

        /// <summary>
        /// Overrides the base CREATE SCHEMA parser to accept `[OR REPLACE] [TRANSIENT] SCHEMA [IF
        /// NOT EXISTS] name-clause option*`. It uses the same checkpoint and retry-flag scheme as
        /// CreateStandardDatabase. The node comes from CreateCreateSchema, with ctoken passed
        /// through and unmatched optional parts left null; null is returned when nothing matches.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlCreateSchema CreateSchema(Zenletia.Parsers.Coco.Token ctoken, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Same meaning as the flags in CreateStandardDatabase: a set bit blocks the "without
            // this part" branch at the current position.
            const uint IfNotExistsRetried = 1U;
            const uint TransientRetried = 2U;
            const uint OrReplaceRetried = 4U;

            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint retried = 0U;
            int rootIndex = 0;
            // Captured by the local functions below. The saved* copies restore the values from
            // before a dropped optional part was tried.
            Miberia.AnsiSql.AST.SqlOrReplace consumedOrReplace = null;
            Zenletia.Parsers.Coco.Token consumedTRANSIENT = null;
            Zenletia.Parsers.Coco.Token consumedSCHEMA = null;
            Miberia.AnsiSql.AST.SqlIfNotExists consumedIfNotExists = null;
            Miberia.AnsiSql.AST.SqlSchemaNameClause consumedSchemaNameClause = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlDdlOption> consumedSchemaDdlOption = null;
            int consumedSchemaDdlOption_length = 0;
            Miberia.AnsiSql.AST.SqlIfNotExists savedIfNotExists = consumedIfNotExists;
            Zenletia.Parsers.Coco.Token savedTRANSIENT = consumedTRANSIENT;
            Miberia.AnsiSql.AST.SqlOrReplace savedOrReplace = consumedOrReplace;
            bool matched;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // Outer checkpoint for RetryWithoutOrReplace. The next Save covers only the
                // OrReplace attempt.
                c.c.Save();
                retried &= ~OrReplaceRetried;
                savedOrReplace = consumedOrReplace;
                c.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> orReplaceFragment = c.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlOrReplace orReplace = this.OrReplace(in orReplaceFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlOrReplace>(orReplace))
                {
                    c.c.Rollback();
                    matched = RetryWithoutOrReplace(ref c);
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    consumedOrReplace = orReplace;
                    // If the rest fails after a real OR REPLACE, it is retried once from the outer
                    // checkpoint without it.
                    matched = MatchTransientAndRest(ref c) || RetryWithoutOrReplace(ref c);
                }
            }
            else
            {
                matched = RetryWithoutIfNotExists(ref c) || RetryWithoutTransient(ref c) || RetryWithoutOrReplace(ref c);
            }

            if (!matched)
            {
                return null;
            }

            // Passes the final position up to the parent fragment before the node is built; the
            // null return above skips this step.
            c.c.SyncParent();
            return CreateCreateSchema(ctoken, consumedOrReplace, consumedTRANSIENT, consumedSCHEMA, consumedIfNotExists, consumedSchemaNameClause, consumedSchemaDdlOption);

            // Parses the schema name clause, then greedily parses options with CreateSchemaOption.
            // That is the override below, so Snowflake options and base options are both accepted.
            bool MatchSchemaNameAndOptions(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> nameFragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlSchemaNameClause schemaNameClause = this.SchemaNameClause(in nameFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSchemaNameClause>(schemaNameClause))
                {
                    cursor.c.Rollback();
                    return false;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                consumedSchemaNameClause = schemaNameClause;
                // Takes the list size before the loop; it is refreshed after each option and
                // passed to SetLength afterwards.
                consumedSchemaDdlOption_length = consumedSchemaDdlOption == null ? 0 : consumedSchemaDdlOption.Count;
                while (true)
                {
                    cursor.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> optionFragment = cursor.c.CreateFragment();
                    Miberia.AnsiSql.AST.ISqlCreateSchemaOption option = this.CreateSchemaOption(in optionFragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlCreateSchemaOption>(option))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Miberia.AnsiSql.AST.ISqlDdlOption ddlOption = option;
                    // A null option ends the loop after Sync and Commit, keeping the cursor
                    // position from that call.
                    if (ddlOption is null)
                    {
                        break;
                    }
                    // The list is passed by ref, so the first option can replace a null list.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlDdlOption, Miberia.AnsiSql.AST.ISqlDdlOption>(ref consumedSchemaDdlOption, ddlOption);
                    consumedSchemaDdlOption_length = consumedSchemaDdlOption == null ? 0 : consumedSchemaDdlOption.Count;
                }
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlDdlOption>(consumedSchemaDdlOption, consumedSchemaDdlOption_length);
                return true;
            }

            // Drops IF NOT EXISTS. It goes back to the checkpoint taken after SCHEMA and parses
            // the name clause there, at most once per SCHEMA match.
            bool RetryWithoutIfNotExists(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if ((retried & IfNotExistsRetried) == 0U)
                {
                    retried |= IfNotExistsRetried;
                    cursor.c.Restore();
                    consumedIfNotExists = savedIfNotExists;
                    if (MatchSchemaNameAndOptions(ref cursor))
                    {
                        return true;
                    }
                }
                cursor.c.Rollback();
                return false;
            }

            // Requires the next token to be SCHEMA, using the token set from the ANSI parser
            // namespace. A mismatch fails without a retry.
            bool MatchSchemaAndRest(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if (!cursor.c.MoveNext())
                {
                    return false;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    return false;
                }
                this.MλMatched(cursor.c.Value);
                consumedSCHEMA = cursor.c.Value;
                // Checkpoint after SCHEMA that RetryWithoutIfNotExists restores to. It is followed
                // by a separate Save for the IfNotExists attempt.
                cursor.c.Save();
                retried &= ~IfNotExistsRetried;
                savedIfNotExists = consumedIfNotExists;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ifNotExistsFragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = this.IfNotExists(in ifNotExistsFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExists))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    consumedIfNotExists = ifNotExists;
                    if (MatchSchemaNameAndOptions(ref cursor))
                    {
                        return true;
                    }
                }
                // Covers both an absent IF NOT EXISTS and a name clause that failed after one.
                return RetryWithoutIfNotExists(ref cursor);
            }

            // Drops TRANSIENT by going back to the checkpoint from MatchTransientAndRest and
            // expecting SCHEMA at that token.
            bool RetryWithoutTransient(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if ((retried & TransientRetried) == 0U)
                {
                    cursor.c.Restore();
                    retried |= TransientRetried;
                    consumedTRANSIENT = savedTRANSIENT;
                    if (MatchSchemaAndRest(ref cursor))
                    {
                        return true;
                    }
                }
                cursor.c.Rollback();
                return false;
            }

            // Optional TRANSIENT before SCHEMA. At end of input the flag is set, so no pointless
            // retry runs.
            bool MatchTransientAndRest(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    retried |= TransientRetried;
                }
                else
                {
                    retried &= ~TransientRetried;
                    savedTRANSIENT = consumedTRANSIENT;
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRANSIENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                        // Not TRANSIENT, so the same token is reread as SCHEMA, as in `CREATE
                        // SCHEMA s`.
                        return RetryWithoutTransient(ref cursor);
                    }
                    this.MλMatched(cursor.c.Value);
                    consumedTRANSIENT = cursor.c.Value;
                }
                return MatchSchemaAndRest(ref cursor) || RetryWithoutTransient(ref cursor);
            }

            // Outermost fallback without OR REPLACE. On failure it also resets to rootIndex, so
            // the caller sees nothing consumed.
            bool RetryWithoutOrReplace(ref Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor)
            {
                if ((retried & OrReplaceRetried) == 0U)
                {
                    retried |= OrReplaceRetried;
                    cursor.c.Restore();
                    consumedOrReplace = savedOrReplace;
                    if (MatchTransientAndRest(ref cursor))
                    {
                        return true;
                    }
                }
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return false;
            }
        }

        /// <summary>
        /// Tries the Snowflake schema options first: clone, WITH MANAGED ACCESS, retention days,
        /// max extension days, default collation and comment. Only if all of them fail does it fall
        /// back to the base class options. Because of this order, a Snowflake form wins over a base
        /// option that could parse the same tokens.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlCreateSchemaOption CreateSchemaOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            // Each alternative reallocates the cursor from `s`, and the Reset after a failed one
            // restores rootIndex, so all alternatives start at the same token.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfCloneStatement clone = this.CloneStatement(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCloneStatement>(clone))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return clone;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // WITH MANAGED ACCESS is accepted for schemas only; the database option list has
                // no such alternative.
                Miberia.SnowFlake.Sql.Ast.SfWithManagedAccess withManagedAccess = this.WithManagedAccess(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfWithManagedAccess>(withManagedAccess))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return withManagedAccess;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // From here the alternatives follow the same order as in
                // DatabaseDdlConfigurationElement.
                Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement dataRetentionTimeInDays = this.DataRetentionTimeInDays(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement>(dataRetentionTimeInDays))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return dataRetentionTimeInDays;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement maxDataExtensionTimeInDays = this.MaxDataExtensionTimeInDays(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement>(maxDataExtensionTimeInDays))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return maxDataExtensionTimeInDays;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement defaultDdlCollation = this.DefaultDdlCollation(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement>(defaultDdlCollation))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return defaultDdlCollation;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Last Snowflake alternative; once it fails, control passes to the base parser.
                Miberia.SnowFlake.Sql.Ast.SfCommentClause commentClause = this.CommentClause(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCommentClause>(commentClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return commentClause;
                }
            }
            c.c.Reset(rootIndex);

            // The cursor was just reset to rootIndex, and the base parser receives the original
            // fragment `s`. Its result is returned as it is, including a failure value.
            return base.CreateSchemaOption(in s);
        }
    }
}
