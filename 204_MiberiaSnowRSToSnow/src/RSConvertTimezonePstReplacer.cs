/*
 * Rewrites the two-argument CONVERT_TIMEZONE('PST', value) into the three-argument form
 * CONVERT_TIMEZONE('UTC', 'Etc/GMT+8', value). This makes the source zone explicit and uses a
 * fixed zone name in place of the 'PST' abbreviation. Calls with any other first argument or any
 * other argument count are left unchanged.
 */
#pragma warning disable RS2008
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSConvertTimezonePstReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        /// <summary>
        /// The quotes are part of the constant because it is compared with the literal's value,
        /// quotes included.
        /// </summary>
        private const string PstLiteral = "'PST'";

        protected override object SelectionKey => "CONVERT_TIMEZONE";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            // The three-argument form already names a source zone and is not matched. The first
            // argument must be a literal, not an expression.
            if (node.ArgumentList.Arguments.Count == 2 && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) is SqlLiteralExpr firstArgument)
            {
                // The comparison ignores case, so 'pst' and 'Pst' match as well.
                return firstArgument.GetValue().Equals(PstLiteral, StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // Only the expression is kept from the second argument. It becomes the third argument
            // after the two new zone literals.
            SqlExpr secondArg = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);

            const string OriginTimeZoneArg = "UTC";
            const string TargetTimeZoneArg = "Etc/GMT+8";

            var argumentList = new List<SqlArgumentBase>()
            {
                Sql.Argument(Sql.LiteralExpr(OriginTimeZoneArg)),
                Sql.Argument(Sql.LiteralExpr(TargetTimeZoneArg)),
                Sql.Argument(secondArg)
            };
            
            // Copying the original node keeps its function name and replaces only the argument
            // list.
            return node.Copy(null, Sql.ArgumentList(argumentList), null);
        }
    }
}
