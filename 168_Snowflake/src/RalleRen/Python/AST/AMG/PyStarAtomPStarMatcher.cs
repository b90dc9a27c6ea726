/*
 * Stores, through the constructor, the OptionMatcher for a PyStarAtomPStar node's
 * StarTargetsTupleSeq property. That property may be absent on a node and may be left unspecified
 * in a pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class PyStarAtomPStarMatcher : BaseTypeMatcher
        {
            OptionMatcher StarTargetsTupleSeqPropMatcher;

            public PyStarAtomPStarMatcher(
                OptionMatcher StarTargetsTupleSeqPropMatcher)
            {
                this.StarTargetsTupleSeqPropMatcher = StarTargetsTupleSeqPropMatcher;
            }
        }
    }
}
