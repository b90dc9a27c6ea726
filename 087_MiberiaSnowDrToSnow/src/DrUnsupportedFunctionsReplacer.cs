/*
 * Marks Druid functions that have no rewrite by attaching an EWI decoration to the call, while the
 * call itself stays unchanged. The Issues table maps each function name to its issue, and its keys
 * are also the selection keys. Several names share one issue, such as the two bitwise conversion
 * functions.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrUnsupportedFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// This static table is built once and then frozen. The case-insensitive comparer is passed
        /// again to ToFrozenDictionary, so big_sum and BIG_SUM both map to BigSum.
        /// </summary>
        private static readonly FrozenDictionary<string, IssueName> Issues = new Dictionary<string, IssueName>(StringComparer.OrdinalIgnoreCase)
        {
            { "COMPLEX_DECODE_BASE64", IssueName.DecodingBase64 },
            { "JSON_PATHS", IssueName.JsonPaths },
            { "STRING_FORMAT", IssueName.StringFormat },
            { "BITWISE_CONVERT_DOUBLE_TO_LONG_BITS", IssueName.BitwiseConvert },
            { "BITWISE_CONVERT_LONG_BITS_TO_DOUBLE", IssueName.BitwiseConvert },
            { "APPROX_COUNT_DISTINCT_DS_HLL", IssueName.DataSketchFunction },
            { "APPROX_COUNT_DISTINCT_DS_THETA", IssueName.DataSketchFunction },
            { "DS_QUANTILES_SKETCH", IssueName.DataSketchFunction },
            { "EXTERN", IssueName.ExternQueryDefinition },
            { "BIG_SUM", IssueName.BigSum },
            { "IPV6_MATCH", IssueName.Ipv6Match }
        }
        .ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

        protected override object[] GetSelectionKeys() => [.. Issues.Keys];

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var functionName = node.GetFunctionName().RemoveMultipleQuotes();
            if (!Issues.TryGetValue(functionName, out var ewi))
                return node;

            EwiProcessor.AddEwiDecoration(node, ctx, ewi, CommentPos.Right);
            // The same node is returned, so the decoration is its only change.
            return node;
        }
    }
}
