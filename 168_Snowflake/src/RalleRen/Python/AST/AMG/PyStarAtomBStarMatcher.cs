/*
 * Matches a PyStarAtomBStar node whose StarTargetsListSeq property is optional, using an
 * OptionMatcher. The OptionMatcher's Specified flag says whether the pattern expects that
 * property. A match needs the node's value and the pattern's expectation to agree: both present
 * means delegating to the wrapped matcher, and both absent means success. A mismatch in either
 * direction fails. Match returns a single result, while MultiMatchCompound yields alternatives, or
 * passes the caller's result through once when both sides are absent. GenerateMatchinePattern
 * writes the text form.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class PyStarAtomBStarMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher for the optional StarTargetsListSeq; its Matcher is used only when
            /// Specified is true.
            /// </summary>
            OptionMatcher StarTargetsListSeqPropMatcher;

            public PyStarAtomBStarMatcher(
                OptionMatcher StarTargetsListSeqPropMatcher)
            {
                this.StarTargetsListSeqPropMatcher = StarTargetsListSeqPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is PyStarAtomBStar)
                {
                    var concreteComp = (PyStarAtomBStar)compound;
                    ret = new MatchResult(true);
                    IMatchResult bs = null;

                    // There are four cases. Value present and pattern specified delegates to the
                    // wrapped matcher. Value absent and pattern unspecified is an automatic
                    // success. Value present but pattern unspecified fails, and so does value
                    // absent but pattern specified.
                    if (concreteComp.StarTargetsListSeq.HasValue && StarTargetsListSeqPropMatcher.Specified)
                    {
                        bs = StarTargetsListSeqPropMatcher.Matcher.MatchCompound(concreteComp.StarTargetsListSeq.Value);
                    }
                    else if (!concreteComp.StarTargetsListSeq.HasValue && !StarTargetsListSeqPropMatcher.Specified)
                    {
                        // Both sides are absent, so there is nothing to compare. A plain success
                        // leaves the combined result unchanged apart from the success flag.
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
                if (compound is PyStarAtomBStar)
                {
                    var concreteComp = (PyStarAtomBStar)compound;
                    IEnumerable<IMatchResult> bsEnm;
                    // This follows the same four cases as Match, but produces a sequence of
                    // results instead of a single result.
                    if (concreteComp.StarTargetsListSeq.HasValue && StarTargetsListSeqPropMatcher.Specified)
                    {
                        bsEnm = StarTargetsListSeqPropMatcher.Matcher.MultiMatchCompound(concreteComp.StarTargetsListSeq.Value, bs, ctxt);
                    }
                    else if (!concreteComp.StarTargetsListSeq.HasValue && !StarTargetsListSeqPropMatcher.Specified)
                    {
                        // When both sides are absent, the caller's result is passed through as
                        // exactly one alternative, so the enumeration still yields once.
                        bsEnm = MatchResult.SingleElementSequence(bs);
                    }
                    else { yield break; }
                    foreach (var bsAny in bsEnm)
                    {
                        bs = bsAny;
                        yield return bs;
                    }
                }
                yield break;
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarAtomBStar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarTargetsListSeq` :");
                // The OptionMatcher writes its own pattern text, which covers the case where no
                // inner pattern is specified.
                StarTargetsListSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
