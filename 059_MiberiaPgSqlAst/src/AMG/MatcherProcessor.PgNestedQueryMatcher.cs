/*
 * Declares the five sub-matchers a PgNestedQueryMatcher holds, one per property it matches: Select
 * through a plain matcher, the rest through OptionMatcher so each may be present or absent. The
 * constructor only stores them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {

        public partial class PgNestedQueryMatcher : BaseTypeMatcher
        {
            private IMatcher SelectPropMatcher;
            private OptionMatcher OrderByPropMatcher;
            private OptionMatcher ResultOffsetPropMatcher;
            private OptionMatcher FetchFirstClausePropMatcher;
            /// <summary>
            /// OrderBy and OrderBy2 each get their own matcher, so the two are matched
            /// independently.
            /// </summary>
            private OptionMatcher OrderBy2PropMatcher;
            public PgNestedQueryMatcher(
                IMatcher SelectPropMatcher,
                OptionMatcher OrderByPropMatcher,
                OptionMatcher ResultOffsetPropMatcher,
                OptionMatcher FetchFirstClausePropMatcher,
                OptionMatcher OrderBy2PropMatcher)
            {
                this.SelectPropMatcher = SelectPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
                this.OrderBy2PropMatcher = OrderBy2PropMatcher;
            }
        }
    }
}
