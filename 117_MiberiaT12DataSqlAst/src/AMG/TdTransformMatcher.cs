/*
 * Matches TdTransform nodes by handing their Expression property to a sequence matcher over
 * SqlExpr, and renders the matcher as pattern text. Where the other property matchers take one
 * value, this one receives Expression through ISeqMatcher's Match and MultiMatch with 0 as the
 * leading argument. Match reports one pass or fail; MultiMatchCompound relays each sequence result
 * built from the caller's bindings. Nodes of any other type fail.
 */
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Linq;
    using System.Collections.Generic;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdTransformMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Typed as ISeqMatcher over SqlExpr, so the Expression property is matched through the
            /// sequence interface rather than MatchCompound.
            /// </summary>
            private ISeqMatcher<SqlExpr> ExpressionPropMatcher;

            public TdTransformMatcher(ISeqMatcher<SqlExpr> ExpressionPropMatcher
            )
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                var compound_ = compound as TdTransform;
                if (compound_ != null)
                {
                    var retv = new MatchResult(true);
                    // The leading 0 is passed to the sequence matcher together with the Expression
                    // value; the same argument appears in MultiMatch below.
                    var propValRes = this.ExpressionPropMatcher.Match(0, compound_.Expression);
                    if (!propValRes.Success)
                    {
                        // A sequence failure is returned unchanged, before any combining.
                        return propValRes;
                    }
                    retv = retv.Combine(propValRes);
                    return retv;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                IMatchResult nxt_ = currBs;
                var compound_ = compound as TdTransform;
                if (compound_ != null)
                {
                    // Every result from the sequence matcher, starting from currBs, is yielded in
                    // turn; a node that is not a TdTransform produces no results.
                    foreach (var nxt__ in this.ExpressionPropMatcher.MultiMatch(0, compound_.Expression, nxt_, ctxt))
                    {
                        nxt_ = nxt__;
                        yield return nxt_;
                    }
                }
            }

            /// <summary>
            /// For a nested text X this writes (TdTransform _: ((@`_.Expression` :X))), with X
            /// coming from the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTransform _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
