using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Oracle-specific LIKE helper generator.
    /// Handles the Oracle-specific function name: LIKE
    /// </summary>
    [Export(typeof(OraLikeHelperGenerator))]
    public class OraLikeHelperGenerator : LikeHelperGenerator
    {
        #region ILikeHelperGenerator Implementation

        /// <summary>
        /// Transforms a LIKE expression for Oracle.
        /// Generates code that calls LIKE helper method with Oracle wildcard semantics (_ and %).
        /// </summary>
        /// <param name="node">The LIKE expression to transform</param>
        /// <param name="target">Target slot for generated JS code</param>
        /// <param name="ctx">Conversion context</param>
        public override void TransformLikeExpression(
            SqlLikeExpression node,
            IBuilderSlot target,
            ToJsContext ctx)
        {
            // Register helper emitter with Oracle-specific method name
            ctx.HelpersManager.AddHelperEmitterMethod("LIKE", CreateLikeFunction);

            // Generate call to the LIKE helper
            if (target is IBuilderSlot<JSExpr>)
            {
                // A target slot that does not accept a JSExpr receives no call, though the helper
                // emitter is still registered above.
                TransformExpressionToCall(node, ctx, (IBuilderSlot<JSExpr>)target);
            }
        }

        #endregion
    }
}
