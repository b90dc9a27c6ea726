/*
 * Registers each mapping as a declaration entry with status Ready, then registers one Success
 * entry for each transformation instance inside it. Between BeforeChildren and AfterChildren, the
 * mapping's name and the "Mapping" category sit on top of the context stacks, so nested entries
 * get the mapping in their dotted name and category. A custom transformation is relabelled with
 * its template name when the lookup service can resolve its definition.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

[Export(InfPcInventoryCollectorExecutor.InfPcInventory, typeof(IExtensibleAstDelegate))]
public class InfPcMappingCollector : InfPcBaseMappingCollector<InfPcMapping, InfPcInventoryCollectorContext>
{
    public override int Priority { get; } = 100;
    private const string MappingCategory = "Mapping";
    private const string InstanceEntryType = "Instance";
    private IPowrmartLookupServiceFactory powrmartLookupServiceFactory;

    [ImportingConstructor]
    public InfPcMappingCollector(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
    }
    protected override void BeforeChildren(InfPcMapping node, InfPcInventoryCollectorContext ctx)
    {
        // AfterChildren must undo this in the same pair, or later siblings inherit this mapping's
        // name and category.
        ctx.PushNamePart(node.Name.Value.AsString());
        ctx.PushCategory(MappingCategory);
    }
    protected override void AfterChildren(InfPcMapping node, InfPcInventoryCollectorContext ctx)
    {
        ctx.PopNamePart();
        ctx.PopCategory();
    }
    protected override void Visit(InfPcMapping node, InfPcInventoryCollectorContext ctx)
    {
        // A missing IsValid counts as valid, and only the exact text "NO" marks the mapping
        // invalid.
        var isInvalid = node.IsValid.HasValue && node.IsValid.Value.Value.AsString() == "NO";
        var instances = node.Instances;
        var mappingElementName = node.Name.Value.AsString();
        var mappingProperties = CollectMappingProperties(node, instances, isInvalid, node.MappingVariables);

        ctx.BuilderForFile.RegisterReplatformEntry(
            ctx.GetCategory(),
            ctx.FormatFullName(mappingElementName),
            MappingCategory,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
            [],
            DeclarationEntryType,
            mappingProperties
        );

        RegisterInstanceEntries(node, ctx, mappingElementName);
    }

    private void RegisterInstanceEntries(InfPcMapping node, InfPcInventoryCollectorContext ctx, string mappingElementName)
    {
        foreach (var instance in node.Instances)
        {
            var transformationName = GetTransformationName(node, ctx, instance);
            // Instance entries always use the "Mapping" category rather than the top of the stack.
            // Their id is built from folder, mapping, instance and type. With no CurrentFolder the
            // folder is passed as null, and a missing type is passed as null too.
            ctx.BuilderForFile.RegisterReplatformEntry(
                MappingCategory,
                InfPcNameUtilities.FormatTransformationId(ctx.CurrentFolder?.Name.Value.AsString(), mappingElementName, instance.Name.Value.AsString(), instance.TransformationType.Value?.Value.AsString()),
                transformationName,
                Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Success,
                [],
                InstanceEntryType,
                string.Empty
            );
        }
    }

    private string GetTransformationName(InfPcMapping node, InfPcInventoryCollectorContext ctx, InfPcInstanceElement instance)
    {
        var transformationName = InfPcExtensionUtils.GetTransformationType(instance);

        // Only "Custom Transformation" instances trigger a lookup, and a lookup service is created
        // for each such instance. If the definition is found but has no template name, the generic
        // label is kept.
        if (transformationName == "Custom Transformation" && powrmartLookupServiceFactory.Create(node, ctx.CurrentFolder, []).TryGetTransformationDefinition(instance, out var transformation, out _))
        {
            transformationName = transformation.TemplateName.Value?.Value.AsString() ?? transformationName;
        }

        return transformationName;
    }
}
