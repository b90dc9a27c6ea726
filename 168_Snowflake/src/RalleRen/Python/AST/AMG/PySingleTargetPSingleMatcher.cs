/*
 * Matches a PySingleTargetPSingle node through its nested SingleTarget child, which is delegated
 * to an injected compound matcher. Match rejects other node types with MatchResult.Fail and
 * returns a failing child result unchanged. On success it combines the child result into a new
 * success. MultiMatchCompound forwards the caller's current result into the child matcher and
 * yields each alternative lazily. GenerateMatchinePattern writes the node's pattern text around
 * the child's pattern.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PySingleTargetPSingleMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the SingleTarget property, stored by the constructor.
            /// </summary>
            IMatcher SingleTargetPropMatcher;

            public PySingleTargetPSingleMatcher(
                IMatcher SingleTargetPropMatcher)
            {
                this.SingleTargetPropMatcher = SingleTargetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PySingleTargetPSingle)
                {
                    var concreteComp = (PySingleTargetPSingle)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // SingleTarget is matched as a compound node. A failure here ends Match
                    // immediately with the child's result.
                    bs = SingleTargetPropMatcher.MatchCompound(concreteComp.SingleTarget);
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
                if (compound is PySingleTargetPSingle)
                {
                    var concreteComp = (PySingleTargetPSingle)compound;
                    // There is no extra property to check after SingleTarget, so each child
                    // alternative is yielded directly.
                    foreach (var bsCol0 in SingleTargetPropMatcher.MultiMatchCompound(concreteComp.SingleTarget, bs, ctxt))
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
                builder.Append("PySingleTargetPSingle _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SingleTarget` :");
                SingleTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
