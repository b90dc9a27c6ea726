/*
 * Stores the matcher for the RowValueSpecialCase property, supplied at construction, in a field
 * this nested partial matcher class keeps for its matching.
 */
namespace Miberia.AnsiSql.AST.AMG;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor {
    public partial class SqlRowValueExpressionSpecialCaseMatcher : BaseTypeMatcher {
        private IMatcher RowValueSpecialCasePropMatcher;

        public SqlRowValueExpressionSpecialCaseMatcher(IMatcher RowValueSpecialCasePropMatcher) {
            this.RowValueSpecialCasePropMatcher = RowValueSpecialCasePropMatcher;
        }

    }
}
