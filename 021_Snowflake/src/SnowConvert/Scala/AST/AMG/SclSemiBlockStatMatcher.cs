/*
 * Matches a SclSemiBlockStat node by checking two properties in order: its Semi value, matched as
 * an atom, and its BlockStat child, matched as a compound. Match stops at the first failure.
 * MultiMatchCompound nests the two searches so that each Semi binding is extended by every
 * BlockStat binding. GenerateMatchinePattern joins the two property patterns with "&".
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat"/>.
    /// </summary>
    public class SclSemiBlockStatMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher for the Semi property. It goes through the atom entry points (MatchAtom,
        /// MultiMatchAtom), not the compound ones.
        /// </summary>
        private IMatcher SemiPropMatcher;

        /// <summary>
        /// Sub-matcher for the BlockStat child, used through the compound entry points.
        /// </summary>
        private IMatcher BlockStatPropMatcher;

        public SclSemiBlockStatMatcher(IMatcher SemiPropMatcher, IMatcher BlockStatPropMatcher)
        {
            this.SemiPropMatcher = SemiPropMatcher;
            this.BlockStatPropMatcher = BlockStatPropMatcher;
        }

        /// <summary>
        /// Nodes of other types get MatchResult.Fail. Otherwise Semi is checked before BlockStat,
        /// and both results are combined onto an initial success.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat))
            {
                Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat _SclSemiBlockStat = (Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.SemiPropMatcher.MatchAtom(_SclSemiBlockStat.Semi);
                // If Semi fails, its result is returned and BlockStat is never matched.
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_1 = this.BlockStatPropMatcher.MatchCompound(_SclSemiBlockStat.BlockStat);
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
        /// Yields the nested combinations: for each Semi binding built on currBs, every BlockStat
        /// binding built on that one. If Semi yields nothing, nothing is yielded, and a node of
        /// another type also gives an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat))
            {
                Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat _SclSemiBlockStat = (Snowflake.SnowConvert.Scala.AST.SclSemiBlockStat)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.SemiPropMatcher.MultiMatchAtom(_SclSemiBlockStat.Semi, res, ctxt))
                {
                    res = subBs_0;
                    // res holds the current Semi binding here, so each BlockStat search starts
                    // from it.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_1 in this.BlockStatPropMatcher.MultiMatchCompound(_SclSemiBlockStat.BlockStat, res, ctxt))
                    {
                        res = subBs_1;
                        yield return res;
                    }
                }
            }
        }

        /// <summary>
        /// With sub-patterns S and B the output is (SclSemiBlockStat _: ((@`_.Semi`
        /// :S)&amp;(@`_.BlockStat` :B))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclSemiBlockStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Semi` :");
            this.SemiPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BlockStat` :");
            this.BlockStatPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
