/*
 * Matches an HvLocation node by handing its single compound child, Path, to one sub-matcher. Match
 * returns that child's result combined with an initial success. MultiMatchCompound passes through
 * each alternative the Path matcher yields. GenerateMatchinePattern describes the one property
 * check as text.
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
    public class HvLocationMatcher : BaseTypeMatcher
    {
        private IMatcher PathPropMatcher;

        public HvLocationMatcher(IMatcher PathPropMatcher)
        {
            this.PathPropMatcher = PathPropMatcher;
        }

        #region Match structure.
        /// <summary>
        /// Returns Fail for a non-HvLocation, the Path failure as it is, or a success combined with
        /// the Path result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is HvLocation)
            {
                var c = (HvLocation)compound;
                IMatchResult m;
                res = new MatchResult(true);
                m = PathPropMatcher.MatchCompound(c.Path);
                if (!m.Success) return m;
                res = res.Combine(m);
            }
            else
            {
                res = MatchResult.Fail;
            }
            return res;
        }

        #endregion

        #region MultiMatch structure.
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var res = currBs;
            if (compound is HvLocation)
            {
                var c = (HvLocation)compound;
                // The Path matcher's alternatives come out one-for-one, each already extending
                // currBs.
                foreach (var item1 in PathPropMatcher.MultiMatchCompound(c.Path, res, ctxt))
                {
                    res = item1;
                    yield return res;
                }
            }
        }
        #endregion
        #region PatternMatch structure
        /// <summary>
        /// For example, it writes "(HvLocation _: ((@`_.Path` :" followed by the Path pattern and
        /// then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvLocation _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Path` :");
            PathPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        #endregion
    }
}
