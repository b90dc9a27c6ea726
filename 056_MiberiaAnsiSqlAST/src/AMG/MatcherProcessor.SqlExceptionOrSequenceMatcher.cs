/*
 * Matches an SqlExceptionOrSequence node by first checking its Exception compound and then its
 * AdditionalExceptions list of SqlOrException items, starting at index 0. Match returns one
 * combined result and stops at the first failing property. MultiMatchCompound enumerates every
 * pairing of alternatives, and GenerateMatchinePattern renders both property patterns joined by &.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlExceptionOrSequenceMatcher : BaseTypeMatcher {
        private IMatcher ExceptionPropMatcher;
        private ISeqMatcher<SqlOrException> AdditionalExceptionsPropMatcher;

        public SqlExceptionOrSequenceMatcher(IMatcher ExceptionPropMatcher, ISeqMatcher<SqlOrException> AdditionalExceptionsPropMatcher) {
            this.ExceptionPropMatcher = ExceptionPropMatcher;
            this.AdditionalExceptionsPropMatcher = AdditionalExceptionsPropMatcher;
        }

        /// <summary>
        /// A node of another type gives MatchResult.Fail. A failing property returns that
        /// property's own result, so any success gathered before the failure is dropped rather than
        /// combined.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlExceptionOrSequence) {
                var c = (SqlExceptionOrSequence)compound;
                r = new MatchResult(true);
                IMatchResult m;
                m = this.ExceptionPropMatcher.MatchCompound(c.Exception);
                if (!m.Success) {
                    return m;
                }
                // Combine folds each successful property result into r, starting from the success
                // created for the type match.
                r = r.Combine(m);
                m = this.AdditionalExceptionsPropMatcher.Match(0, c.AdditionalExceptions);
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
            if (compound is SqlExceptionOrSequence) {
                var c = (SqlExceptionOrSequence)compound;
                foreach (var crBs1 in this.ExceptionPropMatcher.MultiMatchCompound(c.Exception, crBs, ctxt)) {
                    crBs = crBs1;
                    // The list is matched afresh for each Exception binding. For example, two
                    // Exception alternatives that each allow three list alternatives yield six
                    // results.
                    foreach (var crBs2 in this.AdditionalExceptionsPropMatcher.MultiMatch(0, c.AdditionalExceptions, crBs, ctxt)) {
                        crBs = crBs2;
                        yield return crBs;
                    }
                }
            }
        }

        /// <summary>
        /// Produces text shaped like (SqlExceptionOrSequence _: ((@`_.Exception`
        /// :E)&amp;(@`_.AdditionalExceptions` :A))), where E and A are written by the property
        /// matchers.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlExceptionOrSequence _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.Exception` :");
            this.ExceptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append(("&"));
            builder.Append(("("));
            builder.Append($"@`_.AdditionalExceptions` :");
            this.AdditionalExceptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
