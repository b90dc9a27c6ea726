/*
 * Tests whether a syntax node is an HvClusteredBy, comparing its six properties against six
 * sub-matchers in a fixed order: Cluster, Lpar, ElementList, Rpar, SortedBy, NumBuckets. Match
 * gives one combined result and stops at the first property that fails. MultiMatchCompound
 * enumerates every combination of alternative bindings by nesting one loop per property, so each
 * result extends the result of the property before it. Lpar, Rpar and SortedBy are optional on the
 * node, and each is paired with an OptionMatcher whose Specified flag must agree with the node's
 * HasValue. GenerateMatchinePattern writes the same structure out as text.
 */
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast.AMG;

using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Holds one sub-matcher per HvClusteredBy property. The match methods and the pattern writer
    /// all visit the properties in the same order.
    /// </summary>
    public class HvClusteredByMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Optional properties use an OptionMatcher, which carries a Specified flag and an inner
        /// Matcher. Required properties use a plain IMatcher. The element list uses a sequence
        /// matcher over SqlExpr items.
        /// </summary>
        private IMatcher ClusterPropMatcher;
        private OptionMatcher LparPropMatcher;
        private ISeqMatcher<SqlExpr> ElementListPropMatcher;
        private OptionMatcher RparPropMatcher;
        private OptionMatcher SortedByPropMatcher;
        private IMatcher NumBucketsPropMatcher;

        /// <summary>
        /// Stores the sub-matchers as given, with no checks. Every one of them is dereferenced
        /// unconditionally by Match and GenerateMatchinePattern.
        /// </summary>
        public HvClusteredByMatcher(IMatcher ClusterPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ElementListPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher SortedByPropMatcher, IMatcher NumBucketsPropMatcher)
        {
            this.ClusterPropMatcher = ClusterPropMatcher;
            this.LparPropMatcher = LparPropMatcher;
            this.ElementListPropMatcher = ElementListPropMatcher;
            this.RparPropMatcher = RparPropMatcher;
            this.SortedByPropMatcher = SortedByPropMatcher;
            this.NumBucketsPropMatcher = NumBucketsPropMatcher;
        }

        #region Match structure.
        /// <summary>
        /// Starts from a successful result and combines in each property's result. The first
        /// failing sub-result is returned as it is, so the caller sees that property's failure
        /// rather than the partial combination.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is HvClusteredBy)
            {
                var c = (HvClusteredBy)compound;
                IMatchResult m;
                res = new MatchResult(true);
                // Cluster is a compound child, so the match is delegated through MatchCompound.
                m = ClusterPropMatcher.MatchCompound(c.Cluster);
                if (!m.Success) return m;
                res = res.Combine(m);

                // There are three cases. If both the node and the matcher have an Lpar, the inner
                // matcher decides. If neither has one, the step succeeds with no bindings. A
                // mismatch fails: for example, a node with Lpar tested against an unspecified
                // LparPropMatcher gives Fail.
                if (c.Lpar.HasValue && LparPropMatcher.Specified)
                {
                    m = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                }
                else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);
                // The element list is matched as one sequence by the sequence matcher, not element
                // by element here.
                m = ElementListPropMatcher.Match(0, c.ElementList);
                if (!m.Success) return m;
                res = res.Combine(m);

                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                {
                    m = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                }
                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);

                // The same three-way presence rule as Lpar applies, but SortedBy is a compound, so
                // MatchCompound is used.
                if (c.SortedBy.HasValue && SortedByPropMatcher.Specified)
                {
                    m = SortedByPropMatcher.Matcher.MatchCompound(c.SortedBy.Value);
                }
                else if (!c.SortedBy.HasValue && !SortedByPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);
                // NumBuckets is required and atomic, and it is checked last.
                m = NumBucketsPropMatcher.MatchAtom(c.NumBuckets);
                if (!m.Success) return m;
                res = res.Combine(m);

            }
            else
            {
                // Any other node type fails without touching the sub-matchers.
                res = MatchResult.Fail;
            }
            return res;
        }

        #endregion

        #region MultiMatch structure.
        /// <summary>
        /// Lazily yields every consistent result that extends currBs. The loops nest in property
        /// order, so each result a property produces is fed into the next property. If a property
        /// yields nothing, that branch contributes nothing. A node of another type yields an empty
        /// sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var res = currBs;
            if (compound is HvClusteredBy)
            {
                var c = (HvClusteredBy)compound;
                foreach (var item2 in ClusterPropMatcher.MultiMatchCompound(c.Cluster, res, ctxt))
                {
                    IEnumerable<IMatchResult> m;
                    // Each loop level first resets res from its own item. A deeper level's
                    // reassignment therefore never leaks into the next alternative at this level.
                    res = item2;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        m = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, res, ctxt);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // When both sides lack Lpar, the current result passes through unchanged
                        // as a one-element sequence.
                        m = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // A presence mismatch depends only on the node and the matcher's Specified
                        // flag, not on bindings. It would fail for every Cluster alternative, so
                        // leaving the loop ends the enumeration without losing any results.
                        break;
                    }
                    foreach (var item8 in m)
                    {
                        res = item8;
                        foreach (var item5 in ElementListPropMatcher.MultiMatch(0, c.ElementList, res, ctxt))
                        {
                            IEnumerable<IMatchResult> m1;
                            res = item5;
                            if (c.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                m1 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, res, ctxt);
                            }
                            else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                m1 = MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                // This is the same presence mismatch, here for Rpar. Because it
                                // holds for every upstream alternative, ending the whole iterator
                                // yields exactly what skipping each alternative would.
                                yield break;
                            }
                            foreach (var item6 in m1)
                            {
                                res = item6;
                                IEnumerable<IMatchResult> m2;
                                if (c.SortedBy.HasValue && SortedByPropMatcher.Specified)
                                {
                                    m2 = SortedByPropMatcher.Matcher.MultiMatchCompound(c.SortedBy.Value, res, ctxt);
                                }
                                else if (!c.SortedBy.HasValue && !SortedByPropMatcher.Specified)
                                {
                                    m2 = MatchResult.SingleElementSequence(res);
                                }
                                else
                                {
                                    // The same applies to a SortedBy presence mismatch.
                                    yield break;
                                }
                                foreach (var item7 in m2)
                                {
                                    res = item7;
                                    foreach (var item3 in NumBucketsPropMatcher.MultiMatchAtom(c.NumBuckets, res, ctxt))
                                    {
                                        res = item3;
                                        // Each NumBuckets alternative is a complete match across
                                        // all six properties.
                                        yield return res;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region PatternMatch structure
        /// <summary>
        /// Writes the node as "(HvClusteredBy _: (...))". Inside, each property appears as
        /// "(@`_.Name` :" plus its sub-matcher's pattern and ")", joined with "&amp;" in the same
        /// order the match methods use.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvClusteredBy _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Cluster` :");
            ClusterPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Lpar` :");
            LparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ElementList` :");
            ElementListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Rpar` :");
            RparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.SortedBy` :");
            SortedByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.NumBuckets` :");
            NumBucketsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        #endregion
    }
}
