/*
 * Matches a SclTemplateStatDcl node by checking, in order, its Annotations sequence, its Modifiers
 * sequence and its Dcl child. The sequence matchers are called with 0 in both Match and
 * MultiMatch. Match returns at the first failing step. MultiMatchCompound nests three searches, so
 * every yielded binding reflects one choice for each property. GenerateMatchinePattern joins the
 * three property patterns with "&".
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl"/>.
    /// </summary>
    public partial class SclTemplateStatDclMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Any other node type gets MatchResult.Fail. Otherwise Annotations, Modifiers and Dcl are
        /// checked in that fixed order, and each success is combined onto the running result.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl _SclTemplateStatDcl = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Annotations is a sequence, so it goes through the sequence matcher's Match with
                // 0 and the whole Annotations collection.
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.AnnotationsPropMatcher.Match(0, _SclTemplateStatDcl.Annotations);
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_1 = this.ModifiersPropMatcher.Match(0, _SclTemplateStatDcl.Modifiers);
                // A failed Modifiers check returns here, so Dcl is examined only when both
                // sequences have matched.
                if ((subMatch_1.Success == false))
                {
                    return subMatch_1;
                }
                res = res.Combine(subMatch_1);
                // Dcl is a single child and is matched as a compound.
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_2 = this.DclPropMatcher.MatchCompound(_SclTemplateStatDcl.Dcl);
                if ((subMatch_2.Success == false))
                {
                    return subMatch_2;
                }
                res = res.Combine(subMatch_2);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }

        /// <summary>
        /// Yields bindings in nested order: each Annotations binding on currBs, then each Modifiers
        /// binding on that, then each Dcl binding on that. An empty search at any level yields
        /// nothing for that branch, and a node of another type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl _SclTemplateStatDcl = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.AnnotationsPropMatcher.MultiMatch(0, _SclTemplateStatDcl.Annotations, res, ctxt))
                {
                    res = subBs_0;
                    // res is reassigned before each inner search, so the Modifiers search extends
                    // the current Annotations binding and the Dcl search extends the current
                    // Modifiers binding.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_1 in this.ModifiersPropMatcher.MultiMatch(0, _SclTemplateStatDcl.Modifiers, res, ctxt))
                    {
                        res = subBs_1;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_2 in this.DclPropMatcher.MultiMatchCompound(_SclTemplateStatDcl.Dcl, res, ctxt))
                        {
                            res = subBs_2;
                            yield return res;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With sub-patterns A, M and D the output is (SclTemplateStatDcl _: ((@`_.Annotations`
        /// :A)&amp;(@`_.Modifiers` :M)&amp;(@`_.Dcl` :D))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTemplateStatDcl _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Annotations` :");
            this.AnnotationsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Modifiers` :");
            this.ModifiersPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Dcl` :");
            this.DclPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
