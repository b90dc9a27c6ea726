/*
 * Builds a package-member report entry for each embedded object definition found while a package
 * is being visited. Routine elements without a body are skipped. Objects outside a package are
 * skipped too, since CurrentPackageName is set only by OraCreatePackageCollector. For each
 * remaining object, it tags the node with its package, then gathers the code-unit id, database,
 * schema, location, line count and relative file path. These go into a PackageMemberItem handed to
 * the package-member calculator. An object with no code-unit id is tagged but not reported.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class PackageMemberCollector
    : BaseSearchAstDelegate<ISqlEmbeddedObjectDefinition, OraPreConversionAssessmentContext>
{
    private readonly IPackageMemberCalculator packageMemberCalculator;
    private readonly ILocationService locationService;
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public PackageMemberCollector(
        IPackageMemberCalculator packageMemberCalculator,
        ILocationService locationService,
        IMigrationDataService migrationDataService)
    {
        this.packageMemberCalculator = packageMemberCalculator;
        this.locationService = locationService;
        this.migrationDataService = migrationDataService;
    }

    protected sealed override void Visit(ISqlEmbeddedObjectDefinition node, OraPreConversionAssessmentContext ctx)
    {
        if (node is Ora.Sql.Ast.OraPlRoutineElement oraPlRoutineElement)
        {
            // A routine with no body, such as a bare declaration, is skipped before any package
            // decoration is set.
            var hasBody = oraPlRoutineElement.RoutineBody.HasValue;
            if (!hasBody) return;
        }

        var packageName = ctx.CurrentPackageName;
        // An empty name means the node is outside any package, so nothing is decorated or
        // reported.
        if (string.IsNullOrEmpty(packageName)) return;
        // The package decoration is set before the id check, so an object with no id is still
        // tagged with its package.
        AssessmentDecorations.SetCodeUnitPackage(node, ctx.ItemInstance, packageName);

        var codeUnitType = (node as ISqlCodeUnit)?.CodeUnitCategory;
        var codeUnitId = AssessmentDecorations.GetCodeUnitId(node, ctx.ItemInstance);
        if (string.IsNullOrEmpty(codeUnitId)) return;

        // A missing database or schema is reported as "N/A" instead of null.
        var database = AssessmentDecorations.GetCodeUnitDatabase(node, ctx.ItemInstance) ?? "N/A";
        var schema = AssessmentDecorations.GetCodeUnitSchema(node, ctx.ItemInstance) ?? "N/A";
        var sourceKey = node.GetScopeKey(ctx.ItemInstance);
        var lineNumber = locationService.GetNodeStartLine(node, ctx.CurrentFileLocator);
        var linesOfCode = locationService.GetLinesOfCodeNumber(node, ctx.CurrentFileLocator, true);
        var relativePath = migrationDataService.InputPath.GetRelativePath(ctx.CurrentFileName);

        // Only the last name part is kept; for a name with parts SCHEMA, PKG, PROC, the source
        // name is PROC.
        var sourceName = ((ISqlNamedElement)node).GetName().Names.Last();
        // Presence is always "BOTH" and TargetFormat is always PackageNoState for every member
        // reported here.
        var item = new PackageMemberItem
        {
            SQLObjectId = codeUnitId,
            FilePath = relativePath,
            SQLObjectType = codeUnitType,
            Presence = "BOTH",
            LineNumber = lineNumber.ToString(),
            LinesOfCode = linesOfCode.ToString(),
            SourceDatabase = database,
            SourceSchema = schema,
            SourceName = sourceName,
            SourceSymbolKey = sourceKey,
            PackageName = packageName,
            TargetFormat = TargetFormat.PackageNoState
        };

        packageMemberCalculator.AddItem(item);
    }
}
