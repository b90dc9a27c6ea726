/*
 * Renames selected Druid functions to matching UDF names under PUBLIC and registers each such UDF
 * with the UdfManager when one is available. The mapping table both supplies the selection keys
 * and drives the rename in NewNode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrUdfFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// Lookups ignore case, so ipv4_parse matches IPV4_PARSE and becomes IPV4_PARSE_UDF.
        /// </summary>
        private static readonly Dictionary<string, string> Mappings = new(StringComparer.OrdinalIgnoreCase)
        {
            //Human Readable functions
            { "HUMAN_READABLE_BINARY_BYTE_FORMAT", "HUMAN_READABLE_BINARY_BYTE_FORMAT_UDF" },
            { "HUMAN_READABLE_DECIMAL_BYTE_FORMAT", "HUMAN_READABLE_DECIMAL_BYTE_FORMAT_UDF" },
            { "HUMAN_READABLE_DECIMAL_FORMAT", "HUMAN_READABLE_DECIMAL_FORMAT_UDF" },

            // Internet address functions
            { "IPV4_PARSE", "IPV4_PARSE_UDF" },
            { "IPV4_STRINGIFY", "IPV4_STRINGIFY_UDF" },
            { "IPV4_MATCH", "IPV4_MATCH_UDF" }
        };
        private readonly UdfManager UdfManager;

        /// <summary>
        /// AllowDefault lets composition pass null when no UdfManager export exists, which is why
        /// AddUDF is called through ?. in NewNode.
        /// </summary>
        [ImportingConstructor]
        public DrUdfFunctionReplacer([Import(AllowDefault = true)] UdfManager udfManager)
        {
            UdfManager = udfManager;
        }

        protected override object[] GetSelectionKeys() =>
            [.. Mappings.Keys];

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            string functionName = node.GetFunctionName().RemoveMultipleQuotes();
            if (!Mappings.TryGetValue(functionName, out string? newFunctionName))
            {
                return node;
            }

            // Register the UDF used by the replacement call
            UdfManager?.AddUDF(newFunctionName, ctx);

            // Copies the call under the new name, so IPV4_MATCH becomes PUBLIC.IPV4_MATCH_UDF.
            return node.Copy(Sql.SingleNameExpr($"PUBLIC.{newFunctionName}"), null, ctx);
        }
    }
}
