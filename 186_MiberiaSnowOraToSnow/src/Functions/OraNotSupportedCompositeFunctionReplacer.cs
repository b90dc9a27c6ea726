/*
 * Sends composite function nodes to the injected function utilities at low priority. The callee
 * name is passed when it is a plain name expression; otherwise null is passed.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Replacer to catch not supported composite functions.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedCompositeFunctionReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlFunctionExpr, OraToSnowContext>
    {
        /// <summary>
        /// Optional import, so this can be null; NewNode uses it without a check.
        /// </summary>
        private readonly IOraToSnowFunctionUtils OraToSnowFunctionUtils;

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        [ImportingConstructor]
        public OraNotSupportedCompositeFunctionReplacer([Import(AllowDefault = true)] IOraToSnowFunctionUtils oraToSnowFunctionUtils)
        {
            OraToSnowFunctionUtils = oraToSnowFunctionUtils;
        }

        protected override SqlFunctionExpr NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            // The cast gives null when the composite function is not a SqlFunctionExpr, and the
            // name is then null as well.
            string name = (node as SqlFunctionExpr)?.Name is SqlExprName nameExpr ?
                nameExpr.GetName() : null;
            return OraToSnowFunctionUtils.ProcessFunction(name, node, ctx);
        }

    }
}
