/*
 * Applies the replacer chosen by migration contract to the context's current item. Execute picks a
 * contract name from exports in the composition container and asks the context's transformation
 * visitors for the matching replacer. It then runs that replacer on the item instance; the root
 * reference passed in is never reassigned.
 */
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Transformers;

public class PythonToSnowOrchestrator : IToSnowOrchestrator
{
    private readonly IPySclReplacerContext ctx;
    private readonly CompositionContainer container;
    public PythonToSnowOrchestrator(
        IPySclReplacerContext ctx, CompositionContainer container)
    {
        this.ctx = ctx;
        this.container = container;
    }
    public bool Execute(ref IAstSource root, AstSource sourceInstance, Zenletia.Common.Tools.Transform.IContextItem parentContext = null)
    {
        // The IsSnowparkConnectEnabled export wins, then a non-empty MainMigrationContract export,
        // then "Spark->Snowpark". For example, with neither export present the contract is
        // "Spark->Snowpark".
        string mainMigrationContract = container.GetExportedValueOrDefault<string>("MainMigrationContract");
        mainMigrationContract = string.IsNullOrEmpty(mainMigrationContract) ? "Spark->Snowpark" : mainMigrationContract;
        mainMigrationContract = container.GetExportedValueOrDefault<bool>("IsSnowparkConnectEnabled")
            ? "SnowparkConnect"
            : mainMigrationContract;
        // If ItemInstance is not an AstSourceBuilder, this is null and null is passed to the
        // replacer.
        var replacingSource = ctx.ItemInstance as AstSourceBuilder;
        ctx.TransformationVisitors.GetReplacer<IPySclReplacerContext>(
                mainMigrationContract)
            .Execute(replacingSource, ctx, true);

        // The result reflects only whether the caller's root is non-null, not anything the
        // replacer did.
        return root is not null;
    }
}
