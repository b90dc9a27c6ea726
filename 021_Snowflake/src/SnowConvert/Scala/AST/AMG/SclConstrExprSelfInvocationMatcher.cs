/*
 * Matches a SclConstrExprSelfInvocation node by checking its type and then delegating to the
 * sub-matcher for its SelfInvocation child. Match returns the combined result of that one check.
 * MultiMatchCompound yields every binding the child allows, and GenerateMatchinePattern renders
 * the equivalent pattern text.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation"/>.
    /// </summary>
    public class SclConstrExprSelfInvocationMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher applied to the SelfInvocation child. The constructor stores it and every
        /// method reads it.
        /// </summary>
        private IMatcher SelfInvocationPropMatcher;

        public SclConstrExprSelfInvocationMatcher(IMatcher SelfInvocationPropMatcher)
        {
            this.SelfInvocationPropMatcher = SelfInvocationPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail for any node that is not a SclConstrExprSelfInvocation.
        /// Otherwise the outcome is the SelfInvocation child's result combined onto an initial
        /// success.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation))
            {
                Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation _SclConstrExprSelfInvocation = (Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.SelfInvocationPropMatcher.MatchCompound(_SclConstrExprSelfInvocation.SelfInvocation);
                // A failing child result goes back to the caller untouched instead of being
                // merged.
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
        /// Streams one binding per child match, each extending currBs. A node of another type
        /// produces no bindings at all, not a failed one.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation))
            {
                Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation _SclConstrExprSelfInvocation = (Snowflake.SnowConvert.Scala.AST.SclConstrExprSelfInvocation)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.SelfInvocationPropMatcher.MultiMatchCompound(_SclConstrExprSelfInvocation.SelfInvocation, res, ctxt))
                {
                    res = subBs_0;
                    yield return res;
                }
            }
        }

        /// <summary>
        /// For a child pattern S the text is (SclConstrExprSelfInvocation _: ((@`_.SelfInvocation`
        /// :S))), with the closing parentheses balancing those opened above.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclConstrExprSelfInvocation _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SelfInvocation` :");
            this.SelfInvocationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
