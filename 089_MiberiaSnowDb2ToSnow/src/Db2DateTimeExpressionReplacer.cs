/*
 * Replaces a DB2 date-time expression whose alias is a special register with a Snow CURRENT_DATE,
 * CURRENT_TIME or CURRENT_TIMESTAMP function call. IsApplicable admits only special-register
 * aliases. Replace picks the function name from the register's keyword and passes the literal
 * precision as the only argument when there is one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.DB2.Sql.Ast.Keyword;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2DateTimeExpressionReplacer :
        BaseReplaceAstDelegate<Db2DateTimeExpression, SqlExpr, Db2ToSnowContext>
    {
        protected override void EnterNode(Db2DateTimeExpression node, Db2ToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool IsApplicable(Db2DateTimeExpression node, Db2ToSnowContext context)
        {
            return node.DateTime.Alias is Db2DateTimeSpecialRegister;
        }

        protected override bool Replace(Db2DateTimeExpression node, Db2ToSnowContext ctx, out SqlExpr result)
        {
            Db2DateTimeSpecialRegister dateTimeAlias = node.DateTime.Alias as Db2DateTimeSpecialRegister;
            // The empty initial value is overwritten by the next statement.
            string dateFunctionName = string.Empty;

            dateFunctionName = ObtainDateFunction(dateTimeAlias);

            List<SqlArgumentBase> argumentList = new List<SqlArgumentBase>();

            // Without a literal precision the argument list stays empty, so the result is a call
            // with no arguments; a literal precision such as 6 becomes its single argument.
            if (HasPrecision(node, out SqlLiteral literal))
            {
                argumentList.Add(Sql.Argument(Sql.LiteralExpr(literal)));
            }

            result = Sql.FunctionExpr(Sql.SingleNameExpr(dateFunctionName), Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)argumentList));
            return true;
        }

        /// <summary>
        /// Succeeds only when both nested optional Precision values are present and the inner one
        /// is a SqlLiteralPrecision; any other precision form returns false with a null out value.
        /// </summary>
        private bool HasPrecision(Db2DateTimeExpression node, out SqlLiteral precision)
        {
            if (node.DateTime.Precision.HasValue &&
                node.DateTime.Precision.Value.Precision.HasValue &&
                node.DateTime.Precision.Value.Precision.Value is SqlLiteralPrecision literalPrecision)
            {
                precision = literalPrecision.Precision;
                return true;
            }

            precision = null;
            return false;
        }

        private string ObtainDateFunction(Db2DateTimeSpecialRegister dateTime)
        {
            switch (dateTime.DefaultDateTimeValue.Kind)
            {
                case Keyword.Date:
                    return "CURRENT_DATE";
                case Keyword.Time:
                    return "CURRENT_TIME";
                case Keyword.Timestamp:
                    return "CURRENT_TIMESTAMP";
                // Any other register keyword gives an empty function name, which Replace still
                // uses to build the call.
                default:
                    return string.Empty;
            }
        }
    }
}
