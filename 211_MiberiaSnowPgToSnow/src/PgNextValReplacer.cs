/*
 * Turns a PostgreSQL nextval call on a literal sequence name into Snowflake's seq.nextval form.
 * IsApplicable selects by name instead of by a selection key. It accepts only a single argument
 * that is a literal or an explicit cast of a literal, such as 'my_seq'::regclass, and NewNode
 * relies on that shape without checking it again.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgNextValReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, PgToSnowContext>

    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
        {
            return
                node.Name is ISqlName name &&
                name.GetName(Miberia.AnsiSql.AST.NameFormat.SimpleQualified).ToLower() == "nextval" &&
                node.ArgumentList.Arguments.Count == 1 &&
                FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) is SqlLiteralExpr or SqlExplicitCast
                { Expr: SqlLiteralExpr };
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            var arg = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);

            // The IsApplicable checks guarantee that one of the two casts yields a literal.
            // Example: nextval('my_seq'::regclass) gives argIdent my_seq and the result
            // my_seq.nextval.
            var argIdent = LiteralEmitterUtils.RemoveQuotes((arg as SqlExplicitCast is not null ? (arg as SqlExplicitCast).Expr as SqlLiteralExpr : arg as SqlLiteralExpr).Literal.Text);

            var functionParts = Sql.QualifiedNameExpr(Sql.SingleNameExpr(argIdent), Sql.SingleNameExpr("nextval"));

            // The issue comment is attached to the left of the new qualified name, and that name
            // replaces the whole function call.
            EwiProcessor.AddEwiDecoration(functionParts, ctx, IssueName.SequenceFunctionsStoringPattern, CommentPos.Left);

            return functionParts;
        }
    }
}
