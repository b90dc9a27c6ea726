/*
 * Structural pattern matchers for SQL syntax tree nodes. Each nested class tests whether a
 * compound is of one node type. Classes for node types with children also hand each child property
 * to a matcher given to their constructor. Match returns a single result: it stops at the first
 * failing property, and otherwise folds the property results together with Combine.
 * MultiMatchCompound instead enumerates every way the node can match, feeding the binding state
 * from each property's result into the next property's matcher, so the properties become nested
 * loops. GenerateMatchinePattern writes a text form of the same pattern, recursing into the
 * property matchers in the order they are matched.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
	using System.Collections.Generic;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlTableGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Accepts any SqlTableGrant with a new successful result. The node's contents are not
            /// examined, so every instance of this type matches the same way.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlTableGrant)
                {
                    var TTable = (SqlTableGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    // Any other compound gets the shared failure result, including one of the
                    // sibling grant types below.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields the incoming state currBs once, unchanged, for a SqlTableGrant, and an empty
            /// sequence otherwise. A type test adds no bindings, so callers get back exactly the
            /// state they passed in.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SqlTableGrant)
                {
                    var TTable = (SqlTableGrant)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes the fixed text (SqlTableGrant _). There is no property part, because this
            /// matcher checks the node type only.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only test for SqlTriggerGrant, shaped like the table-grant matcher. It has no
        /// property matchers, so the constructor takes no arguments.
        /// </summary>
        public class SqlTriggerGrantMatcher : BaseTypeMatcher
        {
            public SqlTriggerGrantMatcher()
            {
            }

            /// <summary>
            /// A trigger grant succeeds whatever it holds; everything else gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlTriggerGrant)
                {
                    var TTable = (SqlTriggerGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs once for a trigger grant and nothing for any other compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SqlTriggerGrant)
                {
                    var TTable = (SqlTriggerGrant)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes the fixed text (SqlTriggerGrant _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTriggerGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only test for SqlUpdateGrant, with no child properties to check.
        /// </summary>
        public class SqlUpdateGrantMatcher : BaseTypeMatcher
        {
            public SqlUpdateGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any SqlUpdateGrant and fails for every other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlUpdateGrant)
                {
                    var TTable = (SqlUpdateGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// One unchanged copy of currBs for an update grant, an empty sequence otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SqlUpdateGrant)
                {
                    var TTable = (SqlUpdateGrant)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes (SqlUpdateGrant _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUpdateGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only test for SqlUserGrant, with no child properties to check.
        /// </summary>
        public class SqlUserGrantMatcher : BaseTypeMatcher
        {
            public SqlUserGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any SqlUserGrant and fails for every other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlUserGrant)
                {
                    var TTable = (SqlUserGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs once on a type match; an empty sequence tells the caller there is no
            /// way to match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SqlUserGrant)
                {
                    var TTable = (SqlUserGrant)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes (SqlUserGrant _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlUserGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only test for SqlViewGrant, with no child properties to check.
        /// </summary>
        public class SqlViewGrantMatcher : BaseTypeMatcher
        {
            public SqlViewGrantMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any SqlViewGrant and fails for every other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlViewGrant)
                {
                    var TTable = (SqlViewGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs once on a type match and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SqlViewGrant)
                {
                    var TTable = (SqlViewGrant)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes (SqlViewGrant _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlViewGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only test for SqlEmptyGroupingSet. The node has no properties that this matcher
        /// inspects.
        /// </summary>
        public class SqlEmptyGroupingSetMatcher : BaseTypeMatcher
        {
            public SqlEmptyGroupingSetMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any SqlEmptyGroupingSet and fails for every other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlEmptyGroupingSet)
                {
                    var TTable = (SqlEmptyGroupingSet)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs once for an empty grouping set, with no bindings added.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SqlEmptyGroupingSet)
                {
                    var TTable = (SqlEmptyGroupingSet)compound;
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes (SqlEmptyGroupingSet _).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEmptyGroupingSet _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlGroupingExpr only when its Expr property also satisfies the sub-matcher
        /// supplied at construction.
        /// </summary>
        public class SqlGroupingExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-pattern for the node's Expr. It is called without a null check on every match of
            /// a SqlGroupingExpr, so a null here throws at that point.
            /// </summary>
            private IMatcher ExprPropMatcher;

            public SqlGroupingExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// The type test comes first; the Expr sub-matcher runs only for a SqlGroupingExpr.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlGroupingExpr)
                {
                    var TTable = (SqlGroupingExpr)compound;
                    result = new MatchResult(true);
                    // Expr is passed on as an ICompound. If the child fails, that child result
                    // itself is returned rather than MatchResult.Fail, so whatever it carries
                    // reaches the caller.
                    var matchA = ExprPropMatcher.MatchCompound((ICompound)TTable.Expr);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    // On success the child's result is merged into the initial true result through
                    // Combine.
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one result for each way the Expr sub-matcher can match, each built from
            /// currBs. There is no else branch, so a compound of another type ends the iterator
            /// with nothing yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlGroupingExpr)
                {
                    var TTable = (SqlGroupingExpr)compound;
                    {
                        foreach (var r_ExprP in ExprPropMatcher.MultiMatchCompound(TTable.Expr, result, ctxt))
                        {
                            result = r_ExprP;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// With a sub-pattern whose text is P, the output is (SqlGroupingExpr _: ((@`_.Expr`
            /// :P))). The property part is nested inside the type part.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGroupingExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlGroupingSets node by running a sequence matcher over its GroupingList of
        /// SqlGroupingElement items.
        /// </summary>
        public class SqlGroupingSetsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence sub-pattern applied to the whole GroupingList rather than to one child.
            /// </summary>
            private ISeqMatcher<SqlGroupingElement> GroupingListPropMatcher;

            public SqlGroupingSetsMatcher(ISeqMatcher<SqlGroupingElement> GroupingListPropMatcher)
            {
                this.GroupingListPropMatcher = GroupingListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlGroupingSets)
                {
                    var TTable = (SqlGroupingSets)compound;
                    result = new MatchResult(true);
                    // The sequence matcher is given 0 together with the full list. A failing
                    // outcome is returned as it is, before any Combine.
                    var matchA = GroupingListPropMatcher.Match(0, TTable.GroupingList);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes each alternative from the sequence matcher through unchanged. The number of
            /// results equals the number it yields, which can be zero.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlGroupingSets)
                {
                    var TTable = (SqlGroupingSets)compound;
                    {
                        foreach (var r_GroupingListP in GroupingListPropMatcher.MultiMatch(0, TTable.GroupingList, result, ctxt))
                        {
                            result = r_GroupingListP;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form (SqlGroupingSets _: ((@`_.GroupingList` :S))), where S is the
            /// sequence matcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGroupingSets _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.GroupingList` :");
                GroupingListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlConnectBy whose Condition satisfies a single sub-matcher.
        /// </summary>
        public class SqlConnectByMatcher : BaseTypeMatcher
        {
            private IMatcher ConditionPropMatcher;

            public SqlConnectByMatcher(IMatcher ConditionPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
            }

            /// <summary>
            /// The type test comes first, then the Condition. A failing Condition result is
            /// returned directly; a passing one is combined into the success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlConnectBy)
                {
                    var TTable = (SqlConnectBy)compound;
                    result = new MatchResult(true);
                    var matchA = ConditionPropMatcher.MatchCompound(TTable.Condition);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Each way the Condition can match, starting from currBs, becomes one yielded result.
            /// A compound of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlConnectBy)
                {
                    var TTable = (SqlConnectBy)compound;
                    {
                        foreach (var r_ConditionP in ConditionPropMatcher.MultiMatchCompound(TTable.Condition, result, ctxt))
                        {
                            result = r_ConditionP;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form (SqlConnectBy _: ((@`_.Condition` :C))), where C is the
            /// condition matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlConnectBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlHierarchicalQueryClause by running a sequence matcher over its Items list.
        /// </summary>
        public class SqlHierarchicalQueryClauseMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlHierarchicalQueryClauseItem> ItemsPropMatcher;

            public SqlHierarchicalQueryClauseMatcher(ISeqMatcher<SqlHierarchicalQueryClauseItem> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            /// <summary>
            /// A clause of the right type still fails if the Items sequence does not match. In that
            /// case the sequence matcher's result is returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlHierarchicalQueryClause)
                {
                    var TTable = (SqlHierarchicalQueryClause)compound;
                    result = new MatchResult(true);
                    var matchA = ItemsPropMatcher.Match(0, TTable.Items);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes through every alternative the Items sequence matcher yields from currBs;
            /// non-clause compounds produce an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlHierarchicalQueryClause)
                {
                    var TTable = (SqlHierarchicalQueryClause)compound;
                    {
                        foreach (var r_ItemsP in ItemsPropMatcher.MultiMatch(0, TTable.Items, result, ctxt))
                        {
                            result = r_ItemsP;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form (SqlHierarchicalQueryClause _: ((@`_.Items` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlHierarchicalQueryClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlStartWith whose Condition satisfies a single sub-matcher, shaped like the
        /// CONNECT BY matcher.
        /// </summary>
        public class SqlStartWithMatcher : BaseTypeMatcher
        {
            private IMatcher ConditionPropMatcher;

            public SqlStartWithMatcher(IMatcher ConditionPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
            }

            /// <summary>
            /// The type test comes first, then the Condition. The first failing result is returned
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlStartWith)
                {
                    var TTable = (SqlStartWith)compound;
                    result = new MatchResult(true);
                    var matchA = ConditionPropMatcher.MatchCompound(TTable.Condition);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each Condition match built from currBs, and nothing for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlStartWith)
                {
                    var TTable = (SqlStartWith)compound;
                    {
                        foreach (var r_ConditionP in ConditionPropMatcher.MultiMatchCompound(TTable.Condition, result, ctxt))
                        {
                            result = r_ConditionP;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form (SqlStartWith _: ((@`_.Condition` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlStartWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlBaseIf by checking four properties: the condition, the statement list, the
        /// list of else-if branches and an optional Else.
        /// </summary>
        public class SqlBaseIfMatcher : BaseTypeMatcher
        {
            private IMatcher ConditionalExpressionPropMatcher;

            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;

            /// <summary>
            /// Sequence sub-pattern for the else-if branch list. It is applied even when the list
            /// is empty, so the pattern decides whether an empty list is accepted.
            /// </summary>
            private ISeqMatcher<SqlElseIf> ElseIfPropMatcher;

            /// <summary>
            /// Pattern for the optional Else. Specified says whether the pattern asks for an Else,
            /// and Matcher is the sub-pattern used when it does.
            /// </summary>
            private OptionMatcher ElsePropMatcher;

            public SqlBaseIfMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, ISeqMatcher<SqlElseIf> ElseIfPropMatcher, OptionMatcher ElsePropMatcher)
            {
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.ElseIfPropMatcher = ElseIfPropMatcher;
                this.ElsePropMatcher = ElsePropMatcher;
            }

            /// <summary>
            /// Checks the properties in a fixed order: condition, statements, else-if list, then
            /// Else. It returns the first failing sub-result, and returns the combined result only
            /// when all four succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlBaseIf)
                {
                    var TTable = (SqlBaseIf)compound;
                    result = new MatchResult(true);
                    var matchA = ConditionalExpressionPropMatcher.MatchCompound(TTable.ConditionalExpression);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                    matchA = StatementsPropMatcher.Match(0, TTable.Statements);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                    matchA = ElseIfPropMatcher.Match(0, TTable.ElseIf);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                    // The Else must agree in presence with the pattern. An existing Else is
                    // matched against the sub-pattern only when one is specified, and an absent
                    // Else with no specified pattern counts as success. Either mismatch fails, so
                    // a pattern with no Else rejects an IF that has one.
                    if (TTable.Else.HasValue && ElsePropMatcher.Specified)
                    {
                        matchA = ElsePropMatcher.Matcher.MatchCompound(TTable.Else.Value);
                    }
                    else if (!TTable.Else.HasValue && !ElsePropMatcher.Specified)
                    {
                        matchA = new MatchResult(true);
                    }
                    else
                    {
                        matchA = MatchResult.Fail;
                    }
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates matches as four nested loops. Each loop passes the state yielded by the
            /// loop around it to the next property matcher, so a final result carries bindings from
            /// all four properties. When an outer loop advances, result is reset to that loop's
            /// current value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlBaseIf)
                {
                    var TTable = (SqlBaseIf)compound;
                    {
                        foreach (var r_ConditionalExpressionP in ConditionalExpressionPropMatcher.MultiMatchCompound(TTable.ConditionalExpression, result, ctxt))
                        {
                            result = r_ConditionalExpressionP;
                            foreach (var r_StatementsP in StatementsPropMatcher.MultiMatch(0, TTable.Statements, result, ctxt))
                            {
                                result = r_StatementsP;
                                foreach (var r_ElseIfP in ElseIfPropMatcher.MultiMatch(0, TTable.ElseIf, result, ctxt))
                                {
                                    result = r_ElseIfP;
                                    IEnumerable<IMatchResult> enumA;
                                    // The Else step is chosen again for every else-if alternative,
                                    // and each choice starts from that alternative's state.
                                    if (TTable.Else.HasValue && ElsePropMatcher.Specified)
                                    {
                                        enumA = ElsePropMatcher.Matcher.MultiMatchCompound(TTable.Else.Value, result, ctxt);
                                    }
                                    else if (!TTable.Else.HasValue && !ElsePropMatcher.Specified)
                                    {
                                        // With no Else on either side, the current state passes
                                        // through once as a one-element sequence, so the loop
                                        // below works the same way in both cases.
                                        enumA = MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        // This test depends only on TTable.Else and
                                        // ElsePropMatcher.Specified, which are the same in every
                                        // iteration. Once it fails, no other branch could succeed,
                                        // so ending the whole iterator loses no results.
                                        yield break;
                                    }
                                    foreach (var r_ElseP in enumA)
                                    {
                                        result = r_ElseP;
                                        yield return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The four property parts are joined by &amp;, giving (SqlBaseIf _:
            /// ((@`_.ConditionalExpression` :C)&amp;(@`_.Statements` :S)&amp;(@`_.ElseIf`
            /// :E)&amp;(@`_.Else` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlBaseIf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionalExpression` :");
                ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElseIf` :");
                ElseIfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Else` :");
                ElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlElse by running a sequence matcher over its Statements list.
        /// </summary>
        public class SqlElseMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;

            public SqlElseMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }

            /// <summary>
            /// A SqlElse fails only when its statement sequence fails, and then the sequence
            /// matcher's own result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlElse)
                {
                    var TTable = (SqlElse)compound;
                    result = new MatchResult(true);
                    var matchA = StatementsPropMatcher.Match(0, TTable.Statements);
                    if (!matchA.Success)
                    {
                        return matchA;
                    }
                    result = result.Combine(matchA);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields each alternative the statement sequence matcher produces from currBs; other
            /// node types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;

                if (compound is SqlElse)
                {
                    var TTable = (SqlElse)compound;
                    {
                        foreach (var r_StatementsP in StatementsPropMatcher.MultiMatch(0, TTable.Statements, result, ctxt))
                        {
                            result = r_StatementsP;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form (SqlElse _: ((@`_.Statements` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlElse _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SqlElseIfMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-pattern stored for the ElseIfStart property of an else-if branch.
            /// </summary>
            private IMatcher ElseIfStartPropMatcher;

            private IMatcher ConditionalExpressionPropMatcher;

            /// <summary>
            /// Optional-part pattern for Then, of the same OptionMatcher kind as the Else pattern
            /// above, so it carries both a Specified flag and a sub-matcher.
            /// </summary>
            private OptionMatcher ThenPropMatcher;

            /// <summary>
            /// Sequence sub-pattern for the branch's statement list.
            /// </summary>
            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;

            /// <summary>
            /// Stores the four property matchers as given. Nothing is checked here, so a null
            /// argument surfaces only when that matcher is used.
            /// </summary>
            public SqlElseIfMatcher(IMatcher ElseIfStartPropMatcher, IMatcher ConditionalExpressionPropMatcher, OptionMatcher ThenPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher)
            {
                this.ElseIfStartPropMatcher = ElseIfStartPropMatcher;
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
                this.ThenPropMatcher = ThenPropMatcher;
                this.StatementsPropMatcher = StatementsPropMatcher;
            }
        }
    }
}
