/*
 * Matches an SqlRowValueConstructorPredicandExplicitRowValueConstructor node by its type and then
 * by its ExplicitRowValueConstructor compound, which is delegated to the matcher given at
 * construction. The same two-step check appears as a single combined result in Match and as a lazy
 * sequence of bindings in MultiMatchCompound. GenerateMatchinePattern writes it as text.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlRowValueConstructorPredicandExplicitRowValueConstructorMatcher : BaseTypeMatcher {
        private IMatcher ExplicitRowValueConstructorPropMatcher;

        public SqlRowValueConstructorPredicandExplicitRowValueConstructorMatcher(IMatcher ExplicitRowValueConstructorPropMatcher) {
            this.ExplicitRowValueConstructorPropMatcher = ExplicitRowValueConstructorPropMatcher;
        }

        /// <summary>
        /// A node of another type gives MatchResult.Fail. A failing property returns its own result
        /// instead of r, so the success created for the type test is discarded.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlRowValueConstructorPredicandExplicitRowValueConstructor) {
                var c = (SqlRowValueConstructorPredicandExplicitRowValueConstructor)compound;
                r = new MatchResult(true);
                IMatchResult m;
                m = this.ExplicitRowValueConstructorPropMatcher.MatchCompound(c.ExplicitRowValueConstructor);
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
        /// The property matcher receives currBs and may yield several bindings; each one is passed
        /// out unchanged, so the result count equals the property matcher's.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlRowValueConstructorPredicandExplicitRowValueConstructor) {
                var c = (SqlRowValueConstructorPredicandExplicitRowValueConstructor)compound;
                foreach (var crBs1 in this.ExplicitRowValueConstructorPropMatcher.MultiMatchCompound(c.ExplicitRowValueConstructor, crBs, ctxt)) {
                    crBs = crBs1;
                    yield return crBs;
                }
            }
        }

        /// <summary>
        /// Produces (SqlRowValueConstructorPredicandExplicitRowValueConstructor _:
        /// ((@`_.ExplicitRowValueConstructor` :...))), with the property matcher writing the inner
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlRowValueConstructorPredicandExplicitRowValueConstructor _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.ExplicitRowValueConstructor` :");
            this.ExplicitRowValueConstructorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
