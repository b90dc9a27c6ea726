using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// This rule turns package-spec variables into top-level statements; body variables fall
    /// outside IsApplicable. Registration with the embedded handler happens in EnterNode for any
    /// package variable, whatever its applicability.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageVariableDeclarationReplacer : OraSingleReplaceAstDelegate<OraPlVariableDeclaration, ISqlTopLevelStatement, OraToSnowContext>
    {
        #region Fields
        private readonly ISqlCodeUnitStateHandler embeddedUnitStateHandler;

        private readonly OraPackageVariableTransformationHelper TransformationHelper;
        #endregion

        [ImportingConstructor]
        internal OraPlPackageVariableDeclarationReplacer(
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
        protected override void EnterNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                this.embeddedUnitStateHandler.AddCodeUnit<OraPlVariableDeclaration, OraToSnowContext>(node, ctx);
                // Adding the unit and updating its flags happen together on entry, because NewNode
                // may replace the node with a different statement type.
                this.embeddedUnitStateHandler.UpdateCodeUnitContextFlags<OraPlVariableDeclaration, OraPlVariableDeclaration, OraToSnowContext>(node, node, ctx);
            }
        }

        /// <inheritdoc />
        protected override bool IsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
        {
            // Whould defined only if it is comming from a specification package
            // Variables comming from a body package should be identified as a class field.
            var ownerPackage = context.GetParents().FirstOfType<OraCreatePackage>(context);
            // The nearest enclosing package counts as a spec when its start is not a body start;
            // with no enclosing package, the variable never applies.
            var isSpecVariableDeclaration = ownerPackage != null && !(ownerPackage.PackageStart is OraCreatePackageBodyStart);

            // Both the procedural kind and the owning package must indicate a spec, so a variable
            // inside a spec-nested procedural scope is not treated as a package variable.
            return context.ProceduralContext.Is(ProceduralObjectKind.PackageSpecification)
                && isSpecVariableDeclaration;
        }

        /// <inheritdoc />
        protected override void BeforeChildren(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // Mark type as should skip to mark datatypes that need to be resolved
            // e.g: data tables
            node.DataType.IfSome(type => type.SetShouldSkip(ctx.ItemInstance));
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
        protected override ISqlTopLevelStatement NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // The original node is passed along with the current one so the helper can see the
            // declaration before earlier replacements.
            OraPlVariableDeclaration originalNode = ctx.OriginalNode as OraPlVariableDeclaration;

            // The helper may be null because its import allows a default; the result can be any
            // top-level statement, not only a variable declaration.
            ISqlTopLevelStatement result = TransformationHelper.Transform(originalNode, node, ctx, EwiProcessor);

            return result;
        }
        #endregion
    }
}
