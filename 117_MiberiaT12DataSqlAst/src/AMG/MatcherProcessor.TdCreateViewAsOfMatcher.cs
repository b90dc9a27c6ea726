/*
 * Matches TdCreateViewAsOf nodes by checking the node type and then handing its Expression to a
 * single property matcher. Match returns one result, MultiMatchCompound yields one result for each
 * result of the Expression matcher, and GenerateMatchinePattern writes the pattern as text.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// "Pattern matching tools for TdCreate.TdCreateViewAsOf"
        /// </summary>
        public class TdCreateViewAsOfMatcher : BaseTypeMatcher
        {
            // typename Expression First meta property matcher
            private IMatcher ExpressionPropMatcher;

            // Create a new TdCreateViewAsOf matcher tool.
            /// <param name="ExpressionPropMatcher">Matcher for TdCreateViewAsOf.Expression</param>
            public TdCreateViewAsOfMatcher(IMatcher ExpressionPropMatcher)
            {
                // Stored with no null check; a null matcher only fails later, when one of the
                // three methods calls into it.
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                // A null or differently typed compound fails the type test and takes the else
                // branch.
                if (compound is TdCreateViewAsOf nodeNotNull)
                {
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `Expression` : 'Unique' MatcherProcessor
                    Match = ExpressionPropMatcher.MatchCompound(nodeNotNull.Expression);
                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // The Expression matcher's own failing result is returned, so the caller
                        // sees that result rather than a plain MatchResult.Fail.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);
                }
                else
                {
                    toRet = MatchResult.Fail;
                }

                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                // The incoming bag is passed down as is; each result the Expression matcher yields
                // replaces it and is yielded unchanged, so if that matcher yields nothing this
                // method yields nothing.
                var currBag = currBs;
                if (compound is TdCreateViewAsOf nodeNotNull)
                {
                    // meta-model matching
                    // Checking `Expression` : 'Unique' MatcherProcessor
                    foreach (IMatchResult Match_2301688354OnceNode0 in ExpressionPropMatcher.MultiMatchCompound(
                        nodeNotNull.Expression,
                        currBag,
                        ctxt))
                    {
                        currBag = Match_2301688354OnceNode0;
                        yield return currBag;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With property pattern P the text is (TdCreateViewAsOf _: ((@`_.Expression`
                // :P))); there is no ampersand because only one property is checked.
                builder.Append("(");
                // for node *
                builder.Append("TdCreateViewAsOf _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
