/*
 * Rewrites JSON_EXTRACT_ARRAY_ELEMENT_TEXT(json, index[, flag]) into an array access on a parsed
 * copy of the first argument. For example, (c, 2, 't') becomes TRY_PARSE_JSON(c)[2], while (c, 2)
 * becomes PARSE_JSON(c)[2].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSJsonExtractArrayElementTextReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
    {
        /// <summary>
        /// Entries are matched ignoring case, so 'YES' and 'T' both count as true.
        /// </summary>
        private static readonly HashSet<string> BooleanTrueLiterals = new(StringComparer.OrdinalIgnoreCase)
        {
            "true", "t", "y", "yes", "1"
        };

        protected override object SelectionKey => "JSON_EXTRACT_ARRAY_ELEMENT_TEXT";

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments.ToList();

            // Only a literal third argument can select the try form; a computed flag, or no flag,
            // gives PARSE_JSON.
            bool asTry = args.Count > 2
                && args[2] is SqlArgument { Expr: SqlLiteralExpr lit }
                && BooleanTrueLiterals.Contains(lit.GetLiteral());

            string fnName = asTry ? "TRY_PARSE_JSON" : "PARSE_JSON";

            // The copy keeps the node's other state but has the new function name and only the
            // JSON argument.
            var cloned = node.Copy(Sql.SingleNameExpr(fnName), Sql.ArgumentList(new[] { args[0] }), ctx)!;

            // The index expression becomes the array subscript of the parsed value.
            var dims = Sql.DimsExpr(((SqlArgument)args[1]).Expr);
            return Sql.ArrayAccess(cloned, dims);
        }
    }
}
