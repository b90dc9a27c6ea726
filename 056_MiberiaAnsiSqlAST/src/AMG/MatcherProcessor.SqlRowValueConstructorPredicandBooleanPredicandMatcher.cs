/*
 * Matches an SqlRowValueConstructorPredicandBooleanPredicand node by its type and then by its
 * BooleanPredicand compound, using the one property matcher supplied to the constructor. Match,
 * MultiMatchCompound and GenerateMatchinePattern express that same check as a single result, as a
 * lazy sequence of bindings and as pattern text.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlRowValueConstructorPredicandBooleanPredicandMatcher : BaseTypeMatcher {
        private IMatcher BooleanPredicandPropMatcher;

        public SqlRowValueConstructorPredicandBooleanPredicandMatcher(IMatcher BooleanPredicandPropMatcher) {
            this.BooleanPredicandPropMatcher = BooleanPredicandPropMatcher;
        }

        /// <summary>
        /// A type mismatch gives MatchResult.Fail. A BooleanPredicand mismatch returns the
        /// property's own result, so only a full success reaches Combine.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlRowValueConstructorPredicandBooleanPredicand) {
                var c = (SqlRowValueConstructorPredicandBooleanPredicand)compound;
                r = new MatchResult(true);
                IMatchResult m;
                m = this.BooleanPredicandPropMatcher.MatchCompound(c.BooleanPredicand);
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
        /// The iterator body runs only when enumerated. Each binding the property matcher builds on
        /// currBs is yielded as one result, and a node of another type yields none.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlRowValueConstructorPredicandBooleanPredicand) {
                var c = (SqlRowValueConstructorPredicandBooleanPredicand)compound;
                foreach (var crBs1 in this.BooleanPredicandPropMatcher.MultiMatchCompound(c.BooleanPredicand, crBs, ctxt)) {
                    crBs = crBs1;
                    yield return crBs;
                }
            }
        }

        /// <summary>
        /// Emits (SqlRowValueConstructorPredicandBooleanPredicand _: ((@`_.BooleanPredicand`
        /// :...))), filling the inner part from the property matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlRowValueConstructorPredicandBooleanPredicand _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.BooleanPredicand` :");
            this.BooleanPredicandPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
