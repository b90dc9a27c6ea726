/*
 * Matchers for DTSX syntax-tree nodes test a node against per-property sub-matchers supplied at
 * construction. The nodes covered are package variable properties, pipelines, a pipeline's
 * component and path lists, and pipeline paths. Match checks the properties in a fixed order,
 * stops at the first failing sub-result and otherwise folds the successes together.
 * MultiMatchCompound walks the same order lazily, with one nested loop per property so that every
 * combination of sub-results is yielded, and each level starts from the result chosen by the level
 * above. Optional properties pass through an OptionMatcher, and GenerateMatchinePattern writes a
 * textual pattern that lists the properties in the same order.
 */
namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Linq;
using System.Collections.Generic;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class DtsxPackageVariablePropertyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Enumerates every way a DtsxPackageVariableProperty can match, checking Name, then
        /// DataType, then TextContents. Each stage is fed the result produced by the stage before
        /// it, and a result is yielded only after all three have accepted. Because this is an
        /// iterator, nothing is checked until the caller enumerates it. A node of any other type
        /// yields an empty sequence rather than a failure result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // v carries the accumulated result down the nesting. Each loop reassigns it before
            // descending, so an inner matcher always builds on the binding chosen by its enclosing
            // loop and not on a leftover from a sibling alternative.
            IMatchResult v = currBs;
            // The type test guards the cast below. When it is false the method body ends without
            // yielding anything.
            if (compound is DtsxPackageVariableProperty)
            {
                var actualCompound = ((DtsxPackageVariableProperty)compound);
                // Name is a required property and is matched without an optional check. Each
                // alternative it yields is explored in full before the next one is taken.
                foreach (var itm in NamePropMatcher.MultiMatchCompound(actualCompound.Name, v, ctxt))
                {
                    v = itm;
                    IEnumerable<IMatchResult> itr0;
                    // DataType is optional on the node. When the value is present and the
                    // pattern's matcher is specified, the value goes to the wrapped matcher. When
                    // both are absent, v is passed on unchanged. Any other pairing means the node
                    // cannot match.
                    if (actualCompound.DataType.HasValue && DataTypePropMatcher.Specified)
                    {
                        itr0 = DataTypePropMatcher.Matcher.MultiMatchCompound(actualCompound.DataType.Value, v, ctxt);
                    }
                    else if (!actualCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
                    {
                        // With nothing to compare, the DataType stage contributes exactly one step
                        // that carries the Name result forward, so TextContents still runs once
                        // per Name alternative.
                        itr0 = MatchResult.SingleElementSequence(v);
                    }
                    else
                    {
                        // yield break ends the whole enumeration, not only this Name alternative.
                        // Nothing is lost, because the condition depends only on the node and the
                        // matcher, never on v, so it would fail the same way for every other Name
                        // alternative.
                        yield break;
                    }
                    foreach (var itm1 in itr0)
                    {
                        v = itm1;
                        // TextContents is tried for each DataType alternative. For example, if
                        // Name yields 2 results and, for each, DataType yields 1 and TextContents
                        // yields 3, then 2 × 1 × 3 = 6 results come out.
                        foreach (var itm2 in TextContentsPropMatcher.MultiMatchCompound(actualCompound.TextContents, v, ctxt))
                        {
                            v = itm2;
                            // Each yielded value is the fully accumulated result for one
                            // combination. A caller that stops enumerating early leaves the later
                            // combinations unexplored, and their sub-matchers are never run.
                            yield return v;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes this matcher's pattern text as an outer "(DtsxPackageVariableProperty _: ("
        /// wrapper holding one section per property, joined by "&amp;". Each section is "(@`_.Name`
        /// :" followed by whatever the sub-matcher appends, then ")". The sections follow the same
        /// order in which MultiMatchCompound checks the properties, so reordering one without the
        /// other makes the text disagree with the matching.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DtsxPackageVariableProperty _");
            builder.Append(": ");
            builder.Append("(");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // "&" sits only between sections, so adding a property means adding one "&" before its
            // new section and none after the last.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DataType` :");
            DataTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TextContents` :");
            TextContentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            // Two closers are needed here: one for the group opened after ": " and one for the
            // outer "(" that began the pattern.
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a DtsxPipeline node against twelve property matchers. Id and Components are always
    /// handed to their matchers. The other ten properties go through OptionMatcher and follow the
    /// present/specified pairing rule.
    /// </summary>
    public class DtsxPipelineMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Id has no Option wrapper, so its value is handed to this matcher directly, whatever it
        /// holds.
        /// </summary>
        private IMatcher IdPropMatcher;
        /// <summary>
        /// Each OptionMatcher field pairs a Specified flag with a wrapped Matcher. The wrapped
        /// Matcher is consulted only when the node's property has a value and Specified is true.
        /// </summary>
        private OptionMatcher NamePropMatcher;
        private OptionMatcher VersionPropMatcher;
        private OptionMatcher DescriptionPropMatcher;
        private OptionMatcher DefaultBufferMaxRowsPropMatcher;
        private OptionMatcher EngineThreadsPropMatcher;
        private OptionMatcher DefaultBufferSizePropMatcher;
        private OptionMatcher BLOBTempStoragePathPropMatcher;
        private OptionMatcher BufferTempStoragePathPropMatcher;
        private OptionMatcher RunInOptimizedModePropMatcher;
        /// <summary>
        /// Like Id, Components is required and goes straight to this matcher. It sits between
        /// RunInOptimizedMode and Paths in every method's property order.
        /// </summary>
        private IMatcher ComponentsPropMatcher;
        private OptionMatcher PathsPropMatcher;
        /// <summary>
        /// Stores the sub-matchers in the order given. None is checked for null here, so a null
        /// matcher only shows up when a match or pattern call reaches it.
        /// </summary>
        public DtsxPipelineMatcher(IMatcher IdPropMatcher,
                    OptionMatcher NamePropMatcher,
                    OptionMatcher VersionPropMatcher,
                    OptionMatcher DescriptionPropMatcher,
                    OptionMatcher DefaultBufferMaxRowsPropMatcher,
                    OptionMatcher EngineThreadsPropMatcher,
                    OptionMatcher DefaultBufferSizePropMatcher,
                    OptionMatcher BLOBTempStoragePathPropMatcher,
                    OptionMatcher BufferTempStoragePathPropMatcher,
                    OptionMatcher RunInOptimizedModePropMatcher,
                    IMatcher ComponentsPropMatcher,
                    OptionMatcher PathsPropMatcher)
        {
            this.IdPropMatcher = IdPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.VersionPropMatcher = VersionPropMatcher;
            this.DescriptionPropMatcher = DescriptionPropMatcher;
            this.DefaultBufferMaxRowsPropMatcher = DefaultBufferMaxRowsPropMatcher;
            this.EngineThreadsPropMatcher = EngineThreadsPropMatcher;
            this.DefaultBufferSizePropMatcher = DefaultBufferSizePropMatcher;
            this.BLOBTempStoragePathPropMatcher = BLOBTempStoragePathPropMatcher;
            this.BufferTempStoragePathPropMatcher = BufferTempStoragePathPropMatcher;
            this.RunInOptimizedModePropMatcher = RunInOptimizedModePropMatcher;
            this.ComponentsPropMatcher = ComponentsPropMatcher;
            this.PathsPropMatcher = PathsPropMatcher;
        }
        /// <summary>
        /// Single-result match that checks the properties in declaration order. It returns the
        /// first failing sub-result as it is, not combined with earlier successes. Otherwise it
        /// returns every successful sub-result folded with Combine, starting from a plain success.
        /// A node that is not a DtsxPipeline gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult returnedValue;
            if (compound is DtsxPipeline)
            {
                IMatchResult subMatch;
                var actualCompound = (DtsxPipeline)compound;
                // This plain success is the seed of the fold, so each Combine below adds one
                // property's result to it.
                returnedValue = new MatchResult(true);
                subMatch = IdPropMatcher.MatchCompound(actualCompound.Id);
                // Returning early means later properties are not examined and their matchers are
                // never invoked once one property fails.
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                // The node has a Name and the pattern names a matcher for it, so the value itself
                // is matched.
                if (actualCompound.Name.HasValue && NamePropMatcher.Specified)
                {
                    subMatch = NamePropMatcher.Matcher.MatchCompound(actualCompound.Name.Value);
                }
                else if (!actualCompound.Name.HasValue && !NamePropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                // Arriving here with a failure from the else branch means exactly one side had a
                // value. For example, a node carrying a Name checked against an unspecified
                // NamePropMatcher fails the whole match at this point.
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                // Version and each later optional property repeat the same three-way rule: both
                // present means delegate, both absent means succeed, and a mismatch means Fail.
                if (actualCompound.Version.HasValue && VersionPropMatcher.Specified)
                {
                    subMatch = VersionPropMatcher.Matcher.MatchCompound(actualCompound.Version.Value);
                }
                else if (!actualCompound.Version.HasValue && !VersionPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.Description.HasValue && DescriptionPropMatcher.Specified)
                {
                    subMatch = DescriptionPropMatcher.Matcher.MatchCompound(actualCompound.Description.Value);
                }
                else if (!actualCompound.Description.HasValue && !DescriptionPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.DefaultBufferMaxRows.HasValue && DefaultBufferMaxRowsPropMatcher.Specified)
                {
                    subMatch = DefaultBufferMaxRowsPropMatcher.Matcher.MatchCompound(actualCompound.DefaultBufferMaxRows.Value);
                }
                else if (!actualCompound.DefaultBufferMaxRows.HasValue && !DefaultBufferMaxRowsPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.EngineThreads.HasValue && EngineThreadsPropMatcher.Specified)
                {
                    subMatch = EngineThreadsPropMatcher.Matcher.MatchCompound(actualCompound.EngineThreads.Value);
                }
                else if (!actualCompound.EngineThreads.HasValue && !EngineThreadsPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.DefaultBufferSize.HasValue && DefaultBufferSizePropMatcher.Specified)
                {
                    subMatch = DefaultBufferSizePropMatcher.Matcher.MatchCompound(actualCompound.DefaultBufferSize.Value);
                }
                else if (!actualCompound.DefaultBufferSize.HasValue && !DefaultBufferSizePropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.BLOBTempStoragePath.HasValue && BLOBTempStoragePathPropMatcher.Specified)
                {
                    subMatch = BLOBTempStoragePathPropMatcher.Matcher.MatchCompound(actualCompound.BLOBTempStoragePath.Value);
                }
                else if (!actualCompound.BLOBTempStoragePath.HasValue && !BLOBTempStoragePathPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.BufferTempStoragePath.HasValue && BufferTempStoragePathPropMatcher.Specified)
                {
                    subMatch = BufferTempStoragePathPropMatcher.Matcher.MatchCompound(actualCompound.BufferTempStoragePath.Value);
                }
                else if (!actualCompound.BufferTempStoragePath.HasValue && !BufferTempStoragePathPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                if (actualCompound.RunInOptimizedMode.HasValue && RunInOptimizedModePropMatcher.Specified)
                {
                    subMatch = RunInOptimizedModePropMatcher.Matcher.MatchCompound(actualCompound.RunInOptimizedMode.Value);
                }
                else if (!actualCompound.RunInOptimizedMode.HasValue && !RunInOptimizedModePropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                // Components has no optional check; whatever the sub-matcher decides for the value
                // decides this step.
                subMatch = ComponentsPropMatcher.MatchCompound(actualCompound.Components);
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
                // Paths is the last property checked, so a pipeline that passes every earlier step
                // can still fail here.
                if (actualCompound.Paths.HasValue && PathsPropMatcher.Specified)
                {
                    subMatch = PathsPropMatcher.Matcher.MatchCompound(actualCompound.Paths.Value);
                }
                else if (!actualCompound.Paths.HasValue && !PathsPropMatcher.Specified)
                {
                    subMatch = new MatchResult(true);
                }
                else subMatch = MatchResult.Fail;
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
            }
            else returnedValue = MatchResult.Fail;
            // This is either the folded success or Fail for a non-pipeline node. Sub-matcher
            // failures have already returned above.
            return returnedValue;
        }
        /// <summary>
        /// Lazy, multi-result counterpart of Match that nests one loop per property, twelve levels
        /// deep in the same order. Results come out depth-first, so Paths alternatives vary fastest
        /// and Id alternatives slowest. Each level reassigns v from its own loop item before
        /// descending.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult v = currBs;
            if (compound is DtsxPipeline)
            {
                var actualCompound = ((DtsxPipeline)compound);
                // Outermost level: each Id alternative starts a fresh pass through all eleven
                // deeper properties.
                foreach (var itm in IdPropMatcher.MultiMatchCompound(actualCompound.Id, v, ctxt))
                {
                    v = itm;
                    IEnumerable<IMatchResult> itr0;
                    // This is the optional-property rule used at every Option level. The check
                    // reads only the node and the matcher, which is why its failing branch can end
                    // the whole iterator.
                    if (actualCompound.Name.HasValue && NamePropMatcher.Specified)
                    {
                        itr0 = NamePropMatcher.Matcher.MultiMatchCompound(actualCompound.Name.Value, v, ctxt);
                    }
                    else if (!actualCompound.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        // With both sides absent, this level adds one step that forwards v, so the
                        // nesting depth stays the same whatever the node holds.
                        itr0 = MatchResult.SingleElementSequence(v);
                    }
                    else
                    {
                        // Stopping the whole iterator here gives the same outcome as skipping this
                        // alternative, because the same mismatch would recur for every other Id
                        // result.
                        yield break;
                    }
                    foreach (var itm1 in itr0)
                    {
                        v = itm1;
                        IEnumerable<IMatchResult> itr1;
                        if (actualCompound.Version.HasValue && VersionPropMatcher.Specified)
                        {
                            itr1 = VersionPropMatcher.Matcher.MultiMatchCompound(actualCompound.Version.Value, v, ctxt);
                        }
                        else if (!actualCompound.Version.HasValue && !VersionPropMatcher.Specified)
                        {
                            itr1 = MatchResult.SingleElementSequence(v);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var itm2 in itr1)
                        {
                            v = itm2;
                            IEnumerable<IMatchResult> itr2;
                            if (actualCompound.Description.HasValue && DescriptionPropMatcher.Specified)
                            {
                                itr2 = DescriptionPropMatcher.Matcher.MultiMatchCompound(actualCompound.Description.Value, v, ctxt);
                            }
                            else if (!actualCompound.Description.HasValue && !DescriptionPropMatcher.Specified)
                            {
                                itr2 = MatchResult.SingleElementSequence(v);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var itm3 in itr2)
                            {
                                v = itm3;
                                IEnumerable<IMatchResult> itr3;
                                if (actualCompound.DefaultBufferMaxRows.HasValue && DefaultBufferMaxRowsPropMatcher.Specified)
                                {
                                    itr3 = DefaultBufferMaxRowsPropMatcher.Matcher.MultiMatchCompound(actualCompound.DefaultBufferMaxRows.Value, v, ctxt);
                                }
                                else if (!actualCompound.DefaultBufferMaxRows.HasValue && !DefaultBufferMaxRowsPropMatcher.Specified)
                                {
                                    itr3 = MatchResult.SingleElementSequence(v);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var itm4 in itr3)
                                {
                                    v = itm4;
                                    IEnumerable<IMatchResult> itr4;
                                    if (actualCompound.EngineThreads.HasValue && EngineThreadsPropMatcher.Specified)
                                    {
                                        itr4 = EngineThreadsPropMatcher.Matcher.MultiMatchCompound(actualCompound.EngineThreads.Value, v, ctxt);
                                    }
                                    else if (!actualCompound.EngineThreads.HasValue && !EngineThreadsPropMatcher.Specified)
                                    {
                                        itr4 = MatchResult.SingleElementSequence(v);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var itm5 in itr4)
                                    {
                                        v = itm5;
                                        IEnumerable<IMatchResult> itr5;
                                        if (actualCompound.DefaultBufferSize.HasValue && DefaultBufferSizePropMatcher.Specified)
                                        {
                                            itr5 = DefaultBufferSizePropMatcher.Matcher.MultiMatchCompound(actualCompound.DefaultBufferSize.Value, v, ctxt);
                                        }
                                        else if (!actualCompound.DefaultBufferSize.HasValue && !DefaultBufferSizePropMatcher.Specified)
                                        {
                                            itr5 = MatchResult.SingleElementSequence(v);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var itm6 in itr5)
                                        {
                                            v = itm6;
                                            IEnumerable<IMatchResult> itr6;
                                            if (actualCompound.BLOBTempStoragePath.HasValue && BLOBTempStoragePathPropMatcher.Specified)
                                            {
                                                itr6 = BLOBTempStoragePathPropMatcher.Matcher.MultiMatchCompound(actualCompound.BLOBTempStoragePath.Value, v, ctxt);
                                            }
                                            else if (!actualCompound.BLOBTempStoragePath.HasValue && !BLOBTempStoragePathPropMatcher.Specified)
                                            {
                                                itr6 = MatchResult.SingleElementSequence(v);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var itm7 in itr6)
                                            {
                                                v = itm7;
                                                IEnumerable<IMatchResult> itr7;
                                                if (actualCompound.BufferTempStoragePath.HasValue && BufferTempStoragePathPropMatcher.Specified)
                                                {
                                                    itr7 = BufferTempStoragePathPropMatcher.Matcher.MultiMatchCompound(actualCompound.BufferTempStoragePath.Value, v, ctxt);
                                                }
                                                else if (!actualCompound.BufferTempStoragePath.HasValue && !BufferTempStoragePathPropMatcher.Specified)
                                                {
                                                    itr7 = MatchResult.SingleElementSequence(v);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var itm8 in itr7)
                                                {
                                                    v = itm8;
                                                    IEnumerable<IMatchResult> itr8;
                                                    if (actualCompound.RunInOptimizedMode.HasValue && RunInOptimizedModePropMatcher.Specified)
                                                    {
                                                        itr8 = RunInOptimizedModePropMatcher.Matcher.MultiMatchCompound(actualCompound.RunInOptimizedMode.Value, v, ctxt);
                                                    }
                                                    else if (!actualCompound.RunInOptimizedMode.HasValue && !RunInOptimizedModePropMatcher.Specified)
                                                    {
                                                        itr8 = MatchResult.SingleElementSequence(v);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (var itm9 in itr8)
                                                    {
                                                        v = itm9;
                                                        // Components is required, so every
                                                        // RunInOptimizedMode result is fed straight into its
                                                        // matcher with no presence check.
                                                        foreach (var itma in ComponentsPropMatcher.MultiMatchCompound(actualCompound.Components, v, ctxt))
                                                        {
                                                            v = itma;
                                                            IEnumerable<IMatchResult> itrb;
                                                            if (actualCompound.Paths.HasValue && PathsPropMatcher.Specified)
                                                            {
                                                                itrb = PathsPropMatcher.Matcher.MultiMatchCompound(actualCompound.Paths.Value, v, ctxt);
                                                            }
                                                            else if (!actualCompound.Paths.HasValue && !PathsPropMatcher.Specified)
                                                            {
                                                                itrb = MatchResult.SingleElementSequence(v);
                                                            }
                                                            else
                                                            {
                                                                // A Paths mismatch also stops any remaining
                                                                // Components alternatives. This is the same outcome,
                                                                // since the check does not depend on which
                                                                // Components result was chosen.
                                                                yield break;
                                                            }
                                                            foreach (var itmc in itrb)
                                                            {
                                                                v = itmc;
                                                                // Only a result that has passed all twelve levels is
                                                                // yielded.
                                                                yield return v;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pipeline pattern with twelve "&amp;"-joined sections in the same order that
        /// Match and MultiMatchCompound use. Each sub-matcher appends its text right after its
        /// section label, so the finished string depends on that order.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DtsxPipeline _");
            builder.Append(": ");
            builder.Append("(");
            builder.Append("(");
            builder.Append("@`_.Id` :");
            IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Each "&" separates two adjacent property sections. Removing a property means
            // removing its section together with one neighbouring "&".
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Version` :");
            VersionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Description` :");
            DescriptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DefaultBufferMaxRows` :");
            DefaultBufferMaxRowsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.EngineThreads` :");
            EngineThreadsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DefaultBufferSize` :");
            DefaultBufferSizePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BLOBTempStoragePath` :");
            BLOBTempStoragePathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BufferTempStoragePath` :");
            BufferTempStoragePathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.RunInOptimizedMode` :");
            RunInOptimizedModePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Components` :");
            ComponentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Paths` :");
            PathsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a DtsxPipelineComponents node by handing its Components list to a single sequence
    /// matcher over DtsxComponent elements. How the elements are matched is left entirely to that
    /// sequence matcher.
    /// </summary>
    public class DtsxPipelineComponentsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// This is the only sub-matcher for this node type. It receives the whole list, not
        /// individual components.
        /// </summary>
        private ISeqMatcher<DtsxComponent> ComponentsPropMatcher;
        public DtsxPipelineComponentsMatcher(ISeqMatcher<DtsxComponent> ComponentsPropMatcher)
        {
            this.ComponentsPropMatcher = ComponentsPropMatcher;
        }
        /// <summary>
        /// Returns the sequence matcher's result folded into a fresh success, or that result itself
        /// when it fails. Any other node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult returnedValue;
            if (compound is DtsxPipelineComponents)
            {
                IMatchResult subMatch;
                var actualCompound = (DtsxPipelineComponents)compound;
                returnedValue = new MatchResult(true);
                // The list is passed with 0 as the sequence matcher's first argument. The same
                // value is used in MultiMatchCompound below.
                subMatch = ComponentsPropMatcher.Match(0, actualCompound.Components);
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
            }
            else returnedValue = MatchResult.Fail;
            return returnedValue;
        }
        /// <summary>
        /// Yields each result the sequence matcher produces for the list, seeded with currBs. A
        /// node of another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult v = currBs;
            if (compound is DtsxPipelineComponents)
            {
                var actualCompound = ((DtsxPipelineComponents)compound);
                foreach (var itm in ComponentsPropMatcher.MultiMatch(0, actualCompound.Components, v, ctxt))
                {
                    v = itm;
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Produces "(DtsxPipelineComponents _: ((@`_.Components` :" followed by the sequence
        /// matcher's text and ")))". There is a single section, so no "&amp;" appears.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DtsxPipelineComponents _");
            builder.Append(": ");
            builder.Append("(");
            builder.Append("(");
            builder.Append("@`_.Components` :");
            ComponentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a DtsxPipelinePaths node by giving its Paths list to one sequence matcher over
    /// DtsxPipelinePath elements. It mirrors the components matcher above in every method.
    /// </summary>
    public class DtsxPipelinePathsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// This sequence matcher is the only thing consulted for this node, and it sees the list as
        /// a whole.
        /// </summary>
        private ISeqMatcher<DtsxPipelinePath> PathsPropMatcher;
        public DtsxPipelinePathsMatcher(ISeqMatcher<DtsxPipelinePath> PathsPropMatcher)
        {
            this.PathsPropMatcher = PathsPropMatcher;
        }
        /// <summary>
        /// On failure, the sequence matcher's own result is returned. On success, that result is
        /// combined into a plain success. Any non-DtsxPipelinePaths node gives Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult returnedValue;
            if (compound is DtsxPipelinePaths)
            {
                IMatchResult subMatch;
                var actualCompound = (DtsxPipelinePaths)compound;
                returnedValue = new MatchResult(true);
                // As in the components matcher, 0 goes in as the first argument together with the
                // list.
                subMatch = PathsPropMatcher.Match(0, actualCompound.Paths);
                if (!subMatch.Success) return subMatch;
                returnedValue = returnedValue.Combine(subMatch);
            }
            else returnedValue = MatchResult.Fail;
            return returnedValue;
        }
        /// <summary>
        /// Forwards every result the sequence matcher yields for the Paths list, starting from
        /// currBs. A node of the wrong type produces an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult v = currBs;
            if (compound is DtsxPipelinePaths)
            {
                var actualCompound = ((DtsxPipelinePaths)compound);
                foreach (var itm in PathsPropMatcher.MultiMatch(0, actualCompound.Paths, v, ctxt))
                {
                    v = itm;
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Produces "(DtsxPipelinePaths _: ((@`_.Paths` :" followed by the sequence matcher's text
        /// and ")))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DtsxPipelinePaths _");
            builder.Append(": ");
            builder.Append("(");
            builder.Append("(");
            builder.Append("@`_.Paths` :");
            PathsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    public partial class DtsxPipelinePathMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// RefId is the one required property of a pipeline path: a plain IMatcher with no Option
        /// wrapper.
        /// </summary>
        private IMatcher RefIdPropMatcher;
        /// <summary>
        /// Id and the four fields after it are optional properties. Each pairs a Specified flag
        /// with a wrapped matcher, as in the pipeline matcher.
        /// </summary>
        private OptionMatcher IdPropMatcher;
        private OptionMatcher NamePropMatcher;
        private OptionMatcher DescriptionPropMatcher;
        private OptionMatcher StartIdPropMatcher;
        private OptionMatcher EndIdPropMatcher;
        /// <summary>
        /// Takes the six sub-matchers in property order, with RefId first and then the five
        /// optional ones, and stores them without checks.
        /// </summary>
        public DtsxPipelinePathMatcher(IMatcher RefIdPropMatcher,
                    OptionMatcher IdPropMatcher,
                    OptionMatcher NamePropMatcher,
                    OptionMatcher DescriptionPropMatcher,
                    OptionMatcher StartIdPropMatcher,
                    OptionMatcher EndIdPropMatcher)
        {
            this.RefIdPropMatcher = RefIdPropMatcher;
            this.IdPropMatcher = IdPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.DescriptionPropMatcher = DescriptionPropMatcher;
            this.StartIdPropMatcher = StartIdPropMatcher;
            this.EndIdPropMatcher = EndIdPropMatcher;
        }
    }

}
