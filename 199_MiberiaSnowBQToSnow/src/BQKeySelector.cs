/*
 * Picks the first key for a node during key selection. A function call whose full dotted name is
 * in a fixed, case-insensitive set gets that name upper-cased as its key. Any other function name
 * starting with SAFE. gets an empty key. Every other node is handled by the base selector.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    public class BQKeySelector : SqlKeySelector
    {
        /// <summary>
        /// The lookup ignores case, so 'net.ip_to_string' matches. Listed SAFE. names are checked
        /// before the generic SAFE. prefix test, so they keep their own key.
        /// </summary>
        private static readonly HashSet<string> QualifiedFunctionNames = new(StringComparer.OrdinalIgnoreCase)
        {
            // NET functions
            "NET.IP_FROM_STRING",
            "NET.SAFE_IP_FROM_STRING",
            "NET.IP_NET_MASK",
            "NET.IPV4_TO_INT64",
            "NET.IP_TO_STRING",

            // HLL_COUNT functions
            "HLL_COUNT.MERGE",
            "HLL_COUNT.INIT",

            // SAFE functions
            "SAFE.TIMESTAMP_SECONDS",
            "SAFE.TIMESTAMP_MILLIS",
            "SAFE.POW",
            "SAFE.ST_GEOGFROMGEOJSON",
            "SAFE.STRING",
            "SAFE.BOOL",
            "SAFE.INT64",
            "SAFE.PARSE_DATE",
            "SAFE.PARSE_JSON",
            "SAFE.SUBSTR"
        };

        protected override object GetFirstKey(ICompound node, out object nextKeyContext)
        {
            // Set to null first, so both early returns leave it null; only the base call assigns
            // it.
            nextKeyContext = null;
            if (node is SqlFunctionExpr)
            {
                string functionName = ((SqlFunctionExpr)node).GetNodeName();
                if (QualifiedFunctionNames.Contains(functionName))
                   return functionName.ToUpperInvariant();

                // An unlisted SAFE. name such as SAFE.ABS returns an empty key and skips the base
                // selector.
                if (IsSafeFunction(functionName))
                    return string.Empty;
            }
            return base.GetFirstKey(node, out nextKeyContext);
        }

        /// <summary>
        /// Prefix test that ignores case, so 'safe.abs' matches too.
        /// </summary>
        private static bool IsSafeFunction(string functionName)
        {
            /* Control decorations for SAFE functions*/
            return functionName.StartsWith("SAFE.", StringComparison.OrdinalIgnoreCase);
        }
    }
}
