/*
 * Matches parsed script nodes against structural patterns, with one matcher class per node type,
 * and writes each matcher back out as pattern text. Each matcher gets sub-matchers for its node's
 * properties through its constructor. Match checks a single node and returns at the first property
 * that fails. MultiMatchCompound lazily lists every way the properties can match by passing a
 * running result down through nested loops. GenerateMatchinePattern appends a parenthesised,
 * &-joined text of the same property tests. Optional properties go through OptionMatcher, which
 * passes only when the value's presence agrees with whether a sub-pattern was specified; the
 * alternative property goes through ChoiceMatcher, which requires equal kinds.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsIndicDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields every combined result for a TdsIndicData node; any other node type
            /// yields nothing. Point, Set and OnOrOff are visited in that order, and each loop
            /// passes its current result to the next sub-matcher as the starting state, so the
            /// output is the cross product of the alternatives. Example: if Point yields 2 results
            /// and Set and OnOrOff each yield 1 for each of them, 2 results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currAs carries the accumulated result; each loop level overwrites it before
                // handing it down, so inner matchers build on whatever the outer levels chose.
                IMatchResult currAs = currBs;
                if (compound is TdsIndicData)
                {
                    TdsIndicData target = (TdsIndicData)compound;
                    IEnumerable<IMatchResult> res;
                    // Presence must agree with specification. A present value with a specified
                    // pattern runs the sub-matcher. Both absent passes currAs through unchanged as
                    // a one-element sequence. Any mismatch ends the enumeration with no results.
                    if (target.Point.HasValue && PointPropMatcher.Specified) res = PointPropMatcher.Matcher.MultiMatchAtom(target.Point.Value, currAs, ctxt); 
                    else if (!target.Point.HasValue && !PointPropMatcher.Specified) res = MatchResult.SingleElementSequence(currAs);
                    else yield break;
                    foreach(IMatchResult r in res)
                    {
                        // Each Point alternative becomes the starting state for the Set test
                        // below.
                        currAs = r;
                        IEnumerable<IMatchResult> res1;
                        // Same presence rule for Set; on a mismatch the break leaves the outer
                        // loop, and since nothing follows that loop the enumeration ends.
                        if (target.Set.HasValue && SetPropMatcher.Specified) res1 = SetPropMatcher.Matcher.MultiMatchAtom(target.Set.Value, currAs, ctxt); 
                        else if (!target.Set.HasValue && !SetPropMatcher.Specified) res1 = MatchResult.SingleElementSequence(currAs);
                        else break;
                        foreach(IMatchResult r1 in res1)
                        {
                            currAs = r1;
                            IEnumerable<IMatchResult> res2;
                            // Same rule for OnOrOff. Because it depends only on the node and the
                            // matcher, a mismatch is hit on the first pass, before anything has
                            // been yielded.
                            if (target.OnOrOff.HasValue && OnOrOffPropMatcher.Specified) res2 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(target.OnOrOff.Value, currAs, ctxt); 
                            else if (!target.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified) res2 = MatchResult.SingleElementSequence(currAs);
                            else yield break;
                            foreach(IMatchResult r2 in res2)
                            {
                                currAs = r2;
                                // Only the innermost loop yields, so a result appears only once
                                // all three properties have matched.
                                yield return currAs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends (TdsIndicData _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff` :O))),
            /// where P, S and O are the text the property matchers append; the properties appear in
            /// the same order MultiMatchCompound tests them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsIndicData _");
                builder.Append(": (");

                ///[Default test for TdsIndicData_Point]
                builder.Append("(");
                builder.Append("@`_.Point` :");
                // The property matcher writes its own pattern text between the path label and the
                // closing parenthesis.
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // & joins the property tests, mirroring that every property must match for the
                // node to match.
                builder.Append("&");

                ///[Default test for TdsIndicData_Set]
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                ///[Default test for TdsIndicData_OnOrOff]
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                // These two closers balance the ": (" opened after the type name and the outermost
                // "("; dropping either leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsKeywordOrNumber, whose single KeywordOrLiteral property holds one of two
        /// alternatives selected by Kind.
        /// </summary>
        public class TdsKeywordOrNumberMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher for the alternative property: its Kind fixes which alternative a node
            /// must hold, and its Matcher tests that alternative's value.
            /// </summary>
            private readonly ChoiceMatcher KeywordOrLiteralPropMatcher;

            public TdsKeywordOrNumberMatcher(ChoiceMatcher KeywordOrLiteralPropMatcher)
            {
                this.KeywordOrLiteralPropMatcher = KeywordOrLiteralPropMatcher;
            }

            /// <summary>
            /// Returns one of three things: an initial success combined with the property result;
            /// the property's own failing result if its test fails; or MatchResult.Fail for any
            /// other node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsKeywordOrNumber)
                {
                    IMatchResult res;
                    TdsKeywordOrNumber target = (TdsKeywordOrNumber)compound;
                    // Starting from a success means a node passes unless some property test fails.
                    result = new MatchResult(true);
                    // Kinds must agree before any value is tested. Kind 1 tests Value1 and Kind 2
                    // tests Value2; any other shared Kind, or kinds that differ, fails.
                    if (target.KeywordOrLiteral.Kind == KeywordOrLiteralPropMatcher.Kind) 
                    {
                        if (target.KeywordOrLiteral.Kind == 1) res = KeywordOrLiteralPropMatcher.Matcher.MatchAtom(target.KeywordOrLiteral.Value1);
                        else if (target.KeywordOrLiteral.Kind == 2) res = KeywordOrLiteralPropMatcher.Matcher.MatchAtom(target.KeywordOrLiteral.Value2);
                        else res = MatchResult.Fail;
                    }
                    else res = MatchResult.Fail;
                    // The failing sub-result is returned as it is rather than combined, so the
                    // caller receives the sub-matcher's own failure.
                    if (!res.Success) return res;
                    // Combine merges the passing sub-result into the running result that is
                    // returned at the end.
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Lists the matches of the chosen alternative, each built on currBs. Differing kinds,
            /// a Kind other than 1 or 2, or another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currAs = currBs;
                if (compound is TdsKeywordOrNumber)
                {
                    TdsKeywordOrNumber target = (TdsKeywordOrNumber)compound;
                    if (target.KeywordOrLiteral.Kind == KeywordOrLiteralPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> res;
                        if (target.KeywordOrLiteral.Kind == 1) res = KeywordOrLiteralPropMatcher.Matcher.MultiMatchAtom(target.KeywordOrLiteral.Value1, currAs, ctxt); 
                        else if (target.KeywordOrLiteral.Kind == 2) res = KeywordOrLiteralPropMatcher.Matcher.MultiMatchAtom(target.KeywordOrLiteral.Value2, currAs, ctxt); 
                        else yield break;
                        foreach(IMatchResult r in res)
                        {
                            currAs = r;
                            yield return currAs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsKeywordOrNumber _: ((@`_.KeywordOrLiteral` :C))), with C appended by the
            /// choice matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsKeywordOrNumber _");
                builder.Append(": (");

                ///[Default test for TdsKeywordOrNumber_KeywordOrLiteral]
                builder.Append("(");
                builder.Append("@`_.KeywordOrLiteral` :");
                KeywordOrLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsKeywordWithNumericValue nodes on their Integer property alone, with no
        /// optional or alternative handling.
        /// </summary>
        public class TdsKeywordWithNumericValueMatcher : BaseTypeMatcher
        {
            private readonly IMatcher IntegerPropMatcher;

            public TdsKeywordWithNumericValueMatcher(IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            /// <summary>
            /// Succeeds exactly when IntegerPropMatcher accepts the Integer value; the returned
            /// result is that property's result combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsKeywordWithNumericValue)
                {
                    IMatchResult res;
                    TdsKeywordWithNumericValue target = (TdsKeywordWithNumericValue)compound;
                    result = new MatchResult(true);
                    res = IntegerPropMatcher.MatchAtom(target.Integer);
                    if (!res.Success) return res;
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Passes each result of the Integer sub-matcher through unchanged. The number of
            /// results equals the number that sub-matcher yields, or zero for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currAs = currBs;
                if (compound is TdsKeywordWithNumericValue)
                {
                    TdsKeywordWithNumericValue target = (TdsKeywordWithNumericValue)compound;
                    IEnumerable<IMatchResult> res;
                    // Integer has no presence check, so its sub-matcher always runs for a node of
                    // this type.
                    res = IntegerPropMatcher.MultiMatchAtom(target.Integer, currAs, ctxt);
                    foreach(IMatchResult r in res)
                    {
                        currAs = r;
                        yield return currAs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsKeywordWithNumericValue _");
                builder.Append(": (");

                ///[Default test for TdsKeywordWithNumericValue_Integer]
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsLabel nodes on two optional properties, Point and then LabelName.
        /// </summary>
        public class TdsLabelMatcher : BaseTypeMatcher
        {
            private readonly OptionMatcher PointPropMatcher;
            private readonly OptionMatcher LabelNamePropMatcher;

            public TdsLabelMatcher(OptionMatcher PointPropMatcher, OptionMatcher LabelNamePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.LabelNamePropMatcher = LabelNamePropMatcher;
            }

            /// <summary>
            /// Tests Point and then LabelName under the presence rule: present and specified runs
            /// the sub-matcher, both absent passes, and a mismatch fails. Example: a label with no
            /// Point, checked against a matcher whose Point is specified, fails at the first step,
            /// and LabelName is never looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsLabel)
                {
                    IMatchResult res;
                    TdsLabel target = (TdsLabel)compound;
                    result = new MatchResult(true);
                    if (target.Point.HasValue && PointPropMatcher.Specified) res = PointPropMatcher.Matcher.MatchAtom(target.Point.Value); 
                    else if (!target.Point.HasValue && !PointPropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                    // LabelName is reached only when Point passed; its result is combined onto the
                    // Point result.
                    if (target.LabelName.HasValue && LabelNamePropMatcher.Specified) res = LabelNamePropMatcher.Matcher.MatchAtom(target.LabelName.Value); 
                    else if (!target.LabelName.HasValue && !LabelNamePropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Nested enumeration over the Point alternatives and then the LabelName alternatives,
            /// yielding only from the inner loop, so each output reflects one choice for both
            /// properties. A presence mismatch on either property yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currAs = currBs;
                if (compound is TdsLabel)
                {
                    TdsLabel target = (TdsLabel)compound;
                    IEnumerable<IMatchResult> res;
                    if (target.Point.HasValue && PointPropMatcher.Specified) res = PointPropMatcher.Matcher.MultiMatchAtom(target.Point.Value, currAs, ctxt); 
                    else if (!target.Point.HasValue && !PointPropMatcher.Specified) res = MatchResult.SingleElementSequence(currAs);
                    else yield break;
                    foreach(IMatchResult r in res)
                    {
                        currAs = r;
                        IEnumerable<IMatchResult> res1;
                        if (target.LabelName.HasValue && LabelNamePropMatcher.Specified) res1 = LabelNamePropMatcher.Matcher.MultiMatchAtom(target.LabelName.Value, currAs, ctxt); 
                        else if (!target.LabelName.HasValue && !LabelNamePropMatcher.Specified) res1 = MatchResult.SingleElementSequence(currAs);
                        else break;
                        foreach(IMatchResult r1 in res1)
                        {
                            currAs = r1;
                            yield return currAs;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits (TdsLabel _: ((@`_.Point` :P)&amp;(@`_.LabelName` :L))), with P and L supplied
            /// by the option matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLabel _");
                builder.Append(": (");

                ///[Default test for TdsLabel_Point]
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                ///[Default test for TdsLabel_LabelName]
                builder.Append("(");
                builder.Append("@`_.LabelName` :");
                LabelNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsLargeDataMode nodes on three optional properties, Point, Set and OnOrOff,
        /// tested in that order.
        /// </summary>
        public class TdsLargeDataModeMatcher : BaseTypeMatcher
        {
            private readonly OptionMatcher PointPropMatcher;
            private readonly OptionMatcher SetPropMatcher;
            private readonly OptionMatcher OnOrOffPropMatcher;

            public TdsLargeDataModeMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            /// <summary>
            /// Runs the three presence-checked property tests in sequence and returns at the first
            /// failure; the combined success is returned only when all three pass.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsLargeDataMode)
                {
                    IMatchResult res;
                    TdsLargeDataMode target = (TdsLargeDataMode)compound;
                    result = new MatchResult(true);
                    if (target.Point.HasValue && PointPropMatcher.Specified) res = PointPropMatcher.Matcher.MatchAtom(target.Point.Value); 
                    else if (!target.Point.HasValue && !PointPropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                    if (target.Set.HasValue && SetPropMatcher.Specified) res = SetPropMatcher.Matcher.MatchAtom(target.Set.Value); 
                    else if (!target.Set.HasValue && !SetPropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                    if (target.OnOrOff.HasValue && OnOrOffPropMatcher.Specified) res = OnOrOffPropMatcher.Matcher.MatchAtom(target.OnOrOff.Value); 
                    else if (!target.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Three nested loops pass currAs through Point, Set and OnOrOff, yielding one result
            /// per combination. A presence mismatch on any property ends the enumeration without
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currAs = currBs;
                if (compound is TdsLargeDataMode)
                {
                    TdsLargeDataMode target = (TdsLargeDataMode)compound;
                    IEnumerable<IMatchResult> res;
                    if (target.Point.HasValue && PointPropMatcher.Specified) res = PointPropMatcher.Matcher.MultiMatchAtom(target.Point.Value, currAs, ctxt); 
                    else if (!target.Point.HasValue && !PointPropMatcher.Specified) res = MatchResult.SingleElementSequence(currAs);
                    else yield break;
                    foreach(IMatchResult r in res)
                    {
                        currAs = r;
                        IEnumerable<IMatchResult> res1;
                        if (target.Set.HasValue && SetPropMatcher.Specified) res1 = SetPropMatcher.Matcher.MultiMatchAtom(target.Set.Value, currAs, ctxt); 
                        else if (!target.Set.HasValue && !SetPropMatcher.Specified) res1 = MatchResult.SingleElementSequence(currAs);
                        else break;
                        foreach(IMatchResult r1 in res1)
                        {
                            currAs = r1;
                            IEnumerable<IMatchResult> res2;
                            if (target.OnOrOff.HasValue && OnOrOffPropMatcher.Specified) res2 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(target.OnOrOff.Value, currAs, ctxt); 
                            else if (!target.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified) res2 = MatchResult.SingleElementSequence(currAs);
                            else yield break;
                            foreach(IMatchResult r2 in res2)
                            {
                                currAs = r2;
                                yield return currAs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits (TdsLargeDataMode _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff`
            /// :O))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLargeDataMode _");
                builder.Append(": (");

                ///[Default test for TdsLargeDataMode_Point]
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                ///[Default test for TdsLargeDataMode_Set]
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                ///[Default test for TdsLargeDataMode_OnOrOff]
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsLimit nodes on three properties: Equals, tested as an atomic value; MaxLimit,
        /// a nested node tested as a compound; and an optional MaxLimitOpc node.
        /// </summary>
        public class TdsLimitMatcher : BaseTypeMatcher
        {
            private readonly IMatcher EqualsPropMatcher;
            /// <summary>
            /// Used with MatchCompound and MultiMatchCompound because MaxLimit is itself a node
            /// rather than an atomic value.
            /// </summary>
            private readonly IMatcher MaxLimitPropMatcher;
            /// <summary>
            /// Optional-node matcher; its Specified flag must agree with whether MaxLimitOpc has a
            /// value.
            /// </summary>
            private readonly OptionMatcher MaxLimitOpcPropMatcher;

            public TdsLimitMatcher(IMatcher EqualsPropMatcher, IMatcher MaxLimitPropMatcher, OptionMatcher MaxLimitOpcPropMatcher)
            {
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.MaxLimitPropMatcher = MaxLimitPropMatcher;
                this.MaxLimitOpcPropMatcher = MaxLimitOpcPropMatcher;
            }

            /// <summary>
            /// Checks Equals, then MaxLimit, then MaxLimitOpc, returning the first failing
            /// sub-result; each passing sub-result is combined into the result in that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsLimit)
                {
                    IMatchResult res;
                    TdsLimit target = (TdsLimit)compound;
                    result = new MatchResult(true);
                    res = EqualsPropMatcher.MatchAtom(target.Equals);
                    if (!res.Success) return res;
                    result = result.Combine(res);
                    // MaxLimit is matched with no presence check, unlike MaxLimitOpc below.
                    res = MaxLimitPropMatcher.MatchCompound(target.MaxLimit);
                    if (!res.Success) return res;
                    result = result.Combine(res);
                    if (target.MaxLimitOpc.HasValue && MaxLimitOpcPropMatcher.Specified) res = MaxLimitOpcPropMatcher.Matcher.MatchCompound(target.MaxLimitOpc.Value); 
                    else if (!target.MaxLimitOpc.HasValue && !MaxLimitOpcPropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Equals alternatives drive the outer loop and MaxLimit the middle one, each receiving
            /// the result chosen so far; MaxLimitOpc applies the presence rule in the innermost
            /// loop. Example: 2 Equals results, times 1 MaxLimit result each, times 1 MaxLimitOpc
            /// result each, gives 2 yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currAs = currBs;
                if (compound is TdsLimit)
                {
                    TdsLimit target = (TdsLimit)compound;
                    foreach(IMatchResult r in EqualsPropMatcher.MultiMatchAtom(target.Equals, currAs, ctxt))
                    {
                        currAs = r;
                        foreach(IMatchResult r1 in MaxLimitPropMatcher.MultiMatchCompound(target.MaxLimit, currAs, ctxt))
                        {
                            currAs = r1;
                            IEnumerable<IMatchResult> res;
                            // A presence mismatch here ends the whole enumeration with yield
                            // break, before any result is yielded.
                            if (target.MaxLimitOpc.HasValue && MaxLimitOpcPropMatcher.Specified) res = MaxLimitOpcPropMatcher.Matcher.MultiMatchCompound(target.MaxLimitOpc.Value, currAs, ctxt); 
                            else if (!target.MaxLimitOpc.HasValue && !MaxLimitOpcPropMatcher.Specified) res = MatchResult.SingleElementSequence(currAs);
                            else yield break;
                            foreach(IMatchResult r2 in res)
                            {
                                currAs = r2;
                                yield return currAs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits (TdsLimit _: ((@`_.Equals` :E)&amp;(@`_.MaxLimit` :M)&amp;(@`_.MaxLimitOpc`
            /// :O))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLimit _");
                builder.Append(": (");

                ///[Default test for TdsLimit_Equals]
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                ///[Default test for TdsLimit_MaxLimit]
                builder.Append("(");
                builder.Append("@`_.MaxLimit` :");
                MaxLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                ///[Default test for TdsLimit_MaxLimitOpc]
                builder.Append("(");
                builder.Append("@`_.MaxLimitOpc` :");
                MaxLimitOpcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsLiteralPunctuatorSequence by handing its LiteralPunctuator list to a
        /// sequence matcher over TdsLiteral elements.
        /// </summary>
        public class TdsLiteralPunctuatorSequenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher called with an integer first argument, always 0 in this class,
            /// followed by the element list.
            /// </summary>
            private readonly ISeqMatcher<TdsLiteral> LiteralPunctuatorPropMatcher;

            public TdsLiteralPunctuatorSequenceMatcher(ISeqMatcher<TdsLiteral> LiteralPunctuatorPropMatcher)
            {
                this.LiteralPunctuatorPropMatcher = LiteralPunctuatorPropMatcher;
            }

            /// <summary>
            /// Success depends only on the sequence matcher's verdict for the whole
            /// LiteralPunctuator list; other node types fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsLiteralPunctuatorSequence)
                {
                    IMatchResult res;
                    TdsLiteralPunctuatorSequence target = (TdsLiteralPunctuatorSequence)compound;
                    result = new MatchResult(true);
                    res = LiteralPunctuatorPropMatcher.Match(0, target.LiteralPunctuator);
                    if (!res.Success) return res;
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }

            /// <summary>
            /// Forwards each result of the sequence matcher's MultiMatch unchanged, with currBs as
            /// the starting state; the sequence matcher decides how many alternatives there are.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currAs = currBs;
                if (compound is TdsLiteralPunctuatorSequence)
                {
                    TdsLiteralPunctuatorSequence target = (TdsLiteralPunctuatorSequence)compound;
                    IEnumerable<IMatchResult> res;
                    res = LiteralPunctuatorPropMatcher.MultiMatch(0, target.LiteralPunctuator, currAs, ctxt);
                    foreach(IMatchResult r in res)
                    {
                        currAs = r;
                        yield return currAs;
                    }
                }
            }

            /// <summary>
            /// Emits (TdsLiteralPunctuatorSequence _: ((@`_.LiteralPunctuator` :L))), where L is
            /// written by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLiteralPunctuatorSequence _");
                builder.Append(": (");

                ///[Default test for TdsLiteralPunctuatorSequence_LiteralPunctuator]
                builder.Append("(");
                builder.Append("@`_.LiteralPunctuator` :");
                LiteralPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsLogdataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for the Point property; Specified must agree with whether the node
            /// has a Point.
            /// </summary>
            private readonly OptionMatcher PointPropMatcher;

            public TdsLogdataMatcher(OptionMatcher PointPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
            }

            /// <summary>
            /// Matches a TdsLogdata on its optional Point alone. A present Point is tested against
            /// a specified matcher, an absent Point with an unspecified matcher passes, and either
            /// mismatch fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsLogdata)
                {
                    IMatchResult res;
                    TdsLogdata target = (TdsLogdata)compound;
                    result = new MatchResult(true);
                    if (target.Point.HasValue && PointPropMatcher.Specified) res = PointPropMatcher.Matcher.MatchAtom(target.Point.Value); 
                    else if (!target.Point.HasValue && !PointPropMatcher.Specified) res = new MatchResult(true);
                    else res = MatchResult.Fail;
                    if (!res.Success) return res;
                    result = result.Combine(res);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }
        }
    }
}
