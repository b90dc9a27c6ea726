/*
 * Renames SUBSTRB, SUBSTRC, SUBSTR2 and SUBSTR4 calls to SUBSTR, matching the names
 * case-insensitively and passing the arguments through. Plain SUBSTR is not in the set, so it is
 * never rewritten here.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OraSubstrFunctionReplacer
    {
        private const string Substr = "SUBSTR";

        private static HashSet<string> SubstrSyntaxes { get; } =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "SUBSTRB",
                "SUBSTRC",
                "SUBSTR2",
                "SUBSTR4"
            };

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return SubstrSyntaxes.Contains(FunctionArgumentUtils.GetFunctionName(node));
        }

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            SqlSingleNameExpr newName = SqlEmit.Instance.SingleNameExpr(Substr);
            // The original argument list is passed on, so SUBSTRB(s, 2, 3) becomes SUBSTR(s, 2,
            // 3).
            return SqlEmit.Instance.FunctionExpr(newName, node.ArgumentList);
        }
    }
}
