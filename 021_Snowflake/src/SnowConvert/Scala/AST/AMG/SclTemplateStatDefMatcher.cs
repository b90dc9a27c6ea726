/*
 * Matches a SclTemplateStatDef node by checking, in order, its Annotations sequence, its Modifiers
 * sequence and its Def child, using three matchers supplied to the constructor. Match returns at
 * the first failing step. MultiMatchCompound nests three searches so that each binding extends the
 * one before it. GenerateMatchinePattern joins the three property patterns with "&".
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef"/>.
    /// </summary>
    public class SclTemplateStatDefMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sequence matcher for the node's Annotations, typed to SclAnnotation elements. It is
        /// called with 0 and the whole collection.
        /// </summary>
        private ISeqMatcher<Snowflake.SnowConvert.Scala.AST.SclAnnotation> AnnotationsPropMatcher;

        /// <summary>
        /// Sequence matcher for the node's Modifiers, typed to SclModifier elements and called the
        /// same way as the annotations matcher.
        /// </summary>
        private ISeqMatcher<Snowflake.SnowConvert.Scala.AST.SclModifier> ModifiersPropMatcher;

        /// <summary>
        /// Sub-matcher for the single Def child, used through the compound entry points.
        /// </summary>
        private IMatcher DefPropMatcher;

        public SclTemplateStatDefMatcher(ISeqMatcher<Snowflake.SnowConvert.Scala.AST.SclAnnotation> AnnotationsPropMatcher, ISeqMatcher<Snowflake.SnowConvert.Scala.AST.SclModifier> ModifiersPropMatcher, IMatcher DefPropMatcher)
        {
            this.AnnotationsPropMatcher = AnnotationsPropMatcher;
            this.ModifiersPropMatcher = ModifiersPropMatcher;
            this.DefPropMatcher = DefPropMatcher;
        }

        /// <summary>
        /// Any other node type gets MatchResult.Fail. Otherwise the three properties are checked in
        /// order, each success is combined onto the running result, and the first failing result is
        /// returned unchanged.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef _SclTemplateStatDef = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.AnnotationsPropMatcher.Match(0, _SclTemplateStatDef.Annotations);
                // If Annotations fails, Modifiers and Def are never examined.
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_1 = this.ModifiersPropMatcher.Match(0, _SclTemplateStatDef.Modifiers);
                if ((subMatch_1.Success == false))
                {
                    return subMatch_1;
                }
                res = res.Combine(subMatch_1);
                // Reached only after both sequences matched. The Def result is the last one
                // combined.
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_2 = this.DefPropMatcher.MatchCompound(_SclTemplateStatDef.Def);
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
        /// Yields every full combination: each Annotations binding from currBs, extended by each
        /// Modifiers binding, extended by each Def binding. For example, two annotation bindings
        /// that each allow one modifier binding and one Def binding give two results. A node of
        /// another type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef _SclTemplateStatDef = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatDef)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.AnnotationsPropMatcher.MultiMatch(0, _SclTemplateStatDef.Annotations, res, ctxt))
                {
                    res = subBs_0;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_1 in this.ModifiersPropMatcher.MultiMatch(0, _SclTemplateStatDef.Modifiers, res, ctxt))
                    {
                        res = subBs_1;
                        // res here is the current Modifiers binding, which already carries the
                        // Annotations binding, so each Def search sees both earlier choices.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_2 in this.DefPropMatcher.MultiMatchCompound(_SclTemplateStatDef.Def, res, ctxt))
                        {
                            res = subBs_2;
                            yield return res;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With sub-patterns A, M and D this writes (SclTemplateStatDef _: ((@`_.Annotations`
        /// :A)&amp;(@`_.Modifiers` :M)&amp;(@`_.Def` :D))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTemplateStatDef _");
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
            builder.Append("@`_.Def` :");
            this.DefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
