/*
 * Matchers that test nodes of an Oracle SQL syntax tree against a pattern, with one matcher class
 * per node type and one sub-matcher per property of that node. Match checks the node's runtime
 * type, runs the property sub-matchers in declaration order, returns the first failing result, and
 * otherwise folds every result into one. MultiMatchCompound does the same search lazily as nested
 * loops: each result of an earlier property becomes the starting state for the next property's
 * matcher, and every complete combination is yielded. GenerateMatchinePattern writes the same
 * structure out as pattern text by recursing into the sub-matchers. Optional properties use
 * OptionMatcher, whose Specified flag must agree with whether the node holds a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            /// <summary>
            /// Matches an OraFilterClauseMeasures node by its single Predicate property, so the
            /// node matches exactly when PredicatePropMatcher accepts the predicate.
            /// </summary>
            public class OraFilterClauseMeasuresMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sub-matcher applied to the Predicate property; it is the only thing this
                /// matcher's result depends on besides the node type.
                /// </summary>
                IMatcher PredicatePropMatcher;
            
                public OraFilterClauseMeasuresMatcher(IMatcher PredicatePropMatcher)
                {
                    this.PredicatePropMatcher = PredicatePropMatcher;
                }
            
                /// <summary>
                /// Returns MatchResult.Fail for any other node type, returns the predicate's own
                /// result when that fails, and otherwise returns a success combined with that
                /// result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraFilterClauseMeasures)
                    {
                        var concrete = ((OraFilterClauseMeasures)compound);
            
                        // Starts from a success so Combine has a base to fold each property's
                        // result into; with no properties left to check, this plain success would
                        // be the answer.
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        loopRes = PredicatePropMatcher.MatchCompound(concrete.Predicate);
                        // Returning loopRes itself, rather than MatchResult.Fail, passes the
                        // predicate matcher's failing result up unchanged.
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            
                /// <summary>
                /// Yields one result for each way the predicate can match, each built on currBs. A
                /// node of another type yields an empty sequence rather than a failure value, so
                /// callers see no alternatives for it.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    if (compound is OraFilterClauseMeasures)
                    {
                        var concrete = ((OraFilterClauseMeasures)compound);
                        var actBs = currBs;
                        // Each alternative from the sub-matcher is passed straight through; actBs
                        // only records the latest one and is not fed back into this loop.
                        foreach (var item in PredicatePropMatcher.MultiMatchCompound(concrete.Predicate, actBs, ctxt))
                        {
                            actBs = item;
                            yield return actBs;
                        }
                    }
                }
            
                /// <summary>
                /// Appends this matcher's pattern text. If the sub-matcher writes P, the output is
                /// (OraFilterClauseMeasures _: ((@`_.Predicate` :P))). The three closing appends
                /// balance the three opening ones, so a new property would go in as another
                /// &amp;-joined group before the final two.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraFilterClauseMeasures _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Predicate` :");
                    PredicatePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            /// <summary>
            /// Matches an OraFilterClauses node by running a sequence matcher over its FilterClause
            /// list rather than a single-node matcher.
            /// </summary>
            public class OraFilterClausesMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher over the FilterClause items; every call here starts it at index
                /// 0, so it sees the list from its first element.
                /// </summary>
                ISeqMatcher<OraFilterClause> FilterClausePropMatcher;
            
                public OraFilterClausesMatcher(ISeqMatcher<OraFilterClause> FilterClausePropMatcher)
                {
                    this.FilterClausePropMatcher = FilterClausePropMatcher;
                }
            
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraFilterClauses)
                    {
                        var concrete = ((OraFilterClauses)compound);
            
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        // The 0 is the start position in the list, so matching begins with the
                        // first filter clause; a failing sequence result is returned as is.
                        loopRes = FilterClausePropMatcher.Match(0, concrete.FilterClause);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    if (compound is OraFilterClauses)
                    {
                        var concrete = ((OraFilterClauses)compound);
                        var actBs = currBs;
                        // Each result of the sequence matcher, started at index 0 with the
                        // bindings in actBs, is yielded unchanged as one alternative for the whole
                        // node.
                        foreach (var item in FilterClausePropMatcher.MultiMatch(0, concrete.FilterClause, actBs, ctxt))
                        {
                            actBs = item;
                            yield return actBs;
                        }
                    }
                }
            
                /// <summary>
                /// Same pattern shape as the other single-property matchers, with the sequence
                /// matcher writing the text for the FilterClause list.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraFilterClauses _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.FilterClause` :");
                    FilterClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            /// <summary>
            /// Matches an OraHierarchiesClause node by its single HierarchiesElements property.
            /// </summary>
            public class OraHierarchiesClauseMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sub-matcher for the HierarchiesElements property, applied as a compound rather
                /// than as a sequence.
                /// </summary>
                IMatcher HierarchiesElementsPropMatcher;
            
                public OraHierarchiesClauseMatcher(IMatcher HierarchiesElementsPropMatcher)
                {
                    this.HierarchiesElementsPropMatcher = HierarchiesElementsPropMatcher;
                }
            
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraHierarchiesClause)
                    {
                        var concrete = ((OraHierarchiesClause)compound);
            
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        // The node's result is decided entirely by this sub-match; on failure its
                        // result is returned as is.
                        loopRes = HierarchiesElementsPropMatcher.MatchCompound(concrete.HierarchiesElements);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    if (compound is OraHierarchiesClause)
                    {
                        var concrete = ((OraHierarchiesClause)compound);
                        var actBs = currBs;
                        // Every alternative from the HierarchiesElements matcher, built on currBs,
                        // becomes one yielded result; other node types yield nothing.
                        foreach (var item in HierarchiesElementsPropMatcher.MultiMatchCompound(concrete.HierarchiesElements, actBs, ctxt))
                        {
                            actBs = item;
                            yield return actBs;
                        }
                    }
                }
            
                /// <summary>
                /// Writes (OraHierarchiesClause _: ((@`_.HierarchiesElements` :P))), where P is the
                /// sub-matcher's text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraHierarchiesClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.HierarchiesElements` :");
                    HierarchiesElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            /// <summary>
            /// Matches an OraSearchOderName node: ColumnName is required, while Direc and
            /// NullsFirstLast are optional and must agree in presence with the pattern.
            /// </summary>
            public class OraSearchOderNameMatcher : BaseTypeMatcher
            {
                IMatcher ColumnNamePropMatcher;
                /// <summary>
                /// Optional matcher for Direc. Specified says whether the pattern expects a value,
                /// and its inner Matcher is only used when both the pattern and the node have one.
                /// </summary>
                OptionMatcher DirecPropMatcher;
                /// <summary>
                /// Optional matcher for NullsFirstLast, following the same presence rule as Direc
                /// but matched as a compound.
                /// </summary>
                OptionMatcher NullsFirstLastPropMatcher;
            
                public OraSearchOderNameMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DirecPropMatcher, OptionMatcher NullsFirstLastPropMatcher)
                {
                    this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                    this.DirecPropMatcher = DirecPropMatcher;
                    this.NullsFirstLastPropMatcher = NullsFirstLastPropMatcher;
                }
            
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraSearchOderName)
                    {
                        var concrete = ((OraSearchOderName)compound);
            
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        loopRes = ColumnNamePropMatcher.MatchCompound(concrete.ColumnName);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // An optional property matches only when presence agrees. If both are
                        // present, the inner matcher runs on the value; if both are absent, it
                        // counts as success; if only one side has a value, the whole node fails.
                        // For example, a node with Direc set checked against a pattern whose
                        // DirecPropMatcher is not specified returns Fail here.
                        if (concrete.Direc.HasValue && DirecPropMatcher.Specified)
                        {
                            // Direc is matched through MatchAtom, while NullsFirstLast below goes
                            // through MatchCompound, because the two values are handled as
                            // different kinds.
                            loopRes = DirecPropMatcher.Matcher.MatchAtom(concrete.Direc.Value);
                        }
                        else if (!concrete.Direc.HasValue && !DirecPropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        // Reached from both the matcher branch and the both-absent branch; only
                        // the matcher branch can produce a failure here.
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // Checked only after ColumnName and Direc have both succeeded, so a
                        // failure in either of them returns before NullsFirstLast is looked at.
                        if (concrete.NullsFirstLast.HasValue && NullsFirstLastPropMatcher.Specified)
                        {
                            loopRes = NullsFirstLastPropMatcher.Matcher.MatchCompound(concrete.NullsFirstLast.Value);
                        }
                        else if (!concrete.NullsFirstLast.HasValue && !NullsFirstLastPropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            
                /// <summary>
                /// Nests one loop per property, in the order ColumnName, Direc, NullsFirstLast, and
                /// passes each partial result as the starting state for the next level. The number
                /// of yields is the sum over paths of the product of alternatives: two ColumnName
                /// results with one Direc and one NullsFirstLast result each give two yields.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    if (compound is OraSearchOderName)
                    {
                        var concrete = ((OraSearchOderName)compound);
                        var actBs = currBs;
                        // Holds the sequence for whichever optional level is being set up. It is
                        // reassigned inside the loop that iterates it, which leaves the running
                        // loop unchanged because foreach takes its enumerator once, when the loop
                        // starts.
                        IEnumerable<IMatchResult> moreActBs;
            
                        foreach (var item in ColumnNamePropMatcher.MultiMatchCompound(concrete.ColumnName, actBs, ctxt))
                        {
                            actBs = item;
            
                            if (concrete.Direc.HasValue && DirecPropMatcher.Specified)
                            {
                                moreActBs = DirecPropMatcher.Matcher.MultiMatchAtom(concrete.Direc.Value, actBs, ctxt);
                            }
                            else if (!concrete.Direc.HasValue && !DirecPropMatcher.Specified)
                            {
                                // With both sides absent, this level offers no choice:
                                // SingleElementSequence passes actBs through as the only
                                // alternative.
                                moreActBs = MatchResult.SingleElementSequence(actBs);
                            }
                            else
                            {
                                // The presence check depends only on the node and the pattern, not
                                // on the ColumnName alternative, so leaving the outer loop ends
                                // the enumeration before anything has been yielded.
                                break;
                            }
                            foreach (var item2 in moreActBs)
                            {
                                actBs = item2;
            
                                if (concrete.NullsFirstLast.HasValue && NullsFirstLastPropMatcher.Specified)
                                {
                                    moreActBs = NullsFirstLastPropMatcher.Matcher.MultiMatchCompound(concrete.NullsFirstLast.Value, actBs, ctxt);
                                }
                                else if (!concrete.NullsFirstLast.HasValue && !NullsFirstLastPropMatcher.Specified)
                                {
                                    // Passes the state from the Direc level through unchanged when
                                    // neither the node nor the pattern has NullsFirstLast.
                                    moreActBs = MatchResult.SingleElementSequence(actBs);
                                }
                                else
                                {
                                    // The same mismatch rule applies to NullsFirstLast. It trips
                                    // on the first pass, before any yield, so the sequence comes
                                    // out empty; yield break also leaves both enclosing loops at
                                    // once.
                                    yield break;
                                }
                                foreach (var item3 in moreActBs)
                                {
                                    actBs = item3;
                                    // Only results that have passed all three levels are yielded,
                                    // each carrying the state from every earlier level.
                                    yield return actBs;
                                }
                            }
                        }
                    }
                }
            
                /// <summary>
                /// Properties are joined with &amp; inside one group, in the same order Match
                /// checks them; each OptionMatcher writes its own part of the text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraSearchOderName _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ColumnName` :");
                    ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Direc` :");
                    DirecPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.NullsFirstLast` :");
                    NullsFirstLastPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            /// <summary>
            /// Matches an OraSubAvClause node: BaseAvName is required, followed by three optional
            /// clauses, each bound by the presence rule of its OptionMatcher.
            /// </summary>
            public class OraSubAvClauseMatcher : BaseTypeMatcher
            {
                IMatcher BaseAvNamePropMatcher;
                /// <summary>
                /// Optional matchers for the three optional clauses, each of which fails the node
                /// when its Specified flag disagrees with whether the clause has a value.
                /// </summary>
                OptionMatcher HierarchiesClausePropMatcher;
                OptionMatcher FilterClausePropMatcher;
                OptionMatcher AddsCalcsClausePropMatcher;
            
                public OraSubAvClauseMatcher(IMatcher BaseAvNamePropMatcher, OptionMatcher HierarchiesClausePropMatcher, OptionMatcher FilterClausePropMatcher, OptionMatcher AddsCalcsClausePropMatcher)
                {
                    this.BaseAvNamePropMatcher = BaseAvNamePropMatcher;
                    this.HierarchiesClausePropMatcher = HierarchiesClausePropMatcher;
                    this.FilterClausePropMatcher = FilterClausePropMatcher;
                    this.AddsCalcsClausePropMatcher = AddsCalcsClausePropMatcher;
                }
            
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraSubAvClause)
                    {
                        var concrete = ((OraSubAvClause)compound);
            
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        // BaseAvName goes first, so a name mismatch returns its failure before any
                        // optional clause is examined.
                        loopRes = BaseAvNamePropMatcher.MatchCompound(concrete.BaseAvName);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // Same presence rule as for the other optional properties: a
                        // HierarchiesClause on only one side returns Fail, and both absent gives
                        // success.
                        if (concrete.HierarchiesClause.HasValue && HierarchiesClausePropMatcher.Specified)
                        {
                            loopRes = HierarchiesClausePropMatcher.Matcher.MatchCompound(concrete.HierarchiesClause.Value);
                        }
                        else if (!concrete.HierarchiesClause.HasValue && !HierarchiesClausePropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // FilterClause is examined only after HierarchiesClause has passed; its
                        // inner matcher receives the unwrapped value.
                        if (concrete.FilterClause.HasValue && FilterClausePropMatcher.Specified)
                        {
                            loopRes = FilterClausePropMatcher.Matcher.MatchCompound(concrete.FilterClause.Value);
                        }
                        else if (!concrete.FilterClause.HasValue && !FilterClausePropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // AddsCalcsClause is the last check, and success is returned only when all
                        // four properties have passed.
                        if (concrete.AddsCalcsClause.HasValue && AddsCalcsClausePropMatcher.Specified)
                        {
                            loopRes = AddsCalcsClausePropMatcher.Matcher.MatchCompound(concrete.AddsCalcsClause.Value);
                        }
                        else if (!concrete.AddsCalcsClause.HasValue && !AddsCalcsClausePropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            
                /// <summary>
                /// Four nested levels: BaseAvName, HierarchiesClause, FilterClause,
                /// AddsCalcsClause. Each level starts from the state produced by the level above,
                /// and only full four-level combinations are yielded.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    if (compound is OraSubAvClause)
                    {
                        var concrete = ((OraSubAvClause)compound);
                        var actBs = currBs;
                        // Reused at each of the three optional levels; every foreach over it has
                        // already taken its enumerator, so the reassignments only set up the next
                        // level's sequence.
                        IEnumerable<IMatchResult> moreActBs;
            
                        foreach (var item in BaseAvNamePropMatcher.MultiMatchCompound(concrete.BaseAvName, actBs, ctxt))
                        {
                            actBs = item;
            
                            if (concrete.HierarchiesClause.HasValue && HierarchiesClausePropMatcher.Specified)
                            {
                                moreActBs = HierarchiesClausePropMatcher.Matcher.MultiMatchCompound(concrete.HierarchiesClause.Value, actBs, ctxt);
                            }
                            else if (!concrete.HierarchiesClause.HasValue && !HierarchiesClausePropMatcher.Specified)
                            {
                                moreActBs = MatchResult.SingleElementSequence(actBs);
                            }
                            else
                            {
                                // A HierarchiesClause presence mismatch leaves the only loop that
                                // encloses this point, so the iterator ends with no results.
                                break;
                            }
                            foreach (var item2 in moreActBs)
                            {
                                actBs = item2;
            
                                if (concrete.FilterClause.HasValue && FilterClausePropMatcher.Specified)
                                {
                                    moreActBs = FilterClausePropMatcher.Matcher.MultiMatchCompound(concrete.FilterClause.Value, actBs, ctxt);
                                }
                                else if (!concrete.FilterClause.HasValue && !FilterClausePropMatcher.Specified)
                                {
                                    moreActBs = MatchResult.SingleElementSequence(actBs);
                                }
                                else
                                {
                                    // The FilterClause mismatch is found on the first pass, before
                                    // any yield, so the sequence is empty; yield break exits all
                                    // enclosing loops.
                                    yield break;
                                }
                                foreach (var item3 in moreActBs)
                                {
                                    actBs = item3;
            
                                    if (concrete.AddsCalcsClause.HasValue && AddsCalcsClausePropMatcher.Specified)
                                    {
                                        moreActBs = AddsCalcsClausePropMatcher.Matcher.MultiMatchCompound(concrete.AddsCalcsClause.Value, actBs, ctxt);
                                    }
                                    else if (!concrete.AddsCalcsClause.HasValue && !AddsCalcsClausePropMatcher.Specified)
                                    {
                                        moreActBs = MatchResult.SingleElementSequence(actBs);
                                    }
                                    else
                                    {
                                        // Same as for FilterClause: an AddsCalcsClause mismatch
                                        // ends the whole enumeration at once.
                                        yield break;
                                    }
                                    foreach (var item4 in moreActBs)
                                    {
                                        actBs = item4;
                                        // Each yielded result has passed through all four property
                                        // matchers, starting from the caller's currBs.
                                        yield return actBs;
                                    }
                                }
                            }
                        }
                    }
                }
            
                /// <summary>
                /// Writes four &amp;-joined groups in Match order, labelled @`_.BaseAvName`,
                /// @`_.HierarchiesClause`, @`_.FilterClause` and @`_.AddsCalcsClause`, each
                /// followed by its sub-matcher's text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraSubAvClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.BaseAvName` :");
                    BaseAvNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.HierarchiesClause` :");
                    HierarchiesClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.FilterClause` :");
                    FilterClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.AddsCalcsClause` :");
                    AddsCalcsClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            /// <summary>
            /// Matches an OraSubavFactoringClause node by two required properties, SubavName and
            /// SubAvClause, both matched as compounds.
            /// </summary>
            public class OraSubavFactoringClauseMatcher : BaseTypeMatcher
            {
                IMatcher SubavNamePropMatcher;
                IMatcher SubAvClausePropMatcher;
            
                public OraSubavFactoringClauseMatcher(IMatcher SubavNamePropMatcher, IMatcher SubAvClausePropMatcher)
                {
                    this.SubavNamePropMatcher = SubavNamePropMatcher;
                    this.SubAvClausePropMatcher = SubAvClausePropMatcher;
                }
            
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraSubavFactoringClause)
                    {
                        var concrete = ((OraSubavFactoringClause)compound);
            
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        // SubavName is checked first; a failure returns its own result and
                        // SubAvClause is never matched.
                        loopRes = SubavNamePropMatcher.MatchCompound(concrete.SubavName);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // Reached only when SubavName succeeded; both results are folded into res
                        // before it is returned.
                        loopRes = SubAvClausePropMatcher.MatchCompound(concrete.SubAvClause);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    if (compound is OraSubavFactoringClause)
                    {
                        var concrete = ((OraSubavFactoringClause)compound);
                        var actBs = currBs;
            
                        // Outer level over the ways SubavName can match, each starting from the
                        // caller's currBs.
                        foreach (var item in SubavNamePropMatcher.MultiMatchCompound(concrete.SubavName, actBs, ctxt))
                        {
                            actBs = item;
            
                            // For each SubavName alternative, the clause matcher starts from that
                            // result, so anything the name match recorded in actBs is visible
                            // while the clause is matched.
                            foreach (var item2 in SubAvClausePropMatcher.MultiMatchCompound(concrete.SubAvClause, actBs, ctxt))
                            {
                                actBs = item2;
                                yield return actBs;
                            }
                        }
                    }
                }
            
                /// <summary>
                /// Writes (OraSubavFactoringClause _: ((@`_.SubavName` :N)&amp;(@`_.SubAvClause`
                /// :C))), where N and C are the sub-matchers' texts.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraSubavFactoringClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.SubavName` :");
                    SubavNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.SubAvClause` :");
                    SubAvClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            public partial class OraWithCteMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Optional matcher for Lpar, matched as an atom when both the node and the pattern
                /// have a value.
                /// </summary>
                OptionMatcher LparPropMatcher;
                /// <summary>
                /// Optional matcher for Declarations, matched as a compound under the same presence
                /// rule.
                /// </summary>
                OptionMatcher DeclarationsPropMatcher;
                /// <summary>
                /// Sequence matcher over the SqlWithElement list, started at index 0 like the other
                /// list properties.
                /// </summary>
                ISeqMatcher<SqlWithElement> CTEsPropMatcher;
                /// <summary>
                /// Optional matcher for Rpar, matched as an atom, like Lpar.
                /// </summary>
                OptionMatcher RparPropMatcher;
                /// <summary>
                /// Required matcher for the Statement property, which is checked last.
                /// </summary>
                IMatcher StatementPropMatcher;
            
                public OraWithCteMatcher(OptionMatcher LparPropMatcher, OptionMatcher DeclarationsPropMatcher, ISeqMatcher<SqlWithElement> CTEsPropMatcher, OptionMatcher RparPropMatcher, IMatcher StatementPropMatcher)
                {
                    this.LparPropMatcher = LparPropMatcher;
                    this.DeclarationsPropMatcher = DeclarationsPropMatcher;
                    this.CTEsPropMatcher = CTEsPropMatcher;
                    this.RparPropMatcher = RparPropMatcher;
                    this.StatementPropMatcher = StatementPropMatcher;
                }
            
                /// <summary>
                /// Checks five properties in the order Lpar, Declarations, CTEs, Rpar, Statement
                /// and returns the first failing result. Any other node type returns
                /// MatchResult.Fail.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is OraWithCte)
                    {
                        var concrete = ((OraWithCte)compound);
            
                        var res = new MatchResult(true);
                        IMatchResult loopRes;
            
                        // Lpar and Rpar each follow the presence rule on their own, so a node with
                        // only one of them set passes only if the pattern specifies just that one.
                        if (concrete.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            loopRes = LparPropMatcher.Matcher.MatchAtom(concrete.Lpar.Value);
                        }
                        else if (!concrete.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        if (concrete.Declarations.HasValue && DeclarationsPropMatcher.Specified)
                        {
                            loopRes = DeclarationsPropMatcher.Matcher.MatchCompound(concrete.Declarations.Value);
                        }
                        else if (!concrete.Declarations.HasValue && !DeclarationsPropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // The CTE list is always examined, starting from its first element, once
                        // both optional properties before it have passed.
                        loopRes = CTEsPropMatcher.Match(0, concrete.CTEs);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        if (concrete.Rpar.HasValue && RparPropMatcher.Specified)
                        {
                            loopRes = RparPropMatcher.Matcher.MatchAtom(concrete.Rpar.Value);
                        }
                        else if (!concrete.Rpar.HasValue && !RparPropMatcher.Specified)
                        {
                            loopRes = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
                        // Statement is matched last, so it is reached only after every earlier
                        // property has succeeded.
                        loopRes = StatementPropMatcher.MatchCompound(concrete.Statement);
                        if (!loopRes.Success) return loopRes;
                        res = res.Combine(loopRes);
            
            
                        return res;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
        }
    }
}
