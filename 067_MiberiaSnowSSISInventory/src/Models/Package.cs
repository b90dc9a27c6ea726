/*
 * Holds one parsed package: its XML document and its tasks, constraints, connections, variables,
 * parameters, event handlers, references and project parameters. Each list starts out empty. The
 * declaration helpers join each item's GetDeclaration output, one line per item. Script generation
 * and ordered task processing are delegated to a new PackageSqlGenerator that receives this
 * package.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Services;

namespace Miberia.Snow.SSISInventory.Models;

public class Package
{
    public string Name { get; set; }
    public string PackageId { get; set; }
    public string RefID { get; set; }
    public string FilePath { get; set; }
    public XDocument Document { get; set; }
    public string Description { get; set; }
    public List<Task> Tasks { get; set; } = new();            
    public List<PrecedenceConstraint> PrecedenceConstraints { get; set;} = new();
    public List<PackageConnection> Connections { get; set; } = new();
    public List<Variable> Variables { get; set; } = new();
    public List<Parameter> Parameters { get; set; } = new();
    public List<EventHandler> EventHandlers { get; set; } = new();
    public List<PackageReference > PackageReferences { get; set; } = new();
    public List<ProjectParameter> ProjectParameters { get; set; } = new();

    /// <summary>
    /// The call goes through dynamic, so it is bound at run time. Passing items whose type has no
    /// GetDeclaration method fails when it runs, not when it compiles. An empty list gives an empty
    /// string.
    /// </summary>
    private string GetDeclarations<T>(IEnumerable<T> items) where T : class
    {
        var sb = new StringBuilder();
        foreach (var item in items)
        {
            sb.AppendLine(((dynamic)item).GetDeclaration());
        }
        return sb.ToString();
    }

    public string GetPackageVariablesDeclaration() => GetDeclarations(Variables);
    public string GetPackageParametersDeclarations() => GetDeclarations(Parameters);
    public string GetGlobalParametersDeclarations() => GetDeclarations(ProjectParameters);    

    public string GenerateConsolidatedScript() => new PackageSqlGenerator().GenerateConsolidatedScript(this);

    private string ProcessTasksInOrder(IEnumerable<Task> tasks, string parentSequencePrefix) => new PackageSqlGenerator().ProcessTasksInOrder(this, tasks, parentSequencePrefix);
}
