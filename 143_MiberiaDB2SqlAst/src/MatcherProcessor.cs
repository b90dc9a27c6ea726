/*
 * Writes the text pattern for Db2ErrorStateWithEscapeCondition nodes, joining checks on five
 * members with & inside a single group.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	namespace AMG
	{
	    public abstract partial class MatcherProcessor
        {
            public partial class Db2ErrorStateWithEscapeConditionMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Members are written in the order SqlState, Value, StateCode, Escape,
                /// EscapeCharacter. The output reads (Db2ErrorStateWithEscapeCondition _:
                /// ((@`_.SqlState` :A)&amp;(@`_.Value` :B)&amp;(@`_.StateCode` :C)&amp;(@`_.Escape`
                /// :D)&amp;(@`_.EscapeCharacter` :E))), where each letter is what that member's
                /// matcher writes.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2ErrorStateWithEscapeCondition");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.SqlState` :");
                    SqlStatePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Value` :");
                    ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.StateCode` :");
                    StateCodePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Escape` :");
                    EscapePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.EscapeCharacter` :");
                    EscapeCharacterPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
