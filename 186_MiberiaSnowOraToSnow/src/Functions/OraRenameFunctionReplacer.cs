/*
 * Turns EMPTY_CLOB and EMPTY_BLOB calls into TO_VARCHAR and TO_BINARY calls whose argument list
 * comes from a fixed table rather than from the call. IsApplicable looks the call name up in that
 * table and Replace reads the same entry, so Replace expects IsApplicable to have returned true
 * first.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OraRenameFunctionReplacer
    {
        /// <summary>
        /// Must stay above FunctionMaps, because static initializers run in textual order and the
        /// map's entries use this field, which would still be null if it were declared later.
        /// </summary>
        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;

        private static readonly Dictionary<string, (string, SqlArgumentList)> FunctionMaps =
            new Dictionary<string, (string, SqlArgumentList)>(StringComparer.OrdinalIgnoreCase)
            {
                { "EMPTY_CLOB", new("TO_VARCHAR", SqlEmit.ArgumentList(new[] { SqlEmit.Argument(SqlEmit.LiteralExpr("")) })) },
                { "EMPTY_BLOB", new("TO_BINARY", SqlEmit.ArgumentList(
                    new[] { SqlEmit.Argument(SqlEmit.LiteralExpr(" ")) })) }
            };

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return FunctionMaps.ContainsKey(FunctionArgumentUtils.GetFunctionName(node));
        }

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var functionName = ((SqlExprName)node.Name).GetName();
            // The map's comparer ignores case, so empty_clob finds the EMPTY_CLOB entry; a name
            // that is not in the map throws KeyNotFoundException.
            var function = FunctionMaps[functionName];

            var newName = function.Item1;
            // A null list in an entry would keep the call's own arguments, but both current
            // entries supply their own.
            var newArguments = function.Item2 == null ? node.ArgumentList : function.Item2;

            return SqlEmit.FunctionExpr(SqlEmit.SingleNameExpr(newName), newArguments);
        }
    }
}
