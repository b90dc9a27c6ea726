    /*
     * Stores two matchers, for the NumLiteral1 and NumLiteral2 properties, in the partial class
     * PgBoundSpecWithMatcher. The constructor assigns them as given, with no null checks.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgBoundSpecWith.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class PgBoundSpecWithMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher NumLiteral1PropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher NumLiteral2PropMatcher;
            public PgBoundSpecWithMatcher(global::Zenletia.Common.Tools.Matching.IMatcher NumLiteral1PropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NumLiteral2PropMatcher)
            {
                this.NumLiteral1PropMatcher = NumLiteral1PropMatcher;
                this.NumLiteral2PropMatcher = NumLiteral2PropMatcher;
            }
        }
    }
