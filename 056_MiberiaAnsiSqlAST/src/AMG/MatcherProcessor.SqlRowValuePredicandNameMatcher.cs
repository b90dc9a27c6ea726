/*
 * Matches an SqlRowValuePredicandName node by its type and then by its Name compound, using the
 * matcher supplied at construction. Match gives one combined result, MultiMatchCompound yields
 * each alternative set of bindings, and GenerateMatchinePattern renders the same check as pattern
 * text.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlRowValuePredicandNameMatcher : BaseTypeMatcher {
        private IMatcher NamePropMatcher;

        public SqlRowValuePredicandNameMatcher(IMatcher NamePropMatcher) {
            this.NamePropMatcher = NamePropMatcher;
        }

        /// <summary>
        /// A node of another type gives MatchResult.Fail. A failing Name returns that failure
        /// directly, and a successful Name is combined with the type-match success.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlRowValuePredicandName) {
                var c = (SqlRowValuePredicandName)compound;
                r = new MatchResult(true);
                IMatchResult m;
                m = this.NamePropMatcher.MatchCompound(c.Name);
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
        /// Each Name binding built on currBs is yielded as its own result, and a node of another
        /// type yields an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlRowValuePredicandName) {
                var c = (SqlRowValuePredicandName)compound;
                foreach (var crBs1 in this.NamePropMatcher.MultiMatchCompound(c.Name, crBs, ctxt)) {
                    crBs = crBs1;
                    yield return crBs;
                }
            }
        }

        /// <summary>
        /// Emits (SqlRowValuePredicandName _: ((@`_.Name` :...))), with the inner pattern written
        /// by the Name matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlRowValuePredicandName _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
