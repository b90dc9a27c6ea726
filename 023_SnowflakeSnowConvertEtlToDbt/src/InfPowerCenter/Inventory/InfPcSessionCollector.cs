/*
 * Registers each session as a Ready declaration entry whose additional info is JSON. The JSON
 * names the session's mapping and, for each session transformation instance that overrides
 * attributes, gives its type and the attribute names.
 */
using System.ComponentModel.Composition;
using System.Text;
using System.Text.Json;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

[Export(InfPcInventoryCollectorExecutor.InfPcInventory, typeof(IExtensibleAstDelegate))]
public class InfPcSessionCollector : InfPcBaseInventoryDelegate<InfPcSession>
{

    public override int Priority { get; } = 100;

    private const string SessionText = "Session";

    protected override void Visit(InfPcSession node, InfPcInventoryCollectorContext ctx)
    {
        var props = GetOverridenPropertiesAdditionalInfo(node);
        // Category and dotted name come from the context stacks as they stand when the session is
        // visited.
        ctx.BuilderForFile.RegisterReplatformEntry(
            ctx.GetCategory(),
            ctx.FormatFullName(node.Name.Value.AsString()),
            SessionText,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
            [],
            DeclarationEntryType,
            props);
    }

    /// <summary>
    /// A session on mapping M with one instance of type T overriding attributes A and B yields
    /// {"mapping":"M","transformationInstances":[{"transformationType":"T","props":["A","B"]}]}.
    /// Instances with no attributes are skipped, so if none have attributes the array is empty.
    /// </summary>
    private static string GetOverridenPropertiesAdditionalInfo(InfPcSession node)
    {
        var ms = new MemoryStream();
        var jsonTextWriter = new Utf8JsonWriter(ms);

        jsonTextWriter.WriteStartObject();
        jsonTextWriter.WriteString("mapping", node.MappingName.Value.AsString());
        jsonTextWriter.WriteStartArray("transformationInstances");

        foreach(var transf in node.SessTransformationInsts)
        {
            if(transf.Attributes.Count != 0)
            {
                jsonTextWriter.WriteStartObject();
                jsonTextWriter.WriteString("transformationType", transf.TransformationType.Value.AsString());
                jsonTextWriter.WriteStartArray("props");
                foreach(var prop in transf.Attributes)
                {
                    jsonTextWriter.WriteStringValue(prop.Name.Value.AsString());
                }
                jsonTextWriter.WriteEndArray();
                jsonTextWriter.WriteEndObject();
            }
        }
        jsonTextWriter.WriteEndArray();
        jsonTextWriter.WriteEndObject();
        // Utf8JsonWriter buffers its output, so the flush must happen before the stream's bytes
        // are read, or the string comes out truncated.
        jsonTextWriter.Flush();

        return Encoding.UTF8.GetString(ms.ToArray());
    }
}
