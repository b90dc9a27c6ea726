/*
 * Builds the JSON config for one DataStage sequence by grouping its parameter-set definitions by
 * outer config key and serializing each group as name/value field assignments.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

[Export("DataStageToDbt", typeof(ITaskConfigJsonGenerator))]
public class DsxTaskConfigJsonGenerator : ITaskConfigJsonGenerator
{
    public string BuildConfigJson(IOrchestrationConversionContext context)
    {
        var definitions = DsxSequenceParameterSetDefinitionBuilder.ForSequence(context.AllDefinitions, context.OrchestratorName);
        // Definitions with a null outer key share the empty-string group, keys compare ordinally
        // so "A" and "a" stay separate, and a non-string value is written as an empty string.
        var assignedSectionsBySet = definitions
          .GroupBy(definition => definition.ConfigOuterKey ?? string.Empty, StringComparer.Ordinal)
          .ToDictionary(
            group => group.Key,
            group => (IReadOnlyList<DsxFieldAssignment>)group.Select(definition => new DsxFieldAssignment(definition.Name, definition.Value as string ?? string.Empty)).ToList(),
            StringComparer.Ordinal);

        // No definitions means no groups, so null is returned rather than an empty JSON document.
        return assignedSectionsBySet.Count == 0 ? null : DsxConfigJson.Serialize(assignedSectionsBySet);
    }
}
