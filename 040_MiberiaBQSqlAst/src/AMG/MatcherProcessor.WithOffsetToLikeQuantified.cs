/*
 * Defines type-specific matchers for several BigQuery syntax-tree nodes: WITH OFFSET, merge insert
 * row bodies, logical XOR, PIVOT/UNPIVOT pieces and quantified LIKE. Each matcher is built with
 * one sub-matcher per node property. Each matcher first checks the node's runtime type, then hands
 * each property to its sub-matcher in declaration order. Match stops at the first failing property
 * and merges all successful results with Combine. MultiMatchCompound threads a binding state
 * through nested enumerations and yields one result per combination that every sub-matcher
 * accepts. GenerateMatchinePattern writes a textual pattern built from the same sub-matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Atom = Zenletia.Common.AST.Atom;
using ICompound = Zenletia.Common.AST.ICompound;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Collections.Generic;
namespace Miberia.BQ.Sql.Ast.AMG
{
    /// <summary>
    /// Base class for the matcher processors.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a BQWithOffset node by its single optional Aas property.
        /// </summary>
        public class BQWithOffsetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the matcher for Aas together with a Specified flag, which says whether the
            /// pattern expects an Aas value at all.
            /// </summary>
            private OptionMatcher AasPropMatcher;
            public BQWithOffsetMatcher(OptionMatcher AasPropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a BQWithOffset, so a node of
            /// another type never reaches the property checks.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQWithOffset)
                {
                    BQWithOffset c = ((BQWithOffset)compound);
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult matches;
                    // Optional properties follow a three-way rule. If the value is present and a
                    // matcher is specified, the sub-matcher decides. If the value is absent and no
                    // matcher is specified, the match succeeds. Any other combination fails, such
                    // as an Aas value against an unspecified matcher.
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        matches = AasPropMatcher.Matcher.MatchCompound(c.Aas.Value);
                    }
                    else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                    {
                        matches = new MatchResult(true);
                    }
                    else { matches = MatchResult.Fail; }
                    // Returns the failing result from the sub-matcher itself rather than
                    // MatchResult.Fail, so the caller sees whatever the sub-matcher reported.
                    if (!matches.Success) { return matches; }
                    // Combine merges the property's result into the accumulated success result
                    // that started as new MatchResult(true).
                    ret = ret.Combine(matches);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// Yields nothing for a non-BQWithOffset node, because the type test has no else branch
            /// and the iterator simply ends. Otherwise it yields every binding state the Aas
            /// matcher produces from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQWithOffset)
                {
                    BQWithOffset c = ((BQWithOffset)compound);
                    IEnumerable<IMatchResult> it___;
                    // Applies the same three-way option rule as Match. When the rule fails, yield
                    // break ends the sequence with no results.
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        it___ = AasPropMatcher.Matcher.MultiMatchCompound(c.Aas.Value, currBs___, ctxt);
                    }
                    else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                    {
                        // An absent and unspecified Aas leaves the bindings unchanged, so the
                        // incoming state is passed through as a one-element sequence.
                        it___ = MatchResult.SingleElementSequence(currBs___);
                    }
                    else { yield break; }
                    // The iterator is lazy: nothing from it___ is evaluated until the caller
                    // enumerates the returned sequence.
                    foreach (IMatchResult matchBs___ in it___)
                    {
                        currBs___ = matchBs___;
                        yield return currBs___;
                    }
                }
            }
            /// <summary>
            /// Writes "(BQWithOffset _: ((@`_.Aas` :X)))", where X is whatever the Aas option
            /// matcher appends, including its own handling of the unspecified case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQWithOffset _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches BQMergeInsertRowBody purely by type, since it takes no property matchers.
        /// </summary>
        public class BQMergeInsertRowBodyMatcher : BaseTypeMatcher
        {
            public BQMergeInsertRowBodyMatcher()
            {
            }
            /// <summary>
            /// Any BQMergeInsertRowBody instance succeeds with a fresh success result and adds no
            /// bindings.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQMergeInsertRowBody)
                {
                    BQMergeInsertRowBody c = ((BQMergeInsertRowBody)compound);
                    IMatchResult ret = new MatchResult(true);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// Yields the incoming binding state exactly once for a matching type and nothing
            /// otherwise. This makes the node neutral inside an enclosing multi-match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQMergeInsertRowBody)
                {
                    BQMergeInsertRowBody c = ((BQMergeInsertRowBody)compound);
                    yield return currBs___;
                }
                else { yield break; }
            }
            /// <summary>
            /// Writes "(BQMergeInsertRowBody _)", with no property section because the node has
            /// nothing to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQMergeInsertRowBody _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a BQLogicalXor node by matching its Left and Right operands with separate
        /// sub-matchers.
        /// </summary>
        public class BQLogicalXorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public BQLogicalXorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Left is checked before Right, and a Left failure returns at once without evaluating
            /// Right.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQLogicalXor)
                {
                    BQLogicalXor c = ((BQLogicalXor)compound);
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult matches = LeftPropMatcher.MatchCompound(c.Left);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // Right is matched on its own and only then merged with Combine, so any
                    // consistency between Left and Right bindings depends on how Combine treats
                    // them.
                    matches = RightPropMatcher.MatchCompound(c.Right);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// Backtracking search: each binding state from the Left matcher is fed into the Right
            /// matcher, and each Right result is yielded. For example, 2 Left candidates with 3
            /// Right candidates each give up to 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQLogicalXor)
                {
                    BQLogicalXor c = ((BQLogicalXor)compound);
                    foreach (IMatchResult matchBs___ in LeftPropMatcher.MultiMatchCompound(c.Left, currBs___, ctxt))
                    {
                        currBs___ = matchBs___;
                        // currBs___ was just set from the current Left candidate, so the Right
                        // matcher sees the bindings produced by Left. On the next outer iteration
                        // currBs___ is overwritten from the next Left candidate.
                        foreach (IMatchResult matchBs0___ in RightPropMatcher.MultiMatchCompound(c.Right, currBs___, ctxt))
                        {
                            currBs___ = matchBs0___;
                            yield return currBs___;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(BQLogicalXor _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))", where L and R come
            /// from the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQLogicalXor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the per-property sub-patterns, and the same separator is
                // used by every multi-property matcher in this class.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a BQPivotingFor node through its ColumnName property only.
        /// </summary>
        public class BQPivotingForMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            public BQPivotingForMatcher(IMatcher ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            /// <summary>
            /// The result is the ColumnName sub-match combined into a fresh success, or that
            /// sub-match's own failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQPivotingFor)
                {
                    BQPivotingFor c = ((BQPivotingFor)compound);
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult matches = ColumnNamePropMatcher.MatchCompound(c.ColumnName);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// Yields one state per candidate from the ColumnName matcher, or nothing if the node
            /// has another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQPivotingFor)
                {
                    BQPivotingFor c = ((BQPivotingFor)compound);
                    foreach (IMatchResult matchBs___ in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, currBs___, ctxt))
                    {
                        currBs___ = matchBs___;
                        yield return currBs___;
                    }
                }
            }
            /// <summary>
            /// Writes "(BQPivotingFor _: ((@`_.ColumnName` :X)))", where X is the ColumnName
            /// sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQPivotingFor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a BQPivotingIn node through its ColumnsWithAlias property, which is handed to a
        /// general IMatcher as one compound rather than to a sequence matcher.
        /// </summary>
        public class BQPivotingInMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnsWithAliasPropMatcher;
            public BQPivotingInMatcher(IMatcher ColumnsWithAliasPropMatcher)
            {
                this.ColumnsWithAliasPropMatcher = ColumnsWithAliasPropMatcher;
            }
            /// <summary>
            /// Same single-property flow as BQPivotingForMatcher: type test, one MatchCompound
            /// call, then Combine on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQPivotingIn)
                {
                    BQPivotingIn c = ((BQPivotingIn)compound);
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult matches = ColumnsWithAliasPropMatcher.MatchCompound(c.ColumnsWithAlias);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// Passes the ColumnsWithAlias candidates straight through as the result sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQPivotingIn)
                {
                    BQPivotingIn c = ((BQPivotingIn)compound);
                    foreach (IMatchResult matchBs___ in ColumnsWithAliasPropMatcher.MultiMatchCompound(c.ColumnsWithAlias, currBs___, ctxt))
                    {
                        currBs___ = matchBs___;
                        yield return currBs___;
                    }
                }
            }
            /// <summary>
            /// Writes "(BQPivotingIn _: ((@`_.ColumnsWithAlias` :X)))", where X is the
            /// ColumnsWithAlias sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQPivotingIn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnsWithAlias` :");
                ColumnsWithAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a BQPivotUnpivotClause by six properties, checked in the order PivotUnpivot,
        /// ExclusionClause, AggregateFunctionList, For, In, Alias.
        /// </summary>
        public class BQPivotUnpivotClauseMatcher : BaseTypeMatcher
        {
            private IMatcher PivotUnpivotPropMatcher;
            private OptionMatcher ExclusionClausePropMatcher;
            /// <summary>
            /// A sequence matcher over SqlExpr, used because AggregateFunctionList is a list rather
            /// than a single compound.
            /// </summary>
            private ISeqMatcher<SqlExpr> AggregateFunctionListPropMatcher;
            private IMatcher ForPropMatcher;
            private IMatcher InPropMatcher;
            private OptionMatcher AliasPropMatcher;
            public BQPivotUnpivotClauseMatcher(IMatcher PivotUnpivotPropMatcher, OptionMatcher ExclusionClausePropMatcher, ISeqMatcher<SqlExpr> AggregateFunctionListPropMatcher, IMatcher ForPropMatcher, IMatcher InPropMatcher, OptionMatcher AliasPropMatcher)
            {
                this.PivotUnpivotPropMatcher = PivotUnpivotPropMatcher;
                this.ExclusionClausePropMatcher = ExclusionClausePropMatcher;
                this.AggregateFunctionListPropMatcher = AggregateFunctionListPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.InPropMatcher = InPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
            }
            /// <summary>
            /// Checks all six properties in order and returns the first failing result. Only if
            /// every property succeeds is the combined result returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQPivotUnpivotClause)
                {
                    BQPivotUnpivotClause c = ((BQPivotUnpivotClause)compound);
                    IMatchResult ret = new MatchResult(true);
                    // PivotUnpivot is matched with MatchAtom, so the matcher treats it as an atom,
                    // not a compound.
                    IMatchResult matches = PivotUnpivotPropMatcher.MatchAtom(c.PivotUnpivot);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // ExclusionClause follows the optional three-way rule: a present value needs a
                    // specified matcher, and an absent value needs an unspecified one.
                    if (c.ExclusionClause.HasValue && ExclusionClausePropMatcher.Specified)
                    {
                        matches = ExclusionClausePropMatcher.Matcher.MatchCompound(c.ExclusionClause.Value);
                    }
                    else if (!c.ExclusionClause.HasValue && !ExclusionClausePropMatcher.Specified)
                    {
                        matches = new MatchResult(true);
                    }
                    else { matches = MatchResult.Fail; }
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // The sequence matcher is called with 0 as its first argument and the whole
                    // AggregateFunctionList.
                    matches = AggregateFunctionListPropMatcher.Match(0, c.AggregateFunctionList);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    matches = ForPropMatcher.MatchCompound(c.For);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    matches = InPropMatcher.MatchCompound(c.In);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // Alias uses the same optional rule as ExclusionClause, so a clause with an
                    // alias fails against a pattern that leaves Alias unspecified.
                    if (c.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        matches = AliasPropMatcher.Matcher.MatchCompound(c.Alias.Value);
                    }
                    else if (!c.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        matches = new MatchResult(true);
                    }
                    else { matches = MatchResult.Fail; }
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// Six nested loops explore every combination of candidate bindings, with each level
            /// seeded by the state the previous level produced. Results are yielded from the
            /// innermost Alias level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQPivotUnpivotClause)
                {
                    BQPivotUnpivotClause c = ((BQPivotUnpivotClause)compound);
                    foreach (IMatchResult matchBs___ in PivotUnpivotPropMatcher.MultiMatchAtom(c.PivotUnpivot, currBs___, ctxt))
                    {
                        currBs___ = matchBs___;
                        IEnumerable<IMatchResult> it___;
                        // When the ExclusionClause option rule fails, the break leaves the loop
                        // over PivotUnpivot candidates. The ExclusionClause test does not depend
                        // on that candidate, so no later candidate could pass it, and the sequence
                        // ends with no results.
                        if (c.ExclusionClause.HasValue && ExclusionClausePropMatcher.Specified)
                        {
                            it___ = ExclusionClausePropMatcher.Matcher.MultiMatchCompound(c.ExclusionClause.Value, currBs___, ctxt);
                        }
                        else if (!c.ExclusionClause.HasValue && !ExclusionClausePropMatcher.Specified)
                        {
                            it___ = MatchResult.SingleElementSequence(currBs___);
                        }
                        else { break; }
                        foreach (IMatchResult matchBs0___ in it___)
                        {
                            currBs___ = matchBs0___;
                            // The list matcher may yield several states for one list, for example
                            // under different groupings of its elements. Each state is explored
                            // through For, In and Alias.
                            foreach (IMatchResult matchBs1___ in AggregateFunctionListPropMatcher.MultiMatch(0, c.AggregateFunctionList, currBs___, ctxt))
                            {
                                currBs___ = matchBs1___;
                                foreach (IMatchResult matchBs2___ in ForPropMatcher.MultiMatchCompound(c.For, currBs___, ctxt))
                                {
                                    currBs___ = matchBs2___;
                                    foreach (IMatchResult matchBs3___ in InPropMatcher.MultiMatchCompound(c.In, currBs___, ctxt))
                                    {
                                        currBs___ = matchBs3___;
                                        IEnumerable<IMatchResult> it0___;
                                        // A failing Alias option rule ends the whole iterator with
                                        // yield break. The test depends only on the node and the
                                        // option matcher, so it would fail for every other
                                        // combination too.
                                        if (c.Alias.HasValue && AliasPropMatcher.Specified)
                                        {
                                            it0___ = AliasPropMatcher.Matcher.MultiMatchCompound(c.Alias.Value, currBs___, ctxt);
                                        }
                                        else if (!c.Alias.HasValue && !AliasPropMatcher.Specified)
                                        {
                                            it0___ = MatchResult.SingleElementSequence(currBs___);
                                        }
                                        else { yield break; }
                                        foreach (IMatchResult matchBs4___ in it0___)
                                        {
                                            currBs___ = matchBs4___;
                                            yield return currBs___;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(BQPivotUnpivotClause _: (" followed by the six "(@`_.Name` :X)" sections
            /// joined by "&amp;" in property order, then "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQPivotUnpivotClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PivotUnpivot` :");
                PivotUnpivotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExclusionClause` :");
                ExclusionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AggregateFunctionList` :");
                AggregateFunctionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.For` :");
                ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.In` :");
                InPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a BQPivotUnpivotTableReference by its underlying TableReference followed by its
        /// PivotUnpivotClause.
        /// </summary>
        public class BQPivotUnpivotTableReferenceMatcher : BaseTypeMatcher
        {
            private IMatcher TableReferencePropMatcher;
            private IMatcher PivotUnpivotClausePropMatcher;
            public BQPivotUnpivotTableReferenceMatcher(IMatcher TableReferencePropMatcher, IMatcher PivotUnpivotClausePropMatcher)
            {
                this.TableReferencePropMatcher = TableReferencePropMatcher;
                this.PivotUnpivotClausePropMatcher = PivotUnpivotClausePropMatcher;
            }
            /// <summary>
            /// TableReference is checked first. A failure there returns that failure without
            /// looking at the clause.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQPivotUnpivotTableReference)
                {
                    BQPivotUnpivotTableReference c = ((BQPivotUnpivotTableReference)compound);
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult matches = TableReferencePropMatcher.MatchCompound(c.TableReference);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    matches = PivotUnpivotClausePropMatcher.MatchCompound(c.PivotUnpivotClause);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
            /// <summary>
            /// The clause matcher runs once per TableReference candidate, starting from that
            /// candidate's bindings, so clause matches can depend on what the table reference
            /// bound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs___ = currBs;
                if (compound is BQPivotUnpivotTableReference)
                {
                    BQPivotUnpivotTableReference c = ((BQPivotUnpivotTableReference)compound);
                    foreach (IMatchResult matchBs___ in TableReferencePropMatcher.MultiMatchCompound(c.TableReference, currBs___, ctxt))
                    {
                        currBs___ = matchBs___;
                        foreach (IMatchResult matchBs0___ in PivotUnpivotClausePropMatcher.MultiMatchCompound(c.PivotUnpivotClause, currBs___, ctxt))
                        {
                            currBs___ = matchBs0___;
                            yield return currBs___;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(BQPivotUnpivotTableReference _: ((@`_.TableReference`
            /// :T)&amp;(@`_.PivotUnpivotClause` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("BQPivotUnpivotTableReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableReference` :");
                TableReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PivotUnpivotClause` :");
                PivotUnpivotClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class BQLikeQuantifiedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for a quantified LIKE: Left and Right operands, an optional Not, the
            /// Alias atom and an optional escape specifier.
            /// </summary>
            private IMatcher LeftPropMatcher;
            private OptionMatcher NotPropMatcher;
            private IMatcher AliasPropMatcher;
            private IMatcher RightPropMatcher;
            private OptionMatcher EscapeSpecifierPropMatcher;
            /// <summary>
            /// The parameters are stored in the same order that Match checks them.
            /// </summary>
            public BQLikeQuantifiedMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher AliasPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
                this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
            }
            /// <summary>
            /// Checks Left, Not, Alias, Right and EscapeSpecifier in that order, stopping at the
            /// first failure and otherwise returning all five results combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is BQLikeQuantified)
                {
                    BQLikeQuantified c = ((BQLikeQuantified)compound);
                    IMatchResult ret = new MatchResult(true);
                    // Left is read through a cast to SqlBinaryOperation, so the node must also be
                    // a SqlBinaryOperation or the cast throws InvalidCastException.
                    IMatchResult matches = LeftPropMatcher.MatchCompound(((SqlBinaryOperation)c).Left);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // Not is optional. A NOT in the node needs a specified Not matcher, and its
                    // absence needs an unspecified one. Otherwise the match fails here before
                    // Alias is looked at.
                    if (c.Not.HasValue && NotPropMatcher.Specified)
                    {
                        matches = NotPropMatcher.Matcher.MatchCompound(c.Not.Value);
                    }
                    else if (!c.Not.HasValue && !NotPropMatcher.Specified)
                    {
                        matches = new MatchResult(true);
                    }
                    else { matches = MatchResult.Fail; }
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // Alias is matched as an atom with MatchAtom, in the same way as PivotUnpivot
                    // in the clause matcher.
                    matches = AliasPropMatcher.MatchAtom(c.Alias);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // Unlike Left, Right is read straight off the node without a cast.
                    matches = RightPropMatcher.MatchCompound(c.Right);
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // The escape specifier follows the same optional three-way rule as Not, and is
                    // the last property checked.
                    if (c.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
                    {
                        matches = EscapeSpecifierPropMatcher.Matcher.MatchCompound(c.EscapeSpecifier.Value);
                    }
                    else if (!c.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
                    {
                        matches = new MatchResult(true);
                    }
                    else { matches = MatchResult.Fail; }
                    if (!matches.Success) { return matches; }
                    ret = ret.Combine(matches);
                    // Reached only when all five properties succeed. The result carries every
                    // binding gathered along the way through Combine.
                    return ret;
                }
                else { return MatchResult.Fail; }
            }
        }
    }
}
