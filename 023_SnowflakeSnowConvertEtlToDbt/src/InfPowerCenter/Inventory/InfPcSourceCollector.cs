/*
 * Registers each source definition as a Ready declaration entry, named through the context's
 * dotted name and category stacks. Its additional info holds the source's database type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

[Export(InfPcInventoryCollectorExecutor.InfPcInventory, typeof(IExtensibleAstDelegate))]
public class InfPcSourceCollector : InfPcBaseInventoryDelegate<InfPcSourceElement>
{
    public override int Priority { get; } = 100;

    protected override void Visit(InfPcSourceElement node, InfPcInventoryCollectorContext ctx)
    {
        // For a database type D, the info string is { "databaseType": "D"}, built by
        // concatenation.
        ctx.BuilderForFile.RegisterReplatformEntry(
            ctx.GetCategory(),
            ctx.FormatFullName(node.GetName()),
            "Source Definition",
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
            [],
            DeclarationEntryType,
            "{ \"databaseType\": \"" + node.DatabaseType.Value.AsString() + "\"}");
    }
}
