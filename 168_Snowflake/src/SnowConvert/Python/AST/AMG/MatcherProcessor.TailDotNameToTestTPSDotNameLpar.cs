/*
 * Pattern matchers for several Python syntax-tree node kinds. Each nested matcher first checks
 * that a compound has one node type, then tests that node's properties against the sub-matchers it
 * was given, and succeeds only when every property matches. Match returns one combined result,
 * stops at the first failing property and hands back that property's result. MultiMatchCompound is
 * a lazy generator: it threads a running match result through the properties in declaration order
 * and yields every complete alternative, so a property matcher that yields several results
 * multiplies the output. Optional backslash properties are paired with OptionMatcher objects whose
 * Specified flag must agree with whether the node has a value, and GenerateMatchinePattern writes
 * the same structure as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor 
    { 
        public partial class PyTailDotNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches one PyTailDotName node. The optional BackSlash property is checked first,
            /// then DotName. The first failure is returned as is, so the caller sees that
            /// property's own failing result rather than a generic one. On success the result is
            /// the starting success merged via Combine with both property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any other compound type fails at once, without consulting either property
                // matcher.
                if (compound is PyTailDotName)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTailDotName typedCompound = (PyTailDotName)compound;
                    IMatchResult backSlashResult;
                    // Optional property rule: a present value with a specified matcher is matched
                    // as an atom, and an absent value with an unspecified matcher counts as
                    // success. Any mismatch fails, for example a node that has a backslash while
                    // the pattern specified none.
                    if (typedCompound.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                    {
                        backSlashResult = BackSlashPropMatcher.Matcher.MatchAtom(typedCompound.BackSlash.Value);
                    }
                    else if (!typedCompound.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                    {
                        backSlashResult = new MatchResult(true);
                    }
                    else
                    {
                        backSlashResult = MatchResult.Fail;
                    }
                    // Short-circuits so DotName is never matched once the backslash check has
                    // failed.
                    if (!backSlashResult.Success)
                    {
                        return backSlashResult;
                    }
                    // Keeps the backslash result so the final success carries what both properties
                    // contributed.
                    result = result.Combine(backSlashResult);
                    IMatchResult dotNameResult;
                    // DotName is not optional, so its matcher is consulted whenever the backslash
                    // check passes.
                    dotNameResult = DotNamePropMatcher.MatchCompound(typedCompound.DotName);
                    if (!dotNameResult.Success)
                    {
                        return dotNameResult;
                    }
                    result = result.Combine(dotNameResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Generator form of matching: yields every way the node can match, each built on
            /// currBs, the result accumulated so far by the enclosing matcher. Because this is an
            /// iterator, the type test and all property matching run only when the caller
            /// enumerates. A compound that is not a PyTailDotName yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTailDotName)
                {
                    // Running result handed from one property matcher to the next. Each level
                    // overwrites it with the alternative it is iterating over before passing it
                    // deeper.
                    IMatchResult intialBlankSpace = currBs;
                    PyTailDotName commonTyped = (PyTailDotName)compound;
                    IEnumerable<IMatchResult> backSlashResults;
                    if (commonTyped.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                    {
                        // The atom matcher may yield zero or more results, and each becomes a
                        // separate starting point for DotName matching below.
                        backSlashResults = BackSlashPropMatcher.Matcher.MultiMatchAtom(commonTyped.BackSlash.Value, intialBlankSpace, ctxt);
                    }
                    else if (!commonTyped.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                    {
                        // Absent on both sides: the running result passes through unchanged as the
                        // only alternative.
                        backSlashResults = MatchResult.SingleElementSequence(intialBlankSpace);
                    }
                    else
                    {
                        // A presence mismatch ends the enumeration with no results, the generator
                        // counterpart of MatchResult.Fail.
                        yield break;
                    }
                    // The nested loops form a cross product. With 2 backslash results and 3
                    // DotName results per backslash result, 6 results are yielded, grouped by
                    // backslash result.
                    foreach (var backSlashResult in backSlashResults)
                    {
                        // Reassigned from the outer result on every pass, so a DotName result left
                        // over from the previous pass never seeds the next one.
                        intialBlankSpace = backSlashResult;
                        foreach (var dotNameResult in DotNamePropMatcher.MultiMatchCompound(commonTyped.DotName, intialBlankSpace, ctxt))
                        {
                            intialBlankSpace = dotNameResult;
                            // Each yielded value is the result after both properties, carrying
                            // everything accumulated from currBs onward.
                            yield return intialBlankSpace;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends this matcher's pattern text. With sub-patterns X and Y it writes
            /// (PyTailDotName _: ((@`_.BackSlash` :X)&amp;(@`_.DotName` :Y))), with &amp; joining
            /// the property clauses. Each sub-matcher appends its text directly into the same
            /// builder, so the bracket appends around those calls must keep this order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTailDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                // The backslash clause is written by the OptionMatcher itself, whatever its
                // Specified state.
                BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DotName` :");
                DotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTailFuncCall node: two optional backslash properties followed by the
        /// required FuncCall property. Every method handles them in that order.
        /// </summary>
        public class PyTailFuncCallMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with the Matcher used when the node's
            /// corresponding backslash has a value.
            /// </summary>
            OptionMatcher BackSlash1PropMatcher;
            OptionMatcher BackSlash2PropMatcher;
            /// <summary>
            /// Required sub-matcher applied to the FuncCall compound.
            /// </summary>
            IMatcher FuncCallPropMatcher;

            /// <summary>
            /// Stores the three property matchers as given. Match, MultiMatchCompound and
            /// GenerateMatchinePattern all reuse these same instances.
            /// </summary>
            public PyTailFuncCallMatcher(OptionMatcher BackSlash1PropMatcher, OptionMatcher BackSlash2PropMatcher, IMatcher FuncCallPropMatcher)
            {
                this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                this.BackSlash2PropMatcher = BackSlash2PropMatcher;
                this.FuncCallPropMatcher = FuncCallPropMatcher;
            }

            /// <summary>
            /// Checks BackSlash1, then BackSlash2, then FuncCall, and returns the first failing
            /// property's result unchanged. Later properties are not examined after a failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTailFuncCall)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTailFuncCall typedCompound = (PyTailFuncCall)compound;
                    IMatchResult backSlash1Result;
                    // Same presence rule as for an optional property above: both present or both
                    // absent passes this step, and any mismatch fails. For example, BackSlash1
                    // absent while BackSlash1PropMatcher is specified fails here before BackSlash2
                    // is looked at.
                    if (typedCompound.BackSlash1.HasValue && BackSlash1PropMatcher.Specified)
                    {
                        backSlash1Result = BackSlash1PropMatcher.Matcher.MatchAtom(typedCompound.BackSlash1.Value);
                    }
                    else if (!typedCompound.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified)
                    {
                        backSlash1Result = new MatchResult(true);
                    }
                    else
                    {
                        backSlash1Result = MatchResult.Fail;
                    }
                    if (!backSlash1Result.Success)
                    {
                        return backSlash1Result;
                    }
                    // Adds the first backslash's result before BackSlash2 is tested, so a final
                    // success combines all three property results.
                    result = result.Combine(backSlash1Result);
                    IMatchResult backSlash2Result;
                    // BackSlash2 is judged independently of BackSlash1, so either may be present
                    // without the other.
                    if (typedCompound.BackSlash2.HasValue && BackSlash2PropMatcher.Specified)
                    {
                        backSlash2Result = BackSlash2PropMatcher.Matcher.MatchAtom(typedCompound.BackSlash2.Value);
                    }
                    else if (!typedCompound.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified)
                    {
                        backSlash2Result = new MatchResult(true);
                    }
                    else
                    {
                        backSlash2Result = MatchResult.Fail;
                    }
                    if (!backSlash2Result.Success)
                    {
                        return backSlash2Result;
                    }
                    result = result.Combine(backSlash2Result);
                    IMatchResult funcCallResult;
                    // Reached only when both optional checks succeeded.
                    funcCallResult = FuncCallPropMatcher.MatchCompound(typedCompound.FuncCall);
                    if (!funcCallResult.Success)
                    {
                        return funcCallResult;
                    }
                    result = result.Combine(funcCallResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates all matches as a three-level cross product: BackSlash1 alternatives, then
            /// BackSlash2 alternatives for each, then FuncCall alternatives for each of those. Each
            /// level is fed the result of the level above. Enumeration is lazy, and a compound of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTailFuncCall)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTailFuncCall commonTyped = (PyTailFuncCall)compound;
                    IEnumerable<IMatchResult> backSlash1Results;
                    if (commonTyped.BackSlash1.HasValue && BackSlash1PropMatcher.Specified)
                    {
                        backSlash1Results = BackSlash1PropMatcher.Matcher.MultiMatchAtom(commonTyped.BackSlash1.Value, intialBlankSpace, ctxt);
                    }
                    else if (!commonTyped.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified)
                    {
                        // Absent on both sides forwards currBs unchanged as the only alternative.
                        backSlash1Results = MatchResult.SingleElementSequence(intialBlankSpace);
                    }
                    else
                    {
                        // A presence mismatch on BackSlash1 yields no results.
                        yield break;
                    }
                    foreach (var backSlash1Result in backSlash1Results)
                    {
                        // Overwrites the running result with this outer alternative, so BackSlash2
                        // starts from it and not from whatever the inner loops left behind.
                        intialBlankSpace = backSlash1Result;
                        IEnumerable<IMatchResult> backSlash2Results;
                        // This presence test depends only on the node and the matcher, so it gives
                        // the same outcome for every BackSlash1 alternative.
                        if (commonTyped.BackSlash2.HasValue && BackSlash2PropMatcher.Specified)
                        {
                            backSlash2Results = BackSlash2PropMatcher.Matcher.MultiMatchAtom(commonTyped.BackSlash2.Value, intialBlankSpace, ctxt);
                        }
                        else if (!commonTyped.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified)
                        {
                            backSlash2Results = MatchResult.SingleElementSequence(intialBlankSpace);
                        }
                        else
                        {
                            // Leaves the outer loop before anything is yielded, and nothing
                            // follows that loop, so a BackSlash2 presence mismatch produces no
                            // results at all.
                            break;
                        }
                        foreach (var backSlash2Result in backSlash2Results)
                        {
                            // Reassigned per BackSlash2 alternative, so each FuncCall enumeration
                            // starts from its own backslash result.
                            intialBlankSpace = backSlash2Result;
                            // Innermost level: every FuncCall alternative built on this BackSlash2
                            // result is yielded. For example, 1 × 2 × 2 alternatives give 4
                            // yielded results.
                            foreach (var funcCallResult in FuncCallPropMatcher.MultiMatchCompound(commonTyped.FuncCall, intialBlankSpace, ctxt))
                            {
                                intialBlankSpace = funcCallResult;
                                yield return intialBlankSpace;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (PyTailFuncCall _: ((@`_.BackSlash1` :A)&amp;(@`_.BackSlash2`
            /// :B)&amp;(@`_.FuncCall` :C))), where the three sub-matchers append A, B and C in
            /// property order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTailFuncCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BackSlash1` :");
                BackSlash1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash2` :");
                BackSlash2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FuncCall` :");
                FuncCallPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTailGenExp node through its single GenExp property. Each remaining matcher
        /// in this file follows the same one-property shape, with its own node type and property.
        /// </summary>
        public class PyTailGenExpMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the GenExp compound, set once by the constructor.
            /// </summary>
            IMatcher GenExpPropMatcher;

            public PyTailGenExpMatcher(IMatcher GenExpPropMatcher)
            {
                this.GenExpPropMatcher = GenExpPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a PyTailGenExp whose GenExp matches. A failing GenExp result is
            /// returned as is, while a success is merged into a fresh success via Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTailGenExp)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTailGenExp typedCompound = (PyTailGenExp)compound;
                    IMatchResult genExpResult;
                    genExpResult = GenExpPropMatcher.MatchCompound(typedCompound.GenExp);
                    if (!genExpResult.Success)
                    {
                        return genExpResult;
                    }
                    result = result.Combine(genExpResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// With one property there is no cross product. Each GenExp alternative built on currBs
            /// is yielded in the order the sub-matcher produces it, and other compound types yield
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTailGenExp)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTailGenExp commonTyped = (PyTailGenExp)compound;
                    foreach (var genExpResult in GenExpPropMatcher.MultiMatchCompound(commonTyped.GenExp, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = genExpResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Writes (PyTailGenExp _: ((@`_.GenExp` :X))), where X is the sub-matcher's text. The
            /// clause keeps the same bracket shape as the multi-property patterns, just without any
            /// &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTailGenExp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.GenExp` :");
                GenExpPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTestArguments node by its Arguments property.
        /// </summary>
        public class PyTestArgumentsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher applied to the node's Arguments compound.
            /// </summary>
            IMatcher ArgumentsPropMatcher;

            public PyTestArgumentsMatcher(IMatcher ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            /// <summary>
            /// Type test first, then the Arguments sub-matcher. Its failure result propagates
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestArguments)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestArguments typedCompound = (PyTestArguments)compound;
                    IMatchResult argumentsResult;
                    argumentsResult = ArgumentsPropMatcher.MatchCompound(typedCompound.Arguments);
                    if (!argumentsResult.Success)
                    {
                        return argumentsResult;
                    }
                    result = result.Combine(argumentsResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields each Arguments alternative derived from currBs. If the sub-matcher
            /// yields nothing, this yields nothing as well.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestArguments)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestArguments commonTyped = (PyTestArguments)compound;
                    foreach (var argumentsResult in ArgumentsPropMatcher.MultiMatchCompound(commonTyped.Arguments, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = argumentsResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Pattern text has the form (PyTestArguments _: ((@`_.Arguments` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestArguments _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTestDelStatNewLine node by its DelStat property.
        /// </summary>
        public class PyTestDelStatNewLineMatcher : BaseTypeMatcher
        {
            IMatcher DelStatPropMatcher;

            public PyTestDelStatNewLineMatcher(IMatcher DelStatPropMatcher)
            {
                this.DelStatPropMatcher = DelStatPropMatcher;
            }

            /// <summary>
            /// Only compounds passing the PyTestDelStatNewLine type test reach the DelStat check;
            /// everything else returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestDelStatNewLine)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestDelStatNewLine typedCompound = (PyTestDelStatNewLine)compound;
                    IMatchResult delStatResult;
                    delStatResult = DelStatPropMatcher.MatchCompound(typedCompound.DelStat);
                    if (!delStatResult.Success)
                    {
                        return delStatResult;
                    }
                    result = result.Combine(delStatResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Forwards currBs into the DelStat sub-matcher and yields each of its results
            /// unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestDelStatNewLine)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestDelStatNewLine commonTyped = (PyTestDelStatNewLine)compound;
                    foreach (var delStatResult in DelStatPropMatcher.MultiMatchCompound(commonTyped.DelStat, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = delStatResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Pattern text: (PyTestDelStatNewLine _: ((@`_.DelStat` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestDelStatNewLine _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DelStat` :");
                DelStatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same logic as the newline variant, applied to PyTestDelStatSemiColon. Only the node type
        /// tested and the type name in the pattern differ.
        /// </summary>
        public class PyTestDelStatSemiColonMatcher : BaseTypeMatcher
        {
            IMatcher DelStatPropMatcher;

            public PyTestDelStatSemiColonMatcher(IMatcher DelStatPropMatcher)
            {
                this.DelStatPropMatcher = DelStatPropMatcher;
            }

            /// <summary>
            /// Fails for other compound types. Otherwise the result is the DelStat result merged
            /// into a starting success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestDelStatSemiColon)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestDelStatSemiColon typedCompound = (PyTestDelStatSemiColon)compound;
                    IMatchResult delStatResult;
                    delStatResult = DelStatPropMatcher.MatchCompound(typedCompound.DelStat);
                    if (!delStatResult.Success)
                    {
                        return delStatResult;
                    }
                    result = result.Combine(delStatResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one result per DelStat alternative, each threaded from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestDelStatSemiColon)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestDelStatSemiColon commonTyped = (PyTestDelStatSemiColon)compound;
                    foreach (var delStatResult in DelStatPropMatcher.MultiMatchCompound(commonTyped.DelStat, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = delStatResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Writes the same structure as the newline variant, under the PyTestDelStatSemiColon
            /// name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestDelStatSemiColon _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DelStat` :");
                DelStatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTestTPrimaryDot node by its TPrimary property.
        /// </summary>
        public class PyTestTPrimaryDotMatcher : BaseTypeMatcher
        {
            IMatcher TPrimaryPropMatcher;

            public PyTestTPrimaryDotMatcher(IMatcher TPrimaryPropMatcher)
            {
                this.TPrimaryPropMatcher = TPrimaryPropMatcher;
            }

            /// <summary>
            /// A non-matching type returns MatchResult.Fail. A failing TPrimary returns its own
            /// result, and a passing one is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestTPrimaryDot)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestTPrimaryDot typedCompound = (PyTestTPrimaryDot)compound;
                    IMatchResult tPrimaryResult;
                    tPrimaryResult = TPrimaryPropMatcher.MatchCompound(typedCompound.TPrimary);
                    if (!tPrimaryResult.Success)
                    {
                        return tPrimaryResult;
                    }
                    result = result.Combine(tPrimaryResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields every TPrimary alternative built from currBs, lazily and in sub-matcher
            /// order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestTPrimaryDot)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestTPrimaryDot commonTyped = (PyTestTPrimaryDot)compound;
                    foreach (var tPrimaryResult in TPrimaryPropMatcher.MultiMatchCompound(commonTyped.TPrimary, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = tPrimaryResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Pattern text: (PyTestTPrimaryDot _: ((@`_.TPrimary` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestTPrimaryDot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPrimary` :");
                TPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTestTPrimaryDotNameComma node by its TPrimaryDotName property.
        /// </summary>
        public class PyTestTPrimaryDotNameCommaMatcher : BaseTypeMatcher
        {
            IMatcher TPrimaryDotNamePropMatcher;

            public PyTestTPrimaryDotNameCommaMatcher(IMatcher TPrimaryDotNamePropMatcher)
            {
                this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
            }

            /// <summary>
            /// The type test comes first, so the sub-matcher only ever receives the TPrimaryDotName
            /// of a node of this type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestTPrimaryDotNameComma)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestTPrimaryDotNameComma typedCompound = (PyTestTPrimaryDotNameComma)compound;
                    IMatchResult tPrimaryDotNameResult;
                    tPrimaryDotNameResult = TPrimaryDotNamePropMatcher.MatchCompound(typedCompound.TPrimaryDotName);
                    if (!tPrimaryDotNameResult.Success)
                    {
                        return tPrimaryDotNameResult;
                    }
                    result = result.Combine(tPrimaryDotNameResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each TPrimaryDotName alternative built on currBs is yielded as it is produced, so
            /// callers can stop early without further matching work.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestTPrimaryDotNameComma)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestTPrimaryDotNameComma commonTyped = (PyTestTPrimaryDotNameComma)compound;
                    foreach (var tPrimaryDotNameResult in TPrimaryDotNamePropMatcher.MultiMatchCompound(commonTyped.TPrimaryDotName, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = tPrimaryDotNameResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Pattern text: (PyTestTPrimaryDotNameComma _: ((@`_.TPrimaryDotName` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestTPrimaryDotNameComma _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPrimaryDotName` :");
                TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTestTPrimarySuffixDot node by its TPrimarySuffix property.
        /// </summary>
        public class PyTestTPrimarySuffixDotMatcher : BaseTypeMatcher
        {
            IMatcher TPrimarySuffixPropMatcher;

            public PyTestTPrimarySuffixDotMatcher(IMatcher TPrimarySuffixPropMatcher)
            {
                this.TPrimarySuffixPropMatcher = TPrimarySuffixPropMatcher;
            }

            /// <summary>
            /// The result is the TPrimarySuffix result itself on failure, or that result combined
            /// into a starting success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestTPrimarySuffixDot)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestTPrimarySuffixDot typedCompound = (PyTestTPrimarySuffixDot)compound;
                    IMatchResult tPrimarySuffixResult;
                    tPrimarySuffixResult = TPrimarySuffixPropMatcher.MatchCompound(typedCompound.TPrimarySuffix);
                    if (!tPrimarySuffixResult.Success)
                    {
                        return tPrimarySuffixResult;
                    }
                    result = result.Combine(tPrimarySuffixResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Threads currBs through the TPrimarySuffix sub-matcher and yields every alternative
            /// it produces.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestTPrimarySuffixDot)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestTPrimarySuffixDot commonTyped = (PyTestTPrimarySuffixDot)compound;
                    foreach (var tPrimarySuffixResult in TPrimarySuffixPropMatcher.MultiMatchCompound(commonTyped.TPrimarySuffix, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = tPrimarySuffixResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Pattern text: (PyTestTPrimarySuffixDot _: ((@`_.TPrimarySuffix` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestTPrimarySuffixDot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPrimarySuffix` :");
                TPrimarySuffixPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTestTPSDotNameLpar node by its TPSDotName property.
        /// </summary>
        public class PyTestTPSDotNameLparMatcher : BaseTypeMatcher
        {
            IMatcher TPSDotNamePropMatcher;

            public PyTestTPSDotNameLparMatcher(IMatcher TPSDotNamePropMatcher)
            {
                this.TPSDotNamePropMatcher = TPSDotNamePropMatcher;
            }

            /// <summary>
            /// Like the other single-property matchers: type test, one sub-match, and the failing
            /// result returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTestTPSDotNameLpar)
                {
                    IMatchResult result = new MatchResult(true);
                    PyTestTPSDotNameLpar typedCompound = (PyTestTPSDotNameLpar)compound;
                    IMatchResult tPSDotNameResult;
                    tPSDotNameResult = TPSDotNamePropMatcher.MatchCompound(typedCompound.TPSDotName);
                    if (!tPSDotNameResult.Success)
                    {
                        return tPSDotNameResult;
                    }
                    result = result.Combine(tPSDotNameResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each TPSDotName alternative built on currBs. A compound of another type
            /// produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PyTestTPSDotNameLpar)
                {
                    IMatchResult intialBlankSpace = currBs;
                    PyTestTPSDotNameLpar commonTyped = (PyTestTPSDotNameLpar)compound;
                    foreach (var tPSDotNameResult in TPSDotNamePropMatcher.MultiMatchCompound(commonTyped.TPSDotName, intialBlankSpace, ctxt))
                    {
                        intialBlankSpace = tPSDotNameResult;
                        yield return intialBlankSpace;
                    }
                }
            }
            /// <summary>
            /// Pattern text: (PyTestTPSDotNameLpar _: ((@`_.TPSDotName` :X))), with X appended by
            /// the sub-matcher between the clause brackets.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTestTPSDotNameLpar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPSDotName` :");
                TPSDotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
