/*
 * Maps one-argument calls to UnixSeconds, UnixMillis or UnixMicros onto a DatePart call. The call
 * takes the matching epoch unit literal first and the original argument second, so a millis call
 * on ts becomes DatePart('epoch_millisecond', ts).
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.BQ.SymbolTable;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQUnixFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        /// <summary>
        /// Keyed case-insensitively by the same three names given as selection keys, so a name's
        /// spelling case does not affect the lookup.
        /// </summary>
        private static readonly Dictionary<string, string> TimeParts = new(StringComparer.OrdinalIgnoreCase)
        {
            { FunctionNames.UnixSeconds, "epoch_seconds" },
            { FunctionNames.UnixMillis, "epoch_millisecond" },
            { FunctionNames.UnixMicros, "epoch_microsecond" },
        };

        protected override object[] GetSelectionKeys() => [FunctionNames.UnixSeconds, FunctionNames.UnixMillis, FunctionNames.UnixMicros];

        /// <summary>
        /// Calls with zero or several arguments are not rewritten by this delegate.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context) => node.ArgumentList.Arguments.Count == 1;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The `!` relies on the name being one of the three keys; an unmatched name would give
            // null here.
            string timePart = TimeParts.GetValueOrDefault(node.GetFunctionName()!)!;

            // The original argument node is reused rather than rebuilt.
            List<SqlArgumentBase> argumentList = [Sql.Argument(Sql.LiteralExpr(timePart)), node.ArgumentList.Arguments.First];

            return Sql.FunctionExpr(Sql.SingleNameExpr(FunctionNames.DatePart), Sql.ArgumentList(argumentList));
        }
    }
}
