/*
 * Matches a PySingleTargetSingleSubscript node by delegating its SingleSubscriptAttributeTarget
 * child to a matcher passed to the constructor. Match returns MatchResult.Fail when the node is of
 * another type and returns the child's result when that result fails. Otherwise it returns a fresh
 * success combined with the child's result. MultiMatchCompound starts the child matcher from the
 * caller's current result and yields each alternative it produces, or none for a node of another
 * type. GenerateMatchinePattern emits the text pattern with the child's pattern nested inside.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PySingleTargetSingleSubscriptMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the SingleSubscriptAttributeTarget property; it is assigned once, in the
            /// constructor.
            /// </summary>
            IMatcher SingleSubscriptAttributeTargetPropMatcher;

            public PySingleTargetSingleSubscriptMatcher(
                IMatcher SingleSubscriptAttributeTargetPropMatcher)
            {
                this.SingleSubscriptAttributeTargetPropMatcher = SingleSubscriptAttributeTargetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PySingleTargetSingleSubscript)
                {
                    var concreteComp = (PySingleTargetSingleSubscript)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // The child's result is checked before it is combined, so a failing child
                    // never reaches Combine.
                    bs = SingleSubscriptAttributeTargetPropMatcher.MatchCompound(concreteComp.SingleSubscriptAttributeTarget);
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
                if (compound is PySingleTargetSingleSubscript)
                {
                    var concreteComp = (PySingleTargetSingleSubscript)compound;
                    // Results are produced on demand. Each one yielded is the child's result built
                    // from currBs, and bs holds the most recent one.
                    foreach (var bsCol0 in SingleSubscriptAttributeTargetPropMatcher.MultiMatchCompound(concreteComp.SingleSubscriptAttributeTarget, bs, ctxt))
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
                builder.Append("PySingleTargetSingleSubscript _");
                builder.Append(": (");
                builder.Append("(");
                // This clause names the same property that Match reads, so the emitted text stays
                // in step with the in-code check.
                builder.Append("@`_.SingleSubscriptAttributeTarget` :");
                SingleSubscriptAttributeTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
