/*
 * Rewrites a call to the quoted function "char" as LEFT(first argument, 1). This keeps the first
 * character of the argument, and any other arguments are dropped. The delegate is also exported
 * for RS.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCharFunctionReplacer
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// The value is compared after quotes are removed and without regard to case.
        /// </summary>
        private const string PgInternalCharType = "char";

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext context)
        {
            var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.Name);

            // The raw name must contain a double quote, so an unquoted char(...) call is not
            // matched. Only the quoted form is matched.
            return functionName.Contains('"') && LiteralEmitterUtils.RemoveMultipleQuotes(functionName)
                .Equals(PgInternalCharType, StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // Only argument 0 is kept, and a literal 1 is appended. For example, "char"(col, x)
            // becomes LEFT(col, 1).
            var argumentList = new List<SqlArgumentBase>()
            {
                FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 0),
                Sql.Argument(Sql.SignedNumericLiteral(1))
            };

            // Copy reuses the original node with the new name and argument list, instead of
            // building a node from scratch.
            return node.Copy(
                Sql.SingleNameExpr("LEFT"),
                Sql.ArgumentList(argumentList),
                ctx);
        }
    }
}
