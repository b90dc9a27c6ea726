/*
 * Pattern matchers for several T-SQL syntax tree node types, each nested in the partial
 * MatcherProcessor class and derived from BaseTypeMatcher. Apart from the snapshot matcher, each
 * is built with one sub-matcher per node property; it checks a compound by testing its runtime
 * type, then hands each property to its sub-matcher in a fixed order. Match gives one result: it
 * starts from a successful MatchResult, folds in each property's result with Combine, and returns
 * the first failing inner result as it is. The MultiMatchCompound overrides list every alternative
 * binding set, passing each alternative from one property to the next property's matcher as its
 * current bindings. GenerateMatchinePattern writes the node type and its property sub-patterns
 * into a StringBuilder as pattern text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region AST

        /// <summary>
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public class TSqlTableValueConstructorTableFactorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the single TableValueConstructor child, used through MatchCompound
            /// and MultiMatchCompound.
            /// </summary>
            IMatcher TableValueConstructorPropMatcher;
            /// <summary>
            /// Sequence sub-matcher for the Options list; it is always started at index 0, so it
            /// sees the whole list.
            /// </summary>
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

            /// <summary>
            /// Stores both sub-matchers as given, with no null check; they are only used later,
            /// when Match, MultiMatchCompound or GenerateMatchinePattern runs.
            /// </summary>
            public TSqlTableValueConstructorTableFactorMatcher(IMatcher TableValueConstructorPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.TableValueConstructorPropMatcher = TableValueConstructorPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlTableValueConstructorTableFactor matches the
            /// instance of the TableValueConstructorPropMatcher and OptionsPropMatcher patterns. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                // A compound of any other type fails at once, before either sub-matcher is
                // consulted.
                if (compound is TSqlTableValueConstructorTableFactor)
                {
                    IMatchResult Result;
                    var comp = (TSqlTableValueConstructorTableFactor)compound;
                    Result = new MatchResult(true);
                    // The constructor child is matched before Options; if it fails, its own
                    // failing result is returned and Options is never examined.
                    InnerResult = TableValueConstructorPropMatcher.MatchCompound(comp.TableValueConstructor);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Sequence match from position 0 over the whole Options list; the result is
                    // combined into Result only on success.
                    InnerResult = OptionsPropMatcher.Match(0, comp.Options);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlTableValueConstructorTableFactor to match
            /// the instance of the TableValueConstructorPropMatcher and OptionsPropMatcher patterns.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Result starts as the caller's bindings and is then replaced by each alternative
                // as the loops go deeper, so later properties extend what earlier ones bound.
                IMatchResult Result = currBs;
                // Unlike Match, a wrong compound type yields an empty sequence rather than a Fail
                // result.
                if (compound is TSqlTableValueConstructorTableFactor)
                {
                    var comp = (TSqlTableValueConstructorTableFactor)compound;
                    // Depth-first search: for each way the constructor child can match, every way
                    // Options can match under those bindings is tried, so the number of yielded
                    // results is the sum over outer alternatives of their inner alternatives (for
                    // example 2 outer with 3 and 1 inner gives 4).
                    foreach (IMatchResult Result0 in TableValueConstructorPropMatcher.MultiMatchCompound(comp.TableValueConstructor, Result, ctxt))
                    {
                        Result = Result0;
                        foreach (IMatchResult Result1 in OptionsPropMatcher.MultiMatch(0, comp.Options, Result, ctxt))
                        {
                            Result = Result1;
                            yield return Result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern text "(TSqlTableValueConstructorTableFactor _:
            /// ((@`_.TableValueConstructor` :X)&amp;(@`_.Options` :Y)))", where X and Y are the
            /// texts appended by the two sub-matchers in that order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableValueConstructorTableFactor ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableValueConstructor` :");
                TableValueConstructorPropMatcher.GenerateMatchinePattern(builder);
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
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public class TSqlThrowStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence sub-matcher for the statement's ExprSequence list; it is the matcher's only
            /// property check.
            /// </summary>
            ISeqMatcher<SqlExpr> ExprSequencePropMatcher;

            public TSqlThrowStatementMatcher(ISeqMatcher<SqlExpr> ExprSequencePropMatcher)
            {
                this.ExprSequencePropMatcher = ExprSequencePropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlThrowStatement matches the
            /// instance of the ExprSequencePropMatcher pattern. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                // A non-TSqlThrowStatement compound returns MatchResult.Fail without calling the
                // sequence matcher.
                if (compound is TSqlThrowStatement)
                {
                    IMatchResult Result;
                    var comp = (TSqlThrowStatement)compound;
                    Result = new MatchResult(true);
                    // The whole ExprSequence is matched from index 0; a failure is returned
                    // directly rather than being combined.
                    InnerResult = ExprSequencePropMatcher.Match(0, comp.ExprSequence);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlThrowStatement to match
            /// the instance of the ExprSequencePropMatcher pattern.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Each alternative from the sequence matcher is yielded as soon as it is produced,
                // so callers can stop early without forcing the rest of the enumeration.
                IMatchResult Result = currBs;
                if (compound is TSqlThrowStatement)
                {
                    var comp = (TSqlThrowStatement)compound;
                    foreach (IMatchResult Result0 in ExprSequencePropMatcher.MultiMatch(0, comp.ExprSequence, Result, ctxt))
                    {
                        Result = Result0;
                        yield return Result;
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlThrowStatement _: ((@`_.ExprSequence` :X)))", with X written by the
            /// sequence sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlThrowStatement ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExprSequence` :");
                ExprSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public class TSqlTopClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for the Expression child, always applied.
            /// </summary>
            IMatcher ExpressionPropMatcher;
            /// <summary>
            /// Percent and WithTies are optional on the node; each OptionMatcher's Specified flag
            /// must agree with whether the node has the value, otherwise matching fails.
            /// </summary>
            OptionMatcher PercentPropMatcher;
            OptionMatcher WithTiesPropMatcher;

            public TSqlTopClauseMatcher(IMatcher ExpressionPropMatcher, OptionMatcher PercentPropMatcher, OptionMatcher WithTiesPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.PercentPropMatcher = PercentPropMatcher;
                this.WithTiesPropMatcher = WithTiesPropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlTopClause matches the
            /// instance of the ExpressionPropMatcher, PercentPropMatcher and
            /// WithTiesPropMatcher patterns. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                // Properties are checked in the order Expression, Percent, WithTies, and the first
                // failure stops the check.
                if (compound is TSqlTopClause)
                {
                    IMatchResult Result;
                    var comp = (TSqlTopClause)compound;
                    Result = new MatchResult(true);
                    InnerResult = ExpressionPropMatcher.MatchCompound(comp.Expression);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Four cases: value present and pattern specified delegates to the inner
                    // matcher (as an atom for Percent); value absent and pattern unspecified
                    // succeeds with an empty result; present but unspecified, or absent but
                    // specified, fails. For example, a TOP with no percent against a pattern that
                    // asks for one gives Fail.
                    if (comp.Percent.HasValue && PercentPropMatcher.Specified)
                    {
                        InnerResult = PercentPropMatcher.Matcher.MatchAtom(comp.Percent.Value);
                    }
                    else if (!comp.Percent.HasValue && !PercentPropMatcher.Specified)
                    {
                        InnerResult = new MatchResult(true);
                    }
                    else { InnerResult = MatchResult.Fail; }
                    // The failure from the optional check above, including the presence mismatch,
                    // is returned here before WithTies is looked at.
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Same presence rule as Percent, but WithTies holds a compound, so
                    // MatchCompound is used instead of MatchAtom.
                    if (comp.WithTies.HasValue && WithTiesPropMatcher.Specified)
                    {
                        InnerResult = WithTiesPropMatcher.Matcher.MatchCompound(comp.WithTies.Value);
                    }
                    else if (!comp.WithTies.HasValue && !WithTiesPropMatcher.Specified)
                    {
                        InnerResult = new MatchResult(true);
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlTopClause to match
            /// the instance of the ExpressionPropMatcher, PercentPropMatcher and
            /// WithTiesPropMatcher patterns.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Three nested levels (Expression, Percent, WithTies); each level's alternatives
                // become the starting bindings of the next, and only complete chains are yielded.
                IMatchResult Result = currBs;
                if (compound is TSqlTopClause)
                {
                    var comp = (TSqlTopClause)compound;
                    foreach (IMatchResult Result0 in ExpressionPropMatcher.MultiMatchCompound(comp.Expression, Result, ctxt))
                    {
                        Result = Result0;
                        IEnumerable<IMatchResult> Results9;
                        // On a Percent presence mismatch the loop over Expression alternatives is
                        // left with break, and since nothing has been yielded yet at that point,
                        // the whole enumeration ends up empty.
                        if (comp.Percent.HasValue && PercentPropMatcher.Specified)
                        {
                            Results9 = PercentPropMatcher.Matcher.MultiMatchAtom(comp.Percent.Value, Result, ctxt);
                        }
                        else if (!comp.Percent.HasValue && !PercentPropMatcher.Specified)
                        {
                            // When both sides agree the value is absent, a single-element sequence
                            // holding the current bindings stands in, so the nested loop structure
                            // stays the same.
                            Results9 = MatchResult.SingleElementSequence(Result);
                        }
                        else { break; }
                        foreach (IMatchResult Result1 in Results9)
                        {
                            Result = Result1;
                            IEnumerable<IMatchResult> Results14;
                            // A WithTies presence mismatch ends the iterator with yield break; it
                            // depends only on the node and the pattern, so it happens before the
                            // first yield and no results are produced.
                            if (comp.WithTies.HasValue && WithTiesPropMatcher.Specified)
                            {
                                Results14 = WithTiesPropMatcher.Matcher.MultiMatchCompound(comp.WithTies.Value, Result, ctxt);
                            }
                            else if (!comp.WithTies.HasValue && !WithTiesPropMatcher.Specified)
                            {
                                Results14 = MatchResult.SingleElementSequence(Result);
                            }
                            else { yield break; }
                            // Each WithTies alternative is a full binding set built on the chosen
                            // Expression and Percent alternatives.
                            foreach (IMatchResult Result2 in Results14)
                            {
                                Result = Result2;
                                yield return Result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlTopClause _: ((@`_.Expression` :X)&amp;(@`_.Percent`
            /// :Y)&amp;(@`_.WithTies` :Z)))"; the OptionMatchers write their own text for Y and Z
            /// whether or not they are specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTopClause ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Percent` :");
                PercentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithTies` :");
                WithTiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public class TSqlTransactionIsolationLevelMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Transaction property, which is treated as an atom rather than a
            /// compound.
            /// </summary>
            IMatcher TransactionPropMatcher;

            /// <summary>
            /// Keeps the single property matcher; no validation happens here.
            /// </summary>
            public TSqlTransactionIsolationLevelMatcher(IMatcher TransactionPropMatcher)
            {
                this.TransactionPropMatcher = TransactionPropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlTransactionIsolationLevel matches the
            /// instance of the TransactionPropMatcher pattern. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                if (compound is TSqlTransactionIsolationLevel)
                {
                    IMatchResult Result;
                    var comp = (TSqlTransactionIsolationLevel)compound;
                    Result = new MatchResult(true);
                    // Transaction is matched with MatchAtom, and a failure is returned unchanged
                    // instead of MatchResult.Fail.
                    InnerResult = TransactionPropMatcher.MatchAtom(comp.Transaction);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlTransactionIsolationLevel to match
            /// the instance of the TransactionPropMatcher pattern.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Result = currBs;
                if (compound is TSqlTransactionIsolationLevel)
                {
                    var comp = (TSqlTransactionIsolationLevel)compound;
                    // Uses the atom form of multi-matching, seeded with the caller's bindings.
                    foreach (IMatchResult Result0 in TransactionPropMatcher.MultiMatchAtom(comp.Transaction, Result, ctxt))
                    {
                        Result = Result0;
                        yield return Result;
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlTransactionIsolationLevel _: ((@`_.Transaction` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTransactionIsolationLevel ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Transaction` :");
                TransactionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Verify that the compound is of the correct type.
        /// </summary>
        public class TSqlTransactionIsolationLevelSnapshotMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Has no properties to check, so it needs no sub-matchers.
            /// </summary>
            public TSqlTransactionIsolationLevelSnapshotMatcher()
            {
            }

            /// <summary>
            /// Determine if the compound is a TSqlTransactionIsolationLevelSnapshot. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    
                // Only the runtime type decides the match; a matching compound gives a fresh
                // successful result that adds no bindings.
                if (compound is TSqlTransactionIsolationLevelSnapshot)
                {
                    IMatchResult Result;
                    var comp = (TSqlTransactionIsolationLevelSnapshot)compound;
                    Result = new MatchResult(true);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlTransactionIsolationLevelSnapshot to match.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields exactly one result, the caller's bindings unchanged, for a matching type,
                // and nothing otherwise.
                IMatchResult Result = currBs;
                if (compound is TSqlTransactionIsolationLevelSnapshot)
                {
                    var comp = (TSqlTransactionIsolationLevelSnapshot)compound;
                    yield return Result;
                }
            }

            /// <summary>
            /// With no properties, the pattern text is just "(TSqlTransactionIsolationLevelSnapshot
            /// _)", with no ": (...)" part.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTransactionIsolationLevelSnapshot ");
                builder.Append("_");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public class TSqlTryCatchStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Separate sequence sub-matchers for the statements of the TRY block and of the CATCH
            /// block.
            /// </summary>
            ISeqMatcher<ISqlStatement> TryStatementPropMatcher;
            ISeqMatcher<ISqlStatement> CatchStatementPropMatcher;

            public TSqlTryCatchStatementMatcher(ISeqMatcher<ISqlStatement> TryStatementPropMatcher, ISeqMatcher<ISqlStatement> CatchStatementPropMatcher)
            {
                this.TryStatementPropMatcher = TryStatementPropMatcher;
                this.CatchStatementPropMatcher = CatchStatementPropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlTryCatchStatement matches the
            /// instance of the TryStatementPropMatcher and CatchStatementPropMatcher patterns. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                if (compound is TSqlTryCatchStatement)
                {
                    IMatchResult Result;
                    var comp = (TSqlTryCatchStatement)compound;
                    Result = new MatchResult(true);
                    // The TRY statements are matched as a whole sequence from index 0; failing
                    // here means the CATCH statements are never checked.
                    InnerResult = TryStatementPropMatcher.Match(0, comp.TryStatement);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // The CATCH statements are checked only after the TRY part succeeded, and
                    // their result is combined after it.
                    InnerResult = CatchStatementPropMatcher.Match(0, comp.CatchStatement);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlTryCatchStatement to match
            /// the instance of the TryStatementPropMatcher and CatchStatementPropMatcher patterns.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult Result = currBs;
                if (compound is TSqlTryCatchStatement)
                {
                    var comp = (TSqlTryCatchStatement)compound;
                    // Each way of matching the TRY statements seeds a fresh search over the CATCH
                    // statements, so bindings made in the TRY part carry into the CATCH part.
                    foreach (IMatchResult Result0 in TryStatementPropMatcher.MultiMatch(0, comp.TryStatement, Result, ctxt))
                    {
                        Result = Result0;
                        foreach (IMatchResult Result1 in CatchStatementPropMatcher.MultiMatch(0, comp.CatchStatement, Result, ctxt))
                        {
                            Result = Result1;
                            yield return Result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlTryCatchStatement _: ((@`_.TryStatement` :X)&amp;(@`_.CatchStatement`
            /// :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTryCatchStatement ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TryStatement` :");
                TryStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CatchStatement` :");
                CatchStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public class TSqlUpdateTableValuedFunctionCallMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// TableValued is always matched; AsCorrelationName is optional and follows the
            /// OptionMatcher presence rule.
            /// </summary>
            IMatcher TableValuedPropMatcher;
            OptionMatcher AsCorrelationNamePropMatcher;

            public TSqlUpdateTableValuedFunctionCallMatcher(IMatcher TableValuedPropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
            {
                this.TableValuedPropMatcher = TableValuedPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlUpdateTableValuedFunctionCall matches the
            /// instance of the TableValuedPropMatcher and AsCorrelationNamePropMatcher patterns. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                if (compound is TSqlUpdateTableValuedFunctionCall)
                {
                    IMatchResult Result;
                    var comp = (TSqlUpdateTableValuedFunctionCall)compound;
                    Result = new MatchResult(true);
                    InnerResult = TableValuedPropMatcher.MatchCompound(comp.TableValued);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Matched as a compound only when both the node has a name and the pattern
                    // specifies one; if both lack it, success; any disagreement fails.
                    if (comp.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                    {
                        InnerResult = AsCorrelationNamePropMatcher.Matcher.MatchCompound(comp.AsCorrelationName.Value);
                    }
                    else if (!comp.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                    {
                        InnerResult = new MatchResult(true);
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    return Result;
                }
                else { return MatchResult.Fail; }
            }

            /// <summary>
            /// Determine the multiple alternative matches the TSqlUpdateTableValuedFunctionCall to match
            /// the instance of the TableValuedPropMatcher and AsCorrelationNamePropMatcher patterns.
            /// </summary>
            /// <param name="compound">Compound to match</param>
            /// <param name="currBs">Current bindings</param>
            /// <param name="ctxt">The match context</param>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                            ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Two nested levels: TableValued alternatives, then the optional correlation name
                // under each.
                IMatchResult Result = currBs;
                if (compound is TSqlUpdateTableValuedFunctionCall)
                {
                    var comp = (TSqlUpdateTableValuedFunctionCall)compound;
                    foreach (IMatchResult Result0 in TableValuedPropMatcher.MultiMatchCompound(comp.TableValued, Result, ctxt))
                    {
                        Result = Result0;
                        IEnumerable<IMatchResult> Results7;
                        // A presence mismatch leaves the outer loop with break before any result
                        // is yielded, so the sequence is empty; a shared absence is turned into a
                        // single-element sequence of the current bindings.
                        if (comp.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                        {
                            Results7 = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(comp.AsCorrelationName.Value, Result, ctxt);
                        }
                        else if (!comp.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                        {
                            Results7 = MatchResult.SingleElementSequence(Result);
                        }
                        else { break; }
                        // Each yielded result carries the bindings from both the table-valued call
                        // and the correlation name.
                        foreach (IMatchResult Result1 in Results7)
                        {
                            Result = Result1;
                            yield return Result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TSqlUpdateTableValuedFunctionCall _: ((@`_.TableValued`
            /// :X)&amp;(@`_.AsCorrelationName` :Y)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlUpdateTableValuedFunctionCall ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableValued` :");
                TableValuedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Verify that the compound is of the correct type and that its atom and
        /// compound properties match as well.
        /// </summary>
        public partial class TSqlUpdatetextMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Bulk, WithLog and Data are optional properties matched under the OptionMatcher
            /// presence rule; Bulk is matched as an atom, WithLog and Data as compounds.
            /// </summary>
            OptionMatcher BulkPropMatcher;
            /// <summary>
            /// ColumnPointer is always present and always matched as a compound.
            /// </summary>
            IMatcher ColumnPointerPropMatcher;
            /// <summary>
            /// InsertOffset and DeleteLength are two-way choices; the ChoiceMatcher's Kind must
            /// equal the node's Kind before any value is compared.
            /// </summary>
            ChoiceMatcher InsertOffsetPropMatcher;
            ChoiceMatcher DeleteLengthPropMatcher;
            OptionMatcher WithLogPropMatcher;
            OptionMatcher DataPropMatcher;

            public TSqlUpdatetextMatcher(OptionMatcher BulkPropMatcher, IMatcher ColumnPointerPropMatcher, ChoiceMatcher InsertOffsetPropMatcher, ChoiceMatcher DeleteLengthPropMatcher, OptionMatcher WithLogPropMatcher, OptionMatcher DataPropMatcher)
            {
                this.BulkPropMatcher = BulkPropMatcher;
                this.ColumnPointerPropMatcher = ColumnPointerPropMatcher;
                this.InsertOffsetPropMatcher = InsertOffsetPropMatcher;
                this.DeleteLengthPropMatcher = DeleteLengthPropMatcher;
                this.WithLogPropMatcher = WithLogPropMatcher;
                this.DataPropMatcher = DataPropMatcher;
            }

            /// <summary>
            /// Determine if the properties of the TSqlUpdatetext matches the
            /// instance of the BulkPropMatcher, ColumnPointerPropMatcher,
            /// InsertOffsetPropMatcher, DeleteLengthPropMatcher,
            /// WithLogPropMatcher and DataPropMatcher patterns. 
            /// </summary>
            /// <param name="compound">The compound to match</param> 
            public override IMatchResult Match(ICompound compound)
            {    IMatchResult InnerResult;
                // Six properties are checked in the order Bulk, ColumnPointer, InsertOffset,
                // DeleteLength, WithLog, Data, and the first failing check's result is returned.
                if (compound is TSqlUpdatetext)
                {
                    IMatchResult Result;
                    var comp = (TSqlUpdatetext)compound;
                    Result = new MatchResult(true);
                    // Bulk is the only optional property here matched as an atom; absent on both
                    // sides counts as success, a one-sided presence fails.
                    if (comp.Bulk.HasValue && BulkPropMatcher.Specified)
                    {
                        InnerResult = BulkPropMatcher.Matcher.MatchAtom(comp.Bulk.Value);
                    }
                    else if (!comp.Bulk.HasValue && !BulkPropMatcher.Specified)
                    {
                        InnerResult = new MatchResult(true);
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // ColumnPointer is required, so it is matched without any presence test.
                    InnerResult = ColumnPointerPropMatcher.MatchCompound(comp.ColumnPointer);
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // A Kind mismatch fails outright; for example a node with Kind 1 against a
                    // matcher with Kind 2 gives Fail without looking at either value.
                    if (comp.InsertOffset.Kind == InsertOffsetPropMatcher.Kind)
                    {
                       // Kind 1 means the atom alternative Value1 and Kind 2 the compound
                       // alternative Value2; any other Kind value fails even when both sides agree
                       // on it.
                       if (comp.InsertOffset.Kind == 1) 
                       { 
                         InnerResult = InsertOffsetPropMatcher.Matcher.MatchAtom(comp.InsertOffset.Value1);
                       }
                       else if (comp.InsertOffset.Kind == 2) 
                       { 
                         InnerResult = InsertOffsetPropMatcher.Matcher.MatchCompound(comp.InsertOffset.Value2);
                       }
                       else { InnerResult = MatchResult.Fail; }
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Same Kind rule as InsertOffset: Kind 1 compares Value1 as an atom, Kind 2
                    // compares Value2 as a compound, and differing or other kinds fail.
                    if (comp.DeleteLength.Kind == DeleteLengthPropMatcher.Kind)
                    {
                       if (comp.DeleteLength.Kind == 1) 
                       { 
                         InnerResult = DeleteLengthPropMatcher.Matcher.MatchAtom(comp.DeleteLength.Value1);
                       }
                       else if (comp.DeleteLength.Kind == 2) 
                       { 
                         InnerResult = DeleteLengthPropMatcher.Matcher.MatchCompound(comp.DeleteLength.Value2);
                       }
                       else { InnerResult = MatchResult.Fail; }
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // WithLog follows the optional presence rule and delegates to MatchCompound
                    // only when both the node and the pattern have it.
                    if (comp.WithLog.HasValue && WithLogPropMatcher.Specified)
                    {
                        InnerResult = WithLogPropMatcher.Matcher.MatchCompound(comp.WithLog.Value);
                    }
                    else if (!comp.WithLog.HasValue && !WithLogPropMatcher.Specified)
                    {
                        InnerResult = new MatchResult(true);
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Data is the last property checked; a presence mismatch here still discards
                    // everything combined so far and returns Fail.
                    if (comp.Data.HasValue && DataPropMatcher.Specified)
                    {
                        InnerResult = DataPropMatcher.Matcher.MatchCompound(comp.Data.Value);
                    }
                    else if (!comp.Data.HasValue && !DataPropMatcher.Specified)
                    {
                        InnerResult = new MatchResult(true);
                    }
                    else { InnerResult = MatchResult.Fail; }
                    if(!InnerResult.Success) return InnerResult;
                    Result = Result.Combine(InnerResult);
                    // Reached only when all six checks succeeded, so Result holds the combination
                    // of every property's result in check order.
                    return Result;
                }
                else { return MatchResult.Fail; }
            }
        }
        #endregion
    }
}
