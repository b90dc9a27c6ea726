/*
 * Matches script AST nodes against pattern matchers and prints those matchers back as pattern
 * text. Each nested class handles one node kind. It tests the compound's runtime type and then
 * hands that node's single property to a child matcher supplied from outside. Match gives one
 * pass/fail result. MultiMatchCompound lazily yields every alternative result the child produces,
 * each extending the result passed in as currBs. GenerateMatchinePattern writes a parenthesised
 * pattern that names the node type and nests the child matcher's own pattern under the property
 * name.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsTPumpPackMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result per way the Statements property can match, each built on currBs; a
            /// compound of any other type produces an empty sequence rather than a failure result.
            /// Being an iterator, nothing here runs, not even the type test, until the caller
            /// starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming result seeds the child match, so the child only ever sees what the
                // caller has already gathered.
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpPack)
                {
                    var typedCompound = ((TdsTPumpPack)compound);
                    // The MultiMatchAtom argument is evaluated once before the loop starts, so
                    // reassigning combinedResult inside the body never changes what the child
                    // received. Each yielded value is the child's own extension of currBs, not a
                    // chain through earlier alternatives. If the child yields nothing, this method
                    // yields nothing.
                    foreach (var StatementsProp in StatementsPropMatcher.MultiMatchAtom(typedCompound.Statements, combinedResult, ctxt))
                    {
                        combinedResult = StatementsProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With a child pattern X this writes "(TdsTPumpPack _: ((@`_.Statements` :X)))". The
            /// three closing parentheses balance the outer group, the ": (" group and the property
            /// group, so a child that leaves its own output unbalanced breaks the whole string.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpPack _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for a node kind with no property checks: success depends on the runtime type
        /// alone and adds nothing to the result.
        /// </summary>
        public class TdsTPumpPackMaximumMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns a fresh success with nothing combined into it, or MatchResult.Fail for any
            /// other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpPackMaximum)
                {
                    var typedCompound = ((TdsTPumpPackMaximum)compound);
                    matchResult = new MatchResult(true);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            /// <summary>
            /// For a matching type, yields currBs unchanged exactly once, so the caller's gathered
            /// result passes straight through. For any other type it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpPackMaximum)
                {
                    var typedCompound = ((TdsTPumpPackMaximum)compound);
                    yield return combinedResult;
                }
                else yield break;
            }

            /// <summary>
            /// Writes exactly "(TdsTPumpPackMaximum _)", with no property clause because nothing
            /// inside the node is checked.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpPackMaximum _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type test plus one child matcher applied to the StatementRate property. The later
        /// single-property classes share this exact shape and differ only in node type and
        /// property.
        /// </summary>
        public class TdsTPumpRateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set only by the constructor and used by all three methods, so a null passed in fails
            /// at first use rather than at construction.
            /// </summary>
            IMatcher StatementRatePropMatcher;
            public TdsTPumpRateMatcher(IMatcher StatementRatePropMatcher)
            {
                this.StatementRatePropMatcher = StatementRatePropMatcher;
            }

            /// <summary>
            /// Fails with MatchResult.Fail on a wrong type. When the property fails, the child's
            /// own failing result is returned instead of Fail, so callers see whatever the child
            /// reported.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpRate)
                {
                    var typedCompound = ((TdsTPumpRate)compound);
                    // Starts from a fresh success, so the final result holds only what this node's
                    // property contributed, combined onto it.
                    matchResult = new MatchResult(true);
                    IMatchResult StatementRatePropMatchResult = StatementRatePropMatcher.MatchAtom(typedCompound.StatementRate);
                    // Returning early skips Combine, so a failed property never merges into the
                    // success value.
                    if (!StatementRatePropMatchResult.Success) return StatementRatePropMatchResult;
                    else matchResult = matchResult.Combine(StatementRatePropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            /// <summary>
            /// Same lazy flow as the other multi-matchers: type test, then one yield per
            /// alternative the StatementRate child produces from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpRate)
                {
                    var typedCompound = ((TdsTPumpRate)compound);
                    // StatementRate is treated as an atom, so the child is asked through
                    // MultiMatchAtom rather than MultiMatchCompound.
                    foreach (var StatementRateProp in StatementRatePropMatcher.MultiMatchAtom(typedCompound.StatementRate, combinedResult, ctxt))
                    {
                        combinedResult = StatementRateProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With child pattern X this writes "(TdsTPumpRate _: ((@`_.StatementRate` :X)))". The
            /// backquoted text names the property path the child pattern applies to.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpRate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StatementRate` :");
                this.StatementRatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks the node type, then matches the Times property as an atom through the supplied
        /// child matcher.
        /// </summary>
        public class TdsTPumpRetryTimesMatcher : BaseTypeMatcher
        {
            IMatcher TimesPropMatcher;
            public TdsTPumpRetryTimesMatcher(IMatcher TimesPropMatcher)
            {
                this.TimesPropMatcher = TimesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpRetryTimes)
                {
                    var typedCompound = ((TdsTPumpRetryTimes)compound);
                    matchResult = new MatchResult(true);
                    // If Times does not match, the child's failing result is returned as is;
                    // otherwise it is combined onto the fresh success.
                    IMatchResult TimesPropMatchResult = TimesPropMatcher.MatchAtom(typedCompound.Times);
                    if (!TimesPropMatchResult.Success) return TimesPropMatchResult;
                    else matchResult = matchResult.Combine(TimesPropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpRetryTimes)
                {
                    var typedCompound = ((TdsTPumpRetryTimes)compound);
                    // Every alternative the child finds for Times is passed on in the child's
                    // order, each one built from currBs.
                    foreach (var TimesProp in TimesPropMatcher.MultiMatchAtom(typedCompound.Times, combinedResult, ctxt))
                    {
                        combinedResult = TimesProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With child pattern X this writes "(TdsTPumpRetryTimes _: ((@`_.Times` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpRetryTimes _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Times` :");
                this.TimesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks the node type, then matches the OnOff property as an atom through the supplied
        /// child matcher.
        /// </summary>
        public class TdsTPumpRobustMatcher : BaseTypeMatcher
        {
            IMatcher OnOffPropMatcher;
            public TdsTPumpRobustMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpRobust)
                {
                    var typedCompound = ((TdsTPumpRobust)compound);
                    matchResult = new MatchResult(true);
                    // A failing OnOff result is returned directly, so nothing further is combined.
                    IMatchResult OnOffPropMatchResult = OnOffPropMatcher.MatchAtom(typedCompound.OnOff);
                    if (!OnOffPropMatchResult.Success) return OnOffPropMatchResult;
                    else matchResult = matchResult.Combine(OnOffPropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpRobust)
                {
                    var typedCompound = ((TdsTPumpRobust)compound);
                    // Yields once per OnOff alternative, so the number of results equals what the
                    // child produces for this atom.
                    foreach (var OnOffProp in OnOffPropMatcher.MultiMatchAtom(typedCompound.OnOff, combinedResult, ctxt))
                    {
                        combinedResult = OnOffProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With child pattern X this writes "(TdsTPumpRobust _: ((@`_.OnOff` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpRobust _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks the node type, then matches the OnOrOff property as an atom through the supplied
        /// child matcher.
        /// </summary>
        public class TdsTPumpSerializeMatcher : BaseTypeMatcher
        {
            IMatcher OnOrOffPropMatcher;
            public TdsTPumpSerializeMatcher(IMatcher OnOrOffPropMatcher)
            {
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpSerialize)
                {
                    var typedCompound = ((TdsTPumpSerialize)compound);
                    matchResult = new MatchResult(true);
                    // The property result is either returned on failure or merged into the fresh
                    // success.
                    IMatchResult OnOrOffPropMatchResult = OnOrOffPropMatcher.MatchAtom(typedCompound.OnOrOff);
                    if (!OnOrOffPropMatchResult.Success) return OnOrOffPropMatchResult;
                    else matchResult = matchResult.Combine(OnOrOffPropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpSerialize)
                {
                    var typedCompound = ((TdsTPumpSerialize)compound);
                    // Results stream through lazily, one for each child alternative built on
                    // currBs.
                    foreach (var OnOrOffProp in OnOrOffPropMatcher.MultiMatchAtom(typedCompound.OnOrOff, combinedResult, ctxt))
                    {
                        combinedResult = OnOrOffProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With child pattern X this writes "(TdsTPumpSerialize _: ((@`_.OnOrOff` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpSerialize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Unlike the atom-property matchers above, this one treats the Sleep property as a nested
        /// node. The child matcher therefore applies its own type test and property checks to it
        /// recursively.
        /// </summary>
        public class TdsTPumpSleepMatcher : BaseTypeMatcher
        {
            IMatcher SleepPropMatcher;
            public TdsTPumpSleepMatcher(IMatcher SleepPropMatcher)
            {
                this.SleepPropMatcher = SleepPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpSleep)
                {
                    var typedCompound = ((TdsTPumpSleep)compound);
                    matchResult = new MatchResult(true);
                    // MatchCompound is used here instead of MatchAtom because Sleep is matched as
                    // a compound, not as an atom.
                    IMatchResult SleepPropMatchResult = SleepPropMatcher.MatchCompound(typedCompound.Sleep);
                    if (!SleepPropMatchResult.Success) return SleepPropMatchResult;
                    else matchResult = matchResult.Combine(SleepPropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpSleep)
                {
                    var typedCompound = ((TdsTPumpSleep)compound);
                    // Passes currBs and ctxt down into the nested node's multi-match, so bindings
                    // gathered inside Sleep extend the caller's result.
                    foreach (var SleepProp in SleepPropMatcher.MultiMatchCompound(typedCompound.Sleep, combinedResult, ctxt))
                    {
                        combinedResult = SleepProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With child pattern X this writes "(TdsTPumpSleep _: ((@`_.Sleep` :X)))", where X is
            /// the nested node's own full pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpSleep _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Sleep` :");
                this.SleepPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches the Tenacity property as a nested compound, recursing through the child matcher
        /// just as the Sleep matcher does.
        /// </summary>
        public class TdsTPumpTenacityMatcher : BaseTypeMatcher
        {
            IMatcher TenacityPropMatcher;
            public TdsTPumpTenacityMatcher(IMatcher TenacityPropMatcher)
            {
                this.TenacityPropMatcher = TenacityPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpTenacity)
                {
                    var typedCompound = ((TdsTPumpTenacity)compound);
                    matchResult = new MatchResult(true);
                    // The nested node's match result fails the whole match or combines into the
                    // fresh success.
                    IMatchResult TenacityPropMatchResult = TenacityPropMatcher.MatchCompound(typedCompound.Tenacity);
                    if (!TenacityPropMatchResult.Success) return TenacityPropMatchResult;
                    else matchResult = matchResult.Combine(TenacityPropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTPumpTenacity)
                {
                    var typedCompound = ((TdsTPumpTenacity)compound);
                    // Each alternative found inside the nested Tenacity node becomes one yielded
                    // result.
                    foreach (var TenacityProp in TenacityPropMatcher.MultiMatchCompound(typedCompound.Tenacity, combinedResult, ctxt))
                    {
                        combinedResult = TenacityProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With child pattern X this writes "(TdsTenacity _: ...)"-style output, exactly
            /// "(TdsTPumpTenacity _: ((@`_.Tenacity` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTPumpTenacity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Tenacity` :");
                this.TenacityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches the node's Stats statement list through a sequence matcher instead of a
        /// single-value matcher.
        /// </summary>
        public class TdsTpumpUnitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over script statements. It is given a start position and the whole
            /// list rather than one value.
            /// </summary>
            ISeqMatcher<IScriptStat> StatsPropMatcher;
            public TdsTpumpUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult matchResult;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTpumpUnit)
                {
                    var typedCompound = ((TdsTpumpUnit)compound);
                    matchResult = new MatchResult(true);
                    // Position 0 makes the sequence matcher begin at the first statement of Stats.
                    // A failing result is returned as is, otherwise it is combined onto the fresh
                    // success.
                    IMatchResult StatsPropMatchResult = StatsPropMatcher.Match(0, typedCompound.Stats);
                    if (!StatsPropMatchResult.Success) return StatsPropMatchResult;
                    else matchResult = matchResult.Combine(StatsPropMatchResult);
                }
                else matchResult = MatchResult.Fail;
                return matchResult;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult combinedResult = currBs;
                //Check that the current element is the same kind as the current matcher
                if (compound is TdsTpumpUnit)
                {
                    var typedCompound = ((TdsTpumpUnit)compound);
                    // The sequence matcher can report several ways to match the same list. Each
                    // one is yielded, built from currBs and started at position 0.
                    foreach (var StatsProp in StatsPropMatcher.MultiMatch(0, typedCompound.Stats, combinedResult, ctxt))
                    {
                        combinedResult = StatsProp;
                        yield return combinedResult;
                    }
                }
                else yield break;
            }

            /// <summary>
            /// With sequence pattern S this writes "(TdsTpumpUnit _: ((@`_.Stats` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTpumpUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                this.StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
