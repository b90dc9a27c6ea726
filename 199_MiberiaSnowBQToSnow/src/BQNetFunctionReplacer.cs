/*
 * Maps BigQuery NET.* functions to UDF calls qualified with PUBLIC. Mappings supplies both the
 * selection keys and, case-insensitively, the UDF name for a matched call. NewNode registers that
 * UDF name with the injected UdfManager when one is present, then copies the call under the new
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BQNetFunctionReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        private const string NetIpFromStringUdf = "NET_IP_FROM_STRING_UDF";
        
        /// <summary>
        /// NET.IP_FROM_STRING and NET.SAFE_IP_FROM_STRING share one UDF.
        /// </summary>
        private static readonly Dictionary<string, string> Mappings =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                {"NET.IP_FROM_STRING", "NET_IP_FROM_STRING_UDF"},
                {"NET.SAFE_IP_FROM_STRING", "NET_IP_FROM_STRING_UDF"},
                {"NET.IP_NET_MASK", "NET_IP_NET_MASK_UDF"},
                {"NET.IPV4_TO_INT64", "NET_IPV4_TO_INT64_UDF"},
                {"NET.IP_TO_STRING", "NET_IP_TO_STRING_UDF"}
            };
        
        private readonly UdfManager UdfManager;

        /// <summary>
        /// AllowDefault lets composition pass null when no UdfManager is exported, so the field may
        /// be null.
        /// </summary>
        [ImportingConstructor]
        public BQNetFunctionReplacer([Import(AllowDefault = true)] UdfManager udfManager)
        {
            UdfManager = udfManager;
        }
        
        protected override object[] GetSelectionKeys() => Mappings.Keys.ToArray<object>();
        
        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx) 
        {
            var functionName = Mappings[node.GetNodeName()];

            // Without a manager the call is still renamed, but no UDF is registered.
            UdfManager?.AddUDF(functionName, ctx);

            return node.Copy(
                name: Sql.SingleNameExpr(Sql.Ident("PUBLIC." + functionName)), 
                argumentList: null,
                trackerTokenSource: ctx);
        }
    }
}
