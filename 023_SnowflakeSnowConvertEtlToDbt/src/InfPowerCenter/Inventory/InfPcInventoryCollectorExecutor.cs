/*
 * Runs one inventory pass over a parsed source file. It fetches the collector registered under the
 * InfPcInventory contract name, which is the name the mapping, mapplet, session, source and target
 * collectors are exported under. It then executes that collector with a new context that carries
 * the logger and the file's assessment builder, and logs the start and end with the file's item
 * name.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

[Export(typeof(IInfPcInventoryCollectorExecutor))]
public class InfPcInventoryCollectorExecutor : IInfPcInventoryCollectorExecutor
{
    private TransformationVisitors visitors;
    private readonly ILogger logger;
    public const string InfPcInventory = nameof(InfPcInventory);

    [ImportingConstructor]
    public InfPcInventoryCollectorExecutor(TransformationVisitors visitors, ILogger logger)
    {
        this.visitors = visitors;
        this.logger = logger;
    }

    public void Execute(InfPcSource source, IEtlAssessmentBuilderForFile builder)
    {
        Collector<InfPcInventoryCollectorContext> collector =
            this.visitors.GetCollector<InfPcInventoryCollectorContext>(InfPcInventory, Traversal.VisitNative);

        logger.LogInformation("[ETL][Informatica] Start Collecting declaration information from file {filename}",
            source.GetItemName());

        // A new context for each call keeps the name and category stacks from carrying over
        // between files. No exception handler is passed to it.
        collector.Execute(source, new InfPcInventoryCollectorContext(logger, builder, null));

        logger.LogInformation("[ETL][Informatica] End Collecting declaration information from file {filename}",
            source.GetItemName());
    }
}
