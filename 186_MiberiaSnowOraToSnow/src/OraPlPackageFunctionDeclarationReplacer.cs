using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// This rule applies only to function declarations in a package spec. Their children are
    /// skipped and the original node is marked as skipped, so no Snowflake object or name comes
    /// from the forward declaration.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageFunctionDeclarationReplacer : SingleReplaceAstDelegate<OraPlFunctionDeclaration, OraPlFunctionDeclaration, OraToSnowContext>
    {
        #region Methods
        /// <inheritdoc />
        protected override bool IsApplicable(OraPlFunctionDeclaration node, OraToSnowContext context)
        {
            // spec declarations only apply to package spec scope
            return !string.IsNullOrEmpty(context.CurrentPackageName) && !context.IsPackageBody;
        }

        /// <inheritdoc />
        /// <remarks>
        /// Function declarations don't make sense on package body.
        /// For that reason, we skip it, and also, to ensure there will
        /// be no name conflicts, it is completey ignored on package spec.
        /// </remarks>
        protected override void BeforeChildren(OraPlFunctionDeclaration node, OraToSnowContext ctx)
        {
            // Should not contain any reference info,
            // nor affect nested scopes.
            ctx.Visitor.SkipChildren(false);

            // SkipChildren runs before the base call, so no child visitors run for the
            // declaration.
            base.BeforeChildren(node, ctx);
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
        protected override OraPlFunctionDeclaration NewNode(OraPlFunctionDeclaration node, OraToSnowContext ctx)
        {
            // Ignore this node
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Ignored);

            // The node is returned as-is; the skipped mark on the original node is what keeps it
            // from taking effect.
            return node;
        }
        #endregion
    }
}
