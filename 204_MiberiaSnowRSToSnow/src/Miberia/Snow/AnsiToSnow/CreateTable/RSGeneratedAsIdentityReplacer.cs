/*
 * Replaces an identity clause on a column definition with a Snowflake identity column option. If
 * the identity has its own sequence body, that body's literal is wrapped in parentheses. Otherwise
 * the start and step default to (1, 1). An order option is attached in both cases.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;


namespace Miberia.Snow.AnsiToSnow.CreateTable
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSGeneratedAsIdentityReplacer
        : SingleReplaceAstDelegate<SqlGeneratedClause, SfIdentityColumnOption, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlGeneratedClause node, ToSnowContext context)
        {

            // Only generated clauses that sit directly under a column definition and hold an
            // identity specification are rewritten; other generated clauses are left to other
            // rules.
            return context.Parent is SqlColumnDefinition && node.Value is SqlGeneratedAsIdentity;
        }


        protected override SfIdentityColumnOption NewNode(SqlGeneratedClause node, ToSnowContext ctx)
        {
            // The cast cannot fail, because IsApplicable already checked that Value is a
            // SqlGeneratedAsIdentity.
            var generatedIdentitySpec = (SqlGeneratedAsIdentity)node.Value;
            SqlParenthesizedExpr identitySequenceConfig;

            // The custom form is used only when a sequence exists and its first option is an
            // RSGeneratedAsIdentityBody; any other first option falls through to the default.
            if (generatedIdentitySpec.CommonSequence.HasValue
                && generatedIdentitySpec.CommonSequence.Value.CommonSequenceOption.First is RSGeneratedAsIdentityBody customIdentitySequence)
            {
                identitySequenceConfig = Sql.ParenthesizedExpr(customIdentitySequence.Literal);
            }
            else
            {
                // Builds the fallback "(1, 1)" as a comma-separated sequence of two signed
                // literals.
                identitySequenceConfig = Sql.ParenthesizedExpr
                (
                    (Sequence<SqlExpr, SqlComma>)
                    (
                        new List<SqlExpr> { Sql.SignedNumericLiteral(1), Sql.SignedNumericLiteral(1) }
                    )
                );
            }

            // The order option is added whichever branch chose the expression.
            return Sf.IdentityColumnOption
            (
                expr: identitySequenceConfig,
                orderOption: Sql.Order()
            );
        }
    }
}
