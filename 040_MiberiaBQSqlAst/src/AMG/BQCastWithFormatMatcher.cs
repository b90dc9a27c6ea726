/*
 * Declares the part of BQCastWithFormatMatcher that keeps three property matchers, for the cast
 * operand, the target and the format string. Each is stored as passed in the constructor argument
 * of the same name.
 */
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;

namespace Miberia.BQ.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class BQCastWithFormatMatcher : BaseTypeMatcher
        {
            private IMatcher CastOperandPropMatcher;
            private IMatcher TargetPropMatcher;
            private IMatcher FormatStringPropMatcher;

            public BQCastWithFormatMatcher(IMatcher CastOperandPropMatcher, IMatcher TargetPropMatcher, IMatcher FormatStringPropMatcher)
            {
                this.CastOperandPropMatcher = CastOperandPropMatcher;
                this.TargetPropMatcher = TargetPropMatcher;
                this.FormatStringPropMatcher = FormatStringPropMatcher;
            }
        }
    }
}
