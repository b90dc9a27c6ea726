/*
 * Writes the text pattern for a PyDotName node into the shared builder. The node is bound as "_",
 * and its BackSlash and Name properties each get a clause whose inner pattern comes from that
 * property's own matcher. The two clauses are joined with "&" inside an outer pair of parentheses.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class PyDotNameMatcher : BaseTypeMatcher
        {
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" makes both property clauses required, so the pattern matches only when
                // BackSlash and Name both match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
