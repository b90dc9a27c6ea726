/*
 * Recognises an SqlRelativeReference node by its runtime type alone, since no property of the node
 * is compared. Match, MultiMatchCompound and GenerateMatchinePattern give that type test in
 * single-result, multi-result and pattern-text form.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlRelativeReferenceMatcher : BaseTypeMatcher {
        public SqlRelativeReferenceMatcher() {
        }

        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlRelativeReference) {
                var c = (SqlRelativeReference)compound;
                r = new MatchResult(true);
            }
            else {
                r = MatchResult.Fail;
            }
            return r;
        }

        /// <summary>
        /// Yields the incoming bindings unchanged once for a matching node and nothing otherwise,
        /// leaving the binding state exactly as received.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlRelativeReference) {
                var c = (SqlRelativeReference)compound;
                yield return crBs;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlRelativeReference _");
            builder.Append((")"));
        }
    }
}
