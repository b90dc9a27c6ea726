/*
 * Collects function calls in views whose name is in a fixed set, under "OlapFunctionInViews", the
 * key shared with the hierarchy expression collectors. Plain aggregates such as SUM or COUNT are
 * in the set, so an ordinary SUM(x) in a view matches too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewCompositeOlapFunctionsCollector : OraViewSqlExprCollector<SqlFunctionExpr>
    {
        /// <summary>
        /// Compared case-insensitively, so "rank" and "RANK" both match. The set holds sixteen
        /// names.
        /// </summary>
        private HashSet<string> CompositeOlapFunctions { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            "AVERAGE_RANK",
            "AVG",
            "COUNT",
            "DENSE_RANK",
            "LAG",
            "LAG_VARIANCE",
            "LAG_VARIANCE_PERCENT",
            "LEAD",
            "LEAD_VARIANCE",
            "LEAD_VARIANCE_PERCENT",
            "MAX",
            "MIN",
            "RANK",
            "ROW_NUMBER",
            "SHARE_OF",
            "SUM",
        };

        protected override string Key => "OlapFunctionInViews";

        protected override bool IsApplicable(SqlFunctionExpr node)
        {
            // Only the function's name is checked; its arguments and any window clause are
            // ignored.
            return CompositeOlapFunctions.Contains(node.GetFunctionName(NameFormat.Normal));
        }
    }
}
