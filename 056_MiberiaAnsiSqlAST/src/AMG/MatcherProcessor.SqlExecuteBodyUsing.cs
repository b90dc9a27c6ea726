/*
 * Declares the SqlExecuteBodyUsing type matcher, which holds one sub-matcher field for the
 * UsingClause property.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST.AMG {
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public partial class SqlExecuteBodyUsingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
                                                {
            private Zenletia.Common.Tools.Matching.IMatcher UsingClausePropMatcher;
        }
    }
}
