/*
 * Matches an SqlRaise node whose Options sequence of ISqlRaiseOption items satisfies a sequence
 * matcher. Match gives one combined result, MultiMatchCompound gives every alternative set of
 * bindings, and GenerateMatchinePattern gives the textual form.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlRaiseMatcher : BaseTypeMatcher {
        private ISeqMatcher<ISqlRaiseOption> OptionsPropMatcher;

        public SqlRaiseMatcher(ISeqMatcher<ISqlRaiseOption> OptionsPropMatcher) {
            this.OptionsPropMatcher = OptionsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlRaise) {
                var c = (SqlRaise)compound;
                r = new MatchResult(true);
                IMatchResult m;
                // The sequence is matched starting at index 0, so the whole Options list is
                // checked. A failing sequence result is returned unchanged.
                m = this.OptionsPropMatcher.Match(0, c.Options);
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
            if (compound is SqlRaise) {
                var c = (SqlRaise)compound;
                // Bindings from the option sequence are yielded directly. A node of another type
                // yields nothing rather than a failure result.
                foreach (var crBs1 in this.OptionsPropMatcher.MultiMatch(0, c.Options, crBs, ctxt)) {
                    crBs = crBs1;
                    yield return crBs;
                }
            }
        }

        /// <summary>
        /// Output has the shape (SqlRaise _: ((@`_.Options` :...))), with the inner part written by
        /// the sequence matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlRaise _");
            builder.Append(": (");
            builder.Append(("("));
            builder.Append($"@`_.Options` :");
            this.OptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append((")"));
            builder.Append((")"));
            builder.Append((")"));
        }
    }
}
