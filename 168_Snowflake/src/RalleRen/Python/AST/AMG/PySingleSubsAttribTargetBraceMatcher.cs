/*
 * Matches a PySingleSubsAttribTargetBrace node by handing its single TPrimaryBracedSlices child to
 * an injected matcher. Match gives one result: a failure for any other node type, the child's own
 * result if that fails, and otherwise a fresh success combined with the child's result.
 * MultiMatchCompound lazily yields every alternative the child matcher produces from the caller's
 * current result, and yields none for other node types. GenerateMatchinePattern writes the same
 * structure as text.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PySingleSubsAttribTargetBraceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's TPrimaryBracedSlices property; it is set only by the
            /// constructor and is never replaced.
            /// </summary>
            IMatcher TPrimaryBracedSlicesPropMatcher;

            public PySingleSubsAttribTargetBraceMatcher(
                IMatcher TPrimaryBracedSlicesPropMatcher)
            {
                this.TPrimaryBracedSlicesPropMatcher = TPrimaryBracedSlicesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PySingleSubsAttribTargetBrace)
                {
                    var concreteComp = (PySingleSubsAttribTargetBrace)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // The child's failing result is returned as it is, instead of
                    // MatchResult.Fail, so the caller gets whatever the child matcher reported.
                    bs = TPrimaryBracedSlicesPropMatcher.MatchCompound(concreteComp.TPrimaryBracedSlices);
                    if (!bs.Success)
                    {
                        return bs;
                    }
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
                if (compound is PySingleSubsAttribTargetBrace)
                {
                    var concreteComp = (PySingleSubsAttribTargetBrace)compound;
                    // Each child alternative is yielded as soon as it is produced, so the caller
                    // can stop early. Because the loop runs only inside the type check, a node of
                    // another type yields an empty sequence.
                    foreach (var bsCol0 in TPrimaryBracedSlicesPropMatcher.MultiMatchCompound(concreteComp.TPrimaryBracedSlices, bs, ctxt))
                    {
                        bs = bsCol0;
                        yield return bs;
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySingleSubsAttribTargetBrace _");
                builder.Append(": (");
                builder.Append("(");
                // The property name in backticks must match the node property that Match reads, so
                // the text pattern and the in-code check describe the same child.
                builder.Append("@`_.TPrimaryBracedSlices` :");
                TPrimaryBracedSlicesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
