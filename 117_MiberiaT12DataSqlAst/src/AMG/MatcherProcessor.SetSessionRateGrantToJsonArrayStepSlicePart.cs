/*
 * Matchers that test whether a SQL syntax tree node has a given node type and whether its
 * properties satisfy child matchers passed in through the constructors. Each matcher works in
 * three ways. Match gives one result. MultiMatchCompound passes the current bindings through each
 * child matcher in turn and yields every result that succeeds. GenerateMatchinePattern writes a
 * text form of the pattern by nesting the text of each child matcher. A property that may be
 * absent is checked through an OptionMatcher. Its Specified flag must agree with whether the node
 * has a value, or the match fails before any later property is checked.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public partial class TdSetSessionRateGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes only the type test "(TdSetSessionRateGrant _)". No property clauses are added
            /// because this matcher appends no child patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetSessionRateGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdUdtGrant nodes whose Grant value satisfies a child matcher. Grant is checked
        /// as an atom (MatchAtom or MultiMatchAtom), not as a compound node.
        /// </summary>
        public class TdUdtGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the Grant property. It is set once in the constructor and reused
            /// by Match, MultiMatchCompound and GenerateMatchinePattern, so all three test the same
            /// condition.
            /// </summary>
            IMatcher GrantPropMatcher;
            public TdUdtGrantMatcher( IMatcher GrantPropMatcher)
            {
                this.GrantPropMatcher = GrantPropMatcher;
            }
            /// <summary>
            /// Type test first, then a single check of the atom. When the child fails, its own
            /// result is returned instead of MatchResult.Fail, so whatever the child reports on
            /// failure reaches the caller. On success, the child result is combined into a starting
            /// true result, so bindings the child recorded are kept.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUdtGrant)
                {
                    TdUdtGrant input = (TdUdtGrant)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult tmpResult = GrantPropMatcher.MatchAtom(input.Grant);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Each yielded value is one complete set of bindings. An empty sequence means no
            /// match: this happens for a node of another type or when the child yields nothing.
            /// Callers must therefore read "no results" as failure, because this method never
            /// yields a failed result of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // a carries the caller's bindings into the child matcher. Each result then
                // replaces it, so later steps start from the child's bindings.
                var a = currBs;
                if (compound is TdUdtGrant)
                {
                    TdUdtGrant input = (TdUdtGrant)compound;

                    // The child receives the incoming bindings and may yield several alternatives.
                    // Each one is passed on unchanged, one per iteration.
                    foreach (var r1 in GrantPropMatcher.MultiMatchAtom(input.Grant, a, ctxt))
                    {
                        a = r1;
                    yield return a;
}
                }
            }

            /// <summary>
            /// With a child pattern X the output is "(TdUdtGrant _: ((@`_.Grant` :X)))". The label
            /// @`_.Grant` ties the child's text to the property it tests.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUdtGrant _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Grant` :");
                GrantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for TdUdtmethodGrant: no property of the node is examined.
        /// </summary>
        public class TdUdtmethodGrantMatcher : BaseTypeMatcher
        {
            public TdUdtmethodGrantMatcher()
            {
            }
            /// <summary>
            /// Success here adds no bindings. The result is a bare true result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUdtmethodGrant)
                {
                    TdUdtmethodGrant input = (TdUdtmethodGrant)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// On a type match, the incoming bindings are yielded exactly once and unchanged, so
            /// the matcher passes them through. Otherwise the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdUdtmethodGrant)
                {
                    TdUdtmethodGrant input = (TdUdtmethodGrant)compound;

                    yield return a;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes "(TdUdtmethodGrant _)", which has no property clause to match the
            /// property-free test above.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUdtmethodGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for TdUdttypeGrant, built like the TdUdtmethodGrant matcher.
        /// </summary>
        public class TdUdttypeGrantMatcher : BaseTypeMatcher
        {
            public TdUdttypeGrantMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUdttypeGrant)
                {
                    TdUdttypeGrant input = (TdUdttypeGrant)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs once, unchanged, for a TdUdttypeGrant. Any other node gives an empty
            /// sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdUdttypeGrant)
                {
                    TdUdttypeGrant input = (TdUdttypeGrant)compound;

                    yield return a;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUdttypeGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for TdUdtusageGrant. A match depends only on the node's runtime type.
        /// </summary>
        public class TdUdtusageGrantMatcher : BaseTypeMatcher
        {
            public TdUdtusageGrantMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUdtusageGrant)
                {
                    TdUdtusageGrant input = (TdUdtusageGrant)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes the caller's bindings through once on a type match and yields nothing
            /// otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdUdtusageGrant)
                {
                    TdUdtusageGrant input = (TdUdtusageGrant)compound;

                    yield return a;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUdtusageGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for TdWithDatasetSchemaGrant. It has no child matchers, so the
        /// constructor takes no arguments.
        /// </summary>
        public class TdWithDatasetSchemaGrantMatcher : BaseTypeMatcher
        {
            public TdWithDatasetSchemaGrantMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdWithDatasetSchemaGrant)
                {
                    TdWithDatasetSchemaGrant input = (TdWithDatasetSchemaGrant)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// One result, the unchanged bindings, when the type fits. None otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdWithDatasetSchemaGrant)
                {
                    TdWithDatasetSchemaGrant input = (TdWithDatasetSchemaGrant)compound;

                    yield return a;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdWithDatasetSchemaGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for TdZoneOverrideGrant.
        /// </summary>
        public class TdZoneOverrideGrantMatcher : BaseTypeMatcher
        {
            public TdZoneOverrideGrantMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdZoneOverrideGrant)
                {
                    TdZoneOverrideGrant input = (TdZoneOverrideGrant)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming bindings once for a TdZoneOverrideGrant and nothing for other
            /// nodes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdZoneOverrideGrant)
                {
                    TdZoneOverrideGrant input = (TdZoneOverrideGrant)compound;

                    yield return a;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdZoneOverrideGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdHelpView nodes whose Name satisfies a child matcher. Name is a node, so it is
        /// checked with MatchCompound rather than MatchAtom.
        /// </summary>
        public class TdHelpViewMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            public TdHelpViewMatcher( IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdHelpView)
                {
                    TdHelpView input = (TdHelpView)compound;
                    IMatchResult result = new MatchResult(true);
                    // A failing Name check ends the match with the child's own result.
                    IMatchResult tmpResult = NamePropMatcher.MatchCompound(input.Name);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdHelpView)
                {
                    TdHelpView input = (TdHelpView)compound;

                    // Every binding set the Name matcher yields from the incoming bindings becomes
                    // one result of this matcher.
                    foreach (var r1 in NamePropMatcher.MultiMatchCompound(input.Name, a, ctxt))
                    {
                        a = r1;
                    yield return a;
}
                }
            }

            /// <summary>
            /// With a Name pattern N the text is "(TdHelpView _: ((@`_.Name` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHelpView _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdJsonArrayAccess nodes by an optional DoubleDot atom and a required Array node.
        /// </summary>
        public class TdJsonArrayAccessMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Pairs a Specified flag with an inner Matcher. Specified must agree with whether the
            /// node's DoubleDot has a value.
            /// </summary>
            OptionMatcher DoubleDotPropMatcher;
            IMatcher ArrayPropMatcher;
            public TdJsonArrayAccessMatcher( OptionMatcher DoubleDotPropMatcher,  IMatcher ArrayPropMatcher)
            {
                this.DoubleDotPropMatcher = DoubleDotPropMatcher;
                this.ArrayPropMatcher = ArrayPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdJsonArrayAccess)
                {
                    TdJsonArrayAccess input = (TdJsonArrayAccess)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult tmpResult;
                    // Three cases. If both a value and a pattern are present, the inner matcher
                    // decides. If both are absent, the check succeeds with no bindings. Otherwise
                    // it fails. For example, a node without DoubleDot against a pattern that
                    // specifies it gives MatchResult.Fail.
                    if (input.DoubleDot.HasValue && DoubleDotPropMatcher.Specified)
                        tmpResult = DoubleDotPropMatcher.Matcher.MatchAtom(input.DoubleDot.Value);
                    else if (!input.DoubleDot.HasValue && !DoubleDotPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    // DoubleDot is checked before Array. When the optional part disagrees, the
                    // Array matcher never runs.
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // Array is a child node, so it is matched with MatchCompound. Its result joins
                    // the bindings gathered so far only if it succeeds.
                    tmpResult = ArrayPropMatcher.MatchCompound(input.Array);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
var a = currBs;
                if (compound is TdJsonArrayAccess)
                {
                    TdJsonArrayAccess input = (TdJsonArrayAccess)compound;
                    IEnumerable<IMatchResult> enum1;
                    // The presence rule from Match is used here as well. On a mismatch, yield
                    // break ends the sequence before any result, so the caller sees no match.
                    if (input.DoubleDot.HasValue && DoubleDotPropMatcher.Specified)
                        enum1 = DoubleDotPropMatcher.Matcher.MultiMatchAtom(input.DoubleDot.Value, a, ctxt);
                    else if (!input.DoubleDot.HasValue && !DoubleDotPropMatcher.Specified)
                        enum1 = a.SingleElementSequence();
                    else
                        yield break;
                    // The nested loops form a cross product. If the DoubleDot step yields 2
                    // binding sets and the Array matcher yields 3 for each, up to 6 results come
                    // out, each holding the bindings of both.
                    foreach (var r1 in enum1)
                    {
                        a = r1;
// The Array matcher starts from the bindings of the current DoubleDot alternative, so values bound
// for DoubleDot are already visible to it.
foreach (var r2 in ArrayPropMatcher.MultiMatchCompound(input.Array, a, ctxt))
                    {
                        a = r2;
                    yield return a;
}
                    }
                }
            }

            /// <summary>
            /// With sub-patterns D and A the text is "(TdJsonArrayAccess _: ((@`_.DoubleDot`
            /// :D)&amp;(@`_.Array` :A)))". The &amp; joins property clauses that must all hold.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJsonArrayAccess _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DoubleDot` :");
                DoubleDotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Array` :");
                ArrayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdJsonArrayStep nodes through their StepElement child node.
        /// </summary>
        public class TdJsonArrayStepMatcher : BaseTypeMatcher
        {
            IMatcher StepElementPropMatcher;
            public TdJsonArrayStepMatcher( IMatcher StepElementPropMatcher)
            {
                this.StepElementPropMatcher = StepElementPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdJsonArrayStep)
                {
                    TdJsonArrayStep input = (TdJsonArrayStep)compound;
                    IMatchResult result = new MatchResult(true);
                    // StepElement decides the whole match. Its failing result is returned as it
                    // is.
                    IMatchResult tmpResult = StepElementPropMatcher.MatchCompound(input.StepElement);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdJsonArrayStep)
                {
                    TdJsonArrayStep input = (TdJsonArrayStep)compound;

                    // Each binding set from the StepElement matcher is yielded in turn. An empty
                    // child sequence leaves this one empty.
                    foreach (var r1 in StepElementPropMatcher.MultiMatchCompound(input.StepElement, a, ctxt))
                    {
                        a = r1;
                    yield return a;
}
                }
            }

            /// <summary>
            /// With a sub-pattern S the text is "(TdJsonArrayStep _: ((@`_.StepElement` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJsonArrayStep _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StepElement` :");
                StepElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdJsonArrayStepIndexList nodes by running a sequence matcher over the IndexList
        /// expressions.
        /// </summary>
        public class TdJsonArrayStepIndexListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over SqlExpr elements. It is given a start position and the list,
            /// not a single node.
            /// </summary>
            ISeqMatcher<SqlExpr> IndexListPropMatcher;
            public TdJsonArrayStepIndexListMatcher( ISeqMatcher<SqlExpr> IndexListPropMatcher)
            {
                this.IndexListPropMatcher = IndexListPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdJsonArrayStepIndexList)
                {
                    TdJsonArrayStepIndexList input = (TdJsonArrayStepIndexList)compound;
                    IMatchResult result = new MatchResult(true);
                    // Position 0 starts the sequence match at the first element of IndexList.
                    IMatchResult tmpResult = IndexListPropMatcher.Match(0, input.IndexList);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdJsonArrayStepIndexList)
                {
                    TdJsonArrayStepIndexList input = (TdJsonArrayStepIndexList)compound;

                    // Starts at element 0 with the incoming bindings and yields each binding set
                    // the sequence matcher finds.
                    foreach (var r1 in IndexListPropMatcher.MultiMatch(0, input.IndexList, a, ctxt))
                    {
                        a = r1;
                    yield return a;
}
                }
            }

            /// <summary>
            /// With a sequence pattern L the text is "(TdJsonArrayStepIndexList _: ((@`_.IndexList`
            /// :L)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJsonArrayStepIndexList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IndexList` :");
                IndexListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdJsonArrayStepInteger nodes through their Integer child. Integer is matched as
        /// a compound node.
        /// </summary>
        public class TdJsonArrayStepIntegerMatcher : BaseTypeMatcher
        {
            IMatcher IntegerPropMatcher;
            public TdJsonArrayStepIntegerMatcher( IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdJsonArrayStepInteger)
                {
                    TdJsonArrayStepInteger input = (TdJsonArrayStepInteger)compound;
                    IMatchResult result = new MatchResult(true);
                    // A failing result from the Integer matcher is returned directly. A successful
                    // one is combined into the result.
                    IMatchResult tmpResult = IntegerPropMatcher.MatchCompound(input.Integer);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdJsonArrayStepInteger)
                {
                    TdJsonArrayStepInteger input = (TdJsonArrayStepInteger)compound;

                    // Gives one output per binding set that the Integer matcher yields from the
                    // incoming bindings.
                    foreach (var r1 in IntegerPropMatcher.MultiMatchCompound(input.Integer, a, ctxt))
                    {
                        a = r1;
                    yield return a;
}
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJsonArrayStepInteger _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for TdJsonArrayStepPointer. Any node of that type matches with no new
        /// bindings.
        /// </summary>
        public class TdJsonArrayStepPointerMatcher : BaseTypeMatcher
        {
            public TdJsonArrayStepPointerMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdJsonArrayStepPointer)
                {
                    TdJsonArrayStepPointer input = (TdJsonArrayStepPointer)compound;
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming bindings once for a TdJsonArrayStepPointer and nothing for other
            /// nodes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var a = currBs;
                if (compound is TdJsonArrayStepPointer)
                {
                    TdJsonArrayStepPointer input = (TdJsonArrayStepPointer)compound;

                    yield return a;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJsonArrayStepPointer _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdJsonArrayStepSlice nodes by IntegerStart, StopPart and an optional StepPart,
        /// checked in that order.
        /// </summary>
        public class TdJsonArrayStepSliceMatcher : BaseTypeMatcher
        {
            IMatcher IntegerStartPropMatcher;
            IMatcher StopPartPropMatcher;
            /// <summary>
            /// Optional matcher for StepPart. Its Specified flag must agree with StepPart.HasValue.
            /// </summary>
            OptionMatcher StepPartPropMatcher;
            public TdJsonArrayStepSliceMatcher( IMatcher IntegerStartPropMatcher,  IMatcher StopPartPropMatcher,  OptionMatcher StepPartPropMatcher)
            {
                this.IntegerStartPropMatcher = IntegerStartPropMatcher;
                this.StopPartPropMatcher = StopPartPropMatcher;
                this.StepPartPropMatcher = StepPartPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdJsonArrayStepSlice)
                {
                    TdJsonArrayStepSlice input = (TdJsonArrayStepSlice)compound;
                    IMatchResult result = new MatchResult(true);
                    // The first check that fails stops the match. The later properties are then
                    // not examined.
                    IMatchResult tmpResult = IntegerStartPropMatcher.MatchCompound(input.IntegerStart);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    tmpResult = StopPartPropMatcher.MatchCompound(input.StopPart);
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // Same presence rule as DoubleDot above. A StepPart value against an
                    // unspecified pattern fails, and so does the reverse. Both absent succeeds.
                    if (input.StepPart.HasValue && StepPartPropMatcher.Specified)
                        tmpResult = StepPartPropMatcher.Matcher.MatchCompound(input.StepPart.Value);
                    else if (!input.StepPart.HasValue && !StepPartPropMatcher.Specified)
                        tmpResult = new MatchResult(true);
                    else
                        tmpResult = MatchResult.Fail;
                    if (!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
var a = currBs;
                if (compound is TdJsonArrayStepSlice)
                {
                    TdJsonArrayStepSlice input = (TdJsonArrayStepSlice)compound;

                    // Three nested levels. Each later matcher starts from the bindings of the
                    // alternative chosen at the level above it.
                    foreach (var r1 in IntegerStartPropMatcher.MultiMatchCompound(input.IntegerStart, a, ctxt))
                    {
                        a = r1;
// The StopPart matcher receives the bindings of the current IntegerStart alternative.
foreach (var r2 in StopPartPropMatcher.MultiMatchCompound(input.StopPart, a, ctxt))
                    {
                        a = r2;
IEnumerable<IMatchResult> enum1;
                    // The presence test depends only on the node and the matcher, not on r1 or r2.
                    // When it fails, every alternative would fail, so yield break ends the whole
                    // sequence. It is reached only if IntegerStart and StopPart produced at least
                    // one result.
                    if (input.StepPart.HasValue && StepPartPropMatcher.Specified)
                        enum1 = StepPartPropMatcher.Matcher.MultiMatchCompound(input.StepPart.Value, a, ctxt);
                    else if (!input.StepPart.HasValue && !StepPartPropMatcher.Specified)
                        enum1 = a.SingleElementSequence();
                    else
                        yield break;
                    // Each StepPart alternative is a complete match. For example, 2 IntegerStart ×
                    // 1 StopPart × 2 StepPart alternatives give up to 4 results.
                    foreach (var r3 in enum1)
                    {
                        a = r3;
                    yield return a;
}
}
                    }
                }
            }

            /// <summary>
            /// With sub-patterns I, P and S the text is "(TdJsonArrayStepSlice _:
            /// ((@`_.IntegerStart` :I)&amp;(@`_.StopPart` :P)&amp;(@`_.StepPart` :S)))". The
            /// optional matcher writes its own text for S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJsonArrayStepSlice _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IntegerStart` :");
                IntegerStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StopPart` :");
                StopPartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StepPart` :");
                StepPartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdJsonArrayStepSlicePartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the Integer property of a slice part. It is set once through the
            /// constructor.
            /// </summary>
            IMatcher IntegerPropMatcher;
            public TdJsonArrayStepSlicePartMatcher( IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
            }
        }
    }
}
