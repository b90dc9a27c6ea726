/*
 * Matches Oracle SQL model-clause AST nodes against patterns, one nested matcher class per node
 * type, each holding one sub-matcher per property of that node. Match gives a single result: it
 * checks the node type, matches the properties in a fixed order, and returns at the first failure.
 * MultiMatchCompound threads a result state through nested foreach loops and yields every
 * combination of property matches, so one node can match in several ways. Optional properties use
 * OptionMatcher: the pattern's Specified flag must agree with whether the node has a value.
 * GenerateMatchinePattern writes the whole matcher tree as pattern text.
 */
#region Generated Code
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraModelColumnClausesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way PartitionByExpr, ParenthesizedDimensionExpr and
            /// ParenthesizedMeasureExpr match, in that order, each step starting from the state the
            /// step before it yielded; a compound that is not an OraModelColumnClauses yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // nextBs is the running state handed to each property matcher; each loop resets it
                // at the top of every iteration, so each alternative starts from the outer step's
                // result and not from a sibling's.
                var nextBs = currBs;
                if (compound is OraModelColumnClauses)
                {
                    var propObject = (OraModelColumnClauses)compound;
                    IEnumerable<IMatchResult> PartitionByExprResults;
                    // Optional-property rule: a value on the node plus a Specified pattern
                    // delegates to the inner Matcher; no value and no Specified pattern passes
                    // nextBs on unchanged; any other pairing ends the enumeration. For example, a
                    // node with a PartitionByExpr against a pattern that leaves it unspecified
                    // yields zero results.
                    if (propObject.PartitionByExpr.HasValue && this.PartitionByExprPropMatcher.Specified)
                    {
                        PartitionByExprResults = PartitionByExprPropMatcher.Matcher.MultiMatchCompound(propObject.PartitionByExpr.Value, nextBs, ctxt);
                    }
                    else if (!propObject.PartitionByExpr.HasValue && !this.PartitionByExprPropMatcher.Specified)
                    {
                        // When both sides are absent, the property counts as matched and the
                        // current state goes on to the next property unchanged.
                        PartitionByExprResults = MatchResult.SingleElementSequence(nextBs);
                    }
                    else yield break;
                    foreach (var PartitionByExprResult in PartitionByExprResults)
                    {
                        nextBs = PartitionByExprResult;
                        // The foreach expression is evaluated once, when the loop starts, so
                        // setting nextBs inside the body does not change the input already passed
                        // to this matcher.
                        foreach (var ParenthesizedDimensionExprResult in ParenthesizedDimensionExprPropMatcher.MultiMatchCompound(propObject.ParenthesizedDimensionExpr, nextBs, ctxt))
                        {
                            nextBs = ParenthesizedDimensionExprResult;
                            // The nested loops form a depth-first cross product: 2 PartitionByExpr
                            // results, each giving 3 dimension results that each give 1 measure
                            // result, yield 2 × 3 × 1 = 6 results.
                            foreach (var ParenthesizedMeasureExprResult in ParenthesizedMeasureExprPropMatcher.MultiMatchCompound(propObject.ParenthesizedMeasureExpr, nextBs, ctxt))
                            {
                                nextBs = ParenthesizedMeasureExprResult;
                                // Each yielded state already holds the bindings of all three
                                // properties for this combination.
                                yield return nextBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name and then each property as "@`_.Name` :" followed by its
            /// sub-pattern, joined by "&amp;". The parentheses balance (three opened at the start,
            /// three closed at the end, one pair per separator) as long as each sub-pattern
            /// balances its own.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraModelColumnClauses _: ((@`_.PartitionByExpr` :");
                PartitionByExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.ParenthesizedDimensionExpr` :");
                ParenthesizedDimensionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.ParenthesizedMeasureExpr` :");
                ParenthesizedMeasureExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }

        /// <summary>
        /// Matches OraModelIterateClause nodes: Number is required and always matched, and
        /// UntilCondition is optional and must agree with its OptionMatcher's Specified flag.
        /// </summary>
        public class OraModelIterateClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to Number in every match, with no presence check.
            /// </summary>
            IMatcher NumberPropMatcher;
            /// <summary>
            /// Specified tells whether the pattern expects UntilCondition to have a value, and
            /// Matcher matches that value when it does.
            /// </summary>
            OptionMatcher UntilConditionPropMatcher;

            public OraModelIterateClauseMatcher(IMatcher NumberPropMatcher, OptionMatcher UntilConditionPropMatcher)
            {
                this.NumberPropMatcher = NumberPropMatcher;
                this.UntilConditionPropMatcher = UntilConditionPropMatcher;
            }

            /// <summary>
            /// Single-result match: a wrong node type gives MatchResult.Fail, and otherwise the
            /// properties are checked in order and combined into one result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult results;
                if (compound is OraModelIterateClause)
                {
                    var propObject = (OraModelIterateClause)compound;
                    // Starts from a successful result so the first Combine has a base to add to.
                    results = new MatchResult(true);
                    IMatchResult result;
                    result = NumberPropMatcher.MatchCompound(propObject.Number);
                    // Returns the sub-matcher's own failing result rather than MatchResult.Fail,
                    // so the caller sees that failure, and the later properties are not checked.
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    // Same presence rule as in the enumerating path, except that a mismatch
                    // becomes MatchResult.Fail here instead of ending an iterator.
                    if (propObject.UntilCondition.HasValue && this.UntilConditionPropMatcher.Specified)
                    {
                        result = UntilConditionPropMatcher.Matcher.MatchCompound(propObject.UntilCondition.Value);
                    }
                    else if (!propObject.UntilCondition.HasValue && !this.UntilConditionPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success) return result;
                    results = results.Combine(result);
                }
                else
                {
                    results = MatchResult.Fail;
                }
                return results;
            }

            /// <summary>
            /// Enumerates the Number matches first and, for each one, the UntilCondition matches
            /// that start from that Number state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var nextBs = currBs;
                if (compound is OraModelIterateClause)
                {
                    var propObject = (OraModelIterateClause)compound;
                    foreach (var NumberResult in NumberPropMatcher.MultiMatchCompound(propObject.Number, nextBs, ctxt))
                    {
                        nextBs = NumberResult;
                        IEnumerable<IMatchResult> UntilConditionResults;
                        if (propObject.UntilCondition.HasValue && this.UntilConditionPropMatcher.Specified)
                        {
                            UntilConditionResults = UntilConditionPropMatcher.Matcher.MultiMatchCompound(propObject.UntilCondition.Value, nextBs, ctxt);
                        }
                        else if (!propObject.UntilCondition.HasValue && !this.UntilConditionPropMatcher.Specified)
                        {
                            UntilConditionResults = MatchResult.SingleElementSequence(nextBs);
                        }
                        else yield break;
                        foreach (var UntilConditionResult in UntilConditionResults)
                        {
                            nextBs = UntilConditionResult;
                            yield return nextBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Pattern text takes the shape "(OraModelIterateClause _: ((@`_.Number`
            /// :N)&amp;(@`_.UntilCondition` :U)))", where N and U are the sub-patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraModelIterateClause _: ((@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.UntilCondition` :");
                UntilConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }

        /// <summary>
        /// Matches OraModelRulesClause nodes: Rules is optional, and ModelRulesElement is a list
        /// matched as a sequence.
        /// </summary>
        public class OraModelRulesClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects Rules to have a value.
            /// </summary>
            OptionMatcher RulesPropMatcher;
            /// <summary>
            /// Matches the ModelRulesElement list as a sequence pattern and not one element at a
            /// time.
            /// </summary>
            ISeqMatcher<OraModelRulesElement> ModelRulesElementPropMatcher;

            public OraModelRulesClauseMatcher(OptionMatcher RulesPropMatcher, ISeqMatcher<OraModelRulesElement> ModelRulesElementPropMatcher)
            {
                this.RulesPropMatcher = RulesPropMatcher;
                this.ModelRulesElementPropMatcher = ModelRulesElementPropMatcher;
            }

            /// <summary>
            /// Checks Rules, then the element list, and returns the first failing result, so the
            /// list is not examined when Rules fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult results;
                if (compound is OraModelRulesClause)
                {
                    var propObject = (OraModelRulesClause)compound;
                    results = new MatchResult(true);
                    IMatchResult result;
                    // A value on the node with Specified set delegates to the inner Matcher; both
                    // absent succeeds; either pairing that disagrees fails.
                    if (propObject.Rules.HasValue && this.RulesPropMatcher.Specified)
                    {
                        result = RulesPropMatcher.Matcher.MatchCompound(propObject.Rules.Value);
                    }
                    else if (!propObject.Rules.HasValue && !this.RulesPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    // Sequence matching starts at index 0 of the list, and its result is combined
                    // like any single-property result.
                    result = ModelRulesElementPropMatcher.Match(0, propObject.ModelRulesElement);
                    if (!result.Success) return result;
                    results = results.Combine(result);
                }
                else
                {
                    results = MatchResult.Fail;
                }
                return results;
            }

            /// <summary>
            /// Enumerates the Rules matches and, for each one, every way the sequence pattern fits
            /// the element list starting from that state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var nextBs = currBs;
                if (compound is OraModelRulesClause)
                {
                    var propObject = (OraModelRulesClause)compound;
                    IEnumerable<IMatchResult> RulesResults;
                    if (propObject.Rules.HasValue && this.RulesPropMatcher.Specified)
                    {
                        RulesResults = RulesPropMatcher.Matcher.MultiMatchCompound(propObject.Rules.Value, nextBs, ctxt);
                    }
                    else if (!propObject.Rules.HasValue && !this.RulesPropMatcher.Specified)
                    {
                        RulesResults = MatchResult.SingleElementSequence(nextBs);
                    }
                    else yield break;
                    foreach (var RulesResult in RulesResults)
                    {
                        nextBs = RulesResult;
                        // Index 0 starts the sequence match at the head of the list, and each
                        // yielded state carries the Rules bindings forward.
                        foreach (var ModelRulesElementResult in ModelRulesElementPropMatcher.MultiMatch(0, propObject.ModelRulesElement, nextBs, ctxt))
                        {
                            nextBs = ModelRulesElementResult;
                            yield return nextBs;
                        }
                    }
                }
            }

            /// <summary>
            /// The element-list sub-pattern is written by the sequence matcher itself, after the
            /// Rules sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraModelRulesClause _: ((@`_.Rules` :");
                RulesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.ModelRulesElement` :");
                ModelRulesElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }

        /// <summary>
        /// Matches OraModelRulesClauseRules nodes, whose three properties are all optional, each
        /// with its own OptionMatcher.
        /// </summary>
        public class OraModelRulesClauseRulesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects UpdateUpsert to have a value.
            /// </summary>
            OptionMatcher UpdateUpsertPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects AutomaticSequential to have a value.
            /// </summary>
            OptionMatcher AutomaticSequentialPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects ModelIterateClause to have a value.
            /// </summary>
            OptionMatcher ModelIterateClausePropMatcher;

            public OraModelRulesClauseRulesMatcher(OptionMatcher UpdateUpsertPropMatcher, OptionMatcher AutomaticSequentialPropMatcher, OptionMatcher ModelIterateClausePropMatcher)
            {
                this.UpdateUpsertPropMatcher = UpdateUpsertPropMatcher;
                this.AutomaticSequentialPropMatcher = AutomaticSequentialPropMatcher;
                this.ModelIterateClausePropMatcher = ModelIterateClausePropMatcher;
            }

            /// <summary>
            /// Checks UpdateUpsert, AutomaticSequential and ModelIterateClause in that order and
            /// returns at the first failure; a pattern that specifies only ModelIterateClause,
            /// matched against a node that has an UpdateUpsert, fails on the first check before the
            /// other two are looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult results;
                if (compound is OraModelRulesClauseRules)
                {
                    var propObject = (OraModelRulesClauseRules)compound;
                    results = new MatchResult(true);
                    IMatchResult result;
                    if (propObject.UpdateUpsert.HasValue && this.UpdateUpsertPropMatcher.Specified)
                    {
                        result = UpdateUpsertPropMatcher.Matcher.MatchCompound(propObject.UpdateUpsert.Value);
                    }
                    else if (!propObject.UpdateUpsert.HasValue && !this.UpdateUpsertPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    // Stopping here keeps a failed property out of the combined result.
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    if (propObject.AutomaticSequential.HasValue && this.AutomaticSequentialPropMatcher.Specified)
                    {
                        result = AutomaticSequentialPropMatcher.Matcher.MatchCompound(propObject.AutomaticSequential.Value);
                    }
                    else if (!propObject.AutomaticSequential.HasValue && !this.AutomaticSequentialPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    if (propObject.ModelIterateClause.HasValue && this.ModelIterateClausePropMatcher.Specified)
                    {
                        result = ModelIterateClausePropMatcher.Matcher.MatchCompound(propObject.ModelIterateClause.Value);
                    }
                    else if (!propObject.ModelIterateClause.HasValue && !this.ModelIterateClausePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success) return result;
                    results = results.Combine(result);
                }
                else
                {
                    results = MatchResult.Fail;
                }
                return results;
            }

            /// <summary>
            /// Three nested levels, one per optional property, each with its own presence check and
            /// each starting from the state its outer level yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var nextBs = currBs;
                if (compound is OraModelRulesClauseRules)
                {
                    var propObject = (OraModelRulesClauseRules)compound;
                    IEnumerable<IMatchResult> UpdateUpsertResults;
                    if (propObject.UpdateUpsert.HasValue && this.UpdateUpsertPropMatcher.Specified)
                    {
                        UpdateUpsertResults = UpdateUpsertPropMatcher.Matcher.MultiMatchCompound(propObject.UpdateUpsert.Value, nextBs, ctxt);
                    }
                    else if (!propObject.UpdateUpsert.HasValue && !this.UpdateUpsertPropMatcher.Specified)
                    {
                        UpdateUpsertResults = MatchResult.SingleElementSequence(nextBs);
                    }
                    else yield break;
                    foreach (var UpdateUpsertResult in UpdateUpsertResults)
                    {
                        nextBs = UpdateUpsertResult;
                        IEnumerable<IMatchResult> AutomaticSequentialResults;
                        if (propObject.AutomaticSequential.HasValue && this.AutomaticSequentialPropMatcher.Specified)
                        {
                            AutomaticSequentialResults = AutomaticSequentialPropMatcher.Matcher.MultiMatchCompound(propObject.AutomaticSequential.Value, nextBs, ctxt);
                        }
                        else if (!propObject.AutomaticSequential.HasValue && !this.AutomaticSequentialPropMatcher.Specified)
                        {
                            AutomaticSequentialResults = MatchResult.SingleElementSequence(nextBs);
                        }
                        else yield break;
                        foreach (var AutomaticSequentialResult in AutomaticSequentialResults)
                        {
                            nextBs = AutomaticSequentialResult;
                            IEnumerable<IMatchResult> ModelIterateClauseResults;
                            if (propObject.ModelIterateClause.HasValue && this.ModelIterateClausePropMatcher.Specified)
                            {
                                ModelIterateClauseResults = ModelIterateClausePropMatcher.Matcher.MultiMatchCompound(propObject.ModelIterateClause.Value, nextBs, ctxt);
                            }
                            else if (!propObject.ModelIterateClause.HasValue && !this.ModelIterateClausePropMatcher.Specified)
                            {
                                ModelIterateClauseResults = MatchResult.SingleElementSequence(nextBs);
                            }
                            else yield break;
                            foreach (var ModelIterateClauseResult in ModelIterateClauseResults)
                            {
                                nextBs = ModelIterateClauseResult;
                                // Only states that passed all three properties reach the caller.
                                yield return nextBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Properties appear in the pattern text in the same order in which they are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraModelRulesClauseRules _: ((@`_.UpdateUpsert` :");
                UpdateUpsertPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.AutomaticSequential` :");
                AutomaticSequentialPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.ModelIterateClause` :");
                ModelIterateClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }

        /// <summary>
        /// Matches OraModelRulesElement nodes, whose properties alternate between optional and
        /// required: UpdateUpsert (optional), CellAssignment (required), OrderByClause (optional)
        /// and Expr (required).
        /// </summary>
        public class OraModelRulesElementMatcher : BaseTypeMatcher
        {
            OptionMatcher UpdateUpsertPropMatcher;
            /// <summary>
            /// Required property matcher, always applied to CellAssignment.
            /// </summary>
            IMatcher CellAssignmentPropMatcher;
            OptionMatcher OrderByClausePropMatcher;
            /// <summary>
            /// Required property matcher, always applied to Expr.
            /// </summary>
            IMatcher ExprPropMatcher;

            public OraModelRulesElementMatcher(OptionMatcher UpdateUpsertPropMatcher, IMatcher CellAssignmentPropMatcher, OptionMatcher OrderByClausePropMatcher, IMatcher ExprPropMatcher)
            {
                this.UpdateUpsertPropMatcher = UpdateUpsertPropMatcher;
                this.CellAssignmentPropMatcher = CellAssignmentPropMatcher;
                this.OrderByClausePropMatcher = OrderByClausePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Checks the four properties in order and returns the first failing result; on success
            /// the result combines all four.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult results;
                if (compound is OraModelRulesElement)
                {
                    var propObject = (OraModelRulesElement)compound;
                    results = new MatchResult(true);
                    IMatchResult result;
                    if (propObject.UpdateUpsert.HasValue && this.UpdateUpsertPropMatcher.Specified)
                    {
                        result = UpdateUpsertPropMatcher.Matcher.MatchCompound(propObject.UpdateUpsert.Value);
                    }
                    else if (!propObject.UpdateUpsert.HasValue && !this.UpdateUpsertPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    // Required properties skip the presence check and go straight to the
                    // sub-matcher.
                    result = CellAssignmentPropMatcher.MatchCompound(propObject.CellAssignment);
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    if (propObject.OrderByClause.HasValue && this.OrderByClausePropMatcher.Specified)
                    {
                        result = OrderByClausePropMatcher.Matcher.MatchCompound(propObject.OrderByClause.Value);
                    }
                    else if (!propObject.OrderByClause.HasValue && !this.OrderByClausePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    // Expr is checked last, so it is reached only when the three earlier
                    // properties matched.
                    result = ExprPropMatcher.MatchCompound(propObject.Expr);
                    if (!result.Success) return result;
                    results = results.Combine(result);
                }
                else
                {
                    results = MatchResult.Fail;
                }
                return results;
            }

            /// <summary>
            /// Four nested levels in property order; each required level loops straight over its
            /// sub-matcher's results, and each optional level first picks its sequence by the
            /// presence rule.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var nextBs = currBs;
                if (compound is OraModelRulesElement)
                {
                    var propObject = (OraModelRulesElement)compound;
                    IEnumerable<IMatchResult> UpdateUpsertResults;
                    if (propObject.UpdateUpsert.HasValue && this.UpdateUpsertPropMatcher.Specified)
                    {
                        UpdateUpsertResults = UpdateUpsertPropMatcher.Matcher.MultiMatchCompound(propObject.UpdateUpsert.Value, nextBs, ctxt);
                    }
                    else if (!propObject.UpdateUpsert.HasValue && !this.UpdateUpsertPropMatcher.Specified)
                    {
                        UpdateUpsertResults = MatchResult.SingleElementSequence(nextBs);
                    }
                    else yield break;
                    foreach (var UpdateUpsertResult in UpdateUpsertResults)
                    {
                        nextBs = UpdateUpsertResult;
                        foreach (var CellAssignmentResult in CellAssignmentPropMatcher.MultiMatchCompound(propObject.CellAssignment, nextBs, ctxt))
                        {
                            nextBs = CellAssignmentResult;
                            IEnumerable<IMatchResult> OrderByClauseResults;
                            if (propObject.OrderByClause.HasValue && this.OrderByClausePropMatcher.Specified)
                            {
                                OrderByClauseResults = OrderByClausePropMatcher.Matcher.MultiMatchCompound(propObject.OrderByClause.Value, nextBs, ctxt);
                            }
                            else if (!propObject.OrderByClause.HasValue && !this.OrderByClausePropMatcher.Specified)
                            {
                                OrderByClauseResults = MatchResult.SingleElementSequence(nextBs);
                            }
                            else yield break;
                            foreach (var OrderByClauseResult in OrderByClauseResults)
                            {
                                nextBs = OrderByClauseResult;
                                // Expr is matched from the state after OrderByClause, so its
                                // result holds the bindings of all four properties.
                                foreach (var ExprResult in ExprPropMatcher.MultiMatchCompound(propObject.Expr, nextBs, ctxt))
                                {
                                    nextBs = ExprResult;
                                    yield return nextBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Optional and required sub-patterns are written the same way; OptionMatcher writes
            /// its own form.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraModelRulesElement _: ((@`_.UpdateUpsert` :");
                UpdateUpsertPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.CellAssignment` :");
                CellAssignmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.OrderByClause` :");
                OrderByClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }

        /// <summary>
        /// Matches OraMultiColumnForLoop nodes on two required properties, DimensionColumns and
        /// MultiColumnExpr.
        /// </summary>
        public class OraMultiColumnForLoopMatcher : BaseTypeMatcher
        {
            IMatcher DimensionColumnsPropMatcher;
            IMatcher MultiColumnExprPropMatcher;

            public OraMultiColumnForLoopMatcher(IMatcher DimensionColumnsPropMatcher, IMatcher MultiColumnExprPropMatcher)
            {
                this.DimensionColumnsPropMatcher = DimensionColumnsPropMatcher;
                this.MultiColumnExprPropMatcher = MultiColumnExprPropMatcher;
            }

            /// <summary>
            /// Checks DimensionColumns, then MultiColumnExpr, and returns at the first failure;
            /// with no optional properties, the node type and the two sub-matchers decide the
            /// outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult results;
                if (compound is OraMultiColumnForLoop)
                {
                    var propObject = (OraMultiColumnForLoop)compound;
                    results = new MatchResult(true);
                    IMatchResult result;
                    result = DimensionColumnsPropMatcher.MatchCompound(propObject.DimensionColumns);
                    if (!result.Success) return result;
                    results = results.Combine(result);
                    result = MultiColumnExprPropMatcher.MatchCompound(propObject.MultiColumnExpr);
                    if (!result.Success) return result;
                    results = results.Combine(result);
                }
                else
                {
                    results = MatchResult.Fail;
                }
                return results;
            }

            /// <summary>
            /// Yields the cross product of DimensionColumns matches and the MultiColumnExpr matches
            /// that follow each one; 2 and 2 results yield 4.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var nextBs = currBs;
                if (compound is OraMultiColumnForLoop)
                {
                    var propObject = (OraMultiColumnForLoop)compound;
                    foreach (var DimensionColumnsResult in DimensionColumnsPropMatcher.MultiMatchCompound(propObject.DimensionColumns, nextBs, ctxt))
                    {
                        nextBs = DimensionColumnsResult;
                        foreach (var MultiColumnExprResult in MultiColumnExprPropMatcher.MultiMatchCompound(propObject.MultiColumnExpr, nextBs, ctxt))
                        {
                            nextBs = MultiColumnExprResult;
                            yield return nextBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Pattern text takes the shape "(OraMultiColumnForLoop _: ((@`_.DimensionColumns`
            /// :D)&amp;(@`_.MultiColumnExpr` :M)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraMultiColumnForLoop _: ((@`_.DimensionColumns` :");
                DimensionColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")&(@`_.MultiColumnExpr` :");
                MultiColumnExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }

        /// <summary>
        /// Matches OraPartitionByExpression nodes on their single required ParenthesizedExpr
        /// property.
        /// </summary>
        public class OraPartitionByExpressionMatcher : BaseTypeMatcher
        {
            IMatcher ParenthesizedExprPropMatcher;

            public OraPartitionByExpressionMatcher(IMatcher ParenthesizedExprPropMatcher)
            {
                this.ParenthesizedExprPropMatcher = ParenthesizedExprPropMatcher;
            }

            /// <summary>
            /// Succeeds only when the node type fits and ParenthesizedExpr matches; the result is
            /// that property's result combined onto an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult results;
                if (compound is OraPartitionByExpression)
                {
                    var propObject = (OraPartitionByExpression)compound;
                    results = new MatchResult(true);
                    IMatchResult result;
                    result = ParenthesizedExprPropMatcher.MatchCompound(propObject.ParenthesizedExpr);
                    if (!result.Success) return result;
                    results = results.Combine(result);
                }
                else
                {
                    results = MatchResult.Fail;
                }
                return results;
            }

            /// <summary>
            /// Yields each ParenthesizedExpr result as it is; a wrong node type or no property
            /// match yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var nextBs = currBs;
                if (compound is OraPartitionByExpression)
                {
                    var propObject = (OraPartitionByExpression)compound;
                    foreach (var ParenthesizedExprResult in ParenthesizedExprPropMatcher.MultiMatchCompound(propObject.ParenthesizedExpr, nextBs, ctxt))
                    {
                        nextBs = ParenthesizedExprResult;
                        yield return nextBs;
                    }
                }
            }

            /// <summary>
            /// One property gives a pattern with no "&amp;" separator.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(OraPartitionByExpression _: ((@`_.ParenthesizedExpr` :");
                ParenthesizedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")))");
            }

        }
    }
}
#pragma warning restore
#endregion Generated Code
