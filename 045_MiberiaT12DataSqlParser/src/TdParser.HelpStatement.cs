/*
 * Parses the body of a HELP statement once the caller has consumed the HELP token, which is passed
 * down and handed to each Create method. HelpStatement is an ordered choice: it tries each kind of
 * HELP target on a fresh child fragment and returns the first node that parses, or null when none
 * does. Each attempt follows the same cursor protocol: record RootIndex, Save, parse a child
 * fragment, then either Sync, Commit and SyncParent on success, or Rollback and Reset to the
 * recorded index. HelpSession, HelpView and HelpColumn are the leaf rules shown here, and
 * ExprOrNameAsterisk parses the items in a column list.
 */
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.Parser;  // for Tokens
using Miberia.AnsiSql.AST;      // for SqlName, SqlExpr, etc.
using Zenletia.Parsers.Coco;    // for Token
using System.Collections.Generic;
using Zenletia.Matchine.Runtime; // for PEG parsing runtime
using Zenletia.Matchine.Runtime.Collections; // for Fragment and other collection types. 

namespace Miberia.T12Data.Sql.Parser
{

    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        #region HelpStatement

        /// <summary>
        /// Returns the first alternative that parses, so order decides which node wins when two
        /// rules accept the same input. A rule placed earlier also shadows any later rule that
        /// accepts the same token run. A null result means no HELP form matched, and the cursor is
        /// rewound to where it started.
        /// </summary>
        private ISqlTopLevelStatement HelpStatement(Token help, in Fragment<Token> s)
        {
            // A single cursor is reused by every alternative; MλAlloc re-binds it to s before each
            // attempt.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;

            // MλAlloc returning false skips the attempt, and control falls through to the Reset
            // and the next alternative.
            if (s.MλAlloc(ref cursor))
            {
                // The root index recorded here is the rewind point for this alternative, whether
                // or not the sub-rule consumed tokens.
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The sub-rule gets its own fragment, so whatever it consumes is only folded back
                // into this cursor on the success path.
                TdHelpIndex index = this.HelpIndex(help, in fragment);
                // A failed sub-parse is detected by MλIsFail rather than by a plain null test,
                // which keeps one failure convention across all result types.
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpIndex>(index))
                {
                    // Sync, Commit, SyncParent is the success sequence: it adopts the child's
                    // position, drops the saved point and pushes the new position to the caller's
                    // fragment. Returning before SyncParent would leave the caller unaware of the
                    // consumed tokens.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return index;
                }
                // Rollback discards the saved point taken before the failed attempt.
                cursor.c.Rollback();
            }
            // Reset must run before the next alternative, or that alternative would start where
            // the failed one stopped.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The hash-index form is tried only after the plain index form has failed on the
                // same tokens.
                TdHelpHashIndex hashIndex = this.HelpHashIndex(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpHashIndex>(hashIndex))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return hashIndex;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpJoinIndex joinIndex = this.HelpJoinIndex(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpJoinIndex>(joinIndex))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return joinIndex;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The statistics rule returns a base type, so any of its concrete variants is
                // returned unchanged as the statement.
                TdHelpStatisticsBase statistics = this.HelpStatisticsBase(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpStatisticsBase>(statistics))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return statistics;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpConstraint constraint = this.HelpConstraint(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpConstraint>(constraint))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return constraint;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The plain table form is tried before the error-table and volatile-table forms;
                // if it accepts their input first, they are never reached.
                TdHelpTable table = this.HelpTable(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpTable>(table))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return table;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpErrorTable errorTable = this.HelpErrorTable(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpErrorTable>(errorTable))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return errorTable;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpVolatileTable volatileTable = this.HelpVolatileTable(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpVolatileTable>(volatileTable))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return volatileTable;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // HelpColumn has its own internal alternatives and may return a node with no FROM
                // part, so it succeeds on any input that starts with COLUMN and a valid item list.
                TdHelpColumn column = this.HelpColumn(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpColumn>(column))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return column;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpDatabase database = this.HelpDatabase(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpDatabase>(database))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return database;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpUser user = this.HelpUser(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpUser>(user))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return user;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // Trigger, view and session rules return the interface type, so the fail test is
                // made on ISqlTopLevelStatement.
                ISqlTopLevelStatement trigger = this.HelpTrigger(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlTopLevelStatement>(trigger))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return trigger;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdHelpMacro macro = this.HelpMacro(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdHelpMacro>(macro))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return macro;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                ISqlTopLevelStatement view = this.HelpView(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlTopLevelStatement>(view))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return view;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                ISqlTopLevelStatement session = this.HelpSession(help, in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlTopLevelStatement>(session))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return session;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            // Reached only after every alternative has failed and been rewound.
            return null;
        }
        #endregion
        #region HelpSession

        /// <summary>
        /// Matches a lone SESSION keyword token; nothing after it is consumed here.
        /// </summary>
        protected virtual ISqlTopLevelStatement HelpSession(Token help, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null check protects MλMatch when the cursor has moved onto an empty
                    // slot.
                    bool isSession = !(cursor.c.Value is null)
                        && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SESSION, this, default(Matcher.RObjectType));
                    if (isSession)
                    {
                        // Matched and failed tokens are reported to the parser through MλMatched
                        // and MλFailed on every keyword test, in both branches.
                        this.MλMatched(cursor.c.Value);
                        Token session = cursor.c.Value;
                        // No Save was taken in this rule, so success only needs SyncParent to
                        // publish the one consumed token.
                        cursor.c.SyncParent();
                        return CreateHelpSession(help, session);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            // On any failure the cursor returns to the recorded index before null is returned.
            cursor.c.Reset(start);
            return null;
        }
        #endregion
        #region HelpView

        /// <summary>
        /// Matches VIEW followed by a name, for example "VIEW db.v". The keyword alone is not
        /// enough: if Name fails, the whole rule fails.
        /// </summary>
        protected virtual ISqlTopLevelStatement HelpView(Token help, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isView = !(cursor.c.Value is null)
                        && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._VIEW, this, default(Matcher.RObjectType));
                    if (isView)
                    {
                        this.MλMatched(cursor.c.Value);
                        Token view = cursor.c.Value;
                        // Save is taken after the keyword, so the Rollback below only undoes the
                        // name attempt; the Reset after it then undoes the keyword too.
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlName name = this.Name(ref fragment);
                        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The VIEW token is passed alongside the name so the node keeps the
                            // keyword token itself.
                            return CreateHelpView(help, view, name);
                        }
                        cursor.c.Rollback();
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        #endregion
        #region HelpColumn

        /// <summary>
        /// Has two alternatives. The first is COLUMN * followed by a FROM part. The second is
        /// COLUMN, a comma-separated item list, and an optional FROM part. For "COLUMN * FROM t"
        /// the first alternative succeeds. For "COLUMN a, b FROM t" the first alternative fails at
        /// "a", the cursor is reset, and the second yields items [a, b] and commas [","].
        /// </summary>
        protected virtual TdHelpColumn HelpColumn(Token help, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Fragment<Token> fragment;

            // These locals belong to the first alternative only; the second declares its own.
            Token columnKeyword = null;
            IList<Token> asterisks = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isColumn = !(cursor.c.Value is null)
                        && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._COLUMN, this, default(Matcher.RObjectType));
                    if (!isColumn)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        columnKeyword = cursor.c.Value;
                        // The token after COLUMN must be TIMES; any other token ends this
                        // alternative, and the Reset below rewinds past COLUMN.
                        if (cursor.c.MoveNext())
                        {
                            bool isAsterisk = !(cursor.c.Value is null)
                                && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._TIMES, this, default(Matcher.RObjectType));
                            if (!isAsterisk)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                // AddBinding collects the asterisk into a list, which
                                // CreateQualifiedNameExpr turns into a name expression with a null
                                // second argument.
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref asterisks, cursor.c.Value);
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // In this alternative the FROM part is required: if it fails,
                                // Rollback and Reset discard the asterisk and the keyword.
                                TdFromHelpTable helpTable = this.FromHelpTable(in fragment);
                                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdFromHelpTable>(helpTable))
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateHelpColumn(help, columnKeyword, CreateQualifiedNameExpr(asterisks, null), helpTable);
                                }
                                cursor.c.Rollback();
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);

            // Locals for the second alternative. fromTable stays null unless the FROM part parses.
            Token column = null;
            IList<TdExprOrNameAsterisk> items = null;
            IList<Token> commas = null;
            TdFromHelpTable fromTable = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // With no token left, or with a first token other than COLUMN, the rule fails and
                // rewinds at once.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                bool isColumn = !(cursor.c.Value is null)
                    && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._COLUMN, this, default(Matcher.RObjectType));
                if (!isColumn)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                column = cursor.c.Value;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Seq parses one or more ExprOrNameAsterisk items separated by COMMA tokens,
                // filling items and commas. The bounds 1 and int.MaxValue make an empty list a
                // failure, so "COLUMN FROM t" returns null.
                if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<TdExprOrNameAsterisk, TdParser>(this, ref fragment, new SequenceElementParser<TdExprOrNameAsterisk, TdParser>((p, s2) => p.ExprOrNameAsterisk(in s2)), Tokens._COMMA, ref items, ref commas, false, 1, int.MaxValue)))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                // The item list is committed before FROM is tried, so a failed FROM attempt cannot
                // take back the parsed list.
                cursor.c.Sync();
                cursor.c.Commit();
                // Two saved points are pushed: the inner one is consumed by the Commit or Rollback
                // around FROM, and the outer one remains for the Restore below.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The FROM part is optional here. On success it is attached, and on failure the
                // statement is still built from the list alone.
                TdFromHelpTable parsed = this.FromHelpTable(in fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdFromHelpTable>(parsed))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    fromTable = parsed;
                    cursor.c.SyncParent();
                    return CreateHelpColumn(help, column, items, commas, fromTable);
                }
                // Rollback drops only the inner saved point taken just before the FROM attempt.
                cursor.c.Rollback();
            }

            // Restore returns the cursor to the point after the item list, and SyncParent reports
            // that position, so the caller sees the list consumed but not the failed FROM tokens.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateHelpColumn(help, column, items, commas, fromTable);
        }
        #endregion
        #region ExprOrNameAsterisk
        /// <summary>
        /// Parses one item of a HELP COLUMN list, trying the name-period-asterisk form before a
        /// general expression. Because the first success wins, input that both rules accept, such
        /// as "t.*" if Expression also took it, becomes a name-asterisk item.
        /// </summary>
        protected virtual TdExprOrNameAsterisk ExprOrNameAsterisk(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // IdentifierPeriodAsterisk takes the fragment by ref, unlike the in parameters of
                // the HELP rules, and its result is wrapped by CreateNameAsterisk.
                SqlIdentifierPeriodAsterisk nameAsterisk = this.IdentifierPeriodAsterisk(ref fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlIdentifierPeriodAsterisk>(nameAsterisk))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateNameAsterisk(nameAsterisk);
                }
                cursor.c.Rollback();
            }
            // Rewinds so the expression attempt starts at the same token as the name-asterisk
            // attempt.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The expression form is the fallback; a successful parse is wrapped by CreateExpr
                // so both forms share the TdExprOrNameAsterisk result type.
                SqlExpr expression = this.Expression(ref fragment);
                if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(expression))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateExpr(expression);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);

            // Null signals to Seq that no item could be parsed at this position.
            return null;
        }
        #endregion
    }
}
