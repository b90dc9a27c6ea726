/*
 * Matches a SclConstrExprConstrBlock node: after a type check, the whole decision goes to the
 * sub-matcher for its ConstrBlock child. The single-result Match, the streaming MultiMatchCompound
 * and the textual GenerateMatchinePattern all follow that one delegation.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock"/>.
    /// </summary>
    public class SclConstrExprConstrBlockMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher for the ConstrBlock child, fixed by the constructor and shared by all three
        /// methods.
        /// </summary>
        private IMatcher ConstrBlockPropMatcher;

        public SclConstrExprConstrBlockMatcher(IMatcher ConstrBlockPropMatcher)
        {
            this.ConstrBlockPropMatcher = ConstrBlockPropMatcher;
        }

        /// <summary>
        /// Nodes of other types get MatchResult.Fail. A node of this type succeeds exactly when its
        /// ConstrBlock child matches, and the child's result is combined into a fresh successful
        /// result.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock))
            {
                Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock _SclConstrExprConstrBlock = (Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.ConstrBlockPropMatcher.MatchCompound(_SclConstrExprConstrBlock.ConstrBlock);
                // On failure the child's own result is returned, skipping the combine step.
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
        /// Yields each binding from matching ConstrBlock on top of currBs, one at a time as the
        /// caller pulls them. A wrong node type gives an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock))
            {
                Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock _SclConstrExprConstrBlock = (Snowflake.SnowConvert.Scala.AST.SclConstrExprConstrBlock)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.ConstrBlockPropMatcher.MultiMatchCompound(_SclConstrExprConstrBlock.ConstrBlock, res, ctxt))
                {
                    res = subBs_0;
                    yield return res;
                }
            }
        }

        /// <summary>
        /// With a child pattern C, this writes (SclConstrExprConstrBlock _: ((@`_.ConstrBlock`
        /// :C))). The parentheses appended after the child close the groups opened before it.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclConstrExprConstrBlock _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ConstrBlock` :");
            this.ConstrBlockPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
