/*
 * Matchers test SQL pivot syntax nodes (pivot operations, FOR and IN clauses, IN items and item
 * sequences, column lists, aliased aggregates) against patterns built from one sub-matcher per
 * node property. Match tests a node once: it checks the properties in a fixed order, returns the
 * first failing result as is, and otherwise combines all the results. MultiMatchCompound lists
 * every way the properties can match. It nests one loop per property, and each partial result
 * seeds the next property's matcher, so what a result gathers depends on its path.
 * GenerateMatchinePattern writes the same structure as text. An optional property matches only
 * when its presence on the node agrees with the matcher's Specified flag. A choice property
 * matches only when the node's Kind equals the matcher's Kind.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region SqlAliasedAggregateFunctionMatcher

        public partial class SqlAliasedAggregateFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Chains the name, target and alias sub-matchers, starting each from a result of the
            /// one before, and yields every full path. A node of any other type yields an empty
            /// sequence. Example: two name results, each with one target result and one alias
            /// result, yield two results, one per name result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // stsr is the running result. Each loop sets it to the value it just produced
                // before calling deeper, so each deeper call starts from its own path's state and
                // not a sibling's.
                IMatchResult stsr = currBs;
                if (compound is SqlAliasedAggregateFunction)
                {
                    SqlAliasedAggregateFunction nd = (SqlAliasedAggregateFunction)compound;
                    foreach (IMatchResult stsr1 in this.AggrFunctionNamePropMatcher.MultiMatchCompound(nd.AggrFunctionName, stsr, ctxt))
                    {
                        stsr = stsr1;
                        IEnumerable<IMatchResult> pair;
                        // The target is a two-way choice and can match only when the node picked
                        // the alternative the matcher expects. The test reads only the node and
                        // the matcher, never stsr, so a failure on the first name result would
                        // recur on every one. break therefore ends the whole enumeration with
                        // nothing yielded.
                        if (nd.AggrFunctionTarget.Kind != AggrFunctionTargetPropMatcher.Kind)
                            break;
                        // Value1 goes to the atom form of the target's inner matcher and Value2 to
                        // the compound form. Any other Kind also ends the enumeration.
                        if (nd.AggrFunctionTarget.Kind == ChoiceKind.Value1)
                            pair = this.AggrFunctionTargetPropMatcher.Matcher.MultiMatchAtom(nd.AggrFunctionTarget.Value1, stsr, ctxt);
                        else if (nd.AggrFunctionTarget.Kind == ChoiceKind.Value2)
                            pair = this.AggrFunctionTargetPropMatcher.Matcher.MultiMatchCompound(nd.AggrFunctionTarget.Value2, stsr, ctxt);
                        else
                            break;
                        foreach (IMatchResult pair1 in pair)
                        {
                            stsr = pair1;
                            // The alias matcher runs once per target result and starts from that
                            // result, so alias results from different targets never mix.
                            foreach (IMatchResult stsr2 in this.AsAggrAliasPropMatcher.MultiMatchCompound(nd.AsAggrAlias, stsr, ctxt))
                            {
                                stsr = stsr2;
                                // Each yielded result holds what the name, target and alias
                                // matchers added along this one path.
                                yield return stsr;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the type name bound to _, then one group per property labelled @`_.Name` and
            /// joined by &amp;, in the order the properties are matched. With sub-patterns N, T and
            /// A the text is (SqlAliasedAggregateFunction _: ((@`_.AggrFunctionName`
            /// :N)&amp;(@`_.AggrFunctionTarget` :T)&amp;(@`_.AsAggrAlias` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAliasedAggregateFunction _");
                builder.Append(": (");
                builder.Append("(");
                // The label names the property whose sub-pattern follows. The sub-matcher appends
                // its own text straight into the same builder, so nothing may be written between
                // the label and that call.
                builder.Append("@`_.AggrFunctionName` :");
                this.AggrFunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AggrFunctionTarget` :");
                this.AggrFunctionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsAggrAlias` :");
                this.AsAggrAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the ": (" and the first "(" written at the
                // start. Dropping either leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotForClauseMatcher

        /// <summary>
        /// Matches a SqlPivotForClause on its Columns and InClause properties, each checked by the
        /// sub-matcher given to the constructor.
        /// </summary>
        public class SqlPivotForClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the Columns property, first in both Match and MultiMatchCompound.
            /// </summary>
            private IMatcher ColumnsPropMatcher;
            /// <summary>
            /// Checks the InClause property, tried only after Columns has produced a result.
            /// </summary>
            private IMatcher InClausePropMatcher;

            public SqlPivotForClauseMatcher(IMatcher ColumnsPropMatcher, IMatcher InClausePropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.InClausePropMatcher = InClausePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for a node of another type. Otherwise it matches Columns
            /// and then InClause and returns the first failing result unchanged, so the caller sees
            /// that property's failure. When both succeed, it returns their combination.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotForClause)
                {
                    IMatchResult stsa;
                    SqlPivotForClause nd = (SqlPivotForClause)compound;
                    // The combination starts from a plain success so that each property's result
                    // can be merged into it with Combine.
                    psqs = new MatchResult(true);
                    stsa = this.ColumnsPropMatcher.MatchCompound(nd.Columns);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    stsa = this.InClausePropMatcher.MatchCompound(nd.InClause);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            /// <summary>
            /// Runs InClause once for every Columns result, starting from that result, and yields
            /// one result per Columns/InClause pair. It yields nothing for another node type, or
            /// when either sub-matcher yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotForClause)
                {
                    SqlPivotForClause nd = (SqlPivotForClause)compound;
                    foreach (IMatchResult stsr1 in this.ColumnsPropMatcher.MultiMatchCompound(nd.Columns, stsr, ctxt))
                    {
                        stsr = stsr1;
                        foreach (IMatchResult stsr2 in this.InClausePropMatcher.MultiMatchCompound(nd.InClause, stsr, ctxt))
                        {
                            stsr = stsr2;
                            yield return stsr;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPivotForClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InClause` :");
                this.InClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotInClauseMatcher

        /// <summary>
        /// Matches a SqlPivotInClause, whose ItemsOrSubquery property is a two-way choice. The
        /// ChoiceMatcher carries both the expected Kind and the inner matcher.
        /// </summary>
        public class SqlPivotInClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Kind is the alternative this matcher accepts. Matcher checks the chosen value,
            /// whichever alternative that is.
            /// </summary>
            private ChoiceMatcher ItemsOrSubqueryPropMatcher;

            public SqlPivotInClauseMatcher(ChoiceMatcher ItemsOrSubqueryPropMatcher)
            {
                this.ItemsOrSubqueryPropMatcher = ItemsOrSubqueryPropMatcher;
            }

            /// <summary>
            /// Fails for another node type, or when the node's choice Kind differs from the
            /// matcher's Kind. Otherwise its result is whatever the inner matcher returns for the
            /// chosen value.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotInClause)
                {
                    IMatchResult stsa;
                    SqlPivotInClause nd = (SqlPivotInClause)compound;
                    psqs = new MatchResult(true);
                    // A node holding the other alternative fails here without ever reaching the
                    // inner matcher.
                    if (nd.ItemsOrSubquery.Kind == ItemsOrSubqueryPropMatcher.Kind)
                    {
                        // Both alternatives go to MatchCompound of the same inner matcher. Only
                        // the value passed differs.
                        if (nd.ItemsOrSubquery.Kind == ChoiceKind.Value1)
                            stsa = this.ItemsOrSubqueryPropMatcher.Matcher.MatchCompound(nd.ItemsOrSubquery.Value1);
                        else if (nd.ItemsOrSubquery.Kind == ChoiceKind.Value2)
                            stsa = this.ItemsOrSubqueryPropMatcher.Matcher.MatchCompound(nd.ItemsOrSubquery.Value2);
                        else
                            stsa = MatchResult.Fail;
                    }
                    else
                        stsa = MatchResult.Fail;
                    // A failure, whether from a Kind mismatch or from the inner matcher, is
                    // returned as is and never combined.
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            /// <summary>
            /// Yields nothing for another node type or a Kind mismatch. Otherwise it passes on each
            /// result of the inner matcher, seeded from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotInClause)
                {
                    SqlPivotInClause nd = (SqlPivotInClause)compound;
                    if (nd.ItemsOrSubquery.Kind == ItemsOrSubqueryPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> stsrs1;
                        if (nd.ItemsOrSubquery.Kind == ChoiceKind.Value1)
                        {
                            stsrs1 = this.ItemsOrSubqueryPropMatcher.Matcher.MultiMatchCompound(nd.ItemsOrSubquery.Value1, stsr, ctxt);
                        }
                        else if (nd.ItemsOrSubquery.Kind == ChoiceKind.Value2)
                        {
                            stsrs1 = this.ItemsOrSubqueryPropMatcher.Matcher.MultiMatchCompound(nd.ItemsOrSubquery.Value2, stsr, ctxt);
                        }
                        else
                            yield break;
                        foreach (IMatchResult stsr1 in stsrs1)
                        {
                            stsr = stsr1;
                            yield return stsr;
                        }
                    }
                }
            }
            /// <summary>
            /// The choice matcher writes its own sub-pattern for both alternatives, so only one
            /// labelled group is written here.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPivotInClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ItemsOrSubquery` :");
                this.ItemsOrSubqueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotInItemMatcher

        /// <summary>
        /// Matches a SqlPivotInItem on a required Expr and an optional Aas.
        /// </summary>
        public class SqlPivotInItemMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// OptionMatcher's Specified says whether the pattern expects Aas to be present. Its
            /// Matcher checks the value when it is.
            /// </summary>
            private OptionMatcher AasPropMatcher;

            public SqlPivotInItemMatcher(IMatcher ExprPropMatcher, OptionMatcher AasPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
            }

            /// <summary>
            /// Matches Expr first and returns its failure at once. Aas is then checked by the
            /// option rule below, and both results are combined on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotInItem)
                {
                    IMatchResult stsa;
                    SqlPivotInItem nd = (SqlPivotInItem)compound;
                    psqs = new MatchResult(true);
                    stsa = this.ExprPropMatcher.MatchCompound(nd.Expr);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    // The option rule has four cases. Present and specified: run the inner
                    // matcher. Absent and not specified: succeed, adding nothing. Present but not
                    // specified, or absent but specified: fail. Example: an item with an alias
                    // fails against a matcher built with no alias pattern.
                    if (nd.Aas.HasValue && this.AasPropMatcher.Specified)
                        stsa = this.AasPropMatcher.Matcher.MatchCompound(nd.Aas.Value);
                    else if (!nd.Aas.HasValue && !this.AasPropMatcher.Specified)
                        stsa = new MatchResult(true);
                    else
                        stsa = MatchResult.Fail;
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            /// <summary>
            /// For every Expr result it resolves Aas by the option rule, starting from that Expr
            /// result, and yields each combined result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotInItem)
                {
                    SqlPivotInItem nd = (SqlPivotInItem)compound;
                    foreach (IMatchResult stsr1 in this.ExprPropMatcher.MultiMatchCompound(nd.Expr, stsr, ctxt))
                    {
                        stsr = stsr1;
                        IEnumerable<IMatchResult> stsrs2;
                        // The option test reads only the node and the matcher, so on a mismatch
                        // every Expr result would fail the same way. break ends the enumeration
                        // with nothing yielded.
                        if (nd.Aas.HasValue && this.AasPropMatcher.Specified)
                            stsrs2 = this.AasPropMatcher.Matcher.MultiMatchCompound(nd.Aas.Value, stsr, ctxt);
                        else if (!nd.Aas.HasValue && !this.AasPropMatcher.Specified)
                            stsrs2 = MatchResult.SingleElementSequence(stsr);
                        else
                            break;
                        foreach (IMatchResult stsr2 in stsrs2)
                        {
                            stsr = stsr2;
                            yield return stsr;
                        }
                    }
                }
            }
            /// <summary>
            /// The Aas group is written even when the option is not specified. The OptionMatcher
            /// writes whatever text stands for that case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPivotInItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotInItemSequenceMatcher

        /// <summary>
        /// Matches a SqlPivotInItemSequence by handing its Items list to a sequence matcher over
        /// ISqlPivotInItem.
        /// </summary>
        public class SqlPivotInItemSequenceMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<ISqlPivotInItem> ItemsPropMatcher;

            public SqlPivotInItemSequenceMatcher(ISeqMatcher<ISqlPivotInItem> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotInItemSequence)
                {
                    IMatchResult stsa;
                    SqlPivotInItemSequence nd = (SqlPivotInItemSequence)compound;
                    psqs = new MatchResult(true);
                    // Index 0 starts matching at the first element of Items, so the sequence
                    // matcher sees the whole list.
                    stsa = this.ItemsPropMatcher.Match(0, nd.Items);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotInItemSequence)
                {
                    SqlPivotInItemSequence nd = (SqlPivotInItemSequence)compound;
                    // MultiMatch also starts at index 0, seeded from currBs, and each of its
                    // results is passed on unchanged.
                    foreach (IMatchResult stsr1 in this.ItemsPropMatcher.MultiMatch(0, nd.Items, stsr, ctxt))
                    {
                        stsr = stsr1;
                        yield return stsr;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPivotInItemSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotNameColumnListMatcher

        /// <summary>
        /// Matches a SqlPivotNameColumnList on its single Columns property.
        /// </summary>
        public class SqlPivotNameColumnListMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnsPropMatcher;

            public SqlPivotNameColumnListMatcher(IMatcher ColumnsPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }

            /// <summary>
            /// Fails for another node type. Otherwise it returns the Columns failure as is, or a
            /// success combined with it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotNameColumnList)
                {
                    IMatchResult stsa;
                    SqlPivotNameColumnList nd = (SqlPivotNameColumnList)compound;
                    psqs = new MatchResult(true);
                    stsa = this.ColumnsPropMatcher.MatchCompound(nd.Columns);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            /// <summary>
            /// Passes on each result the Columns matcher yields from currBs, and yields nothing for
            /// another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotNameColumnList)
                {
                    SqlPivotNameColumnList nd = (SqlPivotNameColumnList)compound;
                    foreach (IMatchResult stsr1 in this.ColumnsPropMatcher.MultiMatchCompound(nd.Columns, stsr, ctxt))
                    {
                        stsr = stsr1;
                        yield return stsr;
                    }
                }
            }
            /// <summary>
            /// With sub-pattern C the text is (SqlPivotNameColumnList _: ((@`_.Columns` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPivotNameColumnList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotOperationMatcher

        /// <summary>
        /// Matches a SqlPivotOperation on six properties. Three are required: PivotUnpivot, an
        /// atom; AggregateFunctionList, a sequence; and For. Three are optional:
        /// WithAggregateFunctionList, AsDerivedTableName and DerivedColumnList.
        /// </summary>
        public class SqlPivotOperationMatcher : BaseTypeMatcher
        {
            private IMatcher PivotUnpivotPropMatcher;
            /// <summary>
            /// A sequence matcher over SqlAggregateExpressionAs elements, used with start index 0.
            /// </summary>
            private ISeqMatcher<SqlAggregateExpressionAs> AggregateFunctionListPropMatcher;
            private IMatcher ForPropMatcher;
            /// <summary>
            /// The three OptionMatcher fields each follow the presence rule: node presence must
            /// equal Specified.
            /// </summary>
            private OptionMatcher WithAggregateFunctionListPropMatcher;
            private OptionMatcher AsDerivedTableNamePropMatcher;
            private OptionMatcher DerivedColumnListPropMatcher;

            public SqlPivotOperationMatcher(IMatcher PivotUnpivotPropMatcher, ISeqMatcher<SqlAggregateExpressionAs> AggregateFunctionListPropMatcher, IMatcher ForPropMatcher, OptionMatcher WithAggregateFunctionListPropMatcher, OptionMatcher AsDerivedTableNamePropMatcher, OptionMatcher DerivedColumnListPropMatcher)
            {
                this.PivotUnpivotPropMatcher = PivotUnpivotPropMatcher;
                this.AggregateFunctionListPropMatcher = AggregateFunctionListPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.WithAggregateFunctionListPropMatcher = WithAggregateFunctionListPropMatcher;
                this.AsDerivedTableNamePropMatcher = AsDerivedTableNamePropMatcher;
                this.DerivedColumnListPropMatcher = DerivedColumnListPropMatcher;
            }

            /// <summary>
            /// Checks the properties in declaration order and returns the first failure as is, so
            /// later properties are not looked at. Only when all six pass does it return the
            /// combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotOperation)
                {
                    IMatchResult stsa;
                    SqlPivotOperation nd = (SqlPivotOperation)compound;
                    psqs = new MatchResult(true);
                    // PivotUnpivot is matched with MatchAtom and not MatchCompound, so its
                    // sub-matcher must handle atom values.
                    stsa = this.PivotUnpivotPropMatcher.MatchAtom(nd.PivotUnpivot);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    // Index 0 makes the sequence matcher consider the whole aggregate function
                    // list.
                    stsa = this.AggregateFunctionListPropMatcher.Match(0, nd.AggregateFunctionList);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    stsa = this.ForPropMatcher.MatchCompound(nd.For);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    // Same presence rule as the Aas property on pivot items. Example: a node with
                    // no WITH list passes here only if the matcher is also unspecified, and then
                    // adds nothing.
                    if (nd.WithAggregateFunctionList.HasValue && this.WithAggregateFunctionListPropMatcher.Specified)
                        stsa = this.WithAggregateFunctionListPropMatcher.Matcher.MatchCompound(nd.WithAggregateFunctionList.Value);
                    else if (!nd.WithAggregateFunctionList.HasValue && !this.WithAggregateFunctionListPropMatcher.Specified)
                        stsa = new MatchResult(true);
                    else
                        stsa = MatchResult.Fail;
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    if (nd.AsDerivedTableName.HasValue && this.AsDerivedTableNamePropMatcher.Specified)
                        stsa = this.AsDerivedTableNamePropMatcher.Matcher.MatchCompound(nd.AsDerivedTableName.Value);
                    else if (!nd.AsDerivedTableName.HasValue && !this.AsDerivedTableNamePropMatcher.Specified)
                        stsa = new MatchResult(true);
                    else
                        stsa = MatchResult.Fail;
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                    if (nd.DerivedColumnList.HasValue && this.DerivedColumnListPropMatcher.Specified)
                        stsa = this.DerivedColumnListPropMatcher.Matcher.MatchCompound(nd.DerivedColumnList.Value);
                    else if (!nd.DerivedColumnList.HasValue && !this.DerivedColumnListPropMatcher.Specified)
                        stsa = new MatchResult(true);
                    else
                        stsa = MatchResult.Fail;
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            /// <summary>
            /// Six nested loops, each seeded from the result of the loop around it. The number of
            /// yielded results is the product of the counts each level yields for its path.
            /// Example: two For results with one result at every other level give two.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotOperation)
                {
                    SqlPivotOperation nd = (SqlPivotOperation)compound;
                    foreach (IMatchResult stsr1 in this.PivotUnpivotPropMatcher.MultiMatchAtom(nd.PivotUnpivot, stsr, ctxt))
                    {
                        stsr = stsr1;
                        foreach (IMatchResult stsr2 in this.AggregateFunctionListPropMatcher.MultiMatch(0, nd.AggregateFunctionList, stsr, ctxt))
                        {
                            stsr = stsr2;
                            foreach (IMatchResult stsr3 in this.ForPropMatcher.MultiMatchCompound(nd.For, stsr, ctxt))
                            {
                                stsr = stsr3;
                                IEnumerable<IMatchResult> stsrs4;
                                // A presence mismatch reads only the node and the matcher, so it
                                // would recur on every outer path. yield break ends the whole
                                // enumeration.
                                if (nd.WithAggregateFunctionList.HasValue && this.WithAggregateFunctionListPropMatcher.Specified)
                                    stsrs4 = this.WithAggregateFunctionListPropMatcher.Matcher.MultiMatchCompound(nd.WithAggregateFunctionList.Value, stsr, ctxt);
                                else if (!nd.WithAggregateFunctionList.HasValue && !this.WithAggregateFunctionListPropMatcher.Specified)
                                    stsrs4 = MatchResult.SingleElementSequence(stsr);
                                else
                                    yield break;
                                foreach (IMatchResult stsr4 in stsrs4)
                                {
                                    stsr = stsr4;
                                    IEnumerable<IMatchResult> stsrs5;
                                    // Same presence test for the derived table name. It runs once
                                    // per result of the level above.
                                    if (nd.AsDerivedTableName.HasValue && this.AsDerivedTableNamePropMatcher.Specified)
                                        stsrs5 = this.AsDerivedTableNamePropMatcher.Matcher.MultiMatchCompound(nd.AsDerivedTableName.Value, stsr, ctxt);
                                    else if (!nd.AsDerivedTableName.HasValue && !this.AsDerivedTableNamePropMatcher.Specified)
                                        stsrs5 = MatchResult.SingleElementSequence(stsr);
                                    else
                                        yield break;
                                    foreach (IMatchResult stsr5 in stsrs5)
                                    {
                                        stsr = stsr5;
                                        IEnumerable<IMatchResult> stsrs6;
                                        // Same presence test for the derived column list. It is
                                        // the innermost level, and each of its results is yielded.
                                        if (nd.DerivedColumnList.HasValue && this.DerivedColumnListPropMatcher.Specified)
                                            stsrs6 = this.DerivedColumnListPropMatcher.Matcher.MultiMatchCompound(nd.DerivedColumnList.Value, stsr, ctxt);
                                        else if (!nd.DerivedColumnList.HasValue && !this.DerivedColumnListPropMatcher.Specified)
                                            stsrs6 = MatchResult.SingleElementSequence(stsr);
                                        else
                                            yield break;
                                        foreach (IMatchResult stsr6 in stsrs6)
                                        {
                                            stsr = stsr6;
                                            // Each yielded result holds what all six property
                                            // matchers added along this path.
                                            yield return stsr;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes six labelled groups joined by &amp;, in the same order Match checks them.
            /// Optional groups are written whether or not they are specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPivotOperation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PivotUnpivot` :");
                this.PivotUnpivotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AggregateFunctionList` :");
                this.AggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                this.ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithAggregateFunctionList` :");
                this.WithAggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsDerivedTableName` :");
                this.AsDerivedTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DerivedColumnList` :");
                this.DerivedColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion

        #region SqlPivotSingleColumnMatcher

        public partial class SqlPivotSingleColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the Column property, the only property this matcher looks at.
            /// </summary>
            private IMatcher ColumnPropMatcher;

            public SqlPivotSingleColumnMatcher(IMatcher ColumnPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
            }

            /// <summary>
            /// Fails for another node type. Otherwise it returns the Column failure as is, or a
            /// success combined with it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {

                IMatchResult psqs;
                if (compound is SqlPivotSingleColumn)
                {
                    IMatchResult stsa;
                    SqlPivotSingleColumn nd = (SqlPivotSingleColumn)compound;
                    psqs = new MatchResult(true);
                    stsa = this.ColumnPropMatcher.MatchCompound(nd.Column);
                    if (!stsa.Success)
                        return stsa;
                    psqs = psqs.Combine(stsa);
                }
                else
                {
                    psqs = MatchResult.Fail;
                }
                return psqs;
            }

            /// <summary>
            /// Passes on each result the Column matcher yields from currBs, and yields nothing for
            /// a node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult stsr = currBs;
                if (compound is SqlPivotSingleColumn)
                {
                    SqlPivotSingleColumn nd = (SqlPivotSingleColumn)compound;
                    foreach (IMatchResult stsr1 in this.ColumnPropMatcher.MultiMatchCompound(nd.Column, stsr, ctxt))
                    {
                        stsr = stsr1;
                        yield return stsr;
                    }
                }
            }
        }

        #endregion
    }
}
