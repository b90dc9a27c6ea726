/*
 * Matches AST nodes against a structural pattern, one matcher class per node type. Each matcher
 * checks the node's runtime type, then hands each property, in declaration order, to a sub-matcher
 * supplied through its constructor. Match returns a single result: it stops at the first failing
 * property and otherwise folds every property result into an initial success with Combine.
 * MultiMatchCompound instead enumerates every way the properties can match, passing the running
 * result from one property's sub-matcher into the next. Optional properties go through
 * OptionMatcher, which succeeds only when the property's presence agrees with whether the matcher
 * was specified. GenerateMatchinePattern writes the same structure back as pattern text, one
 * parenthesised clause per property joined by &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG
{
    abstract public partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdsTPumpFieldStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes two property clauses, StartPosition then DataType, joined by &amp;, each
            /// followed directly by whatever text its sub-matcher emits. With sub-patterns A and B
            /// the output is (TdsTPumpFieldStatement _: ((@`_.StartPosition` :A)&amp;(@`_.DataType`
            /// :B))), with no space between the colon and the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpFieldStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartPosition` :");
                this.StartPositionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpFiller node whose Filler property satisfies one required sub-matcher.
        /// </summary>
        public class TdsTPumpFillerMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for Filler. It is called through MatchCompound and
            /// MultiMatchCompound, so Filler is handled as a compound, not an atom.
            /// </summary>
            IMatcher FillerPropMatcher;

            public TdsTPumpFillerMatcher(IMatcher FillerPropMatcher)
            {
                this.FillerPropMatcher = FillerPropMatcher;
            }

            /// <summary>
            /// Any node of another type gives MatchResult.Fail. For a filler node it starts from a
            /// success and asks the sub-matcher about Filler. If that fails, the sub-result itself
            /// is returned, so the caller sees the sub-matcher's own failure rather than a generic
            /// one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpFiller)
                {
                    TdsTPumpFiller thisCompound = (TdsTPumpFiller)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.FillerPropMatcher.MatchCompound(thisCompound.Filler);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Yields one result for each way Filler can match, each built by the sub-matcher on
            /// top of currBs. A node of another type yields an empty sequence, which is how failure
            /// shows up in this form. The iterator is lazy, so nothing is matched until the caller
            /// enumerates it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpFiller)
                {
                    TdsTPumpFiller thisCompound = (TdsTPumpFiller)compound;
                    foreach (IMatchResult nextBs in this.FillerPropMatcher.MultiMatchCompound(thisCompound.Filler, ret, ctxt))
                    {
                        ret = nextBs;
                        yield return ret;
                    }
                }
            }

            /// <summary>
            /// With a sub-pattern P the output is (TdsTPumpFiller _: ((@`_.Filler` :P))). The
            /// single clause sits inside the same doubled parentheses that the multi-property
            /// matchers put around their &amp;-joined clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpFiller _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Filler` :");
                this.FillerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpLatency node on a required Seconds value, matched as an atom, and an
        /// optional NoTimerProcess value.
        /// </summary>
        public class TdsTPumpLatencyMatcher : BaseTypeMatcher
        {
            IMatcher SecondsPropMatcher;
            /// <summary>
            /// Optional-property matcher. Specified tells whether the pattern expects
            /// NoTimerProcess to be present, and Matcher tests the value when it is.
            /// </summary>
            OptionMatcher NoTimerProcessPropMatcher;

            public TdsTPumpLatencyMatcher(IMatcher SecondsPropMatcher, OptionMatcher NoTimerProcessPropMatcher)
            {
                this.SecondsPropMatcher = SecondsPropMatcher;
                this.NoTimerProcessPropMatcher = NoTimerProcessPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpLatency)
                {
                    TdsTPumpLatency thisCompound = (TdsTPumpLatency)compound;
                    ret = new MatchResult(true);
                    // Seconds is checked first. If it fails, the method returns at once without
                    // looking at NoTimerProcess.
                    IMatchResult temp = this.SecondsPropMatcher.MatchAtom(thisCompound.Seconds);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                    // Presence must agree with the pattern. A present value with a specified
                    // matcher runs the inner matcher on the unwrapped value. An absent value with
                    // an unspecified matcher counts as success. Either mismatch fails: for
                    // example, NoTimerProcess without a value but Specified true gives Fail.
                    if ((thisCompound.NoTimerProcess.HasValue) && this.NoTimerProcessPropMatcher.Specified)
                        temp = this.NoTimerProcessPropMatcher.Matcher.MatchAtom(thisCompound.NoTimerProcess.Value);
                    else if ( (!thisCompound.NoTimerProcess.HasValue) && !this.NoTimerProcessPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Nests the enumerations: for each way Seconds matches, the NoTimerProcess step runs
            /// against that result, and every result of that step is yielded. For example, two
            /// Seconds results, each followed by one NoTimerProcess result, yield two results in
            /// total.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpLatency)
                {
                    TdsTPumpLatency thisCompound = (TdsTPumpLatency)compound;
                    foreach (IMatchResult result1 in this.SecondsPropMatcher.MultiMatchAtom(thisCompound.Seconds, ret, ctxt))
                    {
                        ret = result1;
                        System.Collections.Generic.IEnumerable<IMatchResult> tempEnumerable;
                        // Same presence rule as in Match, but when both are absent the current
                        // result goes on unchanged. A mismatch ends the whole enumeration with
                        // yield break. The test depends only on the node and the matcher, so a
                        // mismatch is hit on the first Seconds result, before anything has been
                        // yielded.
                        if ((thisCompound.NoTimerProcess.HasValue) && this.NoTimerProcessPropMatcher.Specified)
                            tempEnumerable = this.NoTimerProcessPropMatcher.Matcher.MultiMatchAtom(thisCompound.NoTimerProcess.Value, ret, ctxt);
                        else if ((!thisCompound.NoTimerProcess.HasValue) && !this.NoTimerProcessPropMatcher.Specified)
                            tempEnumerable = MatchResult.SingleElementSequence(ret);
                        else
                            yield break;
                        foreach (IMatchResult result2 in tempEnumerable)
                        {
                            ret = result2;
                            yield return ret;
                        }
                    }
                }
            }

            /// <summary>
            /// The NoTimerProcess clause is written by the OptionMatcher's own
            /// GenerateMatchinePattern, so that method decides how an unspecified option appears in
            /// the text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpLatency _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Seconds` :");
                this.SecondsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NoTimerProcess` :");
                this.NoTimerProcessPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpLayout node on four properties in this order: optional Point, required
        /// Layoutname, then optional Macrocharset and Indicators.
        /// </summary>
        public class TdsTPumpLayoutMatcher : BaseTypeMatcher
        {
            OptionMatcher PointPropMatcher;
            IMatcher LayoutnamePropMatcher;
            /// <summary>
            /// Macrocharset and Indicators are matched with MatchCompound and MultiMatchCompound,
            /// while Point and Layoutname go through the atom methods.
            /// </summary>
            OptionMatcher MacrocharsetPropMatcher;
            OptionMatcher IndicatorsPropMatcher;

            public TdsTPumpLayoutMatcher(OptionMatcher PointPropMatcher, IMatcher LayoutnamePropMatcher, OptionMatcher MacrocharsetPropMatcher, OptionMatcher IndicatorsPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.LayoutnamePropMatcher = LayoutnamePropMatcher;
                this.MacrocharsetPropMatcher = MacrocharsetPropMatcher;
                this.IndicatorsPropMatcher = IndicatorsPropMatcher;
            }

            /// <summary>
            /// Checks the four properties in declaration order and returns the first failing
            /// sub-result. A failure on Point therefore stops matching before Layoutname is
            /// examined. Only when all four pass have all their results been folded into ret.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpLayout)
                {
                    TdsTPumpLayout thisCompound = (TdsTPumpLayout)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp;
                    // Point follows the optional-property rule: present and specified runs the
                    // inner matcher, absent and unspecified succeeds, and either mismatch fails.
                    if ((thisCompound.Point.HasValue) && this.PointPropMatcher.Specified)
                        temp = this.PointPropMatcher.Matcher.MatchAtom(thisCompound.Point.Value);
                    else if ( (!thisCompound.Point.HasValue) && !this.PointPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                    // Layoutname has no presence test. Once Point has passed, it is always handed
                    // to its sub-matcher.
                    temp = this.LayoutnamePropMatcher.MatchAtom(thisCompound.Layoutname);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                    if ((thisCompound.Macrocharset.HasValue) && this.MacrocharsetPropMatcher.Specified)
                        temp = this.MacrocharsetPropMatcher.Matcher.MatchCompound(thisCompound.Macrocharset.Value);
                    else if ( (!thisCompound.Macrocharset.HasValue) && !this.MacrocharsetPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                    if ((thisCompound.Indicators.HasValue) && this.IndicatorsPropMatcher.Specified)
                        temp = this.IndicatorsPropMatcher.Matcher.MatchCompound(thisCompound.Indicators.Value);
                    else if ( (!thisCompound.Indicators.HasValue) && !this.IndicatorsPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Four levels of nested enumeration, one per property. Each level receives the result
            /// produced by the level above, and every path through all four levels is yielded. A
            /// presence mismatch on any optional property ends the entire enumeration through yield
            /// break, not just the current branch.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpLayout)
                {
                    TdsTPumpLayout thisCompound = (TdsTPumpLayout)compound;
                    // tempEnumerable is reused for Point, Macrocharset and Indicators. A foreach
                    // keeps the sequence it started with, so assigning a new one inside the loop
                    // does not disturb the outer loop that is still enumerating the earlier
                    // sequence.
                    System.Collections.Generic.IEnumerable<IMatchResult> tempEnumerable;
                    if ((thisCompound.Point.HasValue) && this.PointPropMatcher.Specified)
                        tempEnumerable = this.PointPropMatcher.Matcher.MultiMatchAtom(thisCompound.Point.Value, ret, ctxt);
                    else if ((!thisCompound.Point.HasValue) && !this.PointPropMatcher.Specified)
                        tempEnumerable = MatchResult.SingleElementSequence(ret);
                    else
                        yield break;
                    foreach (IMatchResult result1 in tempEnumerable)
                    {
                        ret = result1;
                        foreach (IMatchResult result2 in this.LayoutnamePropMatcher.MultiMatchAtom(thisCompound.Layoutname, ret, ctxt))
                        {
                            ret = result2;
                            // Macrocharset is tested once per Layoutname result and against the
                            // running ret. Its sub-matcher therefore extends the result already
                            // built by Point and Layoutname.
                            if ((thisCompound.Macrocharset.HasValue) && this.MacrocharsetPropMatcher.Specified)
                                tempEnumerable = this.MacrocharsetPropMatcher.Matcher.MultiMatchCompound(thisCompound.Macrocharset.Value, ret, ctxt);
                            else if ((!thisCompound.Macrocharset.HasValue) && !this.MacrocharsetPropMatcher.Specified)
                                tempEnumerable = MatchResult.SingleElementSequence(ret);
                            else
                                yield break;
                            foreach (IMatchResult result3 in tempEnumerable)
                            {
                                ret = result3;
                                // Indicators is the innermost level. Each of its results completes
                                // all four properties and is yielded directly.
                                if ((thisCompound.Indicators.HasValue) && this.IndicatorsPropMatcher.Specified)
                                    tempEnumerable = this.IndicatorsPropMatcher.Matcher.MultiMatchCompound(thisCompound.Indicators.Value, ret, ctxt);
                                else if ((!thisCompound.Indicators.HasValue) && !this.IndicatorsPropMatcher.Specified)
                                    tempEnumerable = MatchResult.SingleElementSequence(ret);
                                else
                                    yield break;
                                foreach (IMatchResult result4 in tempEnumerable)
                                {
                                    ret = result4;
                                    yield return ret;
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpLayout _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Layoutname` :");
                this.LayoutnamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Macrocharset` :");
                this.MacrocharsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Indicators` :");
                this.IndicatorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpLogOff node through a single required property, LogOff, which is
        /// matched as a compound.
        /// </summary>
        public class TdsTPumpLogOffMatcher : BaseTypeMatcher
        {
            IMatcher LogOffPropMatcher;

            public TdsTPumpLogOffMatcher(IMatcher LogOffPropMatcher)
            {
                this.LogOffPropMatcher = LogOffPropMatcher;
            }

            /// <summary>
            /// The type check comes first. LogOff's sub-result is returned unchanged when it fails,
            /// otherwise it is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpLogOff)
                {
                    TdsTPumpLogOff thisCompound = (TdsTPumpLogOff)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.LogOffPropMatcher.MatchCompound(thisCompound.LogOff);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Yields each result the LogOff sub-matcher produces starting from currBs. A node of
            /// another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpLogOff)
                {
                    TdsTPumpLogOff thisCompound = (TdsTPumpLogOff)compound;
                    foreach (IMatchResult nextBs in this.LogOffPropMatcher.MultiMatchCompound(thisCompound.LogOff, ret, ctxt))
                    {
                        ret = nextBs;
                        yield return ret;
                    }
                }
            }

            /// <summary>
            /// A sub-pattern P gives (TdsTPumpLogOff _: ((@`_.LogOff` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpLogOff _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LogOff` :");
                this.LogOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpLogOn node whose LogOn property, matched as a compound, satisfies one
        /// required sub-matcher.
        /// </summary>
        public class TdsTPumpLogOnMatcher : BaseTypeMatcher
        {
            IMatcher LogOnPropMatcher;

            public TdsTPumpLogOnMatcher(IMatcher LogOnPropMatcher)
            {
                this.LogOnPropMatcher = LogOnPropMatcher;
            }

            /// <summary>
            /// Fail for a node of another type. A failing LogOn sub-result is passed back as is,
            /// and a passing one is combined into the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpLogOn)
                {
                    TdsTPumpLogOn thisCompound = (TdsTPumpLogOn)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.LogOnPropMatcher.MatchCompound(thisCompound.LogOn);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// One yielded result for each way LogOn matches on top of currBs. An empty sequence
            /// means the node type or LogOn did not match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpLogOn)
                {
                    TdsTPumpLogOn thisCompound = (TdsTPumpLogOn)compound;
                    foreach (IMatchResult nextBs in this.LogOnPropMatcher.MultiMatchCompound(thisCompound.LogOn, ret, ctxt))
                    {
                        ret = nextBs;
                        yield return ret;
                    }
                }
            }

            /// <summary>
            /// A sub-pattern P gives (TdsTPumpLogOn _: ((@`_.LogOn` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpLogOn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LogOn` :");
                this.LogOnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpLogTable node on its LogTable property, matched as a compound by one
        /// required sub-matcher.
        /// </summary>
        public class TdsTPumpLogTableMatcher : BaseTypeMatcher
        {
            IMatcher LogTablePropMatcher;

            public TdsTPumpLogTableMatcher(IMatcher LogTablePropMatcher)
            {
                this.LogTablePropMatcher = LogTablePropMatcher;
            }

            /// <summary>
            /// Returns Fail for other node types, the sub-matcher's own result when LogTable fails,
            /// and otherwise that result combined into a success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpLogTable)
                {
                    TdsTPumpLogTable thisCompound = (TdsTPumpLogTable)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.LogTablePropMatcher.MatchCompound(thisCompound.LogTable);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Forwards every result of the LogTable sub-matcher, each built from currBs. Other
            /// node types give an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpLogTable)
                {
                    TdsTPumpLogTable thisCompound = (TdsTPumpLogTable)compound;
                    foreach (IMatchResult nextBs in this.LogTablePropMatcher.MultiMatchCompound(thisCompound.LogTable, ret, ctxt))
                    {
                        ret = nextBs;
                        yield return ret;
                    }
                }
            }

            /// <summary>
            /// A sub-pattern P gives (TdsTPumpLogTable _: ((@`_.LogTable` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpLogTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LogTable` :");
                this.LogTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpMacroDB node on DBName. Unlike LogOn, LogOff and LogTable, DBName goes
        /// through MatchAtom and MultiMatchAtom, so it is tested as an atomic value.
        /// </summary>
        public class TdsTPumpMacroDBMatcher : BaseTypeMatcher
        {
            IMatcher DBNamePropMatcher;

            public TdsTPumpMacroDBMatcher(IMatcher DBNamePropMatcher)
            {
                this.DBNamePropMatcher = DBNamePropMatcher;
            }

            /// <summary>
            /// Fail for other node types. A failing DBName result is returned directly, and a
            /// passing one is combined into the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpMacroDB)
                {
                    TdsTPumpMacroDB thisCompound = (TdsTPumpMacroDB)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.DBNamePropMatcher.MatchAtom(thisCompound.DBName);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Yields every result of matching DBName as an atom on top of currBs, and nothing for
            /// a node of another type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpMacroDB)
                {
                    TdsTPumpMacroDB thisCompound = (TdsTPumpMacroDB)compound;
                    foreach (IMatchResult nextBs in this.DBNamePropMatcher.MultiMatchAtom(thisCompound.DBName, ret, ctxt))
                    {
                        ret = nextBs;
                        yield return ret;
                    }
                }
            }

            /// <summary>
            /// A sub-pattern P gives (TdsTPumpMacroDB _: ((@`_.DBName` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpMacroDB _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DBName` :");
                this.DBNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpNoAtomicUpsert node by its type alone. It has no property
        /// sub-matchers, so the constructor takes no arguments.
        /// </summary>
        public class TdsTPumpNoAtomicUpsertMatcher : BaseTypeMatcher
        {

            public TdsTPumpNoAtomicUpsertMatcher() { }

            /// <summary>
            /// Any node of this type gives a plain success, and any other node gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpNoAtomicUpsert)
                {
                    TdsTPumpNoAtomicUpsert thisCompound = (TdsTPumpNoAtomicUpsert)compound;
                    ret = new MatchResult(true);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Yields currBs exactly once for a node of this type and nothing otherwise, so the
            /// caller's running result passes through unchanged.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is TdsTPumpNoAtomicUpsert)
                {
                    TdsTPumpNoAtomicUpsert thisCompound = (TdsTPumpNoAtomicUpsert)compound;
                    yield return currBs;
                }
            }

            /// <summary>
            /// With no properties the pattern has no clause list; the output is just
            /// (TdsTPumpNoAtomicUpsert _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpNoAtomicUpsert _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher for TdsTPumpNoMonitor nodes. No properties are inspected.
        /// </summary>
        public class TdsTPumpNoMonitorMatcher : BaseTypeMatcher
        {

            public TdsTPumpNoMonitorMatcher() { }

            /// <summary>
            /// Success for a TdsTPumpNoMonitor node, Fail for anything else, with nothing combined
            /// in.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpNoMonitor)
                {
                    TdsTPumpNoMonitor thisCompound = (TdsTPumpNoMonitor)compound;
                    ret = new MatchResult(true);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Yields the incoming currBs once when the type matches. An empty sequence means the
            /// node has another type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is TdsTPumpNoMonitor)
                {
                    TdsTPumpNoMonitor thisCompound = (TdsTPumpNoMonitor)compound;
                    yield return currBs;
                }
            }

            /// <summary>
            /// Outputs only (TdsTPumpNoMonitor _), because there are no property clauses to add.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpNoMonitor _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdsTPumpNullIf node whose Condition property, matched as a compound, satisfies
        /// one required sub-matcher.
        /// </summary>
        public class TdsTPumpNullIfMatcher : BaseTypeMatcher
        {
            IMatcher ConditionPropMatcher;

            public TdsTPumpNullIfMatcher(IMatcher ConditionPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
            }

            /// <summary>
            /// Fail for other node types. If Condition fails, the sub-matcher's result is returned
            /// unchanged; otherwise it is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpNullIf)
                {
                    TdsTPumpNullIf thisCompound = (TdsTPumpNullIf)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.ConditionPropMatcher.MatchCompound(thisCompound.Condition);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }

            /// <summary>
            /// Yields each way Condition matches, starting from currBs. A node of another type
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is TdsTPumpNullIf)
                {
                    TdsTPumpNullIf thisCompound = (TdsTPumpNullIf)compound;
                    foreach (IMatchResult nextBs in this.ConditionPropMatcher.MultiMatchCompound(thisCompound.Condition, ret, ctxt))
                    {
                        ret = nextBs;
                        yield return ret;
                    }
                }
            }

            /// <summary>
            /// A sub-pattern P gives (TdsTPumpNullIf _: ((@`_.Condition` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpNullIf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdsTPumpPackMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for a pack's Statements property. Match hands it the whole
            /// Statements value through MatchAtom in one call, not one statement at a time.
            /// </summary>
            IMatcher StatementsPropMatcher;

            public TdsTPumpPackMatcher(IMatcher StatementsPropMatcher)
            {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }

            /// <summary>
            /// Same early-return shape as the other matchers: Fail for a node of another type, the
            /// sub-matcher's failing result returned as is, and otherwise a success combined with
            /// the Statements result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is TdsTPumpPack)
                {
                    TdsTPumpPack thisCompound = (TdsTPumpPack)compound;
                    ret = new MatchResult(true);
                    IMatchResult temp = this.StatementsPropMatcher.MatchAtom(thisCompound.Statements);
                    if (temp.Success == false)
                        return temp;
                    ret = ret.Combine(temp);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
        }
    }
}
