/*
 * Matches a PyTPrimaryBracedSlices node, which has two compound children, TPrimary and
 * BracedSlices, each checked by its own injected matcher. Match checks TPrimary first and
 * BracedSlices second, returns the first failing result, and otherwise combines both into one
 * success. MultiMatchCompound performs a nested search: each TPrimary alternative becomes the
 * starting result for BracedSlices, so it yields every compatible pair. GenerateMatchinePattern
 * emits both clauses joined with "&".
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PyTPrimaryBracedSlicesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the TPrimary child; it is applied before the BracedSlices matcher.
            /// </summary>
            IMatcher TPrimaryPropMatcher;
            /// <summary>
            /// Matcher for the BracedSlices child; it is applied second.
            /// </summary>
            IMatcher BracedSlicesPropMatcher;

            public PyTPrimaryBracedSlicesMatcher(
                IMatcher TPrimaryPropMatcher,
                IMatcher BracedSlicesPropMatcher)
            {
                this.TPrimaryPropMatcher = TPrimaryPropMatcher;
                this.BracedSlicesPropMatcher = BracedSlicesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PyTPrimaryBracedSlices)
                {
                    var concreteComp = (PyTPrimaryBracedSlices)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // If TPrimary fails, BracedSlices is never examined.
                    bs = TPrimaryPropMatcher.MatchCompound(concreteComp.TPrimary);
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    ret = ret.Combine(bs);

                    bs = BracedSlicesPropMatcher.MatchCompound(concreteComp.BracedSlices);
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    // Both child results are folded into the same ret, first TPrimary's and then
                    // BracedSlices's.
                    ret = ret.Combine(bs);
                }
                else
                {
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is PyTPrimaryBracedSlices)
                {
                    var concreteComp = (PyTPrimaryBracedSlices)compound;
                    // The yields form a cross product. For example, if TPrimary yields 2
                    // alternatives and BracedSlices yields 3 for each, up to 6 results come out,
                    // in TPrimary order. A TPrimary alternative for which BracedSlices yields
                    // nothing contributes nothing.
                    foreach (var bsCol0 in TPrimaryPropMatcher.MultiMatchCompound(concreteComp.TPrimary, bs, ctxt))
                    {
                        bs = bsCol0;
                        // The inner search starts from the current TPrimary alternative, so any
                        // bindings it holds carry over into the BracedSlices matching.
                        foreach (var bsCol1 in BracedSlicesPropMatcher.MultiMatchCompound(concreteComp.BracedSlices, bs, ctxt))
                        {
                            bs = bsCol1;
                            yield return bs;
                        }
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPrimaryBracedSlices _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPrimary` :");
                TPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" means the TPrimary clause and the BracedSlices clause must both match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BracedSlices` :");
                BracedSlicesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
