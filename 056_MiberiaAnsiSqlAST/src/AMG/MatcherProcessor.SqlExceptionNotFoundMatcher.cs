/*
 * Recognises an SqlExceptionNotFound node by its runtime type alone, with no property checks.
 * Match reports success or MatchResult.Fail, MultiMatchCompound passes the bindings through, and
 * GenerateMatchinePattern writes the type name.
 */
namespace Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public class SqlExceptionNotFoundMatcher : BaseTypeMatcher {
        public SqlExceptionNotFoundMatcher() {
        }

        public override IMatchResult Match(ICompound compound) {
            IMatchResult r;
            if (compound is SqlExceptionNotFound) {
                var c = (SqlExceptionNotFound)compound;
                r = new MatchResult(true);
            }
            else {
                r = MatchResult.Fail;
            }
            return r;
        }

        /// <summary>
        /// The iterator body runs only when enumerated. A matching node yields currBs exactly once,
        /// and any other node yields an empty sequence rather than a failure result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var crBs = currBs;
            if (compound is SqlExceptionNotFound) {
                var c = (SqlExceptionNotFound)compound;
                yield return crBs;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append($"SqlExceptionNotFound _");
            builder.Append((")"));
        }
    }
}
