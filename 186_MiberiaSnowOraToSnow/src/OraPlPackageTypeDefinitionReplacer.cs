/*
 * Comments out type definitions declared inside a package or package specification and tags them
 * with a FEATURE_NOT_SUPPORTED issue, except when the hoist gate reports the type as hoisted. The
 * base replacer does the commenting out, and this class supplies the issue, its arguments, the
 * applicability test and a dependency check that runs before replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageTypeDefinitionReplacer : BaseEmbeddedCommentOutEwiReplacer<OraPlTypeDefinition>
    {
        /// <summary>
        /// This is the first issue argument, and the second is the context's implicit hierarchy
        /// name.
        /// </summary>
        private const string PackageTypeDefinition = "PACKAGE TYPE DEFINITIONS";
        /// <summary>
        /// This is imported with AllowDefault, so it can be null, and then the dependency check is
        /// skipped.
        /// </summary>
        private readonly MissingDependenciesHelper MissingDependenciesHelper;

        [ImportingConstructor]
        public OraPlPackageTypeDefinitionReplacer(
            [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData, 
            [Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper) : 
            base(embeddedUnitStateHandler, renamingData)
        {
            this.MissingDependenciesHelper = missingDependenciesHelper;
        }

        protected override IssueName IssueToApply(OraPlTypeDefinition node, OraToSnowContext ctx)
        {
            // FEATURE_NOT_SUPPORTED
            return IssueName.FeatureNotSupported;
        }

        protected override string[] EwiArguments(OraPlTypeDefinition node, OraToSnowContext ctx)
        {
            return new string[]
                {
                    PackageTypeDefinition,
                    ctx.GetImplicitHierarchyName()
                };
        }

        protected override bool IsApplicable(OraPlTypeDefinition node, OraToSnowContext context)
        {
            // Both conditions must hold: the context is a package or package specification, and
            // the type has not been hoisted.
            return (context.ProceduralContext.Is(ProceduralObjectKind.Package) || context.ProceduralContext.Is(ProceduralObjectKind.PackageSpecification))
                && !OraPackageTypeHoistGate.IsHoisted(node, context);
        }

        protected override void BeforeNodeReplaced(ref OraPlTypeDefinition result, OraToSnowContext ctx)
        {
            // Missing dependencies are checked on result before the base hook runs.
            this.MissingDependenciesHelper?.CheckForMissingDependencies(result, ctx);
            base.BeforeNodeReplaced(ref result, ctx);
        }
    }
}
