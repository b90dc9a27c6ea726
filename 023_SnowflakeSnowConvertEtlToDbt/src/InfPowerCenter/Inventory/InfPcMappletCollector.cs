/*
 * Registers each mapplet as a Ready declaration entry whose properties come from the shared
 * mapping-property collection. Between BeforeChildren and AfterChildren, it keeps the mapplet's
 * name and the "Mapplet" category on the context stacks. Mapplets add an isActive flag, taken from
 * the mapplet's own transformation record.
 */
using System.ComponentModel.Composition;
using System.Text.Json;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

[Export(InfPcInventoryCollectorExecutor.InfPcInventory, typeof(IExtensibleAstDelegate))]
public class InfPcMappletCollector : InfPcBaseMappingCollector<InfPcMapplet, InfPcInventoryCollectorContext>
{
    public override int Priority { get; } = 100;

    private const string MappletCategory = "Mapplet";

    protected override void BeforeChildren(InfPcMapplet node, InfPcInventoryCollectorContext ctx)
    {
        ctx.PushNamePart(node.Name.Value.AsString());
        ctx.PushCategory(MappletCategory);
    }

    protected override void AfterChildren(InfPcMapplet node, InfPcInventoryCollectorContext ctx)
    {
        ctx.PopNamePart();
        ctx.PopCategory();
    }

    protected override void Visit(InfPcMapplet node, InfPcInventoryCollectorContext ctx)
    {
        // Invalid only when IsValid is present and is exactly "NO"; an absent value is treated as
        // valid.
        var isInvalid = node.IsValid.HasValue && node.IsValid.Value.Value.AsString() == "NO";
        var instances = node.Instances;
        var mappingProperties = CollectMappingProperties(node, instances, isInvalid, node.MappingVariables);

        ctx.BuilderForFile.RegisterReplatformEntry(
            ctx.GetCategory(),
            ctx.FormatFullName(node.Name.Value.AsString()),
            MappletCategory,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
            [],
            DeclarationEntryType,
            mappingProperties);
    }

    protected override void WriteSpecificProperties(InfPcMapplet element, ref Utf8JsonWriter writer)
    {
        // The record matched is the first transformation whose name text equals the mapplet's and
        // whose type is "Mapplet".
        var transformation = element.Transformations.FirstOrDefault(tr => tr.Name.Value.Text == element.Name.Value.Text && tr.Type.Value.AsString() == MappletCategory);
        if(transformation != null)
        {
            // isActive is written only when the "Is Active" attribute is exactly "YES". A missing
            // attribute, "NO" or different casing writes nothing at all, not false.
            if(InformaticaProjectionHelper.GetAttributeValue(transformation.TableAttributes, "Is Active")?.Equals("YES") ?? false)
            {
               writer.WriteBoolean("isActive", true);
            }
        }
    }
}
