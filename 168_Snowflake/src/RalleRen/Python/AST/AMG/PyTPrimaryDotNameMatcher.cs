/*
 * Matches a PyTPrimaryDotName node on its TPrimary and DotName compound children, in that order,
 * each with its own injected matcher. Match fails for other node types, returns the first failing
 * child result, and otherwise combines both child results into a single success.
 * MultiMatchCompound chains the two searches: each TPrimary alternative seeds the DotName matcher,
 * and every resulting alternative is yielded lazily. GenerateMatchinePattern writes the pattern
 * text with both child clauses joined by "&".
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PyTPrimaryDotNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the TPrimary child, which is checked first.
            /// </summary>
            IMatcher TPrimaryPropMatcher;
            /// <summary>
            /// Matcher for the DotName child, which is checked after TPrimary succeeds.
            /// </summary>
            IMatcher DotNamePropMatcher;

            public PyTPrimaryDotNameMatcher(
                IMatcher TPrimaryPropMatcher,
                IMatcher DotNamePropMatcher)
            {
                this.TPrimaryPropMatcher = TPrimaryPropMatcher;
                this.DotNamePropMatcher = DotNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PyTPrimaryDotName)
                {
                    var concreteComp = (PyTPrimaryDotName)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    bs = TPrimaryPropMatcher.MatchCompound(concreteComp.TPrimary);
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    ret = ret.Combine(bs);

                    // DotName is reached only when TPrimary has already matched. A failure here
                    // returns DotName's result, not TPrimary's.
                    bs = DotNamePropMatcher.MatchCompound(concreteComp.DotName);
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
                if (compound is PyTPrimaryDotName)
                {
                    var concreteComp = (PyTPrimaryDotName)compound;
                    // For each TPrimary alternative, DotName is searched starting from that
                    // alternative. For example, 1 TPrimary alternative with 2 DotName alternatives
                    // gives 2 yields.
                    foreach (var bsCol0 in TPrimaryPropMatcher.MultiMatchCompound(concreteComp.TPrimary, bs, ctxt))
                    {
                        bs = bsCol0;
                        foreach (var bsCol1 in DotNamePropMatcher.MultiMatchCompound(concreteComp.DotName, bs, ctxt))
                        {
                            bs = bsCol1;
                            // Each yielded result has passed through both child matchers, starting
                            // from currBs.
                            yield return bs;
                        }
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTPrimaryDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TPrimary` :");
                TPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" between the clauses requires both TPrimary and DotName to match, as
                // Match does.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DotName` :");
                DotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
