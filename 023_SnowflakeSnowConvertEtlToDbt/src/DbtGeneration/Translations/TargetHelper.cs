/*
 * Decides which name a target model is recorded under in the shared project generation context. It
 * also reports whether that name was already recorded, handing back the accumulated model so later
 * targets can reuse it.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class TargetHelper
{
    public static TargetModelCheckResult GetAliasForTargetModelName(
        IEtlIrToDbtContext ctx,
        string martName,
        string targetTableName
    )
    {
        // Alias is set only when a table name is given and differs from the mart name. For
        // example, mart "orders" with table "ORDERS_T" gives "ORDERS_T", while equal or empty
        // names give null.
        var alias =
            !string.IsNullOrEmpty(targetTableName) && martName != targetTableName
                ? targetTableName
                : null;

        var aliasOrMartName = alias ?? martName;

        if (ctx.ProjectGenerationContext.TargetTableWasGenerated(aliasOrMartName))
        {
            var existingModel = ctx.ProjectGenerationContext.GetAccumulatedTargetModel(
                aliasOrMartName
            );

            return new TargetModelCheckResult(alias, IsDuplicate: true, existingModel);
        }

        // Recording the name means a later call with the same name returns IsDuplicate true.
        ctx.ProjectGenerationContext.AddGeneratedTarget(aliasOrMartName);

        return new TargetModelCheckResult(alias, IsDuplicate: false);
    }

    public record TargetModelCheckResult(
        string Alias,
        bool IsDuplicate,
        InfPcAccumulatedTargetModel? ExistingModel = null
    );
}
