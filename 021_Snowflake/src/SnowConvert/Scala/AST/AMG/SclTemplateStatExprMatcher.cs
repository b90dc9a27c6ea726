/*
 * Matches a SclTemplateStatExpr node by confirming its type and delegating its Expression child to
 * one sub-matcher. Match returns a single combined result, MultiMatchCompound streams each child
 * binding, and GenerateMatchinePattern writes the pattern text.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr"/>.
    /// </summary>
    public class SclTemplateStatExprMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher for the Expression child, set by the constructor and read by every method.
        /// </summary>
        private IMatcher ExpressionPropMatcher;

        public SclTemplateStatExprMatcher(IMatcher ExpressionPropMatcher)
        {
            this.ExpressionPropMatcher = ExpressionPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail for nodes of other types. For a SclTemplateStatExpr, the
        /// Expression child's result, merged into a starting success, decides the outcome.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr _SclTemplateStatExpr = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.ExpressionPropMatcher.MatchCompound(_SclTemplateStatExpr.Expression);
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }

        /// <summary>
        /// Lazily yields one binding per Expression match, each extending currBs. A mismatched node
        /// type yields an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr _SclTemplateStatExpr = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatExpr)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.ExpressionPropMatcher.MultiMatchCompound(_SclTemplateStatExpr.Expression, res, ctxt))
                {
                    res = subBs_0;
                    yield return res;
                }
            }
        }

        /// <summary>
        /// Given an Expression pattern E, the output is (SclTemplateStatExpr _: ((@`_.Expression`
        /// :E))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTemplateStatExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expression` :");
            this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
