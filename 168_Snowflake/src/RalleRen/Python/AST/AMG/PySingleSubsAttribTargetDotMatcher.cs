/*
 * Matches a PySingleSubsAttribTargetDot node by delegating its only child, TPrimaryDotName, to a
 * matcher supplied at construction. Match returns MatchResult.Fail for other node types and passes
 * a failing child result straight through. A successful child result is combined into a new
 * success. MultiMatchCompound threads the caller's current result into the child matcher and
 * re-yields each alternative it finds. GenerateMatchinePattern emits the matching text pattern by
 * nesting the child matcher's own pattern.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PySingleSubsAttribTargetDotMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the TPrimaryDotName property, injected through the constructor.
            /// </summary>
            IMatcher TPrimaryDotNamePropMatcher;

            public PySingleSubsAttribTargetDotMatcher(
                IMatcher TPrimaryDotNamePropMatcher)
            {
                this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PySingleSubsAttribTargetDot)
                {
                    var concreteComp = (PySingleSubsAttribTargetDot)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // The child is a compound node, so it is matched with MatchCompound. If this
                    // check fails, the method returns before combining anything.
                    bs = TPrimaryDotNamePropMatcher.MatchCompound(concreteComp.TPrimaryDotName);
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
                if (compound is PySingleSubsAttribTargetDot)
                {
                    var concreteComp = (PySingleSubsAttribTargetDot)compound;
                    // The number of results equals the number the child matcher yields. For
                    // example, two child alternatives give two yields, each already built on
                    // currBs.
                    foreach (var bsCol0 in TPrimaryDotNamePropMatcher.MultiMatchCompound(concreteComp.TPrimaryDotName, bs, ctxt))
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
                builder.Append("PySingleSubsAttribTargetDot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPrimaryDotName` :");
                TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
