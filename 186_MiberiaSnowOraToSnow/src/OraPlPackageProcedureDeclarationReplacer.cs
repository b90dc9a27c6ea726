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
    /// This is the procedure twin of the function declaration rule: spec-only declarations inside a
    /// package are skipped and marked, and nothing is emitted for them.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageProcedureDeclarationReplacer
        : SingleReplaceAstDelegate<OraPlProcedureDeclaration, OraPlProcedureDeclaration, OraToSnowContext>
    {
        #region Methods
        /// <inheritdoc />
        protected override bool IsApplicable(OraPlProcedureDeclaration node, OraToSnowContext context)
        {
            // spec declarations only apply to package spec scope
            return !string.IsNullOrEmpty(context.CurrentPackageName) && !context.IsPackageBody;
        }

        /// <inheritdoc />
        /// <remarks> Procedure declarations don't make sense on package body.
        /// For that reason, we skip it, and also, to ensure there will
        /// be no name conflicts, it is completey ignored by package spec.</remarks>
        protected override void BeforeChildren(OraPlProcedureDeclaration node, OraToSnowContext ctx)
        {
            // Should not contain any reference info,
            // nor affect nested scopes.
            ctx.Visitor.SkipChildren(false);

            // SkipChildren must be set before the base call so parameters and types in the
            // declaration add no references.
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
        protected override OraPlProcedureDeclaration NewNode(OraPlProcedureDeclaration node, OraToSnowContext ctx)
        {
            // Ignore this node
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Ignored);

            // The declaration is kept unchanged; its handling rests on the inline-skipped mark.
            return node;
        }
        #endregion
    }
}
