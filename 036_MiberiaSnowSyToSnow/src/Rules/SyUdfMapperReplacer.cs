using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.SyToSnow.Rules
{
    /// <summary>
    /// Ast Delegate to replace Sy date part functions with invocations of Snowflake UDFs.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyUdfMapperReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
    {
        /// <summary>
        /// Gets the priority level for this replacer.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;


        /// <summary>
        /// List of sy functions that will be translated to udfs.
        /// </summary>
        private HashSet<string> Keys = new HashSet<string>() 
        { 
            "YEARS",
            "MONTHS",
            "DAYS",
            "SECONDS",
            "HOURS",
            "WEEKS",
            "MINUTES"
        };

        /// <summary>
        /// Gets the selection keys for this replacer.
        /// </summary>
        /// <returns>An array containing the function name selectors.</returns>
        protected override object[] GetSelectionKeys()
        {
            // Each selected name maps to a helper called "<NAME>_UDF", so a new entry here needs a
            // matching helper.
            var keys = Keys.ToArray();
            return keys;
        }

        /// <summary>
        /// Replaces the node with a call to a specific Snowflake UDF.
        /// </summary>
        /// <param name="node">The original function expression.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>A new function expression invoking the UDF.</returns>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
        {

            // Uppercased with the invariant culture so the helper name is independent of case and
            // locale: days(x) looks up DAYS_UDF.
            var oldId = $"{node.GetName().GetName().ToUpperInvariant()}_UDF";

            // When the context has no UdfManager, the result is null and no replacement node is
            // built.
            return ctx.UdfManager?.GetUdfInvocation(oldId, node.ArgumentList, ctx);
        }
    }
}
