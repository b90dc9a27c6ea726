/*
 * Matches SQL syntax-tree nodes for temporal selects, temporal table constraints, temporal updates
 * and temporary-table references against a configured pattern. Each matcher checks the node's
 * runtime type, then checks its properties in a fixed order, each against its own sub-matcher.
 * Match returns the first failing sub-result, or all results combined in that order.
 * MultiMatchCompound threads the binding state produced by one property into the next and lazily
 * yields every complete combination. GenerateMatchinePattern writes the same structure as text,
 * joining property clauses with "&".
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using BuildData = Zenletia.Common.Tools.Matching.IMatchResult;
using MatcherContext = Zenletia.Common.Tools.Matching.IMatchContext;
using Zenletia.Common.Tools;
#pragma warning disable IDE0005 // Using directive is unnecessary.
using System.Data;
#pragma warning restore IDE0005 // Using directive is unnecessary.


namespace Miberia.T12Data.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {   
    
    
        public partial class TdTemporalSelectMatcher : BaseTypeMatcher
        {
        
            /// <summary>
            /// Property order here is TimeOptionExpression, Select, OrderBy, ResultOffset,
            /// FetchFirstClause, and matching stops at the first failure. For example, if the
            /// TimeOptionExpression sub-matcher fails, Select is never examined and that failure is
            /// returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)

            {
                // A node of any other type fails immediately, without any sub-matcher being
                // consulted.
                if (!(compound is TdTemporalSelect))
                {
                    return MatchResult.Fail;
                }
                TdTemporalSelect c = (TdTemporalSelect)compound;
                // result starts as an empty success so that each later Combine only adds what a
                // property contributed.
                IMatchResult matchResult, result = new MatchResult(true);

                // Match property: TdTemporalSelect.TimeOptionExpression
                if (c.TimeOptionExpression.HasValue && TimeOptionExpressionPropMatcher.Specified)
                {
                    // An optional property is handled in three cases. A present value with a
                    // specified sub-matcher delegates to that sub-matcher. Absent value and
                    // unspecified matcher is a plain success. Any mixed case fails, for instance a
                    // TimeOptionExpression present while the pattern leaves it unspecified.
                    matchResult = TimeOptionExpressionPropMatcher.Matcher.MatchCompound(c.TimeOptionExpression.Value);
                }
                else if (c.TimeOptionExpression.HasValue == false && TimeOptionExpressionPropMatcher.Specified == false)
                {
                    // Nothing to compare when both sides are empty, so the step succeeds without
                    // adding bindings.
                    matchResult = new MatchResult(true);
                }
                else
                {
                    // Presence mismatch in either direction is a definite failure and cannot be
                    // rescued by later properties.
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    // The sub-matcher's own failure object is returned rather than
                    // MatchResult.Fail, so whatever it carries reaches the caller unchanged.
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalSelect.Select
                matchResult = SelectPropMatcher.MatchCompound(c.Select);
                // Select is mandatory on the node, so its sub-matcher is always called with no
                // presence check.
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalSelect.OrderBy
                if (c.OrderBy.HasValue && OrderByPropMatcher.Specified)
                {
                    matchResult = OrderByPropMatcher.Matcher.MatchCompound(c.OrderBy.Value);
                }
                else if (c.OrderBy.HasValue == false && OrderByPropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalSelect.ResultOffset
                if (c.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                {
                    matchResult = ResultOffsetPropMatcher.Matcher.MatchCompound(c.ResultOffset.Value);
                }
                else if (c.ResultOffset.HasValue == false && ResultOffsetPropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalSelect.FetchFirstClause
                if (c.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                {
                    matchResult = FetchFirstClausePropMatcher.Matcher.MatchCompound(c.FetchFirstClause.Value);
                }
                else if (c.FetchFirstClause.HasValue == false && FetchFirstClausePropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                // The final property's result is combined straight into the return value instead
                // of being stored back into result.
                return result.Combine(matchResult);
            }
            

            /// <summary>
            /// Backtracking enumeration: each property's sub-matcher receives the binding state
            /// produced by the previous one, and nested loops walk every alternative. If the
            /// TimeOptionExpression matcher yields 2 states and Select yields 3 for each, up to 6
            /// states reach OrderBy. Results are produced lazily, so a caller that stops after the
            /// first one never runs the remaining alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, MatcherContext ctxt)
            {
                // next carries the binding state down the chain; each loop overwrites it with the
                // current alternative before the next property is tried.
                IMatchResult next=currBs;
                // A non-matching node type falls through to the final yield break, giving an empty
                // sequence rather than a failure value.
                if (compound is TdTemporalSelect)
                {
                    {
                        TdTemporalSelect c = (TdTemporalSelect)compound;
                        IEnumerable<IMatchResult> matchResults;
                        // Match property: TdTemporalSelect.TimeOptionExpression
                        if (c.TimeOptionExpression.HasValue && TimeOptionExpressionPropMatcher.Specified)
                        {
                            // The present-and-specified case passes the current state on, so
                            // bindings made here are visible to every later property.
                            matchResults = TimeOptionExpressionPropMatcher.Matcher.MultiMatchCompound(c.TimeOptionExpression.Value, next, ctxt);
                        }
                        else if (c.TimeOptionExpression.HasValue == false && TimeOptionExpressionPropMatcher.Specified == false)
                        {
                            // When both sides are empty, the incoming state is wrapped as a single
                            // alternative so the nested loops below still run exactly once.
                            matchResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            // Ending the iterator here produces an empty sequence, meaning no
                            // match under any alternative.
                            yield break;
                        }
                        foreach (IMatchResult sub1 in matchResults)
                        {
                            // Each alternative replaces next, so the Select matcher extends this
                            // particular state and not the original currBs.
                            next=sub1;
                                
                            // Match property: TdTemporalSelect.Select
                            foreach (IMatchResult sub2 in SelectPropMatcher.MultiMatchCompound(c.Select, next, ctxt))
                            {
                                // The OrderBy presence check depends only on the node and the
                                // configured matcher, not on the current alternative. When it
                                // fails, it fails on the first pass, before anything has been
                                // yielded, so the yield break still leaves an empty sequence.
                                IEnumerable<IMatchResult> matchResults7;
                                next=sub2;
                                    
                                // Match property: TdTemporalSelect.OrderBy
                                if (c.OrderBy.HasValue && OrderByPropMatcher.Specified)
                                {
                                    matchResults7=OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, next, ctxt);
                                }
                                else if (c.OrderBy.HasValue == false && OrderByPropMatcher.Specified == false)
                                {
                                    matchResults7 = MatchResult.SingleElementSequence(next);
                                }
                                else
                                {
                                    // Stopping the whole iterator is equivalent to skipping every
                                    // alternative, because this same check would fail on each of
                                    // them.
                                    yield break;
                                }
                                foreach (IMatchResult sub7 in matchResults7)
                                {
                                    IEnumerable<IMatchResult> matchResults10, matchResults13;
                                    next=sub7;
                                        
                                    // Match property: TdTemporalSelect.ResultOffset
                                    if (c.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                                    {
                                        matchResults10=ResultOffsetPropMatcher.Matcher.MultiMatchCompound(c.ResultOffset.Value, next, ctxt);
                                    }
                                    else if (c.ResultOffset.HasValue == false && ResultOffsetPropMatcher.Specified == false)
                                    {
                                        matchResults10 = MatchResult.SingleElementSequence(next);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult sub10 in matchResults10)
                                    {
                                        next=sub10;
                                            
                                        // Match property: TdTemporalSelect.FetchFirstClause
                                        if (c.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                                        {
                                            matchResults13=FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(c.FetchFirstClause.Value, next, ctxt);
                                        }
                                        else if (c.FetchFirstClause.HasValue == false && FetchFirstClausePropMatcher.Specified == false)
                                        {
                                            matchResults13 = MatchResult.SingleElementSequence(next);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        // The innermost loop is reached only after all five
                                        // properties have been satisfied for one chain of
                                        // alternatives.
                                        foreach (IMatchResult sub13 in matchResults13)
                                        {
                                            next=sub13;
                                            // Each yielded state is a complete match, holding the
                                            // bindings accumulated from every property along this
                                            // path.
                                            yield return next;
                                        } // for
                                    } // for
                                } // for
                            } // for
                        } // for
                    }
                }
                // Reached after all alternatives have been enumerated, or at once when the node
                // type differs.
                yield break;
            }

            /// <summary>
            /// Appends a textual form of this pattern to the shared builder; each sub-matcher
            /// appends its own part in the same order that Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // "_" names the matched node, and each property clause below refers to it as
                // "_.Name".
                builder.Append("TdTemporalSelect _");
                builder.Append(": (");
                builder.Append("(");
                // Every property clause has the form "(@`_.Prop` :<sub-pattern>)", and the clauses
                // are joined by "&" inside one outer group.
                builder.Append("@`"+"_.TimeOptionExpression"+"` :");
                TimeOptionExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The final text reads like "(TdTemporalSelect _: ((@`_.TimeOptionExpression`
                // :…)&(@`_.Select` :…)&…))", with closing parentheses matching the three groups
                // opened above.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.Select"+"` :");
                SelectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.OrderBy"+"` :");
                OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.ResultOffset"+"` :");
                ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.FetchFirstClause"+"` :");
                FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
        
        /// <summary>
        /// Matches a constraint definition through four checks: two optional properties, one
        /// mandatory child node, and a sequence of constraint characteristics.
        /// </summary>
        public class TdTemporalTableConstraintDefinitionMatcher : BaseTypeMatcher
        {
    					    
            /// <summary>
            /// OptionMatcher fields pair a Specified flag with an inner Matcher, which Match uses
            /// to decide whether an absent property counts as a match.
            /// </summary>
            private OptionMatcher ConstraintNameDefinitionPropMatcher;
            private OptionMatcher TimeOptionExpressionPropMatcher;
            private IMatcher TableConstraintPropMatcher;
            /// <summary>
            /// A sequence matcher, since ConstraintCharacteristics is a list rather than a single
            /// node.
            /// </summary>
            private ISeqMatcher<ISqlConstraintCharacteristics> ConstraintCharacteristicsPropMatcher;
	    		
    /// <summary>
    /// Stores the four sub-matchers as given; none is checked for null, so a null sub-matcher
    /// surfaces only when a node of this type is matched.
    /// </summary>
    public TdTemporalTableConstraintDefinitionMatcher(OptionMatcher ConstraintNameDefinitionPropMatcher, OptionMatcher TimeOptionExpressionPropMatcher, IMatcher TableConstraintPropMatcher, ISeqMatcher<ISqlConstraintCharacteristics> ConstraintCharacteristicsPropMatcher)
    {
        this.ConstraintNameDefinitionPropMatcher = ConstraintNameDefinitionPropMatcher;
        this.TimeOptionExpressionPropMatcher = TimeOptionExpressionPropMatcher;
        this.TableConstraintPropMatcher = TableConstraintPropMatcher;
        this.ConstraintCharacteristicsPropMatcher = ConstraintCharacteristicsPropMatcher;
    }
        
            /// <summary>
            /// Order is ConstraintNameDefinition, TimeOptionExpression, TableConstraint,
            /// ConstraintCharacteristics, and the first failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)

            {
                if (!(compound is TdTemporalTableConstraintDefinition))
                {
                    return MatchResult.Fail;
                }
                TdTemporalTableConstraintDefinition c = (TdTemporalTableConstraintDefinition)compound;
                IMatchResult matchResult, result = new MatchResult(true);

                // Match property: TdTemporalTableConstraintDefinition.ConstraintNameDefinition
                if (c.ConstraintNameDefinition.HasValue && ConstraintNameDefinitionPropMatcher.Specified)
                {
                    matchResult = ConstraintNameDefinitionPropMatcher.Matcher.MatchCompound(c.ConstraintNameDefinition.Value);
                }
                else if (c.ConstraintNameDefinition.HasValue == false && ConstraintNameDefinitionPropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalTableConstraintDefinition.TimeOptionExpression
                if (c.TimeOptionExpression.HasValue && TimeOptionExpressionPropMatcher.Specified)
                {
                    matchResult = TimeOptionExpressionPropMatcher.Matcher.MatchCompound(c.TimeOptionExpression.Value);
                }
                else if (c.TimeOptionExpression.HasValue == false && TimeOptionExpressionPropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalTableConstraintDefinition.TableConstraint
                matchResult = TableConstraintPropMatcher.MatchCompound(c.TableConstraint);
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalTableConstraintDefinition.ConstraintCharacteristics
                matchResult = ConstraintCharacteristicsPropMatcher.Match(0, c.ConstraintCharacteristics);
                // The characteristics sequence is matched starting at index 0; a failure at any
                // element rejects the whole definition.
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                // The characteristics result is combined directly into the returned value as the
                // last step.
                return result.Combine(matchResult);
            }
            

            /// <summary>
            /// Same backtracking chain as the temporal select matcher, over four properties. The
            /// characteristics sequence matcher's alternatives multiply those of the earlier steps,
            /// and each full combination is yielded once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, MatcherContext ctxt)
            {
                IMatchResult next=currBs;
                if (compound is TdTemporalTableConstraintDefinition)
                {
                    {
                        TdTemporalTableConstraintDefinition c = (TdTemporalTableConstraintDefinition)compound;
                        IEnumerable<IMatchResult> matchResults;
                        // Match property: TdTemporalTableConstraintDefinition.ConstraintNameDefinition
                        if (c.ConstraintNameDefinition.HasValue && ConstraintNameDefinitionPropMatcher.Specified)
                        {
                            matchResults = ConstraintNameDefinitionPropMatcher.Matcher.MultiMatchCompound(c.ConstraintNameDefinition.Value, next, ctxt);
                        }
                        else if (c.ConstraintNameDefinition.HasValue == false && ConstraintNameDefinitionPropMatcher.Specified == false)
                        {
                            matchResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (IMatchResult sub1 in matchResults)
                        {
                            IEnumerable<IMatchResult> matchResults3;
                            next=sub1;
                                
                            // Match property: TdTemporalTableConstraintDefinition.TimeOptionExpression
                            if (c.TimeOptionExpression.HasValue && TimeOptionExpressionPropMatcher.Specified)
                            {
                                matchResults3=TimeOptionExpressionPropMatcher.Matcher.MultiMatchCompound(c.TimeOptionExpression.Value, next, ctxt);
                            }
                            else if (c.TimeOptionExpression.HasValue == false && TimeOptionExpressionPropMatcher.Specified == false)
                            {
                                matchResults3 = MatchResult.SingleElementSequence(next);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult sub3 in matchResults3)
                            {
                                next=sub3;
                                        
                                // Match property: TdTemporalTableConstraintDefinition.TableConstraint
                                foreach (IMatchResult sub4 in TableConstraintPropMatcher.MultiMatchCompound(c.TableConstraint, next, ctxt))
                                {
                                    next=sub4;
                                        
                                    // Match property: TdTemporalTableConstraintDefinition.ConstraintCharacteristics
                                    IEnumerable<IMatchResult> subs11 = ConstraintCharacteristicsPropMatcher.MultiMatch(0, c.ConstraintCharacteristics, next, ctxt);
                                    // Each alternative from the sequence matcher for the
                                    // characteristics list, started at index 0, is a finished
                                    // match for the whole definition.
                                    foreach (IMatchResult sub11 in subs11)
                                    {
                                        next=sub11;
                                        yield return next;
                                    } // for
                                } // for
                            } // for
                        } // for
                    }
                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdTemporalTableConstraintDefinition _: (…&amp;…&amp;…&amp;…))", with one
            /// "@`_.Prop` :" clause per property, in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTemporalTableConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`"+"_.ConstraintNameDefinition"+"` :");
                ConstraintNameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.TimeOptionExpression"+"` :");
                TimeOptionExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.TableConstraint"+"` :");
                TableConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.ConstraintCharacteristics"+"` :");
                ConstraintCharacteristicsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
        
        /// <summary>
        /// Matches a temporal update by an optional ValidTime clause followed by the mandatory
        /// Update node.
        /// </summary>
        public class TdTemporalUpdateMatcher : BaseTypeMatcher
        {
    					    
            /// <summary>
            /// ValidTime is optional on the node, so its matcher carries the Specified flag used
            /// for the presence comparison.
            /// </summary>
            private OptionMatcher ValidTimePropMatcher;
            private IMatcher UpdatePropMatcher;
	    		
    /// <summary>
    /// Keeps both sub-matchers; the order they are checked in is fixed by Match and
    /// MultiMatchCompound, not by this constructor.
    /// </summary>
    public TdTemporalUpdateMatcher(OptionMatcher ValidTimePropMatcher, IMatcher UpdatePropMatcher)
    {
        this.ValidTimePropMatcher = ValidTimePropMatcher;
        this.UpdatePropMatcher = UpdatePropMatcher;
    }
        
            /// <summary>
            /// ValidTime is checked first, so a presence mismatch there fails without the Update
            /// sub-matcher running.
            /// </summary>
            public override IMatchResult Match(ICompound compound)

            {
                if (!(compound is TdTemporalUpdate))
                {
                    return MatchResult.Fail;
                }
                TdTemporalUpdate c = (TdTemporalUpdate)compound;
                IMatchResult matchResult, result = new MatchResult(true);

                // Match property: TdTemporalUpdate.ValidTime
                if (c.ValidTime.HasValue && ValidTimePropMatcher.Specified)
                {
                    matchResult = ValidTimePropMatcher.Matcher.MatchCompound(c.ValidTime.Value);
                }
                else if (c.ValidTime.HasValue == false && ValidTimePropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporalUpdate.Update
                matchResult = UpdatePropMatcher.MatchCompound(c.Update);
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                return result.Combine(matchResult);
            }
            

            /// <summary>
            /// Two-level chain: each ValidTime alternative feeds the Update matcher. With 2
            /// ValidTime states and 3 Update states per state, up to 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, MatcherContext ctxt)
            {
                IMatchResult next=currBs;
                if (compound is TdTemporalUpdate)
                {
                    {
                        TdTemporalUpdate c = (TdTemporalUpdate)compound;
                        IEnumerable<IMatchResult> matchResults;
                        // Match property: TdTemporalUpdate.ValidTime
                        if (c.ValidTime.HasValue && ValidTimePropMatcher.Specified)
                        {
                            matchResults = ValidTimePropMatcher.Matcher.MultiMatchCompound(c.ValidTime.Value, next, ctxt);
                        }
                        else if (c.ValidTime.HasValue == false && ValidTimePropMatcher.Specified == false)
                        {
                            matchResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (IMatchResult sub1 in matchResults)
                        {
                            next=sub1;
                            
                            // Match property: TdTemporalUpdate.Update
                            foreach (IMatchResult sub2 in UpdatePropMatcher.MultiMatchCompound(c.Update, next, ctxt))
                            {
                                next=sub2;
                                yield return next;
                            } // for
                        } // for
                    }
                }
                yield break;
            }

            /// <summary>
            /// Produces "(TdTemporalUpdate _: ((@`_.ValidTime` :…)&amp;(@`_.Update` :…)))", where
            /// each "…" is filled in by the matching sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTemporalUpdate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`"+"_.ValidTime"+"` :");
                ValidTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`"+"_.Update"+"` :");
                UpdatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
        
        public partial class TdTemporaryMatcher : BaseTypeMatcher
        {
    					    
            /// <summary>
            /// Temporary holds a simple value, not a node, so its inner matcher is used through the
            /// atom entry points instead of the compound ones.
            /// </summary>
            private OptionMatcher TemporaryPropMatcher;
            private IMatcher TableOrIndexNamePropMatcher;
	    		
    /// <summary>
    /// Stores the option matcher for the Temporary value and the matcher for the mandatory name
    /// node.
    /// </summary>
    public TdTemporaryMatcher(OptionMatcher TemporaryPropMatcher, IMatcher TableOrIndexNamePropMatcher)
    {
        this.TemporaryPropMatcher = TemporaryPropMatcher;
        this.TableOrIndexNamePropMatcher = TableOrIndexNamePropMatcher;
    }
        
            /// <summary>
            /// Temporary is compared first with MatchAtom, then TableOrIndexName as a compound
            /// node; the first failure is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)

            {
                if (!(compound is TdTemporary))
                {
                    return MatchResult.Fail;
                }
                TdTemporary c = (TdTemporary)compound;
                IMatchResult matchResult, result = new MatchResult(true);

                // Match property: TdTemporary.Temporary
                if (c.Temporary.HasValue && TemporaryPropMatcher.Specified)
                {
                    // Atom matching compares the unwrapped value of Temporary directly; it does
                    // not recurse into child nodes.
                    matchResult = TemporaryPropMatcher.Matcher.MatchAtom(c.Temporary.Value);
                }
                else if (c.Temporary.HasValue == false && TemporaryPropMatcher.Specified == false)
                {
                    matchResult = new MatchResult(true);
                }
                else
                {
                    matchResult = MatchResult.Fail;
                }
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                result = result.Combine(matchResult);

                // Match property: TdTemporary.TableOrIndexName
                matchResult = TableOrIndexNamePropMatcher.MatchCompound(c.TableOrIndexName);
                if (matchResult.Success == false)
                {
                    return matchResult;
                }
                return result.Combine(matchResult);
            }
            

            /// <summary>
            /// Threads the binding state from the Temporary value into the name matcher and yields
            /// every combined alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, MatcherContext ctxt)
            {
                IMatchResult next=currBs;
                if (compound is TdTemporary)
                {
                    {
                        TdTemporary c = (TdTemporary)compound;
                        IEnumerable<IMatchResult> matchResults;
                        // Match property: TdTemporary.Temporary
                        if (c.Temporary.HasValue && TemporaryPropMatcher.Specified)
                        {
                            // MultiMatchAtom is the atom counterpart of MultiMatchCompound and may
                            // yield several states that the name matcher then extends.
                            matchResults = TemporaryPropMatcher.Matcher.MultiMatchAtom(c.Temporary.Value, next, ctxt);
                        }
                        else if (c.Temporary.HasValue == false && TemporaryPropMatcher.Specified == false)
                        {
                            matchResults = MatchResult.SingleElementSequence(next);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (IMatchResult sub1 in matchResults)
                        {
                            next=sub1;
                            
                            // Match property: TdTemporary.TableOrIndexName
                            foreach (IMatchResult sub2 in TableOrIndexNamePropMatcher.MultiMatchCompound(c.TableOrIndexName, next, ctxt))
                            {
                                next=sub2;
                                yield return next;
                            } // for
                        } // for
                    }
                }
                // An empty sequence here means either a different node type or no alternative that
                // satisfied both properties.
                yield break;
            }
        }
        
    }
}
