using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

/// <summary>
/// This is a model entry containing a code element.
/// It is a base concept for some other code entities.
/// For example: Functions, PackageInclude. This model is the basis
/// for the use of cache, so this code can work even with different projects.
/// </summary>
public class ElementEntry
{
    /// <summary>
    /// The argument order is elementId, kind, fileId, projectId, which differs from the order of
    /// assignment below.
    /// </summary>
    public ElementEntry(string elementId, EntityKind kind, string fileId, string projectId)
    {
        Kind = kind;
        ElementId = elementId;
        FileId = fileId;
        ProjectId = projectId;
    }
    /// <summary>
    /// Kind of element: Function, PackageInclude, etc
    /// Cannot be null
    /// </summary>
    public EntityKind Kind { get; set; }
    /// <summary>
    /// This is supposed to be a reference to where the element in the code elements is found.
    /// For example: if the Element is a Function, this would be the name of the method.
    /// Cannot be null
    /// </summary>
    public string ElementId { get; set; }
    /// <summary>
    /// This is supposed to be a reference of where this entry is found.
    /// For example: if the Entry is a PackageInclude, this is the file where it is defined.
    /// Cannot be null
    /// </summary>
    public string FileId { get; set; }
    /// <summary>
    /// This is supposed to be a reference of where this entry is found.
    /// For example: if the Entry is a PackageInclude, this is the project where it is defined.
    /// Cannot be null
    /// </summary>
    public string ProjectId { get; set; }
}
