/*
 * Writes the textual match pattern for a TSqlOffMigrationState node: the type name bound to _,
 * then two parenthesised property clauses joined by &, one for _.Off and one for _.MigrationState.
 */
#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        public partial class TSqlOffMigrationStateMatcher : BaseTypeMatcher {
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlOffMigrationState _");
                builder.Append(": (");
                builder.Append("(");
                // Each clause writes its property label and then lets that property's matcher
                // append its own pattern into the same builder, so the output keeps the order Off,
                // then MigrationState.
                builder.Append("@`_.Off` :");
                OffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MigrationState` :");
                MigrationStatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
