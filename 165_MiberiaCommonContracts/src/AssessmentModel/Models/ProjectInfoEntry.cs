/*
 * Describes one project: its path, name and kind, whether it is supported, and whether it was
 * processed. All values are read-only after construction.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class ProjectInfoEntry
{
    public ProjectInfoEntry(string path, string name, ProjectKind projectKind, SupportedStatus supported,
        ProcessedStatus processed)
    {
        Path = path;
        Name = name;
        ProjectKind = projectKind;
        Supported = supported;
        Processed = processed;
    }

    public string Path { get; }
    public string Name { get; }
    public ProjectKind ProjectKind { get; }
    public SupportedStatus Supported { get; }
    public ProcessedStatus Processed { get; }
}
