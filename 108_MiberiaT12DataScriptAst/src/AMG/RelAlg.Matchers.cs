/*
 * Pattern matchers for script AST node types. Each one checks a node's runtime type first and then
 * checks its properties against sub-matchers held in fields. Every matcher gives three views of
 * the same structure. Match returns one combined result and stops at the first failing property.
 * MultiMatchCompound lazily enumerates every way the properties can match, passing each partial
 * result into the next property's matcher so bindings build up in property order.
 * GenerateMatchinePattern writes a text pattern that follows that same property order. Optional
 * properties share one rule: a present value needs a specified matcher, an absent value needs an
 * unspecified one, and any mismatch fails.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using static Zenletia.Common.Tools.Matching.BaseMatcherProcessor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsTdpidValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks TdPid, Point and Port in that order. The first failing sub-result is returned
            /// as is, so the caller sees that property's own failure rather than a general Fail.
            /// Each successful sub-result is folded into matchResult1 with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult1;
                // A node of any other runtime type fails at once, and none of its properties is
                // examined.
                if (compound is TdsTdpidValue)
                {
                    TdsTdpidValue tObj = (TdsTdpidValue)compound;
                    matchResult1 = new MatchResult(true);
                    // TdPid has no presence check and is matched as an atom, unlike Port, which
                    // later goes through MatchCompound.
                    IMatchResult matchResult2 = TdPidPropMatcher.MatchAtom(tObj.TdPid);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    // Optional rule: if the value is present and the matcher specified, the inner
                    // matcher decides. If both are absent, the step succeeds. If exactly one side
                    // is present, it fails; for example, a Point value with an unspecified matcher
                    // gives Fail.
                    if (tObj.Point.HasValue && PointPropMatcher.Specified)
                        matchResult2 = PointPropMatcher.Matcher.MatchAtom(tObj.Point.Value);
                    else
                        matchResult2 = tObj.Point.HasValue || PointPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    // Port follows the same presence rule as Point but is matched as a compound.
                    if (tObj.Port.HasValue && PortPropMatcher.Specified)
                        matchResult2 = PortPropMatcher.Matcher.MatchCompound(tObj.Port.Value);
                    else
                        matchResult2 = tObj.Port.HasValue || PortPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                }
                else
                    matchResult1 = MatchResult.Fail;
                return matchResult1;
            }

            /// <summary>
            /// Lazily yields every combined result using one nested loop per property. Each TdPid
            /// result seeds the Point matcher, and each Point result seeds the Port matcher, so 2
            /// TdPid results times 3 Point results times 1 Port result can give up to 6 yields. A
            /// node of another type yields an empty sequence rather than a failure.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;
                if (compound is TdsTdpidValue)
                {
                    TdsTdpidValue c = (TdsTdpidValue)compound;
                    foreach (IMatchResult r1 in TdPidPropMatcher.MultiMatchAtom(c.TdPid, sr, ctxt))
                    {
                        // sr holds the bindings gathered so far. Setting it before each nested
                        // call is what hands earlier matches on to later properties.
                        sr = r1;
                        IEnumerable<IMatchResult> rs2;
                        // Same presence rule as in Match. On a mismatch the loop is left, and
                        // since nothing follows it the sequence ends. The mismatch depends only on
                        // the node and the matcher, not on r1, so it happens on the first pass
                        // before anything has been yielded.
                        if (c.Point.HasValue && PointPropMatcher.Specified)
                        {
                            rs2 = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, sr, ctxt);
                        }
                        else if (!c.Point.HasValue && !PointPropMatcher.Specified)
                        {
                            rs2 = MatchResult.SingleElementSequence(sr);
                        }
                        else
                            break;
                        foreach (IMatchResult r2 in rs2)
                        {
                            sr = r2;
                            IEnumerable<IMatchResult> rs3;
                            // Here a presence mismatch ends the iterator with yield break, which
                            // has the same outcome as the break used for Point.
                            if (c.Port.HasValue && PortPropMatcher.Specified)
                            {
                                rs3 = PortPropMatcher.Matcher.MultiMatchCompound(c.Port.Value, sr, ctxt);
                            }
                            else if (!c.Port.HasValue && !PortPropMatcher.Specified)
                            {
                                rs3 = MatchResult.SingleElementSequence(sr);
                            }
                            else
                                yield break;
                            foreach (IMatchResult r3 in rs3)
                            {
                                sr = r3;
                                // Only results that passed all three property steps get here.
                                yield return sr;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes one parenthesised group per property, joined by &amp;, in the same order the
            /// matchers test them. With sub-patterns A, B and C the output is (TdsTdpidValue _:
            /// ((@`_.TdPid` :A)&amp;(@`_.Point` :B)&amp;(@`_.Port` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTdpidValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TdPid` :");
                // The sub-matcher appends its own pattern into the same builder, so the text nests
                // the same way the matcher tree does.
                TdPidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Port` :");
                PortPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the "(" that opens the property list and the outer "("
                // written first.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose only checked property is the optional Charpos.
        /// </summary>
        public class TdsThruMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Specified flag decides whether Charpos must be present or absent on the node.
            /// </summary>
            private OptionMatcher CharposPropMatcher;

            public TdsThruMatcher(OptionMatcher CharposPropMatcher)
            {
                this.CharposPropMatcher = CharposPropMatcher;
            }

            /// <summary>
            /// Succeeds when Charpos and the matcher agree on presence and, if both exist, the
            /// inner compound match succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult1;
                if (compound is TdsThru)
                {
                    TdsThru tObj = (TdsThru)compound;
                    matchResult1 = new MatchResult(true);
                    IMatchResult matchResult2;
                    if (tObj.Charpos.HasValue && CharposPropMatcher.Specified)
                        matchResult2 = CharposPropMatcher.Matcher.MatchCompound(tObj.Charpos.Value);
                    else
                        matchResult2 = tObj.Charpos.HasValue || CharposPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                }
                else
                    matchResult1 = MatchResult.Fail;
                return matchResult1;
            }

            /// <summary>
            /// With a single property, the result is either the inner matcher's sequence or the
            /// incoming currBs yielded once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is TdsThru)
                {
                    TdsThru c = (TdsThru)compound;
                    IEnumerable<IMatchResult> rs;
                    if (c.Charpos.HasValue && CharposPropMatcher.Specified)
                    {
                        rs = CharposPropMatcher.Matcher.MultiMatchCompound(c.Charpos.Value, r, ctxt);
                    }
                    else
                    {
                        // A presence mismatch yields nothing. Reaching the single-element branch
                        // means both sides are absent, so currBs passes through unchanged.
                        if (c.Charpos.HasValue || CharposPropMatcher.Specified)
                            yield break;
                        rs = MatchResult.SingleElementSequence(r);
                    }
                    foreach (IMatchResult r1 in rs)
                    {
                        r = r1;
                        yield return r;
                    }
                }
            }

            /// <summary>
            /// For sub-pattern P the output is (TdsThru _: ((@`_.Charpos` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsThru _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Charpos` :");
                CharposPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node with a Charpos1 that is always checked and an optional Charpos2.
        /// </summary>
        public class TdsThruWithCharposOneMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A plain IMatcher rather than an OptionMatcher, because Match and MultiMatchCompound
            /// apply it with no presence check.
            /// </summary>
            private IMatcher Charpos1PropMatcher;
            private OptionMatcher Charpos2PropMatcher;

            public TdsThruWithCharposOneMatcher(IMatcher Charpos1PropMatcher, OptionMatcher Charpos2PropMatcher)
            {
                this.Charpos1PropMatcher = Charpos1PropMatcher;
                this.Charpos2PropMatcher = Charpos2PropMatcher;
            }

            /// <summary>
            /// Charpos1 is checked first. If it fails, that failure is returned and Charpos2 is
            /// never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult1;
                if (compound is TdsThruWithCharposOne)
                {
                    TdsThruWithCharposOne tObj = (TdsThruWithCharposOne)compound;
                    matchResult1 = new MatchResult(true);
                    IMatchResult matchResult2 = Charpos1PropMatcher.MatchCompound(tObj.Charpos1);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    if (tObj.Charpos2.HasValue && Charpos2PropMatcher.Specified)
                        matchResult2 = Charpos2PropMatcher.Matcher.MatchCompound(tObj.Charpos2.Value);
                    else
                        matchResult2 = tObj.Charpos2.HasValue || Charpos2PropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                }
                else
                    matchResult1 = MatchResult.Fail;
                return matchResult1;
            }

            /// <summary>
            /// Each Charpos1 result becomes the starting bindings for the Charpos2 step, so the
            /// output is every pairing of successes from the two steps.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;
                if (compound is TdsThruWithCharposOne)
                {
                    TdsThruWithCharposOne c = (TdsThruWithCharposOne)compound;
                    foreach (IMatchResult r1 in Charpos1PropMatcher.MultiMatchCompound(c.Charpos1, sr, ctxt))
                    {
                        sr = r1;
                        IEnumerable<IMatchResult> rs2;
                        // A presence mismatch leaves the loop on its first pass, so the sequence
                        // stays empty.
                        if (c.Charpos2.HasValue && Charpos2PropMatcher.Specified)
                        {
                            rs2 = Charpos2PropMatcher.Matcher.MultiMatchCompound(c.Charpos2.Value, sr, ctxt);
                        }
                        else if (!c.Charpos2.HasValue && !Charpos2PropMatcher.Specified)
                        {
                            rs2 = MatchResult.SingleElementSequence(sr);
                        }
                        else
                            break;
                        foreach (IMatchResult r2 in rs2)
                        {
                            sr = r2;
                            yield return sr;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A and B the output is (TdsThruWithCharposOne _: ((@`_.Charpos1`
            /// :A)&amp;(@`_.Charpos2` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsThruWithCharposOne _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Charpos1` :");
                Charpos1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Charpos2` :");
                Charpos2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by its statement list alone, passing the list to a sequence matcher.
        /// </summary>
        public class TdsUnitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over IScriptStat items. It receives the whole Stats list together
            /// with a start index.
            /// </summary>
            private ISeqMatcher<IScriptStat> StatsPropMatcher;

            public TdsUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult1;
                if (compound is TdsUnit)
                {
                    TdsUnit tObj = (TdsUnit)compound;
                    matchResult1 = new MatchResult(true);
                    // Index 0 starts the sequence match at the first statement. How much of the
                    // list has to be covered is left to the sequence matcher.
                    IMatchResult matchResult2 = StatsPropMatcher.Match(0, tObj.Stats);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                }
                else
                    matchResult1 = MatchResult.Fail;
                return matchResult1;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;
                if (compound is TdsUnit)
                {
                    TdsUnit c = (TdsUnit)compound;
                    // Each way the sequence matcher can line up with Stats becomes one yielded
                    // result.
                    foreach (IMatchResult r1 in StatsPropMatcher.MultiMatch(0, c.Stats, sr, ctxt))
                    {
                        sr = r1;
                        yield return sr;
                    }
                }
            }

            /// <summary>
            /// For sequence pattern S the output is (TdsUnit _: ((@`_.Stats` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches on node type alone, since no property of this node is checked.
        /// </summary>
        public class TdsTptAdjustUnicodeMatcher : BaseTypeMatcher
        {
            public TdsTptAdjustUnicodeMatcher()
            {
            }

            /// <summary>
            /// A match returns a plain new MatchResult(true) and adds no bindings of its own.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                if (compound is TdsTptAdjustUnicode)
                {
                    TdsTptAdjustUnicode tObj = (TdsTptAdjustUnicode)compound;
                    matchResult = new MatchResult(true);
                }
                else
                    matchResult = MatchResult.Fail;
                return matchResult;
            }

            /// <summary>
            /// For a matching type, yields the incoming currBs exactly once so earlier bindings
            /// pass through unchanged. Any other type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;
                if (compound is TdsTptAdjustUnicode)
                {
                    TdsTptAdjustUnicode c = (TdsTptAdjustUnicode)compound;
                    yield return sr;
                }
                else
                    yield break;
            }

            /// <summary>
            /// With no property group the pattern is just (TdsTptAdjustUnicode _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptAdjustUnicode _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches five properties. QuerySpec has no presence check, and the other four follow the
        /// optional presence rule.
        /// </summary>
        public class TdsTptApplyQuerySpecMatcher : BaseTypeMatcher
        {
            private OptionMatcher ViaOperatorPropMatcher;
            /// <summary>
            /// A plain IMatcher because QuerySpec is matched with no presence check.
            /// </summary>
            private IMatcher QuerySpecPropMatcher;
            private OptionMatcher WherePropMatcher;
            private OptionMatcher ConditionPropMatcher;
            private OptionMatcher UnionAllPropMatcher;

            public TdsTptApplyQuerySpecMatcher(OptionMatcher ViaOperatorPropMatcher, IMatcher QuerySpecPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher UnionAllPropMatcher)
            {
                this.ViaOperatorPropMatcher = ViaOperatorPropMatcher;
                this.QuerySpecPropMatcher = QuerySpecPropMatcher;
                this.WherePropMatcher = WherePropMatcher;
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.UnionAllPropMatcher = UnionAllPropMatcher;
            }

            /// <summary>
            /// Checks run in the order ViaOperator, QuerySpec, Where, Condition, UnionAll and stop
            /// at the first failure. A failing ViaOperator therefore hides any problem further
            /// along.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult1;
                if (compound is TdsTptApplyQuerySpec)
                {
                    TdsTptApplyQuerySpec tObj = (TdsTptApplyQuerySpec)compound;
                    matchResult1 = new MatchResult(true);
                    IMatchResult matchResult2;
                    if (tObj.ViaOperator.HasValue && ViaOperatorPropMatcher.Specified)
                        matchResult2 = ViaOperatorPropMatcher.Matcher.MatchCompound(tObj.ViaOperator.Value);
                    else
                        matchResult2 = tObj.ViaOperator.HasValue || ViaOperatorPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    // QuerySpec goes straight to the compound matcher with no presence test.
                    matchResult2 = QuerySpecPropMatcher.MatchCompound(tObj.QuerySpec);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    // Where is matched as an atom, while ViaOperator, Condition and UnionAll are
                    // matched as compounds.
                    if (tObj.Where.HasValue && WherePropMatcher.Specified)
                        matchResult2 = WherePropMatcher.Matcher.MatchAtom(tObj.Where.Value);
                    else
                        matchResult2 = tObj.Where.HasValue || WherePropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    if (tObj.Condition.HasValue && ConditionPropMatcher.Specified)
                        matchResult2 = ConditionPropMatcher.Matcher.MatchCompound(tObj.Condition.Value);
                    else
                        matchResult2 = tObj.Condition.HasValue || ConditionPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    if (tObj.UnionAll.HasValue && UnionAllPropMatcher.Specified)
                        matchResult2 = UnionAllPropMatcher.Matcher.MatchCompound(tObj.UnionAll.Value);
                    else
                        matchResult2 = tObj.UnionAll.HasValue || UnionAllPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                }
                else
                    matchResult1 = MatchResult.Fail;
                return matchResult1;
            }

            /// <summary>
            /// Nests one loop per property in the same order as Match. Each loop's result becomes
            /// the starting bindings for the next loop, and only results that pass all five are
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;
                if (compound is TdsTptApplyQuerySpec)
                {
                    TdsTptApplyQuerySpec c = (TdsTptApplyQuerySpec)compound;
                    IEnumerable<IMatchResult> rs4;
                    if (c.ViaOperator.HasValue && ViaOperatorPropMatcher.Specified)
                    {
                        rs4 = ViaOperatorPropMatcher.Matcher.MultiMatchCompound(c.ViaOperator.Value, sr, ctxt);
                    }
                    else
                    {
                        // ViaOperator is checked before any loop runs, so a presence mismatch ends
                        // the iterator with nothing yielded.
                        if (c.ViaOperator.HasValue || ViaOperatorPropMatcher.Specified)
                            yield break;
                        rs4 = MatchResult.SingleElementSequence(sr);
                    }
                    foreach (IMatchResult r4 in rs4)
                    {
                        sr = r4;
                        foreach (IMatchResult r5 in QuerySpecPropMatcher.MultiMatchCompound(c.QuerySpec, sr, ctxt))
                        {
                            sr = r5;
                            IEnumerable<IMatchResult> rs3;
                            // The presence checks for Where, Condition and UnionAll depend only on
                            // the node and the matchers. Because yields happen only in the
                            // innermost loop, a mismatch ends the iterator the first time its
                            // level is reached, before any yield.
                            if (c.Where.HasValue && WherePropMatcher.Specified)
                            {
                                rs3 = WherePropMatcher.Matcher.MultiMatchAtom(c.Where.Value, sr, ctxt);
                            }
                            else if (!c.Where.HasValue && !WherePropMatcher.Specified)
                            {
                                rs3 = MatchResult.SingleElementSequence(sr);
                            }
                            else
                                yield break;
                            foreach (IMatchResult r3 in rs3)
                            {
                                sr = r3;
                                IEnumerable<IMatchResult> rs2;
                                if (c.Condition.HasValue && ConditionPropMatcher.Specified)
                                {
                                    rs2 = ConditionPropMatcher.Matcher.MultiMatchCompound(c.Condition.Value, sr, ctxt);
                                }
                                else if (!c.Condition.HasValue && !ConditionPropMatcher.Specified)
                                {
                                    rs2 = MatchResult.SingleElementSequence(sr);
                                }
                                else
                                    yield break;
                                foreach (IMatchResult r2 in rs2)
                                {
                                    sr = r2;
                                    IEnumerable<IMatchResult> rs;
                                    if (c.UnionAll.HasValue && UnionAllPropMatcher.Specified)
                                    {
                                        rs = UnionAllPropMatcher.Matcher.MultiMatchCompound(c.UnionAll.Value, sr, ctxt);
                                    }
                                    else if (!c.UnionAll.HasValue && !UnionAllPropMatcher.Specified)
                                    {
                                        rs = MatchResult.SingleElementSequence(sr);
                                    }
                                    else
                                        yield break;
                                    foreach (IMatchResult r1 in rs)
                                    {
                                        sr = r1;
                                        // Each yielded sr already folds in the matches for all
                                        // five properties.
                                        yield return sr;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns V, Q, W, C and U the output is (TdsTptApplyQuerySpec _:
            /// ((@`_.ViaOperator` :V)&amp;(@`_.QuerySpec` :Q)&amp;(@`_.Where`
            /// :W)&amp;(@`_.Condition` :C)&amp;(@`_.UnionAll` :U))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptApplyQuerySpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ViaOperator` :");
                ViaOperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QuerySpec` :");
                QuerySpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Where` :");
                WherePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UnionAll` :");
                UnionAllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a statement made of a list of TdsTptApplyToOperator entries plus an optional
        /// ApplyQuerySpecification.
        /// </summary>
        public class TdsTptApplyStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over the operator entries, always started at index 0.
            /// </summary>
            private ISeqMatcher<TdsTptApplyToOperator> ApplyToOperatorStatementsPropMatcher;
            private OptionMatcher ApplyQuerySpecificationPropMatcher;

            public TdsTptApplyStatementMatcher(ISeqMatcher<TdsTptApplyToOperator> ApplyToOperatorStatementsPropMatcher, OptionMatcher ApplyQuerySpecificationPropMatcher)
            {
                this.ApplyToOperatorStatementsPropMatcher = ApplyToOperatorStatementsPropMatcher;
                this.ApplyQuerySpecificationPropMatcher = ApplyQuerySpecificationPropMatcher;
            }

            /// <summary>
            /// The list is matched before ApplyQuerySpecification. A failing list result is
            /// returned without checking the second property.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult1;
                if (compound is TdsTptApplyStatement)
                {
                    TdsTptApplyStatement tObj = (TdsTptApplyStatement)compound;
                    matchResult1 = new MatchResult(true);
                    IMatchResult matchResult2 = ApplyToOperatorStatementsPropMatcher.Match(0, tObj.ApplyToOperatorStatements);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                    if (tObj.ApplyQuerySpecification.HasValue && ApplyQuerySpecificationPropMatcher.Specified)
                        matchResult2 = ApplyQuerySpecificationPropMatcher.Matcher.MatchCompound(tObj.ApplyQuerySpecification.Value);
                    else
                        matchResult2 = tObj.ApplyQuerySpecification.HasValue || ApplyQuerySpecificationPropMatcher.Specified ? MatchResult.Fail : new MatchResult(true);
                    if (!matchResult2.Success)
                        return matchResult2;
                    matchResult1 = matchResult1.Combine(matchResult2);
                }
                else
                    matchResult1 = MatchResult.Fail;
                return matchResult1;
            }

            /// <summary>
            /// Each way the list can match seeds the optional-property step. A presence mismatch
            /// leaves the loop on its first pass, so nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;
                if (compound is TdsTptApplyStatement)
                {
                    TdsTptApplyStatement c = (TdsTptApplyStatement)compound;
                    foreach (IMatchResult r1 in ApplyToOperatorStatementsPropMatcher.MultiMatch(0, c.ApplyToOperatorStatements, sr, ctxt))
                    {
                        sr = r1;
                        IEnumerable<IMatchResult> rs;
                        if (c.ApplyQuerySpecification.HasValue && ApplyQuerySpecificationPropMatcher.Specified)
                        {
                            rs = ApplyQuerySpecificationPropMatcher.Matcher.MultiMatchCompound(c.ApplyQuerySpecification.Value, sr, ctxt);
                        }
                        else if (!c.ApplyQuerySpecification.HasValue && !ApplyQuerySpecificationPropMatcher.Specified)
                        {
                            rs = MatchResult.SingleElementSequence(sr);
                        }
                        else
                            break;
                        foreach (IMatchResult r2 in rs)
                        {
                            sr = r2;
                            yield return sr;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns L and Q the output is (TdsTptApplyStatement _:
            /// ((@`_.ApplyToOperatorStatements` :L)&amp;(@`_.ApplyQuerySpecification` :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptApplyStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ApplyToOperatorStatements` :");
                ApplyToOperatorStatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ApplyQuerySpecification` :");
                ApplyQuerySpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsTptApplyToOperatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for DmlExprSequence. Its Specified flag sets whether that property
            /// must be present.
            /// </summary>
            private OptionMatcher DmlExprSequencePropMatcher;
            private ChoiceMatcher OperatorSpecPropMatcher;

            /// <summary>
            /// Only stores the two property matchers; no matching happens at construction.
            /// </summary>
            public TdsTptApplyToOperatorMatcher(OptionMatcher DmlExprSequencePropMatcher, ChoiceMatcher OperatorSpecPropMatcher)
            {
                this.DmlExprSequencePropMatcher = DmlExprSequencePropMatcher;
                this.OperatorSpecPropMatcher = OperatorSpecPropMatcher;
            }
        }
    }
}
