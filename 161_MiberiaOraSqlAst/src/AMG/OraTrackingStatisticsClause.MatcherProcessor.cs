/*
 * Declares the four property matchers for the tracking-statistics clause matcher: three plain
 * IMatcher properties and one OptionMatcher for No.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    abstract partial class MatcherProcessor
    {
        public partial class OraTrackingStatisticsClauseMatcher : BaseTypeMatcher
        {
            IMatcher TimeIntervalPropMatcher { get; }
            IMatcher KeywPropMatcher { get; }
            OptionMatcher NoPropMatcher { get; }
            IMatcher Keyw2PropMatcher { get; }
        }
    }
}
