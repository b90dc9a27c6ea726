using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;
using Snowflake.SnowConvert.Assessment.Services.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica
{
    /// <summary>
    /// Builds the DAG visualization model of an Informatica assessment (issue #328): one workflow graph per
    /// workflow and one mapping graph per mapping, each carrying exactly the file the conversion wrote so the
    /// Migration Analysis report's "View Diagram" anchors resolve. Graphs are ordered per workflow (its
    /// workflow graph, then its mappings) and the JSON is the final shape the companion HTML consumes.
    /// </summary>
    internal static class InformaticaDagModelBuilder
    {
        public const string WorkflowGraphKind = "workflow";
        public const string MappingGraphKind = "mapping";

        public static SsisDagModel Build(InformaticaAssessmentResult result, string generatedAtUtc)
        {
            ArgumentNullException.ThrowIfNull(result);
            ArgumentException.ThrowIfNullOrWhiteSpace(generatedAtUtc);

            var graphs = new List<SsisDagGraph>();
            foreach (var workflow in result.Workflows)
            {
                // Only when the workflow has a diagram file and at least one task.
                if (workflow.WorkflowDagFile is { } workflowDagFile && workflow.WorkflowTasks.Count > 0)
                {
                    graphs.Add(BuildGraph(
                        WorkflowGraphKind, workflow.Path, workflowDagFile,
                        workflow.Name, subtitle: "Workflow", workflow.WorkflowTasks));
                }

                // Mappings with no components are skipped, so their DagFile is never emitted as a
                // graph.
                foreach (var mapping in workflow.Mappings
                             .Where(m => m.Components.Count > 0))
                {
                    graphs.Add(BuildGraph(
                        MappingGraphKind, workflow.Path, mapping.DagFile,
                        mapping.Name, subtitle: "Mapping", mapping.Components));
                }
            }

            // Graph order follows result.Workflows and each file's mapping order.
            return new SsisDagModel { GeneratedAt = generatedAtUtc, Graphs = graphs };
        }

        // Node ids are the short names — the same representation the Migration Analysis page surfaces, and
        // what every Informatica component AdditionalInfo link references (issue #330). Edges come from
        // each component's AdditionalInfo links, kept only when both ends are nodes of the graph.
        private static SsisDagGraph BuildGraph(
            string kind,
            string path,
            string outputFile,
            string title,
            string subtitle,
            IReadOnlyList<Models.Informatica.InformaticaComponent> components)
        {
            var nodes = new List<SsisDagNode>();
            var nodeIds = new HashSet<string>(StringComparer.Ordinal);
            foreach (var component in components)
            {
                var id = ShortName(component.FullName);
                // Components whose FullName ends in a dot give an empty id and are skipped; a
                // repeated short name keeps only its first component's SubType and Status.
                if (id.Length == 0 || !nodeIds.Add(id))
                    continue;
                nodes.Add(new SsisDagNode
                {
                    Id = id,
                    Label = id,
                    SubType = component.SubType,
                    Status = component.Status
                });
            }

            var edges = new List<SsisDagEdge>();
            // Deduplicates edges, so repeated links between the same two nodes produce one edge.
            var seen = new HashSet<(string From, string To)>();
            foreach (var source in components)
            {
                var from = ShortName(source.FullName);
                if (from.Length == 0)
                    continue;
                var (linksTo, _) = SsisDagModelBuilder.ParseAdditionalInfo(source.AdditionalInfo);
                foreach (var target in linksTo)
                {
                    var to = ShortName(target);
                    // Links to names outside this graph are dropped, so edges never dangle; a
                    // self-link whose target is a node is kept.
                    if (nodeIds.Contains(to) && seen.Add((from, to)))
                        edges.Add(new SsisDagEdge { From = from, To = to });
                }
            }

            return new SsisDagGraph
            {
                Kind = kind,
                PackagePath = path,
                OutputFile = outputFile,
                Title = title,
                Subtitle = subtitle,
                Nodes = nodes,
                Edges = edges
            };
        }

        /// <summary>The short name of a FullName: the segment after the last dot (see #330).</summary>
        private static string ShortName(string fullName) =>
            fullName[(fullName.LastIndexOf('.') + 1)..];
    }
}
