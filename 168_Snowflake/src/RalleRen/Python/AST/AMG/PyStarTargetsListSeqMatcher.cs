/*
 * Matches a PyStarTargetsListSeq node on two properties in order. The first is StarTarget, a
 * sequence of PyStarTarget elements handled by a sequence matcher starting at index 0. The second
 * is an optional Comma atom handled by an OptionMatcher. Match stops at the first failure and
 * combines the two successes into one result. MultiMatchCompound nests the searches: for each
 * StarTarget alternative, it tries the Comma using that alternative as its starting result.
 * GenerateMatchinePattern joins both property clauses with "&".
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PyStarTargetsListSeqMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the StarTarget list; it is called with a start index of 0, so
            /// matching begins at the first element.
            /// </summary>
            ISeqMatcher<PyStarTarget> StarTargetPropMatcher;
            /// <summary>
            /// OptionMatcher for the optional Comma atom; its Matcher is used only when Specified
            /// is true.
            /// </summary>
            OptionMatcher CommaPropMatcher;

            public PyStarTargetsListSeqMatcher(
                ISeqMatcher<PyStarTarget> StarTargetPropMatcher,
                OptionMatcher CommaPropMatcher)
            {
                this.StarTargetPropMatcher = StarTargetPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PyStarTargetsListSeq)
                {
                    var concreteComp = (PyStarTargetsListSeq)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // StarTarget is checked first. If it fails, that result is returned even if
                    // the Comma would also fail.
                    bs = StarTargetPropMatcher.Match(0, concreteComp.StarTarget);
                    if (!bs.Success)
                    {
                        return bs;
                    }
                    ret = ret.Combine(bs);

                    // A Comma present on the node with a specified pattern is matched as an atom.
                    // A Comma absent on the node with no pattern succeeds. For example, a node
                    // with a trailing comma against a pattern with no comma specified falls to the
                    // Fail branch.
                    if (concreteComp.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        bs = CommaPropMatcher.Matcher.MatchAtom(concreteComp.Comma.Value);
                    }
                    else if (!concreteComp.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        bs = new MatchResult(true);
                    }
                    else
                    {
                        bs = MatchResult.Fail;
                    }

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
                if (compound is PyStarTargetsListSeq)
                {
                    var concreteComp = (PyStarTargetsListSeq)compound;
                    // The Comma is checked again inside each StarTarget alternative, because the
                    // Comma search must start from that alternative's result.
                    foreach (var bsCol0 in StarTargetPropMatcher.MultiMatch(0, concreteComp.StarTarget, bs, ctxt))
                    {
                        bs = bsCol0;
                        IEnumerable<IMatchResult> bsEnm;
                        if (concreteComp.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            bsEnm = CommaPropMatcher.Matcher.MultiMatchAtom(concreteComp.Comma.Value, bs, ctxt);
                        }
                        else if (!concreteComp.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            bsEnm = MatchResult.SingleElementSequence(bs);
                        }
                        else { yield break; }
                        foreach (var bsAny in bsEnm)
                        {
                            bs = bsAny;
                            // With both optional sides absent, each StarTarget alternative is
                            // yielded once, unchanged.
                            yield return bs;
                        }
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarTargetsListSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarTarget` :");
                StarTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" requires both the StarTarget clause and the Comma clause to hold.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
