/*
 * Handles a LOCATION clause whose parent is a create-external-table node. It stores the raw path
 * on the context and builds LOCATION = @EXTERNAL_STAGE with an issue naming the path's first
 * segment. It then returns PATTERN = 'rest of path'. When TransformExternalTablesToRegular is on,
 * it returns null instead, dropping the clause after making the same context updates.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Assessment;
using System.IO;
using System;
using Miberia.Snow.BQToSnow;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.HvToSnow.ExternalTable;

/// <summary>
/// This class is used to replace the Location option in the create table statement.
/// </summary>

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvLocationReplacer : SingleReplaceAstDelegate<HvLocation, ISqlCreateTableOption, HvToSnowContext>
{
    private readonly IMigrationDataService conversionService;

    [ImportingConstructor]
    public HvLocationReplacer(IMigrationDataService conversionService)
    {
        this.conversionService = conversionService;
    }

    public override PriorityLevel SCPriority
    {
        get
        {
            return PriorityLevel.High;
        }
    }

    protected override bool IsApplicable(HvLocation node, HvToSnowContext context)
    {
        // Any other parent leaves the LOCATION node as it is.
        return context.Parent is SqlCreateExternalTable;
    }

    protected override ISqlCreateTableOption NewNode(HvLocation node, HvToSnowContext ctx)
    {
        var externalStage = "AN EXTERNAL LOCATION";
        // Kept raw, quotes included, and written before either return path.
        ctx.LocationPath = node.Path.GetValue();
        // Trim strips every leading and trailing single or double quote. Example:
        // 'stage/dir/file.orc' becomes stage/dir/file.orc and splits into stage, dir, file.orc.
        var route = node.Path.GetValue().Trim(['\'', '\"']).Split("/");
        var locationPath = string.Empty;
        if (route.Length >= 1)
        {
            externalStage = route[0];
            // From stage, dir, file.orc this gives locationPath dir/file.orc; a path with no slash
            // yields an empty range and so an empty pattern.
            locationPath = string.Join("/", route[1..]);
        }
        var result = Sql.NameExprValue(Sql.SimpleName("LOCATION"), equal: true, Sql.SingleNameExpr("@EXTERNAL_STAGE"));
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ExternalTableRequiresExternalStage, default(CommentPos), externalStage);
        // The returned node is the PATTERN option, so the LOCATION option reaches later stages
        // only through this context assignment.
        ctx.LocationOption = result;


        if (conversionService.TransformExternalTablesToRegular)
        {
            //remove this from the file
            return null;
        }

        return Sql.NameExprValue(
        Sql.SimpleName("PATTERN"),
        equal: true,
        Sql.SingleNameExpr($"'{locationPath}'")
    );
    }
}
