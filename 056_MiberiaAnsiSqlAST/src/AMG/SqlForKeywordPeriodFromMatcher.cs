/*
 * Writes the textual pattern for a SqlForKeywordPeriodFrom node. The pattern holds three labelled
 * sub-patterns, SystemTime, PointInTime1 and PointInTime2, each written by its own property
 * matcher and joined by & inside the type header.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using MCAST = Miberia.AnsiSql.AST;
using System.Text;
using Miberia.AnsiSql.AST.AMG;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static System.String;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class SqlForKeywordPeriodFromMatcher : BaseTypeMatcher
        {
            public override void GenerateMatchinePattern(StringBuilder builder)
            {

                // The parentheses opened here and after the header are closed by the last two
                // appends, giving (SqlForKeywordPeriodFrom _: ((@`_.SystemTime`
                // :A)&(@`_.PointInTime1` :B)&(@`_.PointInTime2` :C))).
                builder.Append("(");
                builder.Append("SqlForKeywordPeriodFrom _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.SystemTime` :");
                SystemTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.PointInTime1` :");
                PointInTime1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.PointInTime2` :");
                PointInTime2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");

            }
        }
    }
}
