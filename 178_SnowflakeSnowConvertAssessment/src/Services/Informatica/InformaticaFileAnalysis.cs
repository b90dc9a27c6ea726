using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.Informatica;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica
{
    /// <summary>Components analyzed for one Informatica workflow file, with its member mappings.</summary>
    internal sealed class InformaticaFileAnalysis
    {
        public InformaticaFileAnalysis(string path)
        {
            Path = path;
            // Separators are normalized only to find the last one; the index still applies to the
            // original path because Replace keeps its length.
            var normalized = path.Replace('\\', '/');
            var slash = normalized.LastIndexOf('/');
            // For example, "dir\\wf.xml" gives Name "wf.xml"; a path without separators is its own
            // name.
            Name = slash >= 0 ? path[(slash + 1)..] : path;
        }

        public string Name { get; }
        public string Path { get; }

        public bool HasWorkflowDeclaration { get; set; }
        public bool DeclaresWorkflow { get; set; }

        /// <summary>
        /// The effective kind from the CUR. Null on a run without the catalog, where <see cref="Kind"/>
        /// derives the kind from the file's contents.
        /// </summary>
        public string KindFromCur { get; set; }

        /// <summary>
        /// Without a CUR kind, a file is a mapping when it declares no workflow, has no workflow tasks and
        /// has at least one mapping; otherwise it is a workflow.
        /// </summary>
        public string Kind => KindFromCur ?? (!DeclaresWorkflow && !HasWorkflowTasks && Mappings.Count > 0
            ? InformaticaConstants.MappingKind
            : InformaticaConstants.WorkflowKind);

        /// <summary>True when any of the file's workflow tasks has the <c>Workflow</c> category.</summary>
        public bool HasWorkflowTasks =>
            WorkflowTasks.Any(task => string.Equals(task.Category, InformaticaConstants.WorkflowCategory, StringComparison.Ordinal));

        /// <summary>
        /// The file's <c>Category == "Workflow"</c> task rows — the explicit workflow elements, as opposed
        /// to one derived from the mappings of a workflow-kind file (CSV Enumeration Requirements).
        /// </summary>
        public List<InformaticaComponent> WorkflowTasks { get; } = [];

        /// <summary>The file's mappings, keyed by name.</summary>
        public OrderedDictionary<string, InformaticaMappingAnalysis> Mappings { get; } =
            new(StringComparer.Ordinal);

        /// <summary>The mappings as shown on display surfaces, keyed by display name.</summary>
        public OrderedDictionary<string, InformaticaMappingAnalysis> DisplayMappings { get; } =
            new(StringComparer.Ordinal);

        /// <summary>The file's source definitions.</summary>
        public List<InformaticaComponent> SourceDefinitions { get; } = [];

        /// <summary>The file's target definitions.</summary>
        public List<InformaticaComponent> TargetDefinitions { get; } = [];

        /// <summary>The file's workflow tasks followed by the mappings' components.</summary>
        public IEnumerable<InformaticaComponent> ExecutionComponents =>
            WorkflowTasks.Concat(Mappings.Values.SelectMany(m => m.Components));

        /// <summary>Source and target definitions followed by the execution components.</summary>
        public IEnumerable<InformaticaComponent> AllComponents =>
            SourceDefinitions.Concat(TargetDefinitions).Concat(ExecutionComponents);
    }

    /// <summary>One Mapping-category component, with the transformations explicitly assigned to it.</summary>
    internal sealed class InformaticaMappingAnalysis
    {
        public InformaticaMappingAnalysis(string name, string fullPath)
        {
            Name = name;
            FullPath = fullPath;
        }

        public string Name { get; }
        public string FullPath { get; }
        public List<InformaticaComponent> Components { get; } = [];
    }
}
