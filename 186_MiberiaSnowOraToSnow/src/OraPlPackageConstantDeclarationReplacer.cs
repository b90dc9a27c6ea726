using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// This rule registers package constants as embedded code units. The node is returned
    /// unchanged, so the constant stays in place and any rewrite comes from the handler.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageConstantDeclarationReplacer : OraSingleReplaceAstDelegate<OraPlConstantDeclaration, OraPlConstantDeclaration, OraToSnowContext>
    {
        #region Fields
        private readonly ISqlCodeUnitStateHandler embeddedUnitStateHandler;

        private readonly OraPackageVariableTransformationHelper TransformationHelper;
        #endregion

        [ImportingConstructor]
        internal OraPlPackageConstantDeclarationReplacer(
           [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
           [Import(AllowDefault = true)] OraPackageVariableTransformationHelper transformationHelper) : base()
        {
            this.embeddedUnitStateHandler = embeddedUnitStateHandler;
            TransformationHelper = transformationHelper;
        }

        #region Methods
        /// <summary>
        /// Do node-specific work idempotently.
        /// </summary>
        /// <remarks>
        /// The actual node argument could be different from the node obtained from the context traversal
        /// because of replacements done in previous steps. The argument is passed explicitly to cover this scenario.
        /// </remarks>
        /// <param name="node">The node to process.</param>
        /// <param name="ctx">The context.</param>
        protected override void EnterNode(OraPlConstantDeclaration node, OraToSnowContext ctx)
        {
            // Constants outside a package are ignored here; only those seen while a package name
            // is set become embedded code units.
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                this.embeddedUnitStateHandler.AddCodeUnit<OraPlConstantDeclaration, OraToSnowContext>(node, ctx);
            }
        }

        /// <summary>
        /// Do node-specific work idempotently.
        /// </summary>
        /// <remarks>
        /// The actual node argument could be different from the node obtained from the context traversal
        /// because of replacements done in previous steps. The argument is passed explicitly to cover this scenario.
        /// </remarks>
        /// <param name="node">The node to process.</param>
        /// <param name="ctx">The context.</param>
        /// <returns>The updated node.</returns>
        protected override OraPlConstantDeclaration NewNode(OraPlConstantDeclaration node, OraToSnowContext ctx)
        {
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                // Flags are refreshed on exit with the same node given as both source and result,
                // because this rule never replaces the constant.
                this.embeddedUnitStateHandler.UpdateCodeUnitContextFlags<OraPlConstantDeclaration, OraPlConstantDeclaration, OraToSnowContext>(node, node, ctx);
            }

            return node;
        }
        #endregion
    }
}
