/*
 * Matches TdDateExpression nodes by type and then by their Expr, which is passed to a single
 * property matcher as a compound. Match gives one result and returns Expr's own failing result if
 * it fails. MultiMatchCompound yields one result for each result of the Expr matcher, starting
 * from the incoming bag, and GenerateMatchinePattern writes the pattern as text.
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
        /// "Pattern matching tools for TdCreate.TdDateExpression"
        /// </summary>
        public class TdDateExpressionMatcher : BaseTypeMatcher
        {
            // typename Expr First meta property matcher
            private IMatcher ExprPropMatcher;

            // Create a new TdDateExpression matcher tool.
            /// <param name="ExprPropMatcher">Matcher for TdDateExpression.Expr</param>
            public TdDateExpressionMatcher(IMatcher ExprPropMatcher)
            {
                // Stored with no null check; a null matcher would only surface when a match or
                // pattern call reaches it.
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                // A null or differently typed compound fails the type test and goes to the else
                // branch.
                if (compound is TdDateExpression nodeNotNull)
                {
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `Expr` : 'Unique' MatcherProcessor
                    Match = ExprPropMatcher.MatchCompound(nodeNotNull.Expr);
                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // The Expr result is returned as is rather than MatchResult.Fail, and the
                        // Combine below is skipped.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);
                }
                else
                {
                    toRet = MatchResult.Fail;
                }

                // On success toRet is the type-check result combined with the Expr result.
                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                // The incoming bag is handed to the Expr matcher; zero results from it means zero
                // results from this method.
                var currBag = currBs;
                if (compound is TdDateExpression nodeNotNull)
                {
                    // meta-model matching
                    // Checking `Expr` : 'Unique' MatcherProcessor
                    foreach (IMatchResult Match_2301688348OnceNode0 in ExprPropMatcher.MultiMatchCompound(
                        nodeNotNull.Expr,
                        currBag,
                        ctxt))
                    {
                        currBag = Match_2301688348OnceNode0;
                        yield return currBag;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With property pattern P the text is (TdDateExpression _: ((@`_.Expr` :P))), with
                // no ampersand because there is one property.
                builder.Append("(");
                // for node *
                builder.Append("TdDateExpression _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
