/*
 * Adds two virtual creation methods to the partial matcher factory, each wrapping the given
 * property matcher in a new matcher instance, so a derived factory can return its own matcher
 * types.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    using static MatcherProcessor;

    public partial class ASTMatcherFactory
    {
        public virtual IMatcher CreateTdTimeZoneValuesEnumsMatcher(
           IMatcher TimeZoneEnumsPropMatcher)
        {
            return new TdTimeZoneValuesEnumsMatcher(TimeZoneEnumsPropMatcher);
        }
        /// <summary>
        /// Each call builds a new matcher, and the factory keeps nothing between calls.
        /// </summary>
        public virtual IMatcher CreateTdTransformMatcher(
           ISeqMatcher<SqlExpr> ExpressionPropMatcher)
        {
            return new TdTransformMatcher(ExpressionPropMatcher);
        }
    }
}
