using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Tipo matcher for PgCopyWithEscape
        /// </summary>
        public partial class PgCopyWithEscapeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for prop Aas of type Option<CopyEscapeOption>
            /// </summary>
            private OptionMatcher AasPropMatcher;
            /// <summary>
            /// Base matcher for prop EscapeExpr of type ICompound
            /// </summary>
            private IMatcher EscapeExprPropMatcher;

            /// <summary>
            /// Aas is an option matcher and is matched for presence as well as value. EscapeExpr is
            /// a plain property matcher.
            /// </summary>
            public PgCopyWithEscapeMatcher(OptionMatcher AasPropMatcher, IMatcher EscapeExprPropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
                this.EscapeExprPropMatcher = EscapeExprPropMatcher;
            }

        }
    }
}
