/*
 * Matches an SqlOrException node by its type and then by its single Exception property, which is
 * handed to the matcher supplied at construction. The single-result, multi-result and pattern-text
 * forms all follow that one path.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlOrExceptionMatcher : BaseTypeMatcher {
        private IMatcher ExceptionPropMatcher;

        public SqlOrExceptionMatcher(IMatcher ExceptionPropMatcher) {
            this.ExceptionPropMatcher = ExceptionPropMatcher;
        }

        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlOrException) {
                var c = (SqlOrException)compound;
                r = new MatchResult(true);
                IMatchResult m;
                // A failing Exception result is returned as it is, discarding the success begun in
                // r; on success the two results are combined.
                m = this.ExceptionPropMatcher.MatchCompound(c.Exception);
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
            if (compound is SqlOrException) {
                var c = (SqlOrException)compound;
                // Each Exception binding is passed straight out, so this matcher yields exactly as
                // many results as the property matcher does, and none for a node of another type.
                foreach (var crBs1 in this.ExceptionPropMatcher.MultiMatchCompound(c.Exception, crBs, ctxt)) {
                    crBs = crBs1;
                    yield return crBs;
                }
            }
        }

        /// <summary>
        /// Wraps the property pattern as (SqlOrException _: ((@`_.Exception` :...))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlOrException _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.Exception` :");
            this.ExceptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
