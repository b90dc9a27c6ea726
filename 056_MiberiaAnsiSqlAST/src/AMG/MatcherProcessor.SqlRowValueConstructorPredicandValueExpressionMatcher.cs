/*
 * Matches an SqlRowValueConstructorPredicandValueExpression node by its type and then by its
 * CommonValueExpression compound, checked with the matcher passed to the constructor. Match,
 * MultiMatchCompound and GenerateMatchinePattern give that check as one result, as every
 * alternative set of bindings and as pattern text.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlRowValueConstructorPredicandValueExpressionMatcher : BaseTypeMatcher {
        private IMatcher CommonValueExpressionPropMatcher;

        public SqlRowValueConstructorPredicandValueExpressionMatcher(IMatcher CommonValueExpressionPropMatcher) {
            this.CommonValueExpressionPropMatcher = CommonValueExpressionPropMatcher;
        }

        /// <summary>
        /// A type mismatch gives MatchResult.Fail. A CommonValueExpression mismatch returns the
        /// property's own failing result, so only a full success is combined into r.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlRowValueConstructorPredicandValueExpression) {
                var c = (SqlRowValueConstructorPredicandValueExpression)compound;
                r = new MatchResult(true);
                IMatchResult m;
                m = this.CommonValueExpressionPropMatcher.MatchCompound(c.CommonValueExpression);
                if (!m.Success) {
                    return m;
                }
                r = r.Combine(m);
            }
            else {
                r = MatchResult.Fail;
            }
            return r;
        }

        /// <summary>
        /// Each binding from the property matcher, built on currBs, is yielded as a separate
        /// result. A node of another type produces an empty sequence instead of a failure.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlRowValueConstructorPredicandValueExpression) {
                var c = (SqlRowValueConstructorPredicandValueExpression)compound;
                foreach (var crBs1 in this.CommonValueExpressionPropMatcher.MultiMatchCompound(c.CommonValueExpression, crBs, ctxt)) {
                    crBs = crBs1;
                    yield return crBs;
                }
            }
        }

        /// <summary>
        /// Writes (SqlRowValueConstructorPredicandValueExpression _: ((@`_.CommonValueExpression`
        /// :...))) around the property matcher's own pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlRowValueConstructorPredicandValueExpression _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.CommonValueExpression` :");
            this.CommonValueExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
