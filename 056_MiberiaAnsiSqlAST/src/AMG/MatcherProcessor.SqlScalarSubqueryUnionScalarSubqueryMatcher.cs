/*
 * Matches an SqlScalarSubqueryUnionScalarSubquery node by checking Subquery1 and then Subquery2,
 * each with its own matcher given at construction. Match stops at the first failing subquery.
 * MultiMatchCompound yields every combination of the two subqueries' alternative bindings, and
 * GenerateMatchinePattern writes both property patterns joined by &.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlScalarSubqueryUnionScalarSubqueryMatcher : BaseTypeMatcher {
        private IMatcher Subquery1PropMatcher;
        private IMatcher Subquery2PropMatcher;

        public SqlScalarSubqueryUnionScalarSubqueryMatcher(IMatcher Subquery1PropMatcher, IMatcher Subquery2PropMatcher) {
            this.Subquery1PropMatcher = Subquery1PropMatcher;
            this.Subquery2PropMatcher = Subquery2PropMatcher;
        }

        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlScalarSubqueryUnionScalarSubquery) {
                var c = (SqlScalarSubqueryUnionScalarSubquery)compound;
                r = new MatchResult(true);
                IMatchResult m;
                m = this.Subquery1PropMatcher.MatchCompound(c.Subquery1);
                if (!m.Success) {
                    return m;
                }
                r = r.Combine(m);
                // Subquery2 is checked only after Subquery1 succeeds. If it fails, its result is
                // returned and the Subquery1 part already combined into r is dropped.
                m = this.Subquery2PropMatcher.MatchCompound(c.Subquery2);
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

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlScalarSubqueryUnionScalarSubquery) {
                var c = (SqlScalarSubqueryUnionScalarSubquery)compound;
                // Subquery2 is matched once for each Subquery1 binding, which it receives through
                // crBs. For example, two Subquery1 alternatives with three Subquery2 alternatives
                // each yield six results.
                foreach (var crBs1 in this.Subquery1PropMatcher.MultiMatchCompound(c.Subquery1, crBs, ctxt)) {
                    crBs = crBs1;
                    foreach (var crBs2 in this.Subquery2PropMatcher.MultiMatchCompound(c.Subquery2, crBs, ctxt)) {
                        // Overwriting crBs does not affect the inner enumeration already under
                        // way, and the next outer step resets crBs to the new Subquery1 binding.
                        crBs = crBs2;
                        yield return crBs;
                    }
                }
            }
        }

        /// <summary>
        /// Produces (SqlScalarSubqueryUnionScalarSubquery _: ((@`_.Subquery1`
        /// :A)&amp;(@`_.Subquery2` :B))), where A and B come from the two property matchers.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlScalarSubqueryUnionScalarSubquery _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.Subquery1` :");
            this.Subquery1PropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append(("&"));
            builder.Append(("("));
            builder.Append($"@`_.Subquery2` :");
            this.Subquery2PropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
