/*
 * Gathers inventory data from the PowerCenter AST. The folder collector pushes the folder name and
 * a "Folder" category onto the shared context before children are visited, and pops them
 * afterwards, so anything collected inside sees the folder in its path. The base mapping and
 * workflow collectors count child elements by type and serialize those counts into a compact JSON
 * string.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.InfPc.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

/// <summary>
/// Shared base for inventory delegates, giving subclasses the DeclarationEntryType constant for
/// declaration entries.
/// </summary>
public abstract class InfPcBaseInventoryDelegate<TDelegator> : SearchAstDelegate<TDelegator, InfPcInventoryCollectorContext>
    where TDelegator : class, Zenletia.Common.AST.IAst
{
    protected const string DeclarationEntryType = "Declaration";
}

[Export("InfPcInventory", typeof(IExtensibleAstDelegate))]
public class InfPcFolderCollector : SearchAstDelegate<InfPcFolder, InfPcInventoryCollectorContext>
{
    public override int Priority => 100;

    /// <summary>
    /// Pushes happen before the children are visited, so collectors nested in this folder read its
    /// name, category and CurrentFolder from the context.
    /// </summary>
    protected override void BeforeChildren(InfPcFolder node, InfPcInventoryCollectorContext ctx)
    {
        ctx.PushNamePart(node.Name.Value.AsString());
        ctx.PushCategory("Folder");
        ctx.CurrentFolder = node;
    }

    /// <summary>
    /// Undoes each push from BeforeChildren so that sibling folders visited later do not inherit
    /// this folder's name part or category.
    /// </summary>
    protected override void AfterChildren(InfPcFolder node, InfPcInventoryCollectorContext ctx)
    {
        ctx.PopNamePart();
        ctx.PopCategory();
        ctx.CurrentFolder = null;
    }
}

public abstract class InfPcBaseMappingCollector<TDelegator, TContext> : InfPcBaseInventoryDelegate<TDelegator>
    where TDelegator : class, Zenletia.Common.AST.IAst
    where TContext : Zenletia.Common.Tools.Transform.ISearchContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// Counts instances per transformation type, then writes one JSON object with the variable
    /// count, an optional validity flag, the per-type counts and any subclass properties.
    /// </summary>
    protected string CollectMappingProperties(TDelegator element,
        Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances, bool isInvalid,
        Zenletia.Common.AST.Sequence<InfPcMappingVariable> infPcMappingVariables)
    {
        var instancePropertiesCount = new Dictionary<string, int>();

        foreach (var instance in instances)
        {
            // An instance without a transformation type is counted under "UNKNOWN".
            var name = instance.TransformationType.Value?.Value.AsString() ?? "UNKNOWN";
            var kvp = 0;
            // Example: instance types A, A and B give {A: 2, B: 1}.
            if (!instancePropertiesCount.TryGetValue(name, out kvp))
                kvp = 0;
            kvp++;
            instancePropertiesCount[name] = kvp;
        }

        var memoryStream = new MemoryStream();
        var w = new System.Text.Json.Utf8JsonWriter(memoryStream);
        w.WriteStartObject();
        w.WriteNumber("variableCount", infPcMappingVariables.Count);
        // The flag is written only for invalid mappings, so a missing "isValid" means valid.
        if (isInvalid)
        {
            w.WritePropertyName("isValid");
            w.WriteBooleanValue(false);
        }

        w.WritePropertyName("instances");
        w.WriteStartObject();
        // Sorting by key keeps the output the same whatever order the instances come in.
        foreach (var kvp in instancePropertiesCount.OrderBy(kvp => kvp.Key))
        {
            w.WriteNumber(kvp.Key, kvp.Value);
        }

        w.WriteEndObject();
        // Subclasses write extra properties into the outer object, after "instances" and before it
        // is closed.
        WriteSpecificProperties(element, ref w);
        w.WriteEndObject();
        // The writer buffers its output, so it must be flushed before the stream bytes are read.
        w.Flush();
        memoryStream.Flush();
        // Example result: {"variableCount":2,"instances":{"A":2,"B":1}}.
        return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
    }

    protected virtual void WriteSpecificProperties(TDelegator element, ref System.Text.Json.Utf8JsonWriter writer)
    {
    }
}

public abstract class InfPcBaseWorkflowCollector<TDelegator, TContext> : InfPcBaseInventoryDelegate<TDelegator>
    where TDelegator : class, Zenletia.Common.AST.IAst
    where TContext : Zenletia.Common.Tools.Transform.ISearchContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// Counts task instances per task type and returns JSON holding variableCount, eventCount and
    /// the per-type counts under "contents", with keys sorted.
    /// </summary>
    protected static string CollectWorkflowProperties(bool isValid, Zenletia.Common.AST.Sequence<InfPcTaskInstance> taskInstances,
        Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables,
        Zenletia.Common.AST.Sequence<InfPcWorkflowEvent> events)
    {
        var taskInstanceCounts = new Dictionary<string, int>();
        foreach (var taskInstance in taskInstances)
        {
            var type = taskInstance.TaskType.Value.AsString();
            var count = 0;
            if (!taskInstanceCounts.TryGetValue(type, out count))
                count = 0;
            count++;
            taskInstanceCounts[type] = count;
        }

        var memoryStream = new MemoryStream();
        var w = new System.Text.Json.Utf8JsonWriter(memoryStream);
        w.WriteStartObject();
        if (isValid)
        {
            w.WritePropertyName("isValid");
            w.WriteBooleanValue(false);
        }

        w.WriteNumber("variableCount", workflowVariables.Count);
        w.WriteNumber("eventCount", events.Count);

        w.WritePropertyName("contents");
        w.WriteStartObject();
        foreach (var kvp in taskInstanceCounts.OrderBy(kvp => kvp.Key))
        {
            w.WriteNumber(kvp.Key, kvp.Value);
        }

        w.WriteEndObject();
        w.WriteEndObject();

        w.Flush();
        memoryStream.Flush();
        return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
    }
}
