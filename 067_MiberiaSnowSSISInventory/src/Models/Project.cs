/*
 * Holds one parsed project: its file location, its XML document, and the parameters, packages and
 * connection managers found in it. The three lists start out empty.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Miberia.Snow.SSISInventory.Models;

public class Project
{
    public string Name { get; set; }
    public string FilePath { get; set; }
    public string ProjectDirectory { get; set; }
    public XDocument Document { get; set; }
    public List<ProjectParameter> Parameters { get; set; } = [];
    public List<Package> Packages { get; set; } = [];
    public List<ConnectionManager> ConnectionManagers { get; set; } = [];
    /// <summary>
    /// A free-form name/value map that starts empty.
    /// </summary>
    public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    public string DatabaseName { get; set; }
    public string ProductVersion { get; set; }
    public string ProtectionLevel { get; set; }    
}
