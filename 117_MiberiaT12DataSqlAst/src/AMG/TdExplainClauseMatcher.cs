/*
 * Matches a TdExplainClause node by handing its Statement to a single required matcher. Match
 * returns the combined success or the Statement matcher's failure. MultiMatchCompound forwards
 * every continuation that matcher yields. GenerateMatchinePattern nests the Statement pattern
 * inside the node's.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public class TdExplainClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Always applied to node.Statement. There is no optional handling.
            /// </summary>
            private IMatcher StatementPropMatcher;

            public TdExplainClauseMatcher(IMatcher StatementPropMatcher)
            {
                this.StatementPropMatcher = StatementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdExplainClause)
                {
                    IMatchResult propResult;
                    TdExplainClause node = ((TdExplainClause)(compound));
                    result = new MatchResult(true);
                    // The node matches exactly when its Statement does, and a failure is passed
                    // back unchanged.
                    propResult = this.StatementPropMatcher.MatchCompound(node.Statement);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes each Statement continuation through in order, starting from currBs. A
            /// Statement with no matches, or a node of another type, gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdExplainClause)
                {
                    TdExplainClause node = ((TdExplainClause)(compound));
                    foreach (IMatchResult statementMatch in this.StatementPropMatcher.MultiMatchCompound(node.Statement, current, ctxt))
                    {
                        current = statementMatch;
                        yield return current;
                    }
                }
                yield break;
            }

            /// <summary>
            /// With a Statement pattern S, the text is (TdExplainClause _: ((@`_.Statement` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdExplainClause _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.Statement` :");
                this.StatementPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
