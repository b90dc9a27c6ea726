/*
 * Matches an HvClustered node purely by its type, since there are no property sub-matchers to
 * consult. Match and MultiMatchCompound both succeed exactly when the node is an HvClustered.
 */
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast.AMG;

using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class HvClusteredMatcher : BaseTypeMatcher
    {
        public HvClusteredMatcher()
        {
        }

        #region Match structure.
        /// <summary>
        /// Returns a bare success for an HvClustered, with no bindings, and Fail for anything else.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is HvClustered)
            {
                var c = (HvClustered)compound;
                res = new MatchResult(true);
            }
            else
            {
                res = MatchResult.Fail;
            }
            return res;
        }

        #endregion

        #region MultiMatch structure.
        /// <summary>
        /// Yields currBs unchanged exactly once for an HvClustered, and nothing for any other type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var res = currBs;
            if (compound is HvClustered)
            {
                var c = (HvClustered)compound;
                yield return res;
            }
        }
        #endregion
        #region PatternMatch structure
        /// <summary>
        /// Writes "(HvClustered _)", with no property section.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvClustered _");
            builder.Append(")");
        }
        #endregion
    }
}
