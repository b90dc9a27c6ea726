/*
 * Summarizes the code found for processing: a units label, whether anything needs processing, the
 * found extensions, and the projects found. A null project list becomes an empty list.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class CodeDescriptor
{
    public CodeDescriptor(string unitsType, 
        bool hasSomethingToProcess,
        ISet<string> foundExtensions,
        IEnumerable<ProjectDescriptor> projectDescriptors = null)
    {
        UnitsType = unitsType;
        HasSomethingToProcess = hasSomethingToProcess;
        FoundExtensions = foundExtensions;
        ProjectDescriptors = projectDescriptors ?? new List<ProjectDescriptor>();
    }

    /// <summary>
    /// Units and AllFileBytes are summed over the projects on every access, and each project in
    /// turn sums its files. For example, two projects of 10 and 5 units give 15, and no projects
    /// give 0.
    /// </summary>
    public long Units => ProjectDescriptors.Sum(x => x.Units);
    public string UnitsType { get;  }
    public long AllFileBytes => ProjectDescriptors.Sum(x => x.Bytes);
    public bool HasSomethingToProcess { get;  }
    public ISet<string> FoundExtensions { get;  }
    public IEnumerable<ProjectDescriptor> ProjectDescriptors { get;  }
}
