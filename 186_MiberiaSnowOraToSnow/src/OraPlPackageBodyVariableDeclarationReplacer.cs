/*
 * The replacer first registers the declaration as a code unit on entry, but only inside a package.
 * Before its children are visited, it marks the declared data type, if there is one, to be skipped
 * for the current item. NewNode hands both the current node and the original declaration to the
 * package-variable transformation utility. It then updates the handler's flags from the old node
 * to the resulting SET, again only when a package name is present.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Turns package-body variable declarations (the body's own, outside its subprograms) into Snowflake SET statements.
    /// </summary>
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlPackageBodyVariableDeclarationReplacer: OraSingleReplaceAstDelegate<OraPlVariableDeclaration, SfSet, OraToSnowContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        private readonly ISqlCodeUnitStateHandler embeddedUnitStateHandler;

        [ImportingConstructor]
        public OraPlPackageBodyVariableDeclarationReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter, [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
            this.embeddedUnitStateHandler = embeddedUnitStateHandler;
        }

        protected override void EnterNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                embeddedUnitStateHandler.AddCodeUnit(node, ctx);
            }
        }

        protected override bool IsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
        {
            // Anonymous blocks are excluded; only declarations in the procedural context of a package
            // body (the package replacer's, which a subprogram of the body replaces) are converted.
            return !context.IsAnonymousBlock()
                && context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.PackageBody)
                && context.IsPackageBody;
        }

        protected override void BeforeChildren(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // A declaration without a data type leaves its children untouched. The mark is keyed
            // by the item instance.
            if (node.DataType.HasValue)
            {
                node.DataType.Value.SetShouldSkip(ctx.ItemInstance);
            }
        }

        protected override SfSet NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // The initializer check relies on the context's original node when that node is a
            // declaration. Otherwise, for example when the original is of another type, it falls
            // back to the current node.
            OraPlVariableDeclaration originalNodeForInitCheck = node;
            if (ctx.OriginalNode is OraPlVariableDeclaration originalOraDeclaration)
            {
                originalNodeForInitCheck = originalOraDeclaration;
            }

            var transformedNode = OraPackageVariablesTransformationUtils.TransformVariableDeclaration(
                ProceduralIdentifierConverter,
                node,
                originalNodeForInitCheck,
                ctx,
                EwiProcessor);

            // This uses the same package-name guard as EnterNode, so flags are only updated for
            // declarations that were registered there.
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                embeddedUnitStateHandler.UpdateCodeUnitContextFlags(node, transformedNode, ctx);
            }

            return transformedNode;
        }
    }
}
