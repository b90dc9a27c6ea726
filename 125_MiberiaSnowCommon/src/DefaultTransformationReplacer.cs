using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.Common
{
    [Export("Ansi->Snow",       typeof(IExtensibleAstDelegate))]
    [Export("BQ->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow",        typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow",        typeof(IExtensibleAstDelegate))]
    [Export("Dr->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow",        typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow",      typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow",         typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow",     typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow",         typeof(IExtensibleAstDelegate))]
    public class DefaultTransformationReplacer : SingleReplaceAstDelegate<Compound, Compound, ToSnowContext> 
    {
        protected readonly MissingDependenciesHelper MissingDependenciesHelper;
        protected readonly DefaultTransformationHelper DefaultTransformationHelper;

        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        public override bool AutoPreserveComments => false;

        [ImportingConstructor]
        public DefaultTransformationReplacer(
            [Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper,
            [Import(AllowDefault = true)] DefaultTransformationHelper defaultTransformationHelper)
        {
            MissingDependenciesHelper = missingDependenciesHelper;
            DefaultTransformationHelper = defaultTransformationHelper;
        }

        protected override bool IsApplicable(Compound node, ToSnowContext context)
        {
            // Nodes already in the target dialect are left alone; only source-dialect compounds
            // get the default transformation. A statement that did not parse (an error node, or a
            // script statement around one) is ParsingErrorHandlerReplacer's: it is no missing element.
            return node is not ISfCompound && !node.DidNotParse();
        }

        protected override void EnterNode(Compound node, ToSnowContext ctx)
        {
            // The helper must see the node before the base traversal runs, so its per-node state
            // is in place when NewNode is called.
            DefaultTransformationHelper.EnterNode(node, ctx);
            base.EnterNode(node, ctx);
        }

        protected override Compound NewNode(Compound node, ToSnowContext ctx)
        {
            // A call that a delegate of higher priority already converted (it recorded the call's migration
            // status, as SqlBuiltInFunctionsMapperDelegate does) is that delegate's conversion.
            if (ctx.OriginalNode is ISqlNodeWithSignatureCall call
                && Miberia.Snow.Assessment.Decorations.AssessmentDecorations.GetMigrationStatus(call, ctx.ItemInstance)
                    is Miberia.Snow.Assessment.FunctionMigrationStatus.Direct or Miberia.Snow.Assessment.FunctionMigrationStatus.Transformation)
            {
                return node;
            }
            // A node a rule already converted had its dependencies checked by that rule's handler
            // (CodeUnitStateHandler checks every top-level result), so it is checked once.
            if (node is ISqlReferencingElement && !DefaultTransformationHelper.IsConvertedByRule(ctx))
            {
                // The helper is imported with AllowDefault, so it can be null and the dependency
                // check is then skipped.
                MissingDependenciesHelper?.CheckForMissingDependencies(node, ctx);
            }
            return DefaultTransformationHelper.ReplaceNode(node, ctx);
        }

        protected override void BeforeChildren(Compound node, ToSnowContext ctx)
        {
            // Children are visited only when the node is a functional equivalent in the source
            // language; otherwise the replacement stands as a whole and its subtree is not walked.
            // A call is judged by its name (NewNode's issue); its arguments are SQL to convert.
            if (node is SqlFunctionExpr || DefaultTransformationHelper.NodeIsFunctionalEquivalent(node, ctx.SourceLanguage))
            {
                return;
            }

            ctx.Visitor.SkipChildren();
        }
    }
}
