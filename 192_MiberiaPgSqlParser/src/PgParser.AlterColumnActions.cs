/*
 * Parses the Postgres-specific actions of ALTER COLUMN and the ADD ... USING INDEX table
 * constraint by recursive descent over a fragment of scanner tokens. Every rule opens a cursor on
 * its fragment, notes the start index, then matches keyword tokens directly and hands sub-rules a
 * child fragment between Save and either Sync/Commit on success or Rollback on failure. A rule
 * that matches calls SyncParent before building its node through a Create method. A rule that
 * fails resets to the noted index and returns default, which callers test with MλIsFail.
 * AlterColumnAction tries the specific rules one by one and falls back to the base parser.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using PgAst = global::Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Collections = System.Collections.Generic;

namespace Miberia.Pg.Sql.Parser
{
    /// <summary>
    /// Concrete parser for PostgreSQL.
    /// </summary>
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Tries ADD generated, SET STATISTICS, SET storage, SET compression and SET/RESET
        /// attribute in that order, returns the first match, and only when all five fail defers to
        /// the base SqlParser rule. Three of the forms begin with SET, so each is tried from the
        /// same start point and is told apart by what follows the keyword.
        /// </summary>
        protected override SqlAlterColumnAction AlterColumnAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // One cursor is shared by all five attempts; each attempt allocates it again from s.
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Start index of the current attempt, used to rewind the cursor after that attempt
            // fails.
            var mλPos = 0;
            PgAlterColumnAddGenerated mλBestMatch = default;
            PgAlterColumnAddGenerated mλFail;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                // A child fragment lets the sub-rule consume tokens, while the Save taken just
                // before allows them to be given back.
                alt1:
                c.c.Save();
                var mλFr = c.c.CreateFragment();
                var x_1 = this.AlterColumnAddGenerated(in mλFr);
                mλFail = x_1;
                // A failed sub-rule is rolled back, and the Reset below rewinds to mλPos so the
                // next alternative starts on the same token.
                if (mλFail.MλIsFail())
                {
                    c.c.Rollback();
                    goto alt1_endalt;
                }
                // Sync and Commit keep the tokens the sub-rule consumed; SyncParent then passes
                // the position up to the caller's cursor before returning.
                c.c.Sync();
                c.c.Commit();
                mλBestMatch = x_1;
                goto finishanyway;
                alt1_endalt:;
            }
            c.c.Reset(mλPos);
            goto alt2;
            finishanyway:
            c.c.SyncParent();
            return mλBestMatch;
            // Reached only when the ADD generated form failed; the same try-and-rewind steps
            // follow for SET STATISTICS.
            alt2:
            PgAlterColumnSetStatistics mλBestMatch_1 = default;
            PgAlterColumnSetStatistics mλFail_1;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt2_1:
                c.c.Save();
                var mλFr_1 = c.c.CreateFragment();
                var x_1 = this.AlterColumnSetStatistics(in mλFr_1);
                mλFail_1 = x_1;
                if (mλFail_1.MλIsFail())
                {
                    c.c.Rollback();
                    goto alt2_1_endalt;
                }
                c.c.Sync();
                c.c.Commit();
                mλBestMatch_1 = x_1;
                goto finishanyway_1;
                alt2_1_endalt:;
            }
            c.c.Reset(mλPos);
            goto alt3;
            finishanyway_1:
            c.c.SyncParent();
            return mλBestMatch_1;
            alt3:
            PgAlterColumnSetStorage mλBestMatch_2 = default;
            PgAlterColumnSetStorage mλFail_2;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt3_1:
                c.c.Save();
                var mλFr_2 = c.c.CreateFragment();
                var x_2 = this.AlterColumnSetStorage(in mλFr_2);
                mλFail_2 = x_2;
                if (mλFail_2.MλIsFail())
                {
                    c.c.Rollback();
                    goto alt3_1_endalt;
                }
                c.c.Sync();
                c.c.Commit();
                mλBestMatch_2 = x_2;
                goto finishanyway_2;
                alt3_1_endalt:;
            }
            c.c.Reset(mλPos);
            goto alt4;
            finishanyway_2:
            c.c.SyncParent();
            return mλBestMatch_2;
            alt4:
            PgAlterColumnSetCompression mλBestMatch_3 = default;
            PgAlterColumnSetCompression mλFail_3;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt4_1:
                c.c.Save();
                var mλFr_3 = c.c.CreateFragment();
                var x_3 = this.AlterColumnSetCompression(in mλFr_3);
                mλFail_3 = x_3;
                if (mλFail_3.MλIsFail())
                {
                    c.c.Rollback();
                    goto alt4_1_endalt;
                }
                c.c.Sync();
                c.c.Commit();
                mλBestMatch_3 = x_3;
                goto finishanyway_3;
                alt4_1_endalt:;
            }
            c.c.Reset(mλPos);
            goto alt5;
            finishanyway_3:
            c.c.SyncParent();
            return mλBestMatch_3;
            // The SET/RESET attribute form is the last Postgres-specific alternative, so it is
            // tried only after the other SET forms have failed.
            alt5:
            PgAlterColumnSetResetAttribute mλBestMatch_4 = default;
            PgAlterColumnSetResetAttribute mλFail_4;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt5_1:
                c.c.Save();
                var mλFr_4 = c.c.CreateFragment();
                var x_4 = this.AlterColumnSetResetAttribute(in mλFr_4);
                mλFail_4 = x_4;
                if (mλFail_4.MλIsFail())
                {
                    c.c.Rollback();
                    goto alt5_1_endalt;
                }
                c.c.Sync();
                c.c.Commit();
                mλBestMatch_4 = x_4;
                goto finishanyway_4;
                alt5_1_endalt:;
            }
            c.c.Reset(mλPos);
            goto alt6;
            finishanyway_4:
            c.c.SyncParent();
            return mλBestMatch_4;
            // Every specific form failed, so the unchanged input fragment goes to the base rule.
            alt6:
            return base.AlterColumnAction(in s);
        }

        /// <summary>
        /// Matches ADD followed by a GeneratedClause and builds the node from the ADD token and the
        /// clause.
        /// </summary>
        protected virtual PgAlterColumnAddGenerated AlterColumnAddGenerated(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt6:
                if (c.c.MoveNext())
                {
                    // A null token or any token other than ADD counts as a mismatch and is
                    // reported through MλFailed before the rule gives up.
                    if (c.c.Value?.MλMatch(Tokens._ADD, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt6_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλM1 = c.c.Value;
                    c.c.Save();
                    var mλFr = c.c.CreateFragment();
                    var ro1 = this.GeneratedClause(in mλFr);
                    if (ro1.MλIsFail())
                    {
                        c.c.Rollback();
                        goto alt6_endalt;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    var mλM2 = ro1;
                    c.c.SyncParent();
                    // Both parts matched, so the cursor position is passed up before the node is
                    // built.
                    return CreateAlterColumnAddGenerated(mλM1, mλM2);
                }
                alt6_endalt:;
            }
            c.c.Reset(mλPos);
            // Reached when there was no token to read, ADD did not match or GeneratedClause
            // failed; default is the failure value callers test with MλIsFail.
            return default;
        }
        /// <summary>
        /// Matches DROP IDENTITY followed by an optional IfNotExists clause, so "DROP IDENTITY"
        /// alone still succeeds with a default third argument.
        /// </summary>
        protected override SqlDropIdentityPropertyClause DropIdentityPropertyClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            Zenletia.Parsers.Coco.Token mλDropM1Tk = default;
            Zenletia.Parsers.Coco.Token mλIdentityM2Tk = default;
            // Stays default unless the optional clause matches.
            SqlIfNotExists mλi1 = default;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                if (!c.c.MoveNext()) goto alt7_endalt;
                if (c.c.Value?.MλMatch(Tokens._DROP, this) != true)
                {
                    this.MλFailed(c.c.Value);
                    goto alt7_endalt;
                }
                this.MλMatched(c.c.Value);
                mλDropM1Tk = c.c.Value;
                if (!c.c.MoveNext()) goto alt7_endalt;
                if (c.c.Value?.MλMatch(Tokens._IDENTITY, this) != true)
                {
                    this.MλFailed(c.c.Value);
                    goto alt7_endalt;
                }
                this.MλMatched(c.c.Value);
                mλIdentityM2Tk = c.c.Value;
                // The first Save marks the point just after IDENTITY so that a failed optional
                // clause can be undone by Restore; the second belongs to the child fragment.
                c.c.Save();
                c.c.Save();
                var mλFr = c.c.CreateFragment();
                var ro1 = this.IfNotExists(in mλFr);
                if (ro1.MλIsFail())
                {
                    c.c.Rollback();
                    // The optional clause failed: its own save is rolled back, and control leaves
                    // the block to the Restore below.
                    goto alt7_1_endalt;
                }
                c.c.Sync();
                c.c.Commit();
                mλi1 = ro1;
                goto alt7_1_round1_endalt;
            }
            // Reached only when MλAlloc failed; there is no cursor to use, so the rule reports no
            // match.
            goto alt7_endalt;
            alt7_1_endalt:;
            // Returns the cursor to the point after IDENTITY, so whatever the optional clause read
            // is not consumed.
            c.c.Restore();
            // Both paths meet here: with the clause matched, or with it skipped after Restore.
            alt7_1_round1_endalt:;
            c.c.SyncParent();
            // DROP and IDENTITY are both required, so reaching this point means a match whether or
            // not the clause was found.
            return CreateDropIdentityPropertyClause(mλDropM1Tk, mλIdentityM2Tk, mλi1);
            alt7_endalt:;
            c.c.Reset(mλPos);
            return default;
        }
        /// <summary>
        /// Matches SET STATISTICS followed by any Expression for the target value.
        /// </summary>
        protected virtual PgAlterColumnSetStatistics AlterColumnSetStatistics(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt8:
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(Tokens._SET, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt8_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλSetM1Tk = c.c.Value;
                    // When the input ends after SET, the rule fails at this point rather than
                    // reading past the end.
                    if (!c.c.MoveNext()) goto alt8_endalt;
                    if (c.c.Value?.MλMatch(Tokens._STATISTICS, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt8_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλStatisticsM2Tk = c.c.Value;
                    c.c.Save();
                    var mλFr = c.c.CreateFragment();
                    var ro1 = this.Expression(in mλFr);
                    if (ro1.MλIsFail())
                    {
                        c.c.Rollback();
                        goto alt8_endalt;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    var mλNewM3 = ro1;
                    c.c.SyncParent();
                    return CreateAlterColumnSetStatistics(mλSetM1Tk, mλStatisticsM2Tk, mλNewM3);
                }
                alt8_endalt:;
            }
            c.c.Reset(mλPos);
            return default;
        }

        /// <summary>
        /// Matches SET followed by a StorageColumnOption; the keyword that follows SET is left to
        /// that rule.
        /// </summary>
        protected virtual PgAlterColumnSetStorage AlterColumnSetStorage(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt9:
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(Tokens._SET, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt9_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλSetM1Tk = c.c.Value;
                    c.c.Save();
                    var mλFr = c.c.CreateFragment();
                    var ro1 = this.StorageColumnOption(in mλFr);
                    if (ro1.MλIsFail())
                    {
                        c.c.Rollback();
                        goto alt9_endalt;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    var mλStorageM2 = ro1;
                    c.c.SyncParent();
                    return CreateAlterColumnSetStorage(mλSetM1Tk, mλStorageM2);
                }
                alt9_endalt:;
            }
            c.c.Reset(mλPos);
            return default;
        }

        /// <summary>
        /// Matches SET followed by a CompressionOption; the steps are the same as for SET storage.
        /// </summary>
        protected virtual PgAlterColumnSetCompression AlterColumnSetCompression(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt10:
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(Tokens._SET, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt10_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλSetM1Tk = c.c.Value;
                    c.c.Save();
                    var mλFr = c.c.CreateFragment();
                    var ro1 = this.CompressionOption(in mλFr);
                    if (ro1.MλIsFail())
                    {
                        c.c.Rollback();
                        goto alt10_endalt;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    var mλCompressionM2 = ro1;
                    c.c.SyncParent();
                    return CreateAlterColumnSetCompression(mλSetM1Tk, mλCompressionM2);
                }
                alt10_endalt:;
            }
            c.c.Reset(mλPos);
            return default;
        }

        /// <summary>
        /// Wraps a single SetResetExpression; the node is built from that expression alone.
        /// </summary>
        protected virtual PgAlterColumnSetResetAttribute AlterColumnSetResetAttribute(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt11:
                c.c.Save();
                var mλFr = c.c.CreateFragment();
                var ro1 = this.SetResetExpression(in mλFr);
                if (ro1.MλIsFail())
                {
                    c.c.Rollback();
                    goto alt11_endalt;
                }
                c.c.Sync();
                c.c.Commit();
                var mλSetResetM1 = ro1;
                c.c.SyncParent();
                return CreateAlterColumnSetResetAttribute(mλSetResetM1);
                alt11_endalt:;
            }
            c.c.Reset(mλPos);
            return default;
        }

        /// <summary>
        /// Matches either SET or RESET followed by a parenthesized value expression. The keyword
        /// token is kept in mλSetM1Tk whichever of the two it is. If SET does not lead to a match,
        /// the same token is tested against RESET once.
        /// </summary>
        protected virtual PgSetResetExpression SetResetExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Allows only one RESET attempt, so the jump back to alt12_value cannot loop.
            var mλResetTried = false;
            var mλPos = 0;
            Zenletia.Parsers.Coco.Token mλSetM1Tk = default;
            SqlParenthesizedExpr mλValueM2 = default;
            // Without a cursor the code jumps straight to the restore and RESET steps.
            if (!s.MλAlloc(ref c)) goto alt12_restore;
            mλPos = c.c.RootIndex;
            if (!c.c.MoveNext()) goto alt12_endalt;
            // Marks the keyword token so that a failed SET attempt can come back to it for the
            // RESET check.
            c.c.Save();
            if (c.c.Value?.MλMatch(Tokens._SET, this) != true)
            {
                this.MλFailed(c.c.Value);
                goto alt12_round2;
            }
            this.MλMatched(c.c.Value);
            // Shared by the SET and RESET paths; it takes the current token, which is the keyword
            // just matched.
            alt12_value:
            mλSetM1Tk = c.c.Value;
            c.c.Save();
            var mλFr = c.c.CreateFragment();
            // Uses the base parser's ParenthesizedValueExpression, which the base rule may
            // implement differently from any override in PgParser.
            var ro1 = base.ParenthesizedValueExpression(in mλFr);
            if (ro1.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // A successful parse whose result is not a SqlParenthesizedExpr is handled like a
                // failure and falls through to the restore below.
                if (ro1 is SqlParenthesizedExpr mλ_ro1_f)
                {
                    mλValueM2 = mλ_ro1_f;
                    goto alt12_matched;
                }
            }
            // Rewinds to the keyword saved earlier, so the RESET test sees the same token the SET
            // test saw.
            alt12_restore:
            c.c.Restore();
            // For example, with "RESET (x)": SET fails on the first token, RESET matches the same
            // token and control goes back to parse "(x)". With "SET" followed by no valid value,
            // RESET is then tested against the SET token and fails.
            alt12_round2:
            if (!mλResetTried)
            {
                mλResetTried = true;
                if (c.c.Value?.MλMatch(Tokens._RESET, this) == true)
                {
                    this.MλMatched(c.c.Value);
                    goto alt12_value;
                }
                this.MλFailed(c.c.Value);
            }
            // Both keywords have been tried, so the keyword save is dropped and the cursor is
            // rewound to the start index.
            c.c.Rollback();
            alt12_endalt:
            c.c.Reset(mλPos);
            return default;
            // The keyword and the value were both found, so the position is passed up and the node
            // is built.
            alt12_matched:
            c.c.SyncParent();
            return CreateSetResetExpression(mλSetM1Tk, mλValueM2);
        }
        /// <summary>
        /// Matches USING INDEX followed by a Name for the index; all three parts are required.
        /// </summary>
        protected virtual PgUsingIndex UsingIndex(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var mλPos = 0;
            if (s.MλAlloc(ref c))
            {
                mλPos = c.c.RootIndex;
                alt13:
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(Tokens._USING, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt13_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλUsingM1Tk = c.c.Value;
                    if (!c.c.MoveNext()) goto alt13_endalt;
                    if (c.c.Value?.MλMatch(Tokens._INDEX, this) != true)
                    {
                        this.MλFailed(c.c.Value);
                        goto alt13_endalt;
                    }
                    this.MλMatched(c.c.Value);
                    var mλIndexM2Tk = c.c.Value;
                    c.c.Save();
                    var mλFr = c.c.CreateFragment();
                    var ro1 = this.Name(in mλFr);
                    if (ro1.MλIsFail())
                    {
                        c.c.Rollback();
                        goto alt13_endalt;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    var mλIndexNameM3 = ro1;
                    c.c.SyncParent();
                    return CreateUsingIndex(mλUsingM1Tk, mλIndexM2Tk, mλIndexNameM3);
                }
                alt13_endalt:;
            }
            c.c.Reset(mλPos);
            return default;
        }
        /// <summary>
        /// Matches ADD, an optional constraint name, a UniqueSpecification, a USING INDEX clause
        /// and zero or more constraint characteristics. The optional name is handled by
        /// backtracking: the first round requires a name. If any later required part fails, the
        /// parse is restored to the point after ADD and repeated once without a name.
        /// </summary>
        protected virtual PgAddTableConstraintUsingIndex AddTableConstraintUsingIndex(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Ensures the name is skipped at most once, so a second failure ends the rule.
            var mλNameSkipped = false;
            var mλPos = 0;
            Zenletia.Parsers.Coco.Token mλAddM1Tk = default;
            SqlConstraintNameDefinition mλi1 = default;
            SqlUniqueSpecification mλi2 = default;
            PgUsingIndex mλi3 = default;
            // Remains null when no characteristics match, and the Create call then gets a null
            // list.
            global::System.Collections.Generic.IList<ISqlConstraintCharacteristics> mλArray1 = default;
            if (!s.MλAlloc(ref c)) goto alt14_endalt;
            mλPos = c.c.RootIndex;
            if (!c.c.MoveNext()) goto alt14_endalt;
            if (c.c.Value?.MλMatch(Tokens._ADD, this) != true)
            {
                this.MλFailed(c.c.Value);
                goto alt14_endalt;
            }
            this.MλMatched(c.c.Value);
            mλAddM1Tk = c.c.Value;
            // The outer Save marks the point after ADD, which is where the no-name retry restarts;
            // the inner one belongs to the name's fragment.
            c.c.Save();
            c.c.Save();
            var mλFr = c.c.CreateFragment();
            var ro1 = this.ConstraintNameDefinition(in mλFr);
            if (ro1.MλIsFail())
            {
                c.c.Rollback();
                goto alt14_1_endalt;
            }
            c.c.Sync();
            c.c.Commit();
            mλi1 = ro1;
            // The retry without a name enters here, after the optional name, with mλi1 cleared.
            alt14_2:
            c.c.Save();
            var mλFr_1 = c.c.CreateFragment();
            var ro1_1 = this.UniqueSpecification(in mλFr_1);
            if (ro1_1.MλIsFail())
            {
                c.c.Rollback();
                goto alt14_1_endalt;
            }
            c.c.Sync();
            c.c.Commit();
            mλi2 = ro1_1;
            c.c.Save();
            var mλFr_2 = c.c.CreateFragment();
            var ro1_2 = this.UsingIndex(in mλFr_2);
            if (ro1_2.MλIsFail())
            {
                c.c.Rollback();
                goto alt14_1_endalt;
            }
            c.c.Sync();
            c.c.Commit();
            mλi3 = ro1_2;
            // Records how many characteristics are bound so far; the count is 0 while the list is
            // null.
            var mλBounds1 = mλArray1 == null ? 0 : mλArray1.Count;
            // Reads characteristics until one fails to parse; only the failed attempt is rolled
            // back, and those already read are kept.
            while (true)
            {
                c.c.Save();
                var mλFr_3 = c.c.CreateFragment();
                var ro2 = this.ConstraintCharacteristics(in mλFr_3);
                if (ro2.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                // AddBinding may create the list, so it is passed by ref; the count is taken again
                // after each addition.
                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref mλArray1, ro2);
                mλBounds1 = mλArray1 == null ? 0 : mλArray1.Count;
            }
            // Cuts the list to the number of characteristics actually bound.
            global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(mλArray1, mλBounds1);
            c.c.SyncParent();
            return CreateAddTableConstraintUsingIndex(mλAddM1Tk, mλi1, mλi2, mλi3, mλArray1);
            // Reached when the name, UniqueSpecification or UsingIndex fails. On the first pass it
            // restores to just after ADD and retries without the name, for example when the first
            // token after ADD does not begin a constraint name.
            alt14_1_endalt:
            if (!mλNameSkipped)
            {
                mλNameSkipped = true;
                c.c.Restore();
                // Clears any name from the first round so it cannot end up in the result of the
                // retry.
                mλi1 = default;
                goto alt14_2;
            }
            // The attempt without a name also failed, so the save after ADD is dropped and the
            // rule rewinds and reports no match.
            c.c.Rollback();
            alt14_endalt:
            c.c.Reset(mλPos);
            return default;
        }
    }
}
