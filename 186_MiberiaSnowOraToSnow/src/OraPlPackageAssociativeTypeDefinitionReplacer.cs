/*
 * Comments out associative-array type definitions inside a package specification and attaches an
 * EWI naming the removed type. The base class performs the commenting out, and this class only
 * supplies the filter, the issue and its argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported under the same "Ora-&gt;Snow" key as the other package replacers, so composition
    /// picks it up with them.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageAssociativeTypeDefinitionReplacer :
        BaseEmbeddedCommentOutEwiReplacer<SqlDeclarationItemWithSemiColon>
    {
        [ImportingConstructor]
        public OraPlPackageAssociativeTypeDefinitionReplacer(
            [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData
        ) : base(embeddedUnitStateHandler, renamingData)
        {
        }

        /// <summary>
        /// High priority, so this check runs before lower-priority replacers see the same
        /// declaration.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Record definitions report a record-removed issue, and every other item reports a
        /// collection-removed issue.
        /// </summary>
        protected override IssueName IssueToApply(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
            => node.Item is OraPlRecordTypeDefinition
                ? IssueName.RecordTypeDefinitionRemoved
                : IssueName.CollectionTypeDefinitionRemoved;

        /// <summary>
        /// The single EWI argument is the declared type's name, taken from the wrapped item.
        /// </summary>
        protected override string[] EwiArguments(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
            => [NamingUtils.GetNodeTypeName(node.Item, false)];

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            // Declarations in package bodies or standalone blocks are left alone.
            if (!context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.PackageSpecification))
            {
                return false;
            }

            if (node.Item is not OraPlTypeDefinition bodyType)
            {
                return false;
            }

            // The hoisting decorations classify the type, and a missing decoration means the type
            // is not handled here.
            OraPackageTypeHoistFacts facts = OraDecorations.GetPackageTypeHoistFacts(bodyType, context.ItemInstance);
            if (facts == null || facts.Kind != OraPackageTypeHoistKind.Associative)
            {
                return false;
            }

            // Even an associative type is only commented out when the hoist gate accepts it for
            // this context.
            return OraPackageTypeHoistGate.IsHoisted(bodyType, context);
        }
    }
}
