/*
 * Recognises an SqlAbsoluteReference node by its runtime type alone, since no property of the node
 * is compared. Match, MultiMatchCompound and GenerateMatchinePattern express that one type test as
 * a single result, as a sequence of bindings and as pattern text.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlAbsoluteReferenceMatcher : BaseTypeMatcher {
        public SqlAbsoluteReferenceMatcher() {
        }

        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlAbsoluteReference) {
                var c = (SqlAbsoluteReference)compound;
                r = new MatchResult(true);
            }
            else {
                r = MatchResult.Fail;
            }
            return r;
        }

        /// <summary>
        /// Yields the incoming bindings unchanged once for a matching node and nothing otherwise,
        /// so a node of another type ends this branch of the search.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlAbsoluteReference) {
                var c = (SqlAbsoluteReference)compound;
                yield return crBs;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlAbsoluteReference _");
            builder.Append((")"));
        }
    }
}
