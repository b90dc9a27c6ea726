/*
 * Renders the OraModifyColSubstituable matcher as pattern text. It appends the node type, the
 * placeholder _ and three bracketed property clauses, for ColumName, Not and Force, joined by &.
 * Each property's own matcher fills in its clause.
 */
#pragma warning disable 1591
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SqlSeq = Zenletia.Common.AST.ISequence<Miberia.AnsiSql.AST.SqlClause>;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        // -----------------------------------------------------------------------

            public partial class OraModifyColSubstituableMatcher : BaseTypeMatcher
            {

                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyColSubstituable _");
                    builder.Append(": (");
                    builder.Append("(");
                    // Each clause labels the property with a backquoted path on _ and lets the
                    // nested matcher append its pattern right after the colon, so nested matchers
                    // produce nested brackets.
                    builder.Append("@`_.ColumName` :");this.ColumNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Not` :");this.NotPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Force` :");this.ForcePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

    }
}
