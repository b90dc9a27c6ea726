/*
 * Matches TSqlTwoDigitYear nodes by running a sequence matcher over their ValueSeq, a sequence of
 * SqlExpr items, instead of a single-node matcher. Match and MultiMatchCompound both hand the
 * whole ValueSeq to that matcher with 0 as the first argument. GenerateMatchinePattern prints the
 * sequence matcher's pattern inside the node's wrapper.
 */
#nullable enable
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TSqlTwoDigitYearMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<SqlExpr> ValueSeqPropMatcher;
        public TSqlTwoDigitYearMatcher(ISeqMatcher<SqlExpr> ValueSeqPropMatcher)
        {
            this.ValueSeqPropMatcher = ValueSeqPropMatcher;
        }
        /// <summary>
        /// Any other node type gives MatchResult.Fail. Otherwise a failing sequence match is
        /// returned as it is, and a success is combined into a fresh successful result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlTwoDigitYear concreteVariableExpression)
            {
                result = new MatchResult(true);
                IMatchResult expression_1 = ValueSeqPropMatcher.Match(0, concreteVariableExpression. ValueSeq);
                if (!expression_1.Success)
                {
                    return expression_1;
                }
                result = result.Combine(expression_1);                
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult sSeqResult = currBs;
            if (compound is TSqlTwoDigitYear concreteVariableExpression)
            {
                // Each sequence result is yielded in turn, seeded with the caller's current
                // result, and other node types yield nothing.
                foreach (var resultSeqExpression_1 in ValueSeqPropMatcher.MultiMatch(0, concreteVariableExpression.ValueSeq, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqExpression_1;
                    yield return sSeqResult;
                }
            }
        }
        /// <summary>
        /// Writes "(TSqlTwoDigitYear _: ((@`_.ValueSeq` :", then the sequence matcher's pattern,
        /// then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlTwoDigitYear _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.ValueSeq` :");
                ValueSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
