/*
 * Replaces a name that the package-collection lookup reports as a collection with a simple name
 * built by FixPackageName through the procedural identifier converter. The children of a matching
 * name are skipped so its parts are not rewritten separately, and the original node is marked as
 * transformed.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSPackageCollectionNameReplacer : OraToSSSingleReplaceAstDelegate<AnsiSql.AST.SqlName, AnsiSql.AST.SqlName, OraToSnowContext>
    {
        private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;
        private readonly IdentifierConverter IdentifierConverter;

        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.High;

        /// <summary>
        /// The collection lookup import allows a default, while the identifier converter is
        /// imported under the ProceduralIdentifierConverter contract name.
        /// </summary>
        [ImportingConstructor]
        public OraToSSPackageCollectionNameReplacer(
            [Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences,
            [Import("ProceduralIdentifierConverter")] IdentifierConverter identifierConverter)
        {
            PackageForAllCollectionReferences = packageForAllCollectionReferences;
            IdentifierConverter = identifierConverter;
        }

        protected override bool CustomIsApplicable(AnsiSql.AST.SqlName node, OraToSnowContext context)
        {
            var name = node.GetName();
            return PackageForAllCollectionReferences.IsCollection(name);
        }

        protected override void EnterNode(AnsiSql.AST.SqlName node, OraToSnowContext ctx)
        {
            // SkipChildren runs before the base EnterNode so the visitor never descends into the
            // name being replaced.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override AnsiSql.AST.SqlName NewNode(AnsiSql.AST.SqlName node, OraToSnowContext ctx)
        {
            // The full name, including any qualifier, is passed to FixPackageName, and its result
            // becomes one unqualified simple name.
            var name = node.GetName();
            var formatedName = OraPackageVariablesTransformationUtils.FixPackageName(IdentifierConverter, name);

            var newNode = Sql.SimpleName(formatedName);
            ctx.OriginalNode.MarkTransformation(ctx);

            return newNode;
        }
    }
}
