/*
 * Checks syntax tree nodes for local variable declarations, merge hints, merge set queries and
 * merge statements against patterns built from one sub-matcher per node property. Each type
 * matcher has three paths. Match checks a node once and folds the partial results of its
 * properties together in a fixed order, stopping at the first failure. MultiMatchCompound walks
 * the same properties as nested loops over lazily produced binding sequences, passing each
 * property's bindings on to the next. GenerateMatchinePattern writes a textual pattern with one
 * '&'-joined clause per property. Optional properties use OptionMatcher, which must agree with the
 * node on whether a value is present.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using System.Text;
    using global::Miberia.AnsiSql.AST;
    /// <summary>
    /// A generated base class for matchers.
    /// </summary>
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        public partial class TSqlLocalVariableDeclareMatcher: BaseTypeMatcher
        {
            #region single matching
            /// <summary>
            /// Starts from a bare success and checks the properties in the order VariablesNames,
            /// Aas, DataType, AssignExpression, folding each passing partial result into ret with
            /// Combine. The first failing property ends the check, and its own failed result is
            /// returned rather than Fail, so later properties are never examined. A node that is
            /// not a TSqlLocalVariableDeclare fails without any property being consulted.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlLocalVariableDeclare  at)
                {
                    // Seed of the accumulation: when all four properties pass, the method returns
                    // this success combined with every partial result.
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult partialResult;
                    // VariablesNames gets no presence check, so its matcher is applied directly as
                    // a compound, unlike the three optional properties below.
                    partialResult = VariablesNamesPropMatcher.MatchCompound(at.VariablesNames);
                    if (!partialResult.Success)
                    {
                        // Returns the failing partial result itself, so the caller sees whatever
                        // that property matcher reported.
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // Rule for optional properties: a present value with a specified matcher goes
                    // to that matcher, and an absent value with an unspecified matcher counts as a
                    // match. Either mismatch fails. For example, a declaration without Aas,
                    // checked against a pattern that specifies Aas, takes the Fail branch.
                    if(at.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        // Aas is checked with MatchAtom, while DataType and AssignExpression below
                        // go through MatchCompound.
                        partialResult = AasPropMatcher.Matcher.MatchAtom(at.Aas.Value);
                    }
                    else if (!at.Aas.HasValue && !AasPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // DataType follows the same three-way presence rule as Aas. A mismatch here
                    // ends the check even though VariablesNames and Aas already passed.
                    if(at.DataType.HasValue && DataTypePropMatcher.Specified)
                    {
                        partialResult = DataTypePropMatcher.Matcher.MatchCompound(at.DataType.Value);
                    }
                    else if (!at.DataType.HasValue && !DataTypePropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // AssignExpression is the last property checked. Once it passes, ret holds the
                    // combination of all four partial results.
                    if(at.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)
                    {
                        partialResult = AssignExpressionPropMatcher.Matcher.MatchCompound(at.AssignExpression.Value);
                    }
                    else if (!at.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    return ret;
                }
                else
                {
                    // The type test failed, so no property matcher runs and the result is the
                    // shared Fail value.
                    return MatchResult.Fail;
                }
            }
            #endregion
            #region multi matching
            /// <summary>
            /// Yields every way the node can match, starting from the bindings already in currBs.
            /// Each property is one nested loop. Every alternative for VariablesNames is handed to
            /// the Aas step as its starting bindings, and so on inward, so a result appears only
            /// when all four properties agree. For instance, two alternatives for VariablesNames,
            /// each allowing three for DataType and one for each other property, give six results.
            /// A node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // next carries bindings inward. Each loop level overwrites it with its current
                // alternative before the next property's matcher is called, so each inner call
                // starts from the bindings of all properties outside it.
                IMatchResult next = currBs;
                if(compound is TSqlLocalVariableDeclare  c)
                {
                    foreach (IMatchResult bindings in VariablesNamesPropMatcher.MultiMatchCompound(c.VariablesNames, next, ctxt))
                    {
                        next = bindings;
                        IEnumerable<IMatchResult> aasResults;
                        // This presence test does not depend on the bindings. If it fails, it does
                        // so on the first outer alternative, before anything has been yielded.
                        if(c.Aas.HasValue && AasPropMatcher.Specified)
                        {
                            aasResults = AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, next, ctxt);
                        }
                        else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                        {
                            // When both the value and the matcher are absent, the current bindings
                            // pass through unchanged as a one-element sequence, so the nested loop
                            // still runs once.
                            aasResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            // A presence mismatch leaves no way to match. break exits the
                            // VariablesNames loop, and since nothing follows it, the enumeration
                            // ends empty, just as yield break does at the deeper levels.
                            break;
                        }
                        foreach (IMatchResult aasBindings in aasResults)
                        {
                            next = aasBindings;
                            IEnumerable<IMatchResult> dataTypeResults;
                            if(c.DataType.HasValue && DataTypePropMatcher.Specified)
                            {
                                dataTypeResults = DataTypePropMatcher.Matcher.MultiMatchCompound(c.DataType.Value, next, ctxt);
                            }
                            else if (!c.DataType.HasValue && !DataTypePropMatcher.Specified)
                            {
                                dataTypeResults = MatchResult.SingleElementSequence(next);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not only this loop.
                                // Because the mismatch would repeat for every outer alternative,
                                // no result is lost.
                                yield break;
                            }
                            foreach (IMatchResult dataTypeBindings in dataTypeResults)
                            {
                                next = dataTypeBindings;
                                IEnumerable<IMatchResult> assignExpressionResults;
                                if(c.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)
                                {
                                    assignExpressionResults = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(c.AssignExpression.Value, next, ctxt);
                                }
                                else if (!c.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified)
                                {
                                    assignExpressionResults = MatchResult.SingleElementSequence(next);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult assignExpressionBindings in assignExpressionResults)
                                {
                                    next = assignExpressionBindings;
                                    // A complete set of bindings is produced only here, with every
                                    // property matched. Enumeration resumes from this point when
                                    // the caller asks for the next result.
                                    yield return next;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region to string
            /// <summary>
            /// Writes the pattern text for this matcher in the form (TSqlLocalVariableDeclare _:
            /// ((@`_.VariablesNames` :X)&amp;(@`_.Aas` :Y)&amp;(@`_.DataType`
            /// :Z)&amp;(@`_.AssignExpression` :W))). X to W stand for whatever each property
            /// matcher appends, and the clause order is the order the matching methods use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlLocalVariableDeclare ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariablesNames` :");
                // Each property matcher appends its own pattern text inside the clause opened just
                // above.
                VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpression` :");
                AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first closing parenthesis ends the clause group opened by ": (", and the
                // second ends the outer group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches merge hint nodes. TableHintLimitedSequence and IndexValSequence are sequences
        /// checked by sequence matchers, and Comma, Index, Lpar and Rpar are optional atoms checked
        /// through OptionMatcher wrappers.
        /// </summary>
        public class TSqlMergeHintMatcher: BaseTypeMatcher
        {
            #region prop matchers
            private ISeqMatcher<TSqlTableHintLimited> TableHintLimitedSequencePropMatcher; 
            /// <summary>
            /// Specified on each OptionMatcher tells whether the pattern expects the token at all.
            /// The matching methods compare it with the node's HasValue before delegating to the
            /// wrapped Matcher.
            /// </summary>
            private OptionMatcher CommaPropMatcher; 
            private OptionMatcher IndexPropMatcher; 
            private OptionMatcher LparPropMatcher; 
            private ISeqMatcher<SqlExpr> IndexValSequencePropMatcher; 
            private OptionMatcher RparPropMatcher; 
            #endregion
            /// <summary>
            /// Stores the six property matchers as given, without checking any of them. The
            /// matching and pattern methods use them in the same order as these parameters.
            /// </summary>
            public TSqlMergeHintMatcher(ISeqMatcher<TSqlTableHintLimited> TableHintLimitedSequencePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher IndexPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> IndexValSequencePropMatcher, OptionMatcher RparPropMatcher)  {
                this.TableHintLimitedSequencePropMatcher = TableHintLimitedSequencePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.IndexPropMatcher = IndexPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.IndexValSequencePropMatcher = IndexValSequencePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            #region single matching
            /// <summary>
            /// Checks the properties in the order hint sequence, Comma, Index, Lpar, index value
            /// sequence, Rpar. Each passing result is combined into ret, the first failure is
            /// returned immediately, and a node of any other type fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlMergeHint  at)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult partialResult;
                    // Sequence matchers are called with 0 and the whole sequence property. No
                    // presence check applies, so an empty sequence is left to the sequence matcher
                    // to accept or reject.
                    partialResult = TableHintLimitedSequencePropMatcher.Match(0, at.TableHintLimitedSequence);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // Comma, Index, Lpar and Rpar share one rule. When both the token and the
                    // matcher are present, the check goes to MatchAtom, and when both are absent
                    // it passes. Otherwise it fails, so a hint with no Index token fails here
                    // against a pattern that specifies Index.
                    if(at.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        partialResult = CommaPropMatcher.Matcher.MatchAtom(at.Comma.Value);
                    }
                    else if (!at.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    if(at.Index.HasValue && IndexPropMatcher.Specified)
                    {
                        partialResult = IndexPropMatcher.Matcher.MatchAtom(at.Index.Value);
                    }
                    else if (!at.Index.HasValue && !IndexPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    if(at.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        partialResult = LparPropMatcher.Matcher.MatchAtom(at.Lpar.Value);
                    }
                    else if (!at.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // The index value sequence is checked whether or not Index and the parentheses
                    // were present, using the same 0 and whole-sequence call as the hint sequence.
                    partialResult = IndexValSequencePropMatcher.Match(0, at.IndexValSequence);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    if(at.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        partialResult = RparPropMatcher.Matcher.MatchAtom(at.Rpar.Value);
                    }
                    else if (!at.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    return ret;
                }
                else
                {
                    // The node is not a TSqlMergeHint, so the check fails without consulting any
                    // property matcher.
                    return MatchResult.Fail;
                }
            }
            #endregion
            #region multi matching
            /// <summary>
            /// Backtracking form of Match, with six nested levels that each feed their bindings to
            /// the next. A result is yielded only after Rpar has also matched. Both sequence
            /// matchers return enumerations, and each alternative they produce is explored in turn
            /// through all the inner levels.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult next = currBs;
                if(compound is TSqlMergeHint  c)
                {
                    foreach (IMatchResult bindings in TableHintLimitedSequencePropMatcher.MultiMatch(0, c.TableHintLimitedSequence, next, ctxt))
                    {
                        next = bindings;
                        IEnumerable<IMatchResult> commaResults;
                        if(c.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            commaResults = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, next, ctxt);
                        }
                        else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            commaResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            // A Comma presence mismatch makes break leave the outer loop, so the
                            // enumeration ends. This happens on the first pass, so nothing has
                            // been yielded.
                            break;
                        }
                        foreach (IMatchResult commaBindings in commaResults)
                        {
                            next = commaBindings;
                            IEnumerable<IMatchResult> indexResults;
                            if(c.Index.HasValue && IndexPropMatcher.Specified)
                            {
                                indexResults = IndexPropMatcher.Matcher.MultiMatchAtom(c.Index.Value, next, ctxt);
                            }
                            else if (!c.Index.HasValue && !IndexPropMatcher.Specified)
                            {
                                indexResults = MatchResult.SingleElementSequence(next);
                            }
                            else
                            {
                                // An Index presence mismatch ends the whole enumeration. The test
                                // does not depend on bindings, so it fails on the first pass or
                                // never.
                                yield break;
                            }
                            foreach (IMatchResult indexBindings in indexResults)
                            {
                                next = indexBindings;
                                IEnumerable<IMatchResult> lparResults;
                                if(c.Lpar.HasValue && LparPropMatcher.Specified)
                                {
                                    lparResults = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, next, ctxt);
                                }
                                else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                                {
                                    lparResults = MatchResult.SingleElementSequence(next);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult lparBindings in lparResults)
                                {
                                    next = lparBindings;
                                    // rparResults is declared here but assigned inside the index
                                    // value loop. It is set once per index value alternative, so
                                    // each Rpar match starts from that alternative's bindings.
                                    IEnumerable<IMatchResult> rparResults;
                                    foreach (IMatchResult indexValBindings in IndexValSequencePropMatcher.MultiMatch(0, c.IndexValSequence, next, ctxt))
                                    {
                                        next = indexValBindings;
                                        if(c.Rpar.HasValue && RparPropMatcher.Specified)
                                        {
                                            rparResults = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, next, ctxt);
                                        }
                                        else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                        {
                                            rparResults = MatchResult.SingleElementSequence(next);
                                        }
                                        else
                                        {
                                            // An Rpar presence mismatch ends everything. The outer
                                            // levels' presence tests have already passed, and this
                                            // test is reached before the first yield, so no
                                            // partial set of results escapes.
                                            yield break;
                                        }
                                        foreach (IMatchResult rparBindings in rparResults)
                                        {
                                            next = rparBindings;
                                            // Yield point for a complete match of all six
                                            // properties.
                                            yield return next;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region to string
            /// <summary>
            /// Writes TSqlMergeHint in the same layout as the declaration pattern: six
            /// '&amp;'-joined clauses in matching order, each headed @`_.Name` and followed by the
            /// property matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlMergeHint ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableHintLimitedSequence` :");
                TableHintLimitedSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexValSequence` :");
                IndexValSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches merge set query nodes: a required MergeStatement compound followed by three
        /// optional compounds, OrderBy, ResultOffset and FetchFirstClause.
        /// </summary>
        public class TSqlMergeSetQueryMatcher: BaseTypeMatcher
        {
            #region prop matchers
            /// <summary>
            /// A plain IMatcher, since MergeStatement is checked without any presence test. The
            /// other three fields wrap their matchers in OptionMatcher.
            /// </summary>
            private IMatcher MergeStatementPropMatcher; 
            private OptionMatcher OrderByPropMatcher; 
            private OptionMatcher ResultOffsetPropMatcher; 
            private OptionMatcher FetchFirstClausePropMatcher; 
            #endregion
            /// <summary>
            /// Stores the four property matchers in the order the matching methods use them,
            /// without checking them.
            /// </summary>
            public TSqlMergeSetQueryMatcher(IMatcher MergeStatementPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)  {
                this.MergeStatementPropMatcher = MergeStatementPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
            }
            #region single matching
            /// <summary>
            /// Checks MergeStatement first, and then the optional clauses only if it passed. Each
            /// passing result is folded into ret, and the first failing partial result is returned
            /// as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is TSqlMergeSetQuery  at)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult partialResult;
                    // As a required property, MergeStatement is delegated straight to
                    // MatchCompound.
                    partialResult = MergeStatementPropMatcher.MatchCompound(at.MergeStatement);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // Optional clause rule: present and specified delegates to the matcher, absent
                    // and unspecified passes, and any other pairing fails. A query with an OrderBy
                    // value therefore fails against a pattern that leaves OrderBy unspecified,
                    // rather than having the clause ignored.
                    if(at.OrderBy.HasValue && OrderByPropMatcher.Specified)
                    {
                        partialResult = OrderByPropMatcher.Matcher.MatchCompound(at.OrderBy.Value);
                    }
                    else if (!at.OrderBy.HasValue && !OrderByPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    // ResultOffset and FetchFirstClause below follow the same presence rule, each
                    // checked only after every earlier property has passed.
                    if(at.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                    {
                        partialResult = ResultOffsetPropMatcher.Matcher.MatchCompound(at.ResultOffset.Value);
                    }
                    else if (!at.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    if(at.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                    {
                        partialResult = FetchFirstClausePropMatcher.Matcher.MatchCompound(at.FetchFirstClause.Value);
                    }
                    else if (!at.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    else
                    {
                        ret = ret.Combine(partialResult);
                    }
                    return ret;
                }
                else
                {
                    // Wrong node type, so the check fails without any property matcher being
                    // called.
                    return MatchResult.Fail;
                }
            }
            #endregion
            #region multi matching
            /// <summary>
            /// Nested enumeration over the alternatives for MergeStatement, OrderBy, ResultOffset
            /// and FetchFirstClause. Each yielded result holds the bindings built up through all
            /// four, and a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult next = currBs;
                if(compound is TSqlMergeSetQuery  c)
                {
                    foreach (IMatchResult bindings in MergeStatementPropMatcher.MultiMatchCompound(c.MergeStatement, next, ctxt))
                    {
                        next = bindings;
                        IEnumerable<IMatchResult> orderByResults;
                        if(c.OrderBy.HasValue && OrderByPropMatcher.Specified)
                        {
                            orderByResults = OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, next, ctxt);
                        }
                        else if (!c.OrderBy.HasValue && !OrderByPropMatcher.Specified)
                        {
                            orderByResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            // An OrderBy presence mismatch makes break leave the MergeStatement
                            // loop, and the enumeration ends with nothing yielded.
                            break;
                        }
                        foreach (IMatchResult orderByBindings in orderByResults)
                        {
                            next = orderByBindings;
                            IEnumerable<IMatchResult> resultOffsetResults;
                            if(c.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                            {
                                resultOffsetResults = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(c.ResultOffset.Value, next, ctxt);
                            }
                            else if (!c.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
                            {
                                resultOffsetResults = MatchResult.SingleElementSequence(next);
                            }
                            else
                            {
                                // A ResultOffset presence mismatch ends the whole enumeration, and
                                // this happens on the first pass, before any result.
                                yield break;
                            }
                            foreach (IMatchResult resultOffsetBindings in resultOffsetResults)
                            {
                                next = resultOffsetBindings;
                                IEnumerable<IMatchResult> fetchFirstClauseResults;
                                if(c.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                                {
                                    fetchFirstClauseResults = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(c.FetchFirstClause.Value, next, ctxt);
                                }
                                else if (!c.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
                                {
                                    fetchFirstClauseResults = MatchResult.SingleElementSequence(next);
                                }
                                else
                                {
                                    // A FetchFirstClause presence mismatch ends the whole
                                    // enumeration in the same way.
                                    yield break;
                                }
                                foreach (IMatchResult fetchFirstClauseBindings in fetchFirstClauseResults)
                                {
                                    next = fetchFirstClauseBindings;
                                    // Yield point for a complete match of all four properties.
                                    yield return next;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region to string
            /// <summary>
            /// Writes TSqlMergeSetQuery with four '&amp;'-joined clauses in the order
            /// MergeStatement, OrderBy, ResultOffset, FetchFirstClause, each followed by its
            /// property matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlMergeSetQuery ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MergeStatement` :");
                MergeStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ResultOffset` :");
                ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FetchFirstClause` :");
                FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        public partial class TSqlMergeStatementMatcher: BaseTypeMatcher
        {
            #region prop matchers
            /// <summary>
            /// Eleven property matchers. OptionMatcher covers the optional clauses, plain IMatcher
            /// covers Target, MergeUsing and SearchCondition, and a sequence matcher covers the
            /// merge operations.
            /// </summary>
            private OptionMatcher WithCommonTableExpressionsPropMatcher; 
            private OptionMatcher TopClausePropMatcher; 
            private OptionMatcher IntoPropMatcher; 
            private IMatcher TargetPropMatcher; 
            private OptionMatcher WithMergeHintPropMatcher; 
            private OptionMatcher AsCorrelationNamePropMatcher; 
            private IMatcher MergeUsingPropMatcher; 
            private IMatcher SearchConditionPropMatcher; 
            /// <summary>
            /// Sequence matcher over the merge match operations, typed by ISqlMergeMatchOperation.
            /// </summary>
            private ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher; 
            private OptionMatcher OutputClausePropMatcher; 
            private OptionMatcher OptionClausePropMatcher; 
            #endregion
            /// <summary>
            /// Stores all eleven property matchers as given, in the parameter order, without
            /// checking any of them.
            /// </summary>
            public TSqlMergeStatementMatcher(OptionMatcher WithCommonTableExpressionsPropMatcher, OptionMatcher TopClausePropMatcher, OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher WithMergeHintPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, OptionMatcher OutputClausePropMatcher, OptionMatcher OptionClausePropMatcher)  {
                this.WithCommonTableExpressionsPropMatcher = WithCommonTableExpressionsPropMatcher;
                this.TopClausePropMatcher = TopClausePropMatcher;
                this.IntoPropMatcher = IntoPropMatcher;
                this.TargetPropMatcher = TargetPropMatcher;
                this.WithMergeHintPropMatcher = WithMergeHintPropMatcher;
                this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
                this.MergeUsingPropMatcher = MergeUsingPropMatcher;
                this.SearchConditionPropMatcher = SearchConditionPropMatcher;
                this.MergeOperationPropMatcher = MergeOperationPropMatcher;
                this.OutputClausePropMatcher = OutputClausePropMatcher;
                this.OptionClausePropMatcher = OptionClausePropMatcher;
            }
        }
    }
}
