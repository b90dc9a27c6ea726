/*
 * Matches a SclClassTemplateOptTemplateBody node in two steps: its optional Extends value against
 * an OptionMatcher, then its TemplateBody child against a plain sub-matcher. Extends is checked
 * first and TemplateBody is reached only if Extends passes. In MultiMatchCompound, each Extends
 * binding feeds the TemplateBody search, so results come out as nested combinations.
 * GenerateMatchinePattern joins both property patterns with "&".
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody"/>.
    /// </summary>
    public class SclClassTemplateOptTemplateBodyMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Pattern for the optional Extends value. Its Specified flag says whether the pattern
        /// expects a value, and its Matcher is used only when both pattern and node have one.
        /// </summary>
        private OptionMatcher ExtendsPropMatcher;

        /// <summary>
        /// Sub-matcher for the TemplateBody child, which is always matched as a compound.
        /// </summary>
        private IMatcher TemplateBodyPropMatcher;

        public SclClassTemplateOptTemplateBodyMatcher(OptionMatcher ExtendsPropMatcher, IMatcher TemplateBodyPropMatcher)
        {
            this.ExtendsPropMatcher = ExtendsPropMatcher;
            this.TemplateBodyPropMatcher = TemplateBodyPropMatcher;
        }

        /// <summary>
        /// Any other node type gets MatchResult.Fail. Otherwise Extends and then TemplateBody are
        /// checked in that order, and the first failing result is returned unchanged.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody))
            {
                Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody _SclClassTemplateOptTemplateBody = (Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0;
                // Presence has to agree on both sides. Only when the node has an Extends value and
                // the pattern specifies one is the value itself matched, as an atom.
                if (((_SclClassTemplateOptTemplateBody.Extends.HasValue == true) && (this.ExtendsPropMatcher.Specified == true)))
                {
                    subMatch_0 = this.ExtendsPropMatcher.Matcher.MatchAtom(_SclClassTemplateOptTemplateBody.Extends.Value);
                }
                else
                {
                    // If the node has no Extends and the pattern specifies none, the step counts
                    // as a success. For example, an Extends-less node against an unspecified
                    // pattern passes here and goes on to TemplateBody.
                    if (((_SclClassTemplateOptTemplateBody.Extends.HasValue == false) && (this.ExtendsPropMatcher.Specified == false)))
                    {
                        subMatch_0 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side has a value, for example a node without Extends against
                        // a pattern that specifies one. This fails at once and TemplateBody is
                        // never examined.
                        subMatch_0 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                }
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
                // Reached only after the Extends step succeeded. Its result is combined on top of
                // the Extends result.
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_1 = this.TemplateBodyPropMatcher.MatchCompound(_SclClassTemplateOptTemplateBody.TemplateBody);
                if ((subMatch_1.Success == false))
                {
                    return subMatch_1;
                }
                res = res.Combine(subMatch_1);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }

        /// <summary>
        /// Yields every combined binding: for each Extends binding, every TemplateBody binding that
        /// extends it. A node of another type, or a presence mismatch on Extends, yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody))
            {
                Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody _SclClassTemplateOptTemplateBody = (Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptTemplateBody)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subMatches_0;
                if (((_SclClassTemplateOptTemplateBody.Extends.HasValue == true) && (this.ExtendsPropMatcher.Specified == true)))
                {
                    subMatches_0 = this.ExtendsPropMatcher.Matcher.MultiMatchAtom(_SclClassTemplateOptTemplateBody.Extends.Value, res, ctxt);
                }
                else
                {
                    // After the first branch, this test is true exactly when one side has Extends
                    // and the other does not. That is the same mismatch that Match turns into
                    // Fail; here it ends the sequence with no results.
                    if (((_SclClassTemplateOptTemplateBody.Extends.HasValue == true) || (this.ExtendsPropMatcher.Specified == true)))
                    {
                        yield break;
                    }
                    // Both sides lack Extends, so the current bindings pass through unchanged as a
                    // one-element sequence and TemplateBody is still searched.
                    subMatches_0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                }
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in subMatches_0)
                {
                    res = subBs_0;
                    // res was just set to the outer binding, so every TemplateBody search starts
                    // from the Extends binding that produced it.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_1 in this.TemplateBodyPropMatcher.MultiMatchCompound(_SclClassTemplateOptTemplateBody.TemplateBody, res, ctxt))
                    {
                        res = subBs_1;
                        yield return res;
                    }
                }
            }
        }

        /// <summary>
        /// If the two property patterns write E and T, the output is
        /// (SclClassTemplateOptTemplateBody _: ((@`_.Extends` :E)&amp;(@`_.TemplateBody` :T))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclClassTemplateOptTemplateBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Extends` :");
            this.ExtendsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TemplateBody` :");
            this.TemplateBodyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
