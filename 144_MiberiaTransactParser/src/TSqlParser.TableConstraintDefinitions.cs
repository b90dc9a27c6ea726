/*
 * Parses table-alteration clauses: dropping columns, periods and constraints, adding table
 * elements, and three table-constraint forms tried before the base parser's own rule. Each method
 * allocates a cursor over its token fragment, matches keywords one token at a time, and passes
 * sub-rules a child fragment created at the cursor, copying the child's progress back only when
 * the sub-rule succeeds. Optional parts use backtracking: a checkpoint is saved before each
 * optional element, and if a later required element fails, the method returns to that checkpoint
 * and retries without the optional part. Success ends with SyncParent and a Create call. Failure
 * resets the cursor to its root index and returns null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches an optional COLUMN keyword, an optional IfNotExists clause, and a
        /// comma-separated list of one or more names. Two nested retry loops fix the order of
        /// attempts: first with both optional parts as found, then without the IfNotExists part,
        /// then without COLUMN. For example, if COLUMN matched but the names then fail, the outer
        /// loop returns to before COLUMN, and that token becomes the first candidate for the name
        /// list.
        /// </summary>
        protected override SqlDropColumnDefinition DropColumnDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            Token columnToken = null;
            SqlIfNotExists ifNotExists = null;
            IList<SqlName> names = null;
            IList<Token> commas = null;

            // With no cursor over the fragment, the rule fails at once, before any checkpoint
            // exists.
            if (!s.MλAlloc(ref c1))
                return null;

            // Kept so that every failure path can put the cursor back where this rule started,
            // consuming no tokens.
            var indx = c1.c.RootIndex;
            bool columnSkipped;

            // Checkpoint before COLUMN; the outer loop restores to it when the names cannot be
            // parsed after a matched COLUMN.
            c1.c.Save();
            // At the end of input, COLUMN counts as skipped, and the name list then fails on its
            // own.
            if (!c1.c.MoveNext())
            {
                columnSkipped = true;
            }
            else if (c1.c.Value is not null && c1.c.Value.MλMatch<RObjectType>(AnsiTokens._COLUMN, this, default(RObjectType)))
            {
                columnSkipped = false;
                this.MλMatched(c1.c.Value);
                columnToken = c1.c.Value;
            }
            else
            {
                // A token other than COLUMN is reported as a failed match, and the cursor goes
                // back so that token can start the name list.
                this.MλFailed(c1.c.Value);
                c1.c.Restore();
                columnSkipped = true;
            }

            // Runs at most twice: once with COLUMN as matched, and once more with it dropped,
            // unless it was already skipped.
            while (true)
            {
                bool ifNotExistsSkipped = false;

                // Two checkpoints: the inner one is used up by the IfNotExists attempt, and the
                // outer one stays so the inner loop can return to the position before IfNotExists.
                c1.c.Save();
                c1.c.Save();
                // Sub-rules read from a child fragment created at the cursor; their progress
                // reaches this cursor only through Sync on success.
                Fragment<Token> fragment2 = c1.c.CreateFragment();
                var parsedIfNotExists = IfNotExists(fragment2);
                if (parsedIfNotExists.MλIsFail())
                {
                    // On failure, the attempt's checkpoint is dropped and the cursor is restored
                    // to the remaining one, just before the optional clause.
                    c1.c.Rollback();
                    ifNotExistsSkipped = true;
                    c1.c.Restore();
                    ifNotExists = null;
                }
                else
                {
                    // On success, the child's position is copied here and the attempt's checkpoint
                    // is committed; the outer checkpoint remains for a later retry.
                    c1.c.Sync();
                    c1.c.Commit();
                    ifNotExists = parsedIfNotExists;
                }

                // Runs at most twice: with the parsed IfNotExists, and, if the names then fail,
                // once more from before it.
                while (true)
                {
                    c1.c.Save();
                    fragment2 = c1.c.CreateFragment();
                    // At least one name, commas between, no upper bound; for instance, "a, b"
                    // gives two entries in names and one in commas.
                    if (!base.Seq<SqlName, TSqlParser>(this, fragment2,
                        (TSqlParser p, Fragment<Token> s2) => p.Name(s2, PeriodValidation),
                        AnsiTokens._COMMA, ref names, ref commas, false, 1, int.MaxValue).MλIsFail())
                    {
                        c1.c.Sync();
                        c1.c.Commit();

                        // Hands this cursor's position to the caller's fragment so the caller
                        // continues after the last name.
                        c1.c.SyncParent();
                        return CreateDropColumnDefinition(columnToken, ifNotExists, names, commas);
                    }
                    c1.c.Rollback();

                    // With IfNotExists already absent there is nothing left to drop at this level,
                    // so control moves to the COLUMN retry.
                    if (ifNotExistsSkipped)
                        break;

                    ifNotExistsSkipped = true;
                    c1.c.Restore();
                    ifNotExists = null;
                }

                // Drops the checkpoint taken before the IfNotExists attempt.
                c1.c.Rollback();

                if (columnSkipped)
                    break;

                // Back to before COLUMN, so that token is offered to the name list instead.
                c1.c.Restore();
                columnSkipped = true;
                columnToken = null;
            }

            // Pops the COLUMN checkpoint and returns the cursor to the rule's start.
            c1.c.Rollback();
            c1.c.Reset(indx);
            return null;
        }

        /// <summary>
        /// Succeeds only when a period specification parses at this point; the drop definition is
        /// built from it with null as the second argument.
        /// </summary>
        protected override SqlDropTablePeriodDefinition DropTablePeriodDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            int indx = 0;

            if (s.MλAlloc(ref c1))
            {
                indx = c1.c.RootIndex;

                c1.c.Save();
                Fragment<Token> fragment2 = c1.c.CreateFragment();
                SqlPeriodSpecification periodSpecification = PeriodSpecification(fragment2);
                // A failed specification drops its checkpoint and falls through to the reset and
                // null.
                if (periodSpecification.MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();

                    c1.c.SyncParent();
                    return CreateDropTablePeriodDefinition(periodSpecification, null);
                }
            }

            c1.c.Reset(indx);
            return null;
        }

        /// <summary>
        /// Unlike the column variant, CONSTRAINT is required here, so a missing or different first
        /// token fails at once. After it come an optional IfNotExists clause, one or more
        /// comma-separated names parsed by Name without a period validation argument, and an
        /// optional WithIndexOption.
        /// </summary>
        protected override SqlDropTableConstraintDefinition DropTableConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            Token constraintToken = null;
            SqlIfNotExists ifNotExists = null;
            IList<SqlName> names = null;
            IList<Token> commas = null;
            TSqlWithIndexOption withIndexOption = null;

            if (!s.MλAlloc(ref c1))
                return null;

            var indx = c1.c.RootIndex;

            // At the end of input there is no token to report, so the rule just resets and returns
            // null.
            if (c1.c.MoveNext())
            {
                if (c1.c.Value is not null && c1.c.Value.MλMatch<RObjectType>(AnsiTokens._CONSTRAINT, this, default(RObjectType)))
                {
                    this.MλMatched(c1.c.Value);
                    constraintToken = c1.c.Value;

                    bool ifNotExistsSkipped = false;

                    // Same two-checkpoint pattern as for columns: the outer checkpoint lets the
                    // retry loop return to before IfNotExists.
                    c1.c.Save();
                    c1.c.Save();
                    Fragment<Token> fragment2 = c1.c.CreateFragment();
                    var parsedIfNotExists = IfNotExists(fragment2);
                    if (parsedIfNotExists.MλIsFail())
                    {
                        c1.c.Rollback();
                        ifNotExistsSkipped = true;
                        c1.c.Restore();
                        ifNotExists = null;
                    }
                    else
                    {
                        c1.c.Sync();
                        c1.c.Commit();
                        ifNotExists = parsedIfNotExists;
                    }

                    // At most two passes; only the IfNotExists choice is retried, since CONSTRAINT
                    // has no alternative.
                    while (true)
                    {
                        c1.c.Save();
                        fragment2 = c1.c.CreateFragment();
                        if (!base.Seq<SqlName, TSqlParser>(this, fragment2,
                            (TSqlParser p, Fragment<Token> s2) => p.Name(s2),
                            AnsiTokens._COMMA, ref names, ref commas, false, 1, int.MaxValue).MλIsFail())
                        {
                            c1.c.Sync();
                            c1.c.Commit();

                            // WithIndexOption is trailing and optional: its failure never rejects
                            // the definition, it only leaves withIndexOption null and the cursor
                            // just after the names.
                            c1.c.Save();
                            c1.c.Save();
                            fragment2 = c1.c.CreateFragment();
                            var parsedWithIndexOption = WithIndexOption(fragment2);
                            if (parsedWithIndexOption.MλIsFail())
                            {
                                c1.c.Rollback();
                                c1.c.Restore();
                                withIndexOption = null;
                            }
                            else
                            {
                                c1.c.Sync();
                                c1.c.Commit();
                                withIndexOption = parsedWithIndexOption;
                            }

                            c1.c.SyncParent();
                            return CreateDropTableConstraintDefinition(constraintToken, ifNotExists, names, commas, withIndexOption);
                        }
                        c1.c.Rollback();

                        if (ifNotExistsSkipped)
                            break;

                        ifNotExistsSkipped = true;
                        c1.c.Restore();
                        ifNotExists = null;
                    }

                    // Drops the checkpoint taken before IfNotExists, then falls through to the
                    // reset to the rule's start.
                    c1.c.Rollback();
                }
                else
                {
                    // A first token other than CONSTRAINT is reported, and the rule returns null
                    // with no checkpoint to undo.
                    this.MλFailed(c1.c.Value);
                }
            }

            c1.c.Reset(indx);
            return null;
        }

        /// <summary>
        /// Parses an optional WithCheckNoCheck prefix, a required ADD, an optional COLUMN, and one
        /// or more comma-separated AddColumnElement items. Backtracking goes innermost first: drop
        /// COLUMN, then drop the prefix and match ADD again from the saved position.
        /// </summary>
        protected override SqlAddTableElement AddTableElementDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            TSqlWithCheckNoCheck withCheckNoCheck = null;
            Token addToken = null;
            Token columnToken = null;
            IList<SqlAddColumnElement> elements = null;
            IList<Token> commas = null;

            if (!s.MλAlloc(ref c1))
                return null;

            var indx = c1.c.RootIndex;
            // Set only when the prefix did not parse; while false, the outer loop allows one retry
            // without the prefix.
            bool withCheckSkipped = false;

            // The outer of these two checkpoints marks the position before the prefix and is what
            // the outer loop restores to.
            c1.c.Save();
            c1.c.Save();
            Fragment<Token> fragment2 = c1.c.CreateFragment();
            var parsedWithCheckNoCheck = WithCheckNoCheck(fragment2);
            if (parsedWithCheckNoCheck.MλIsFail())
            {
                c1.c.Rollback();
                withCheckSkipped = true;
                c1.c.Restore();
                withCheckNoCheck = null;
            }
            else
            {
                c1.c.Sync();
                c1.c.Commit();
                withCheckNoCheck = parsedWithCheckNoCheck;
            }

            // At most two passes. On the second, ADD is matched again from before the prefix, so a
            // prefix that parsed but led to a failure is treated as absent.
            while (true)
            {
                if (c1.c.MoveNext())
                {
                    if (c1.c.Value is not null && c1.c.Value.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType)))
                    {
                        this.MλMatched(c1.c.Value);
                        addToken = c1.c.Value;

                        bool columnSkipped;

                        // Checkpoint before COLUMN; if the element list fails after a matched
                        // COLUMN, the cursor returns here and the list is retried starting at that
                        // token.
                        c1.c.Save();
                        if (!c1.c.MoveNext())
                        {
                            columnSkipped = true;
                        }
                        else if (c1.c.Value is not null && c1.c.Value.MλMatch<RObjectType>(AnsiTokens._COLUMN, this, default(RObjectType)))
                        {
                            columnSkipped = false;
                            this.MλMatched(c1.c.Value);
                            columnToken = c1.c.Value;
                        }
                        else
                        {
                            this.MλFailed(c1.c.Value);
                            c1.c.Restore();
                            columnSkipped = true;
                            columnToken = null;
                        }

                        while (true)
                        {
                            c1.c.Save();
                            fragment2 = c1.c.CreateFragment();
                            // Each element comes from AddColumnElement and at least one is
                            // required; two elements give two entries in elements and one in
                            // commas.
                            if (!base.Seq<SqlAddColumnElement, TSqlParser>(this, fragment2,
                                (TSqlParser p, Fragment<Token> s2) => p.AddColumnElement(s2),
                                AnsiTokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue).MλIsFail())
                            {
                                c1.c.Sync();
                                c1.c.Commit();

                                c1.c.SyncParent();
                                // The prefix, ADD and COLUMN tokens are passed as parsed; each of
                                // withCheckNoCheck and columnToken is null when its part was
                                // skipped.
                                return CreateAddTableElementDefinition(withCheckNoCheck, addToken, columnToken, elements, commas);
                            }
                            c1.c.Rollback();

                            if (columnSkipped)
                                break;

                            c1.c.Restore();
                            columnSkipped = true;
                            columnToken = null;
                        }

                        // Drops the COLUMN checkpoint; the ADD token stays consumed until the
                        // outer loop restores.
                        c1.c.Rollback();
                    }
                    else
                    {
                        // A token other than ADD is reported; the loop then either retries without
                        // the prefix or ends.
                        this.MλFailed(c1.c.Value);
                    }
                }

                // With the prefix absent or already dropped, there is nothing else to try.
                if (withCheckSkipped)
                    break;

                withCheckSkipped = true;
                c1.c.Restore();
                withCheckNoCheck = null;
            }

            // Pops the checkpoint taken before the prefix and resets to the rule's start.
            c1.c.Rollback();
            c1.c.Reset(indx);
            return null;
        }

        /// <summary>
        /// Tries three alternatives in fixed order, each with a fresh cursor over the same
        /// fragment: default constraint, connection constraint, unique index constraint. The first
        /// that parses is returned, so input matching more than one gets the earlier form; if none
        /// match, the base parser's table-constraint rule decides.
        /// </summary>
        protected override SqlTableConstraint TableConstraint(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            int indx = 0;
            Fragment<Token> fragment2;

            if (s.MλAlloc(ref c1))
            {
                indx = c1.c.RootIndex;

                c1.c.Save();
                fragment2 = c1.c.CreateFragment();
                TSqlDefaultConstraintDefinition defaultConstraint = DefaultConstraintDefinition(fragment2);
                if (defaultConstraint.MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    c1.c.SyncParent();
                    return defaultConstraint;
                }
            }
            // Resets after a failed attempt so the next alternative starts from the same token as
            // the first.
            c1.c.Reset(indx);

            if (s.MλAlloc(ref c1))
            {
                indx = c1.c.RootIndex;

                c1.c.Save();
                fragment2 = c1.c.CreateFragment();
                TSqlConnectionConstraint connectionConstraint = ConnectionConstraintDefinition(fragment2);
                if (connectionConstraint.MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    c1.c.SyncParent();
                    return connectionConstraint;
                }
            }
            c1.c.Reset(indx);

            if (s.MλAlloc(ref c1))
            {
                indx = c1.c.RootIndex;

                c1.c.Save();
                fragment2 = c1.c.CreateFragment();
                TSqlUniqueIndexConstraintDefinition uniqueIndexConstraint = UniqueIndexConstraintDefinition(fragment2);
                if (uniqueIndexConstraint.MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();
                    c1.c.SyncParent();
                    return uniqueIndexConstraint;
                }
            }
            c1.c.Reset(indx);

            // Fallback for constraints that none of the alternatives above recognize.
            return base.TableConstraint(in s);
        }

        /// <summary>
        /// Parses CONNECTION, a parenthesized comma-separated list of connection clauses, and an
        /// optional update/delete rule. Each required token that is missing or different resets the
        /// cursor and returns null.
        /// </summary>
        protected virtual TSqlConnectionConstraint ConnectionConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            Token connectionToken = null;
            Token leftParenthesis = null;
            IList<TSqlConnectionClause> clauses = null;
            IList<Token> commas = null;
            Token rightParenthesis = null;
            SqlUpdateDeleteRule updateDeleteRule = null;

            if (!s.MλAlloc(ref c1))
                return null;

            var indx = c1.c.RootIndex;

            // At the end of input before CONNECTION, nothing is reported; the rule just resets.
            if (!c1.c.MoveNext())
            {
                c1.c.Reset(indx);
                return null;
            }
            if (c1.c.Value is null || !c1.c.Value.MλMatch<RObjectType>(AnsiTokens._CONNECTION, this, default(RObjectType)))
            {
                this.MλFailed(c1.c.Value);
                c1.c.Reset(indx);
                return null;
            }
            this.MλMatched(c1.c.Value);
            connectionToken = c1.c.Value;

            if (!c1.c.MoveNext())
            {
                c1.c.Reset(indx);
                return null;
            }
            // The opening parenthesis must follow CONNECTION directly.
            if (c1.c.Value is null || !c1.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
            {
                this.MλFailed(c1.c.Value);
                c1.c.Reset(indx);
                return null;
            }
            this.MλMatched(c1.c.Value);
            leftParenthesis = c1.c.Value;

            c1.c.Save();
            Fragment<Token> fragment2 = c1.c.CreateFragment();
            // Minimum 1 clause: an empty pair of parentheses is not accepted, like the name
            // lists above, which need at least one.
            if (base.Seq<TSqlConnectionClause, TSqlParser>(this, fragment2,
                (TSqlParser p, Fragment<Token> s2) => p.ConnectionClause(s2),
                AnsiTokens._COMMA, ref clauses, ref commas, false, 1, int.MaxValue).MλIsFail())
            {
                // Drops the clause-list checkpoint before resetting to the rule's start.
                c1.c.Rollback();
                c1.c.Reset(indx);
                return null;
            }
            c1.c.Sync();
            c1.c.Commit();

            // The closing parenthesis must follow the last clause directly; a trailing comma or
            // any other token fails the constraint.
            if (!c1.c.MoveNext())
            {
                c1.c.Reset(indx);
                return null;
            }
            if (c1.c.Value is null || !c1.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
            {
                this.MλFailed(c1.c.Value);
                c1.c.Reset(indx);
                return null;
            }
            this.MλMatched(c1.c.Value);
            rightParenthesis = c1.c.Value;

            // Trailing optional rule using the two-checkpoint pattern, so its failure leaves the
            // cursor just after the closing parenthesis.
            c1.c.Save();
            c1.c.Save();
            fragment2 = c1.c.CreateFragment();
            var parsedRule = UpdateDeleteRule(fragment2);
            if (parsedRule.MλIsFail())
            {
                c1.c.Rollback();
                c1.c.Restore();
                updateDeleteRule = null;
            }
            else
            {
                c1.c.Sync();
                c1.c.Commit();
                updateDeleteRule = parsedRule;
            }

            c1.c.SyncParent();
            return CreateConnectionConstraint(connectionToken, leftParenthesis, clauses, commas, rightParenthesis, updateDeleteRule);
        }

        /// <summary>
        /// Parses one "name TO name" pair. A missing TO or second name sends the cursor back to the
        /// rule's start, discarding the first name as well.
        /// </summary>
        protected virtual TSqlConnectionClause ConnectionClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            int indx = 0;

            if (s.MλAlloc(ref c1))
            {
                indx = c1.c.RootIndex;

                c1.c.Save();
                Fragment<Token> fragment2 = c1.c.CreateFragment();
                SqlName fromName = Name(fragment2);
                if (fromName.MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();

                    // If the input ends after the first name, or the next token is not TO, the
                    // clause fails.
                    if (c1.c.MoveNext())
                    {
                        if (c1.c.Value is null || !c1.c.Value.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType)))
                        {
                            this.MλFailed(c1.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c1.c.Value);
                            Token toToken = c1.c.Value;

                            c1.c.Save();
                            fragment2 = c1.c.CreateFragment();
                            SqlName toName = Name(fragment2);
                            if (toName.MλIsFail())
                            {
                                c1.c.Rollback();
                            }
                            else
                            {
                                c1.c.Sync();
                                c1.c.Commit();

                                c1.c.SyncParent();
                                return CreateConnectionClause(fromName, toToken, toName);
                            }
                        }
                    }
                }
            }

            c1.c.Reset(indx);
            return null;
        }

        /// <summary>
        /// Parses a default clause, then FOR and a column name; same shape as a connection clause,
        /// with DefaultClause in place of the first name.
        /// </summary>
        protected virtual TSqlDefaultConstraintDefinition DefaultConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c1 = default;
            int indx = 0;

            if (s.MλAlloc(ref c1))
            {
                indx = c1.c.RootIndex;

                c1.c.Save();
                Fragment<Token> fragment2 = c1.c.CreateFragment();
                SqlDefaultClause defaultClause = DefaultClause(fragment2);
                if (defaultClause.MλIsFail())
                {
                    c1.c.Rollback();
                }
                else
                {
                    c1.c.Sync();
                    c1.c.Commit();

                    // FOR and the column name are both required, so a default clause alone does
                    // not form this constraint and TableConstraint moves on to the next
                    // alternative.
                    if (c1.c.MoveNext())
                    {
                        if (c1.c.Value is null || !c1.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
                        {
                            this.MλFailed(c1.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c1.c.Value);
                            Token forToken = c1.c.Value;

                            c1.c.Save();
                            fragment2 = c1.c.CreateFragment();
                            SqlName columnName = Name(fragment2);
                            if (columnName.MλIsFail())
                            {
                                c1.c.Rollback();
                            }
                            else
                            {
                                c1.c.Sync();
                                c1.c.Commit();

                                c1.c.SyncParent();
                                // The result holds the default clause, the FOR token and the
                                // column name, in input order.
                                return CreateDefaultConstraintDefinition(defaultClause, forToken, columnName);
                            }
                        }
                    }
                }
            }

            c1.c.Reset(indx);
            return null;
        }
    }
}
