/*
 * Matches T12Data script AST nodes of the TdsFL* family (log, notify, fload unit, OS and queue
 * nodes) against patterns built from one sub-matcher per node property. Match gives a single
 * result: it tests the node type, runs the property matchers in declaration order, returns the
 * first failing sub-result unchanged, and otherwise folds the successes into one MatchResult with
 * Combine. MultiMatchCompound is a lazy generator that threads a binding result (currB) through
 * nested loops. For every binding the first property matcher yields, the next property matcher
 * starts from that binding, so the output is every consistent combination and matching can
 * backtrack. Optional properties need value presence and the matcher's Specified flag to agree,
 * and choice properties need equal Kind values. GenerateMatchinePattern writes the same structure
 * as pattern text, joining property clauses with "&".
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

#pragma warning disable format
namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        // TdsFLLogData
        public partial class TdsFLLogDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one extended binding for each way PointPropMatcher matches Point, starting
            /// from currBs; a compound that is not a TdsFLLogData yields nothing, because the
            /// method then ends without reaching a yield.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currB holds the binding handed to the next matcher; it starts as the caller's
                // binding and is replaced by each result as the results are enumerated.
                IMatchResult currB = currBs;

                if (compound is TdsFLLogData)
                {
                    TdsFLLogData x = ((TdsFLLogData)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchPointEnum;
                    // Optional-property rule: if the value is present and a matcher is specified,
                    // the inner matcher decides; if both are absent, the binding passes through;
                    // any mismatch gives zero results. Example: Point has a value but Specified is
                    // false, so the else branch runs and the enumeration ends empty.
                    if (x.Point.HasValue && PointPropMatcher.Specified)
                    {
                        matchPointEnum = PointPropMatcher.Matcher.MultiMatchAtom(x.Point.Value, currB, ctxt);
                    }
                    else if (!x.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        // Wrapping the unchanged binding in a one-element sequence lets the loop
                        // below yield it exactly once, the same as a successful match that binds
                        // nothing.
                        matchPointEnum = MatchResult.SingleElementSequence(currB);
                    }
                    else
                    {
                        yield break;
                    }
                    // Results come lazily from the sub-matcher, so a caller that stops after the
                    // first binding never forces the remaining alternatives.
                    foreach (IMatchResult currM in matchPointEnum)
                    {
                        currB = currM;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsFLLogData _: ((@`_.Point` :" followed by the Point sub-pattern and
            /// ")))"; the three closing parens balance the type clause, the property group and the
            /// single property clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLLogData _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLLogMech
        public class TdsFLLogMechMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Pairs a Specified flag with an inner Matcher so that a nullable Point can be
            /// required to be either present or absent.
            /// </summary>
            OptionMatcher PointPropMatcher;
            public TdsFLLogMechMatcher(OptionMatcher PointPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
            }

            /// <summary>
            /// Single-result match: the type test comes first, so a compound of any other type
            /// fails before any property is read.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLLogMech)
                {
                    var x = (TdsFLLogMech)compound;

                    // Starts from a successful result, so a node whose optional Point is absent on
                    // both sides still succeeds with nothing combined in.
                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // Same presence rule as the multi-match path: a present Point is matched as an
                    // atom, both absent succeed, and a presence mismatch fails at once.
                    if (x.Point.HasValue && PointPropMatcher.Specified)
                    {
                        subResult = PointPropMatcher.Matcher.MatchAtom(x.Point.Value);
                    }
                    else if (!x.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // A failing sub-result is returned as is rather than combined, so the caller
                    // receives the sub-matcher's own failure result.
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    // Combine merges the sub-result into the accumulated result; the merged value
                    // is kept because the result is reassigned here.
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Multi-match twin of Match above: the same presence rule decides between delegating,
            /// passing currBs through once, or yielding nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLLogMech)
                {
                    TdsFLLogMech x = ((TdsFLLogMech)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchPointEnum;
                    if (x.Point.HasValue && PointPropMatcher.Specified)
                    {
                        matchPointEnum = PointPropMatcher.Matcher.MultiMatchAtom(x.Point.Value, currB, ctxt);
                    }
                    else if (!x.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        matchPointEnum = MatchResult.SingleElementSequence(currB);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult currM in matchPointEnum)
                    {
                        currB = currM;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// Pattern text has the same shape as the TdsFLLogData matcher, with only the type name
            /// changed.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLLogMech _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLLogOffOrQuit
        public class TdsFLLogOffOrQuitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain IMatcher with no option wrapper, because this property is matched directly
            /// with no presence check.
            /// </summary>
            IMatcher LogOrQuitKeywordPropMatcher;
            public TdsFLLogOffOrQuitMatcher(IMatcher LogOrQuitKeywordPropMatcher)
            {
                this.LogOrQuitKeywordPropMatcher = LogOrQuitKeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLLogOffOrQuit)
                {
                    var x = (TdsFLLogOffOrQuit)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // The keyword is matched as an atom; a failure here ends the match with that
                    // sub-result.
                    subResult = LogOrQuitKeywordPropMatcher.MatchAtom(x.LogOrQuitKeyword);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields whatever bindings the keyword matcher produces from currBs, unchanged apart
            /// from replacing currB; zero keyword matches mean zero results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLLogOffOrQuit)
                {
                    TdsFLLogOffOrQuit x = ((TdsFLLogOffOrQuit)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchLogOrQuitKeywordEnum;
                    matchLogOrQuitKeywordEnum = LogOrQuitKeywordPropMatcher.MultiMatchAtom(x.LogOrQuitKeyword, currB, ctxt);
                    foreach (IMatchResult currM in matchLogOrQuitKeywordEnum)
                    {
                        currB = currM;
                        yield return currB;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLLogOffOrQuit _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.LogOrQuitKeyword` :"); LogOrQuitKeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLLogOn
        public class TdsFLLogOnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the nested LogOn node; it is called through MatchCompound and
            /// MultiMatchCompound, so the check recurses into that node's own type matcher.
            /// </summary>
            IMatcher LogOnPropMatcher;
            public TdsFLLogOnMatcher(IMatcher LogOnPropMatcher)
            {
                this.LogOnPropMatcher = LogOnPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLLogOn)
                {
                    var x = (TdsFLLogOn)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // LogOn is a compound, so its sub-match tests the nested node's type and
                    // properties rather than an atomic value.
                    subResult = LogOnPropMatcher.MatchCompound(x.LogOn);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLLogOn)
                {
                    TdsFLLogOn x = ((TdsFLLogOn)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchLogOnEnum;
                    // Bindings found inside the nested LogOn node flow out unchanged, so the names
                    // bound deeper in the tree reach this caller.
                    matchLogOnEnum = LogOnPropMatcher.MultiMatchCompound(x.LogOn, currB, ctxt);
                    foreach (IMatchResult currM in matchLogOnEnum)
                    {
                        currB = currM;
                        yield return currB;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLLogOn _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.LogOn` :"); LogOnPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLMsg
        public class TdsFLMsgMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for ExitKeyword; it is evaluated before ValuePropMatcher in both match
            /// paths.
            /// </summary>
            IMatcher ExitKeywordPropMatcher;
            /// <summary>
            /// Matcher for Value; it only runs after ExitKeyword has matched, and in the
            /// multi-match path it starts from the binding ExitKeyword produced.
            /// </summary>
            IMatcher ValuePropMatcher;
            public TdsFLMsgMatcher(IMatcher ExitKeywordPropMatcher, IMatcher ValuePropMatcher)
            {
                this.ExitKeywordPropMatcher = ExitKeywordPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLMsg)
                {
                    var x = (TdsFLMsg)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // ExitKeyword is checked first; if it fails, Value is never evaluated and the
                    // ExitKeyword failure is returned.
                    subResult = ExitKeywordPropMatcher.MatchAtom(x.ExitKeyword);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    // Value is matched only after ExitKeyword succeeded, and its result is
                    // combined into the accumulated result.
                    subResult = ValuePropMatcher.MatchAtom(x.Value);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLMsg)
                {
                    TdsFLMsg x = ((TdsFLMsg)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchExitKeywordEnum;
                    // Outer loop over ExitKeyword bindings; the nesting below makes the output a
                    // filtered cross product of the two property matchers.
                    matchExitKeywordEnum = ExitKeywordPropMatcher.MultiMatchAtom(x.ExitKeyword, currB, ctxt);
                    foreach (IMatchResult currM in matchExitKeywordEnum)
                    {
                        // currB must be replaced before the inner loop so that Value matching sees
                        // the names ExitKeyword just bound. Without this, bindings that conflict
                        // between the two properties could both be accepted.
                        currB = currM;

                        System.Collections.Generic.IEnumerable<IMatchResult> matchValueEnum;
                        matchValueEnum = ValuePropMatcher.MultiMatchAtom(x.Value, currB, ctxt);
                        // Example: ExitKeyword yields 2 bindings; Value yields 1 result from the
                        // first and 0 from the second, so exactly 1 combined binding is yielded.
                        foreach (IMatchResult currValueM in matchValueEnum)
                        {
                            currB = currValueM;
                            yield return currB;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLMsg _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.ExitKeyword` :"); ExitKeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                // "&" joins the two property clauses into a conjunction, matching the requirement
                // that both properties match.
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLNotify
        public class TdsFLNotifyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher: its Kind selects which alternative of the Mode union is expected,
            /// and its Matcher is applied to that alternative's value.
            /// </summary>
            ChoiceMatcher ModePropMatcher;
            public TdsFLNotifyMatcher(ChoiceMatcher ModePropMatcher)
            {
                this.ModePropMatcher = ModePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLNotify)
                {
                    var x = (TdsFLNotify)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // The node's Mode.Kind must equal the matcher's Kind; otherwise the sub-result
                    // is Fail and no value is inspected.
                    if (x.Mode.Kind == ModePropMatcher.Kind)
                    {
                        switch (x.Mode.Kind)
                        {
                            // Kind 1 carries an atomic Value1 and is matched with MatchAtom; kind
                            // 2 carries a compound Value2 and is matched with MatchCompound.
                            case 1:
                                subResult = ModePropMatcher.Matcher.MatchAtom(x.Mode.Value1);
                                break;
                            case 2:
                                subResult = ModePropMatcher.Matcher.MatchCompound(x.Mode.Value2);
                                break;
                            // Kinds other than 1 and 2 fail even when both sides agree on them.
                            default:
                                subResult = MatchResult.Fail;
                                break;
                        }
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLNotify)
                {
                    TdsFLNotify x = ((TdsFLNotify)compound);

                    // A Kind mismatch ends the enumeration before any alternative is matched,
                    // giving zero bindings.
                    if (x.Mode.Kind != ModePropMatcher.Kind)
                    {
                        yield break;
                    }
                    else
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> matchModeEnum;
                        // The alternative chosen here decides whether the atom or the compound
                        // multi-match is used. Both paths start from currBs.
                        switch (x.Mode.Kind)
                        {
                            case 1:
                                matchModeEnum = ModePropMatcher.Matcher.MultiMatchAtom(x.Mode.Value1, currB, ctxt);
                                break;
                            case 2:
                                matchModeEnum = ModePropMatcher.Matcher.MultiMatchCompound(x.Mode.Value2, currB, ctxt);
                                break;
                            default:
                                // An unknown Kind yields nothing, the same as the Fail result the
                                // single-match path gives.
                                yield break;
                        }
                        foreach (IMatchResult currM in matchModeEnum)
                        {
                            currB = currM;
                            yield return currB;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLNotify _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.Mode` :"); ModePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLNotifyHighOrMedium
        public class TdsFLNotifyHighOrMediumMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Atomic keyword matcher; it is evaluated before the choice property.
            /// </summary>
            IMatcher HighOrMediumKeywordPropMatcher;
            /// <summary>
            /// Choice over ExitOrMsg; both of its alternatives are compounds, so both kinds use
            /// MatchCompound or MultiMatchCompound.
            /// </summary>
            ChoiceMatcher ExitOrMsgPropMatcher;
            public TdsFLNotifyHighOrMediumMatcher(IMatcher HighOrMediumKeywordPropMatcher, ChoiceMatcher ExitOrMsgPropMatcher)
            {
                this.HighOrMediumKeywordPropMatcher = HighOrMediumKeywordPropMatcher;
                this.ExitOrMsgPropMatcher = ExitOrMsgPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLNotifyHighOrMedium)
                {
                    var x = (TdsFLNotifyHighOrMedium)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // The keyword is checked first, and a failure returns before the ExitOrMsg
                    // choice is looked at.
                    subResult = HighOrMediumKeywordPropMatcher.MatchAtom(x.HighOrMediumKeyword);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    // The choice branch runs only when the kinds agree; kind 1 uses Value1 and
                    // kind 2 uses Value2, and any other kind fails.
                    if (x.ExitOrMsg.Kind == ExitOrMsgPropMatcher.Kind)
                    {
                        switch (x.ExitOrMsg.Kind)
                        {
                            case 1:
                                subResult = ExitOrMsgPropMatcher.Matcher.MatchCompound(x.ExitOrMsg.Value1);
                                break;
                            case 2:
                                subResult = ExitOrMsgPropMatcher.Matcher.MatchCompound(x.ExitOrMsg.Value2);
                                break;
                            default:
                                subResult = MatchResult.Fail;
                                break;
                        }
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLNotifyHighOrMedium)
                {
                    TdsFLNotifyHighOrMedium x = ((TdsFLNotifyHighOrMedium)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchHighOrMediumKeywordEnum;
                    matchHighOrMediumKeywordEnum = HighOrMediumKeywordPropMatcher.MultiMatchAtom(x.HighOrMediumKeyword, currB, ctxt);
                    // Outer loop over keyword bindings; the ExitOrMsg alternative is matched from
                    // each binding that the keyword matcher produces.
                    foreach (IMatchResult currM in matchHighOrMediumKeywordEnum)
                    {
                        currB = currM;

                        System.Collections.Generic.IEnumerable<IMatchResult> matchExitOrMsgEnum;
                        // The Kind check does not depend on currB, so a mismatch found on the
                        // first keyword binding ends the whole enumeration with zero results. If
                        // the keyword yields no bindings, the check never runs.
                        if (x.ExitOrMsg.Kind == ExitOrMsgPropMatcher.Kind)
                        {
                            switch (x.ExitOrMsg.Kind)
                            {
                                case 1:
                                    matchExitOrMsgEnum = ExitOrMsgPropMatcher.Matcher.MultiMatchCompound(x.ExitOrMsg.Value1, currB, ctxt);
                                    break;
                                case 2:
                                    matchExitOrMsgEnum = ExitOrMsgPropMatcher.Matcher.MultiMatchCompound(x.ExitOrMsg.Value2, currB, ctxt);
                                    break;
                                default:
                                    // An unsupported Kind stops the generator entirely, not just
                                    // this iteration, because yield break ends the method.
                                    yield break;
                            }
                        }
                        else
                        {
                            yield break;
                        }
                        // Inner loop: bindings from the chosen alternative are yielded as they
                        // arrive, already carrying the keyword's bindings.
                        foreach (IMatchResult currExitOrMsgM in matchExitOrMsgEnum)
                        {
                            currB = currExitOrMsgM;
                            yield return currB;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLNotifyHighOrMedium _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.HighOrMediumKeyword` :"); HighOrMediumKeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("("); builder.Append("@`_.ExitOrMsg` :"); ExitOrMsgPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLNotifyLow
        public class TdsFLNotifyLowMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice over the ExitOrMsgOrQueque union. As with ExitOrMsg, both supported
            /// alternatives are compounds.
            /// </summary>
            ChoiceMatcher ExitOrMsgOrQuequePropMatcher;
            public TdsFLNotifyLowMatcher(ChoiceMatcher ExitOrMsgOrQuequePropMatcher)
            {
                this.ExitOrMsgOrQuequePropMatcher = ExitOrMsgOrQuequePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLNotifyLow)
                {
                    var x = (TdsFLNotifyLow)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // The kinds must agree before either alternative is matched; a mismatch fails
                    // with no sub-match.
                    if (x.ExitOrMsgOrQueque.Kind == ExitOrMsgOrQuequePropMatcher.Kind)
                    {
                        switch (x.ExitOrMsgOrQueque.Kind)
                        {
                            case 1:
                                subResult = ExitOrMsgOrQuequePropMatcher.Matcher.MatchCompound(x.ExitOrMsgOrQueque.Value1);
                                break;
                            case 2:
                                subResult = ExitOrMsgOrQuequePropMatcher.Matcher.MatchCompound(x.ExitOrMsgOrQueque.Value2);
                                break;
                            // Kinds other than 1 and 2 fail even when they are equal on both
                            // sides.
                            default:
                                subResult = MatchResult.Fail;
                                break;
                        }
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLNotifyLow)
                {
                    TdsFLNotifyLow x = ((TdsFLNotifyLow)compound);

                    // Checked before any matching, so a Kind mismatch produces zero bindings
                    // without calling the inner matcher.
                    if (x.ExitOrMsgOrQueque.Kind != ExitOrMsgOrQuequePropMatcher.Kind)
                    {
                        yield break;
                    }
                    else
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> matchExitOrMsgOrQuequeEnum;
                        switch (x.ExitOrMsgOrQueque.Kind)
                        {
                            case 1:
                                matchExitOrMsgOrQuequeEnum = ExitOrMsgOrQuequePropMatcher.Matcher.MultiMatchCompound(x.ExitOrMsgOrQueque.Value1, currB, ctxt);
                                break;
                            case 2:
                                matchExitOrMsgOrQuequeEnum = ExitOrMsgOrQuequePropMatcher.Matcher.MultiMatchCompound(x.ExitOrMsgOrQueque.Value2, currB, ctxt);
                                break;
                            default:
                                // An unknown Kind yields nothing, in line with the Fail result of
                                // Match.
                                yield break;
                        }
                        foreach (IMatchResult currM in matchExitOrMsgOrQuequeEnum)
                        {
                            currB = currM;
                            yield return currB;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLNotifyLow _");
                builder.Append(": (");
                builder.Append("("); builder.Append("@`_.ExitOrMsgOrQueque` :"); ExitOrMsgOrQuequePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFloadUnit
        public class TdsFloadUnitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the Stats list; it is given a start index and the list, not
            /// single elements.
            /// </summary>
            ISeqMatcher<IScriptStat> StatsPropMatcher;
            public TdsFloadUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFloadUnit)
                {
                    var x = (TdsFloadUnit)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // Matches the Stats sequence starting at position 0. The whole list is handed
                    // over, and the sequence matcher decides how much of it must match.
                    subResult = StatsPropMatcher.Match(0, x.Stats);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFloadUnit)
                {
                    TdsFloadUnit x = ((TdsFloadUnit)compound);

                    System.Collections.Generic.IEnumerable<IMatchResult> matchStatsEnum;
                    // Multi-match over the statement sequence, starting at index 0 and from
                    // currBs; each way the sequence matches becomes one yielded binding.
                    matchStatsEnum = StatsPropMatcher.MultiMatch(0, x.Stats, currB, ctxt);
                    foreach (IMatchResult currM in matchStatsEnum)
                    {
                        currB = currM;
                        yield return currB;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFloadUnit _");
                builder.Append(": (");
                // The Stats clause embeds the sequence matcher's own pattern text inside the usual
                // property wrapper.
                builder.Append("("); builder.Append("@`_.Stats` :"); StatsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        // TdsFLOs
        public class TdsFLOsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// No property matchers: a TdsFLOs node matches on its type alone.
            /// </summary>
            public TdsFLOsMatcher()
            {
            }

            /// <summary>
            /// Succeeds for any TdsFLOs, since there are no properties to compare; any other
            /// compound fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLOs)
                {
                    var x = (TdsFLOs)compound;

                    var resultado = new MatchResult(true);

                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields the incoming binding unchanged exactly once for a TdsFLOs node, and nothing
            /// for any other compound.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;

                if (compound is TdsFLOs)
                {
                    TdsFLOs x = ((TdsFLOs)compound);
                    yield return currB;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Pattern is only "(TdsFLOs _)", without the ": (...)" property group the other
            /// matchers write, because there are no properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLOs _");
                builder.Append(")");
            }
        }
        // TdsFLQueue
        public partial class TdsFLQueueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the nullable Value; a present Value is matched as a compound, not
            /// an atom.
            /// </summary>
            OptionMatcher ValuePropMatcher;
            public TdsFLQueueMatcher(OptionMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Single-result match: the node type must be TdsFLQueue, and then the optional Value
            /// must agree with the matcher's Specified flag.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsFLQueue)
                {
                    var x = (TdsFLQueue)compound;

                    var resultado = new MatchResult(true);

                    IMatchResult subResult;
                    // Present value and specified matcher: the nested compound is matched through
                    // MatchCompound, which recurses into that node's own type matcher.
                    if (x.Value.HasValue && ValuePropMatcher.Specified)
                    {
                        subResult = ValuePropMatcher.Matcher.MatchCompound(x.Value.Value);
                    }
                    else if (!x.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        // Both absent counts as success with nothing to combine. Example: a queue
                        // node with no Value, matched against an unspecified option, returns a
                        // successful result.
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        // Presence mismatch fails at once. Example: Value is present but the
                        // pattern left it unspecified, so the match returns Fail.
                        return MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    resultado = resultado.Combine(subResult);
                    return resultado;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
