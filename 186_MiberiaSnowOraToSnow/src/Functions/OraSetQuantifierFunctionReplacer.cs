/*
 * Recognizes calls to the listed aggregate functions only when their first argument is a composite
 * argument with a set quantifier before its expression. The name check matches case-insensitively,
 * so variance and VARIANCE behave alike.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OraSetQuantifierFunctionReplacer
    {
        private static HashSet<string> Functions { get; } =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "ANY_VALUE",
                "BIT_AND_AGG",
                "BIT_OR_AGG",
                "BIT_XOR_AGG",
                "VARIANCE"
            };

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (Functions.Contains(FunctionArgumentUtils.GetFunctionName(node)))
            {
                SqlCompositeArgument? argument = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(node, 0);

                // When GetArgumentAt yields null for index 0, the quantifier search is skipped and
                // the call is treated as not applicable, so a plain VARIANCE(x) is left alone.
                var setQuantifier = argument == null ? null : FunctionArgumentUtils.GetFirstPreArgumentOfType<SqlSetQuantifier>(argument);

                return setQuantifier != null;
            }

            return false;
        }

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            return node;
        }
    }
}
