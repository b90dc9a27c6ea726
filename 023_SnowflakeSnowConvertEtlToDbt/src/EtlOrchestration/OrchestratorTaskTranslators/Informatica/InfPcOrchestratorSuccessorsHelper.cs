/*
 * Records in the assessment which tasks directly follow a given task in the orchestration graph.
 * It finds the task's node by full name, ignoring case, and collects the full names at the far end
 * of its outgoing edges.
 */
using System;
using System.Linq;

using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

internal static class InfPcOrchestratorSuccessorsHelper
{
    internal static void RegisterSuccessors(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        var node = context.OrchestratorPipeline?.Nodes.FirstOrDefault(n => string.Equals(n.Element.FullName, task.FullName, StringComparison.OrdinalIgnoreCase));
        // With no pipeline or no matching node, nothing is recorded.
        if (node is null)
        {
            return;
        }

        var successors = context.OrchestratorPipeline.Edges
            .Where(edge => edge.From == node)
            .Select(edge => edge.To.Element.FullName)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToList();

        // Blank target names were already dropped, so "successors" is only written when at least
        // one named successor remains.
        if (successors.Count > 0)
        {
            context.OrchestratorAssessmentBuilder.RegisterAdditionalInfo(task.FullName, "successors", successors);
        }
    }
}
