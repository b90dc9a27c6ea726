/*
 * Matches a SclDclTypeDcl node by checking its type and then matching its TypeDcl child with the
 * sub-matcher given to the constructor.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclDclTypeDcl"/>.
    /// </summary>
    public partial class SclDclTypeDclMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher applied to the TypeDcl child, assigned once by the constructor.
        /// </summary>
        private IMatcher TypeDclPropMatcher;

        public SclDclTypeDclMatcher(IMatcher TypeDclPropMatcher)
        {
            this.TypeDclPropMatcher = TypeDclPropMatcher;
        }

        /// <summary>
        /// Any other node type gets MatchResult.Fail. Otherwise the TypeDcl child's result,
        /// combined onto an initial success, decides the match.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclDclTypeDcl))
            {
                Snowflake.SnowConvert.Scala.AST.SclDclTypeDcl _SclDclTypeDcl = (Snowflake.SnowConvert.Scala.AST.SclDclTypeDcl)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.TypeDclPropMatcher.MatchCompound(_SclDclTypeDcl.TypeDcl);
                // A failing child result is passed straight back to the caller.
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
    }
}
