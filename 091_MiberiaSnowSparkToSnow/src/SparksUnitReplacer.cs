/*
 * Handles the Spark script unit scope in Spark->Snow conversion by accepting the unit unchanged.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Spark.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SparkToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    public class SparksUnitReplacer
        : ScopeReplaceAstDelegate<SparksUnit, SparksUnit, SparkToSnowContext>
    {
        /// <summary>
        /// Setting result to the input and returning true reports the scope as handled without
        /// building a new node.
        /// </summary>
        protected override bool ReplaceScope(SparksUnit node, SparkToSnowContext ctx, out SparksUnit result)
        {
            result = node;
            return true;
        }
    }
}
