/*
 * Matches a SclDclFunDcl node: a type check followed by delegation of its FunDcl child to a single
 * sub-matcher. Match returns one combined result, MultiMatchCompound streams all child bindings,
 * and GenerateMatchinePattern writes the matching pattern text.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclDclFunDcl"/>.
    /// </summary>
    public class SclDclFunDclMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher for the FunDcl child, set once in the constructor.
        /// </summary>
        private IMatcher FunDclPropMatcher;

        public SclDclFunDclMatcher(IMatcher FunDclPropMatcher)
        {
            this.FunDclPropMatcher = FunDclPropMatcher;
        }

        /// <summary>
        /// A node of another type gets MatchResult.Fail. For a SclDclFunDcl, success depends solely
        /// on the FunDcl child, whose result is combined onto a starting success.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclDclFunDcl))
            {
                Snowflake.SnowConvert.Scala.AST.SclDclFunDcl _SclDclFunDcl = (Snowflake.SnowConvert.Scala.AST.SclDclFunDcl)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.FunDclPropMatcher.MatchCompound(_SclDclFunDcl.FunDcl);
                // The child's failing result is returned directly and is never combined.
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
        /// Lazily yields each binding from matching FunDcl against currBs. Wrong node types yield
        /// an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclDclFunDcl))
            {
                Snowflake.SnowConvert.Scala.AST.SclDclFunDcl _SclDclFunDcl = (Snowflake.SnowConvert.Scala.AST.SclDclFunDcl)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.FunDclPropMatcher.MultiMatchCompound(_SclDclFunDcl.FunDcl, res, ctxt))
                {
                    res = subBs_0;
                    yield return res;
                }
            }
        }

        /// <summary>
        /// Given a child pattern F, the output is (SclDclFunDcl _: ((@`_.FunDcl` :F))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclDclFunDcl _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FunDcl` :");
            this.FunDclPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
