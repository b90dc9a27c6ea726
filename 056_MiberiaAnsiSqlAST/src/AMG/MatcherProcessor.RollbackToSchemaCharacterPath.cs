/*
 * Matches parsed SQL syntax-tree nodes for rollback, routine body, routine invocation, routine
 * spec, savepoint and schema character path constructs against patterns built from per-property
 * sub-matchers. Each nested matcher first tests the runtime type of the compound. It then checks
 * that node's properties in a fixed order, delegating to the IMatcher, OptionMatcher or
 * ISeqMatcher it was given. Match returns one combined result and stops at the first failing
 * property. MultiMatchCompound lazily enumerates every way the properties can match, passing the
 * running result from one property into the next, and GenerateMatchinePattern writes a textual
 * form of the same pattern with each sub-matcher's text nested in property order.
 */
#region Imports

using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#endregion
namespace Miberia.AnsiSql.AST.AMG
{
    using global::Miberia.AnsiSql.AST;
    public abstract partial class MatcherProcessor
        : BaseMatcherProcessor
    {
        public partial class SqlRollbackMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every successful match of a SqlRollback as a lazy iterator, so the type
            /// test and the sub-matcher calls run only when the caller enumerates. A compound of
            /// any other type yields an empty sequence rather than a failure result. Results come
            /// depth first: for each way WorkOrTransaction matches, every way Options then matches
            /// from that state is yielded before the next WorkOrTransaction alternative is tried.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                // r holds the accumulated match state; it starts as the caller's currBs and is
                // replaced by each step, so each property is matched on top of the state the
                // previous one produced.
                IMatchResult r = currBs;
                if (compound is SqlRollback)
                {
                    SqlRollback _ = ((SqlRollback)(compound));
                    IEnumerable<IMatchResult> steps1;
                    // An optional property matches only when presence agrees with the pattern. A
                    // present value with a specified sub-matcher delegates to that matcher,
                    // matching the value as an atom. An absent value with an unspecified pattern
                    // passes the state through unchanged. Either mismatch ends the sequence with
                    // no results.
                    if (_.WorkOrTransaction.HasValue && WorkOrTransactionPropMatcher.Specified)
                    {
                        steps1 = WorkOrTransactionPropMatcher.Matcher.MultiMatchAtom(_.WorkOrTransaction.Value, r, ctxt);
                    }
                    else if (!_.WorkOrTransaction.HasValue && !WorkOrTransactionPropMatcher.Specified)
                    {
                        // Wraps the unchanged state as a one-element sequence, so the loop below
                        // runs exactly once for an absent, unspecified property.
                        steps1 = MatchResult.SingleElementSequence(r);
                    }
                    else { yield break; }
                    foreach (IMatchResult step1 in steps1)
                    {
                        // Resetting r from step1 on each outer iteration matters because the inner
                        // loop left r holding its last step2; without this, the next
                        // WorkOrTransaction alternative would build on a state from the previous
                        // branch.
                        r = step1;
                        // Options goes through a sequence-style MultiMatch with 0 as its first
                        // argument, the same call form the sequence matchers below use; each
                        // alternative it produces is yielded as a complete match.
                        foreach (IMatchResult step2 in OptionsPropMatcher.MultiMatch(0, _.Options, r, ctxt))
                        {
                            r = step2;
                            yield return r;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern in property order, joining the property groups with &amp;. If the
            /// sub-matchers write A and B, the output is (SqlRollback _: ((@`_.WorkOrTransaction`
            /// :A)&amp;(@`_.Options` :B))), with each sub-pattern placed directly after its colon.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRollback _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WorkOrTransaction` :");
                WorkOrTransactionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlRoutineBodyDefinition nodes on an optional RoutineStart, which is itself a
        /// compound, followed by a required RoutineOptions compound.
        /// </summary>
        public class SqlRoutineBodyDefinitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects a RoutineStart at all; Matcher is applied
            /// to the RoutineStart value only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher RoutineStartPropMatcher;
            /// <summary>
            /// Applied to RoutineOptions on every match attempt, with no presence test, so the
            /// node's property is passed to it as it is.
            /// </summary>
            private IMatcher RoutineOptionsPropMatcher;
            /// <summary>
            /// Stores the sub-matchers used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern; the same instances serve every call on this matcher.
            /// </summary>
            public
                SqlRoutineBodyDefinitionMatcher(
                    OptionMatcher RoutineStartPropMatcher,
                    IMatcher RoutineOptionsPropMatcher)
            {
                this.RoutineStartPropMatcher = RoutineStartPropMatcher;
                this.RoutineOptionsPropMatcher = RoutineOptionsPropMatcher;
            }
            /// <summary>
            /// Starts from a successful MatchResult and combines in each property's result in
            /// order. The first failing sub-result is returned as it is, not replaced by
            /// MatchResult.Fail, so its own contents reach the caller. Any compound that is not a
            /// SqlRoutineBodyDefinition returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlRoutineBodyDefinition)
                {
                    IMatchResult resultRoutineStart;
                    SqlRoutineBodyDefinition _compound = ((SqlRoutineBodyDefinition)(compound));
                    result = new MatchResult(true);
                    // Presence rule for the optional RoutineStart. A present value with a
                    // specified pattern delegates to the inner matcher, and both absent is a
                    // neutral success. Any mismatch fails, for example a RoutineStart present
                    // while the pattern leaves it unspecified.
                    if (_compound.RoutineStart.HasValue && RoutineStartPropMatcher.Specified)
                    {
                        resultRoutineStart = RoutineStartPropMatcher.Matcher.MatchCompound(_compound.RoutineStart.Value);
                    }
                    else if (!_compound.RoutineStart.HasValue && !RoutineStartPropMatcher.Specified)
                    {
                        resultRoutineStart = new MatchResult(true);
                    }
                    else
                    {
                        resultRoutineStart = MatchResult.Fail;
                    }
                    // Returning here means RoutineOptionsPropMatcher is never called when
                    // RoutineStart has already failed.
                    if (!resultRoutineStart.Success) return resultRoutineStart;
                    result = result.Combine(resultRoutineStart);
                    // The same local now holds the RoutineOptions result; the running combination
                    // is kept in result.
                    resultRoutineStart = RoutineOptionsPropMatcher.MatchCompound(_compound.RoutineOptions);
                    if (!resultRoutineStart.Success) return resultRoutineStart;
                    result = result.Combine(resultRoutineStart);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each yielded result has passed both RoutineStart and RoutineOptions. The count is
            /// the sum, over RoutineStart alternatives, of the RoutineOptions alternatives
            /// reachable from each. For example, two RoutineStart matches that allow three and zero
            /// RoutineOptions matches give three results in total.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlRoutineBodyDefinition)
                {
                    SqlRoutineBodyDefinition _ = ((SqlRoutineBodyDefinition)(compound));
                    IEnumerable<IMatchResult> steps1;
                    // Unlike the rollback matcher, a present RoutineStart is a compound and goes
                    // through MultiMatchCompound; a presence mismatch yields nothing.
                    if (_.RoutineStart.HasValue && RoutineStartPropMatcher.Specified)
                    {
                        steps1 = RoutineStartPropMatcher.Matcher.MultiMatchCompound(_.RoutineStart.Value, r, ctxt);
                    }
                    else if (!_.RoutineStart.HasValue && !RoutineStartPropMatcher.Specified)
                    {
                        steps1 = MatchResult.SingleElementSequence(r);
                    }
                    else { yield break; }
                    foreach (IMatchResult step1 in steps1)
                    {
                        // Restores this branch's state before trying RoutineOptions from this
                        // RoutineStart alternative.
                        r = step1;
                        foreach (IMatchResult step2 in RoutineOptionsPropMatcher.MultiMatchCompound(_.RoutineOptions, r, ctxt))
                        {
                            r = step2;
                            yield return r;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SqlRoutineBodyDefinition _: ((@`_.RoutineStart`
            /// :X)&amp;(@`_.RoutineOptions` :Y))), where X is whatever the OptionMatcher writes for
            /// itself, whether or not it is specified.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRoutineBodyDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoutineStart` :");
                RoutineStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RoutineOptions` :");
                RoutineOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlRoutineBodyDollarQuote nodes by their Statements sequence alone, using a
        /// sequence matcher typed over ISqlStatement.
        /// </summary>
        public class SqlRoutineBodyDollarQuoteMatcher
            : BaseTypeMatcher
        {
            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;
            public
                SqlRoutineBodyDollarQuoteMatcher(
                    ISeqMatcher<ISqlStatement> StatementsPropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                // The outcome is the sequence matcher's verdict on the whole Statements sequence,
                // combined onto an initial success; any other compound type fails.
                IMatchResult result;
                if (compound is SqlRoutineBodyDollarQuote)
                {
                    IMatchResult resultStatements;
                    SqlRoutineBodyDollarQuote _compound = ((SqlRoutineBodyDollarQuote)(compound));
                    result = new MatchResult(true);
                    // Called with 0 as its first argument, the same value MultiMatchCompound
                    // passes for this property.
                    resultStatements = StatementsPropMatcher.Match(0, _compound.Statements);
                    if (!resultStatements.Success) return resultStatements;
                    result = result.Combine(resultStatements);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// With a single property there is no nesting, so the number of results equals the
            /// number of alternatives the sequence matcher yields for Statements, in its order.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlRoutineBodyDollarQuote)
                {
                    SqlRoutineBodyDollarQuote _ = ((SqlRoutineBodyDollarQuote)(compound));
                    foreach (IMatchResult step1 in StatementsPropMatcher.MultiMatch(0, _.Statements, r, ctxt))
                    {
                        r = step1;
                        yield return r;
                    }
                }
            }
            /// <summary>
            /// Has one property group and no &amp;, giving (SqlRoutineBodyDollarQuote _:
            /// ((@`_.Statements` :S))) for a sequence pattern S.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRoutineBodyDollarQuote _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same shape as the dollar-quote matcher, but over the Literals sequence of SqlExpr items
        /// in a SqlRoutineBodyLiteral.
        /// </summary>
        public class SqlRoutineBodyLiteralMatcher
            : BaseTypeMatcher
        {
            private ISeqMatcher<SqlExpr> LiteralsPropMatcher;
            public
                SqlRoutineBodyLiteralMatcher(
                    ISeqMatcher<SqlExpr> LiteralsPropMatcher)
            {
                this.LiteralsPropMatcher = LiteralsPropMatcher;
            }
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                // Follows the same combine-or-return-failure pattern as the other Match methods,
                // with Literals as the only property checked.
                IMatchResult result;
                if (compound is SqlRoutineBodyLiteral)
                {
                    IMatchResult resultLiterals;
                    SqlRoutineBodyLiteral _compound = ((SqlRoutineBodyLiteral)(compound));
                    result = new MatchResult(true);
                    // A Literals sequence rejected by the sequence matcher returns that failure
                    // immediately.
                    resultLiterals = LiteralsPropMatcher.Match(0, _compound.Literals);
                    if (!resultLiterals.Success) return resultLiterals;
                    result = result.Combine(resultLiterals);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each Literals alternative as it is produced. A non-literal compound or a
            /// sequence with no match gives an empty enumeration.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlRoutineBodyLiteral)
                {
                    SqlRoutineBodyLiteral _ = ((SqlRoutineBodyLiteral)(compound));
                    foreach (IMatchResult step1 in LiteralsPropMatcher.MultiMatch(0, _.Literals, r, ctxt))
                    {
                        r = step1;
                        yield return r;
                    }
                }
            }
            /// <summary>
            /// Writes (SqlRoutineBodyLiteral _: ((@`_.Literals` :L))) with L supplied by the
            /// sequence matcher.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRoutineBodyLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literals` :");
                LiteralsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches on node type alone: SqlRoutineBodyStartAs has no property this matcher inspects,
        /// so its constructor takes no sub-matchers.
        /// </summary>
        public class SqlRoutineBodyStartAsMatcher
            : BaseTypeMatcher
        {
            public
                SqlRoutineBodyStartAsMatcher()
            {
            }
            /// <summary>
            /// Succeeds for any SqlRoutineBodyStartAs and fails for every other type; the success
            /// carries nothing beyond a new successful MatchResult.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlRoutineBodyStartAs)
                {
                    SqlRoutineBodyStartAs _compound = ((SqlRoutineBodyStartAs)(compound));
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields the incoming state once and unchanged for a SqlRoutineBodyStartAs, and
            /// nothing otherwise, so a match here adds nothing to the accumulated state.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlRoutineBodyStartAs)
                {
                    SqlRoutineBodyStartAs _ = ((SqlRoutineBodyStartAs)(compound));
                    yield return r;
                }
            }
            /// <summary>
            /// The pattern is just the type and its binder, (SqlRoutineBodyStartAs _), with no
            /// property section or colon.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRoutineBodyStartAs _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlRoutineInvocation on a required RoutineName followed by an optional
        /// ArgumentList. This reverses the order used by the rollback and routine-body matchers,
        /// where the optional property is checked first.
        /// </summary>
        public class SqlRoutineInvocationMatcher
            : BaseTypeMatcher
        {
            private IMatcher RoutineNamePropMatcher;
            /// <summary>
            /// Specified tells whether an ArgumentList is expected; Matcher is applied to a present
            /// ArgumentList as a compound.
            /// </summary>
            private OptionMatcher ArgumentListPropMatcher;
            public
                SqlRoutineInvocationMatcher(
                    IMatcher RoutineNamePropMatcher,
                    OptionMatcher ArgumentListPropMatcher)
            {
                this.RoutineNamePropMatcher = RoutineNamePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            /// <summary>
            /// Checks RoutineName first and returns its failure before the ArgumentList presence
            /// rule is applied. On success, the result combines the initial success, the
            /// RoutineName result and the ArgumentList result.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlRoutineInvocation)
                {
                    IMatchResult resultRoutineName;
                    SqlRoutineInvocation _compound = ((SqlRoutineInvocation)(compound));
                    result = new MatchResult(true);
                    resultRoutineName = RoutineNamePropMatcher.MatchCompound(_compound.RoutineName);
                    if (!resultRoutineName.Success) return resultRoutineName;
                    result = result.Combine(resultRoutineName);
                    // Reached only after RoutineName succeeds; the local named for RoutineName is
                    // reused here to hold the ArgumentList outcome.
                    if (_compound.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
                    {
                        resultRoutineName = ArgumentListPropMatcher.Matcher.MatchCompound(_compound.ArgumentList.Value);
                    }
                    else if (!_compound.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
                    {
                        resultRoutineName = new MatchResult(true);
                    }
                    else
                    {
                        resultRoutineName = MatchResult.Fail;
                    }
                    if (!resultRoutineName.Success) return resultRoutineName;
                    result = result.Combine(resultRoutineName);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// The ArgumentList presence test sits inside the loop over RoutineName alternatives,
            /// so each RoutineName match is extended by every ArgumentList match reached from it.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlRoutineInvocation)
                {
                    SqlRoutineInvocation _ = ((SqlRoutineInvocation)(compound));
                    foreach (IMatchResult step1 in RoutineNamePropMatcher.MultiMatchCompound(_.RoutineName, r, ctxt))
                    {
                        r = step1;
                        IEnumerable<IMatchResult> steps2;
                        // On a presence mismatch, break leaves the RoutineName loop and the
                        // iterator ends with no results. The test does not depend on the
                        // RoutineName step, so no later RoutineName alternative could have passed
                        // it either.
                        if (_.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
                        {
                            steps2 = ArgumentListPropMatcher.Matcher.MultiMatchCompound(_.ArgumentList.Value, r, ctxt);
                        }
                        else if (!_.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
                        {
                            // Passes the state from this RoutineName step through as the only
                            // ArgumentList step.
                            steps2 = MatchResult.SingleElementSequence(r);
                        }
                        else { break; }
                        foreach (IMatchResult step2 in steps2)
                        {
                            r = step2;
                            yield return r;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the RoutineName group before the ArgumentList group, matching the order in
            /// which both match methods test them.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRoutineInvocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoutineName` :");
                RoutineNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlRoutineSpec through its single ProcedureStatement compound.
        /// </summary>
        public class SqlRoutineSpecMatcher
            : BaseTypeMatcher
        {
            private IMatcher ProcedureStatementPropMatcher;
            public
                SqlRoutineSpecMatcher(
                    IMatcher ProcedureStatementPropMatcher)
            {
                this.ProcedureStatementPropMatcher = ProcedureStatementPropMatcher;
            }
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                // Succeeds only for a SqlRoutineSpec whose ProcedureStatement the sub-matcher
                // accepts; otherwise it returns the sub-matcher's failure or MatchResult.Fail for
                // a different type.
                IMatchResult result;
                if (compound is SqlRoutineSpec)
                {
                    IMatchResult resultProcedureStatement;
                    SqlRoutineSpec _compound = ((SqlRoutineSpec)(compound));
                    result = new MatchResult(true);
                    resultProcedureStatement = ProcedureStatementPropMatcher.MatchCompound(_compound.ProcedureStatement);
                    if (!resultProcedureStatement.Success) return resultProcedureStatement;
                    result = result.Combine(resultProcedureStatement);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each ProcedureStatement alternative is a complete match and is yielded as soon as
            /// the sub-matcher produces it.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlRoutineSpec)
                {
                    SqlRoutineSpec _ = ((SqlRoutineSpec)(compound));
                    foreach (IMatchResult step1 in ProcedureStatementPropMatcher.MultiMatchCompound(_.ProcedureStatement, r, ctxt))
                    {
                        r = step1;
                        yield return r;
                    }
                }
            }
            /// <summary>
            /// Writes (SqlRoutineSpec _: ((@`_.ProcedureStatement` :P))).
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRoutineSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProcedureStatement` :");
                ProcedureStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlSavepointClause on an optional Savepoint atom followed by a required
        /// SavePointSpecifier compound.
        /// </summary>
        public class SqlSavepointClauseMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Specified tells whether a Savepoint is expected; Matcher is applied to a present
            /// Savepoint as an atom, through MatchAtom or MultiMatchAtom, not as a compound.
            /// </summary>
            private OptionMatcher SavepointPropMatcher;
            private IMatcher SavePointSpecifierPropMatcher;
            public
                SqlSavepointClauseMatcher(
                    OptionMatcher SavepointPropMatcher,
                    IMatcher SavePointSpecifierPropMatcher)
            {
                this.SavepointPropMatcher = SavepointPropMatcher;
                this.SavePointSpecifierPropMatcher = SavePointSpecifierPropMatcher;
            }
            /// <summary>
            /// Applies the presence rule to Savepoint, then matches SavePointSpecifier. Each step's
            /// failure is returned directly, so a Savepoint mismatch means the specifier is never
            /// examined.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSavepointClause)
                {
                    IMatchResult resultSavepoint;
                    SqlSavepointClause _compound = ((SqlSavepointClause)(compound));
                    result = new MatchResult(true);
                    // Present with a specified pattern delegates, both absent succeeds, and a
                    // present Savepoint against an unspecified pattern, or the reverse, fails.
                    if (_compound.Savepoint.HasValue && SavepointPropMatcher.Specified)
                    {
                        resultSavepoint = SavepointPropMatcher.Matcher.MatchAtom(_compound.Savepoint.Value);
                    }
                    else if (!_compound.Savepoint.HasValue && !SavepointPropMatcher.Specified)
                    {
                        resultSavepoint = new MatchResult(true);
                    }
                    else
                    {
                        resultSavepoint = MatchResult.Fail;
                    }
                    if (!resultSavepoint.Success) return resultSavepoint;
                    result = result.Combine(resultSavepoint);
                    // The Savepoint local is reused for the specifier's result.
                    resultSavepoint = SavePointSpecifierPropMatcher.MatchCompound(_compound.SavePointSpecifier);
                    if (!resultSavepoint.Success) return resultSavepoint;
                    result = result.Combine(resultSavepoint);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Any presence mismatch on Savepoint ends the iterator before the specifier is tried.
            /// Otherwise, each Savepoint alternative is extended by every SavePointSpecifier
            /// alternative reachable from it.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlSavepointClause)
                {
                    SqlSavepointClause _ = ((SqlSavepointClause)(compound));
                    IEnumerable<IMatchResult> steps1;
                    if (_.Savepoint.HasValue && SavepointPropMatcher.Specified)
                    {
                        steps1 = SavepointPropMatcher.Matcher.MultiMatchAtom(_.Savepoint.Value, r, ctxt);
                    }
                    else if (!_.Savepoint.HasValue && !SavepointPropMatcher.Specified)
                    {
                        steps1 = MatchResult.SingleElementSequence(r);
                    }
                    else { yield break; }
                    foreach (IMatchResult step1 in steps1)
                    {
                        // Takes this Savepoint alternative's state as the starting point for the
                        // specifier.
                        r = step1;
                        foreach (IMatchResult step2 in SavePointSpecifierPropMatcher.MultiMatchCompound(_.SavePointSpecifier, r, ctxt))
                        {
                            r = step2;
                            yield return r;
                        }
                    }
                }
            }
            /// <summary>
            /// Uses the property names as the code spells them, _.Savepoint and
            /// _.SavePointSpecifier, joined by &amp;.
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSavepointClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Savepoint` :");
                SavepointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SavePointSpecifier` :");
                SavePointSpecifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlSavepointLevelIndication through NewOrOld, a required property matched as an
        /// atom, with no presence test.
        /// </summary>
        public class SqlSavepointLevelIndicationMatcher
            : BaseTypeMatcher
        {
            private IMatcher NewOrOldPropMatcher;
            public
                SqlSavepointLevelIndicationMatcher(
                    IMatcher NewOrOldPropMatcher)
            {
                this.NewOrOldPropMatcher = NewOrOldPropMatcher;
            }
            /// <summary>
            /// Uses MatchAtom rather than MatchCompound on NewOrOld; a rejected value returns that
            /// failure, and any other node type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSavepointLevelIndication)
                {
                    IMatchResult resultNewOrOld;
                    SqlSavepointLevelIndication _compound = ((SqlSavepointLevelIndication)(compound));
                    result = new MatchResult(true);
                    resultNewOrOld = NewOrOldPropMatcher.MatchAtom(_compound.NewOrOld);
                    if (!resultNewOrOld.Success) return resultNewOrOld;
                    result = result.Combine(resultNewOrOld);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each alternative MultiMatchAtom produces for NewOrOld, threaded from currBs.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlSavepointLevelIndication)
                {
                    SqlSavepointLevelIndication _ = ((SqlSavepointLevelIndication)(compound));
                    foreach (IMatchResult step1 in NewOrOldPropMatcher.MultiMatchAtom(_.NewOrOld, r, ctxt))
                    {
                        r = step1;
                        yield return r;
                    }
                }
            }
            /// <summary>
            /// Writes (SqlSavepointLevelIndication _: ((@`_.NewOrOld` :N))).
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSavepointLevelIndication _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NewOrOld` :");
                NewOrOldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlSavepointStatement through its required SavepointSpecifier compound; the
        /// property is spelled with a lower-case p here, unlike SavePointSpecifier in the clause
        /// matcher.
        /// </summary>
        public class SqlSavepointStatementMatcher
            : BaseTypeMatcher
        {
            private IMatcher SavepointSpecifierPropMatcher;
            public
                SqlSavepointStatementMatcher(
                    IMatcher SavepointSpecifierPropMatcher)
            {
                this.SavepointSpecifierPropMatcher = SavepointSpecifierPropMatcher;
            }
            /// <summary>
            /// Combines the specifier result onto an initial success, returning the specifier's own
            /// failure when it does not match.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSavepointStatement)
                {
                    IMatchResult resultSavepointSpecifier;
                    SqlSavepointStatement _compound = ((SqlSavepointStatement)(compound));
                    result = new MatchResult(true);
                    resultSavepointSpecifier = SavepointSpecifierPropMatcher.MatchCompound(_compound.SavepointSpecifier);
                    if (!resultSavepointSpecifier.Success) return resultSavepointSpecifier;
                    result = result.Combine(resultSavepointSpecifier);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each specifier alternative as a complete match; a compound of another type
            /// yields nothing.
            /// </summary>
            public override
                IEnumerable
                <IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is SqlSavepointStatement)
                {
                    SqlSavepointStatement _ = ((SqlSavepointStatement)(compound));
                    foreach (IMatchResult step1 in SavepointSpecifierPropMatcher.MultiMatchCompound(_.SavepointSpecifier, r, ctxt))
                    {
                        r = step1;
                        yield return r;
                    }
                }
            }
            /// <summary>
            /// Writes (SqlSavepointStatement _: ((@`_.SavepointSpecifier` :S))).
            /// </summary>
            public override void
                GenerateMatchinePattern(
                    StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSavepointStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SavepointSpecifier` :");
                SavepointSpecifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SqlSchemaCharacterPathMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the required Character compound, which is matched before the optional
            /// Path.
            /// </summary>
            private IMatcher CharacterPropMatcher;
            /// <summary>
            /// Specified tells whether the pattern expects a Path; Matcher is applied to a present
            /// Path as a compound.
            /// </summary>
            private OptionMatcher PathPropMatcher;
            public
                SqlSchemaCharacterPathMatcher(
                    IMatcher CharacterPropMatcher,
                    OptionMatcher PathPropMatcher)
            {
                this.CharacterPropMatcher = CharacterPropMatcher;
                this.PathPropMatcher = PathPropMatcher;
            }
            /// <summary>
            /// Type-checks the node, matches Character, then applies the presence rule to Path,
            /// returning the first failing step's own result. For example, if Character matches and
            /// the node has no Path, and the pattern leaves Path unspecified, the result combines
            /// the initial success, the Character result and a neutral success.
            /// </summary>
            public override IMatchResult
                Match(
                    ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSchemaCharacterPath)
                {
                    IMatchResult resultCharacter;
                    SqlSchemaCharacterPath _compound = ((SqlSchemaCharacterPath)(compound));
                    result = new MatchResult(true);
                    resultCharacter = CharacterPropMatcher.MatchCompound(_compound.Character);
                    if (!resultCharacter.Success) return resultCharacter;
                    result = result.Combine(resultCharacter);
                    // The local named for Character is reused for the Path outcome; a Path present
                    // against an unspecified pattern, or the reverse, fails.
                    if (_compound.Path.HasValue && PathPropMatcher.Specified)
                    {
                        resultCharacter = PathPropMatcher.Matcher.MatchCompound(_compound.Path.Value);
                    }
                    else if (!_compound.Path.HasValue && !PathPropMatcher.Specified)
                    {
                        resultCharacter = new MatchResult(true);
                    }
                    else
                    {
                        resultCharacter = MatchResult.Fail;
                    }
                    // A failing Path is returned even though Character matched; the partial
                    // combination in result is discarded.
                    if (!resultCharacter.Success) return resultCharacter;
                    result = result.Combine(resultCharacter);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
