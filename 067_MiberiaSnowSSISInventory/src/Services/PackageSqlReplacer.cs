/*
 * Reads .sql files from a directory tree and works out, from each file's relative folder and
 * dotted file name, which package, task and (optionally) data flow component in the in-memory
 * package list it belongs to. It then writes the file's text into the matching SQL attribute or
 * property of that package's XDocument. ReplaceSqlFromFiles enumerates the files and calls
 * ProcessSqlFile for each one. That method parses the name, looks up the model objects and
 * dispatches to ReplaceExecuteSqlTaskCode or ReplaceDataFlowComponentSqlCode, which walk the XML
 * through FindExecutableElement. Each successful edit is registered with the shared
 * SqlReplaceContext, whose CurrentPackage is set while a file is handled and cleared afterwards,
 * and the returned result is read from that context.
 */
using Miberia.Snow.SSISInventory.Models;
using System.Xml.Linq;

namespace Miberia.Snow.SSISInventory.Services;

/// <summary>
/// Handles replacing SQL code in SSIS packages based on SQL files
/// </summary>
public class PackageSqlReplacer
{
    private readonly List<Miberia.Snow.SSISInventory.Models.Package> _packages;
    private readonly string _ssisBasePath;
    private readonly string _ssisSqlScriptsPath;
    /// <summary>
    /// Shared with the caller; receives the RefID of every replaced task or component and produces
    /// the final SqlReplacementInfo.
    /// </summary>
    private readonly SqlReplaceContext repointingContext;

    /// <summary>
    /// XML namespaces used to qualify Executable, ObjectData and DTSID lookups and the SqlTaskData
    /// element and its SqlStatementSource attribute.
    /// </summary>
    protected readonly XNamespace dts = "www.microsoft.com/SqlServer/Dts";
    protected readonly XNamespace sqltask = "www.microsoft.com/sqlserver/dts/tasks/sqltask";

    /// <summary>
    /// Messages generated during the replacement process
    /// </summary>
    public List<string> StatusMessages { get; private set; } = new();

    /// <summary>
    /// Error messages generated during the replacement process
    /// </summary>
    public List<string> ErrorMessages { get; private set; } = new();

    /// <summary>
    /// Initializes a new instance of the PackageSqlReplacer class
    /// </summary>
    /// <param name="packages">Packages whose SQL code may be replaced</param>
    /// <param name="ssisBasePath">Base directory of the SSIS packages</param>
    /// <param name="ssisSqlScriptsPath">Base directory of the SQL script files</param>
    /// <param name="ctx">Context that tracks the replacements</param>
    public PackageSqlReplacer(List<Miberia.Snow.SSISInventory.Models.Package> packages, string ssisBasePath, string ssisSqlScriptsPath, SqlReplaceContext ctx)
    {
        _ssisSqlScriptsPath = ssisSqlScriptsPath ?? throw new ArgumentNullException(nameof(ssisSqlScriptsPath));
        _ssisBasePath = ssisBasePath ?? throw new ArgumentNullException(nameof(ssisBasePath));
        _packages = packages ?? throw new ArgumentNullException(nameof(packages));
        this.repointingContext = ctx;
    }

    /// <summary>
    /// Replaces SQL code in SSIS components based on SQL files in the specified directory
    /// </summary>
    /// <param name="sqlDirectoryPath">Directory containing SQL files</param>
    /// <returns>SqlReplacementInfo containing information about the replacement process</returns>
    public SqlReplacementInfo ReplaceSqlFromFiles(string sqlDirectoryPath)
    {
        // New list instances on every run, so messages from an earlier call are not mixed in; a
        // caller still holding the old lists keeps the old messages.
        StatusMessages = new List<string>();
        ErrorMessages = new List<string>();

        // The error is recorded before throwing, so ErrorMessages explains the exception even
        // though no result is returned.
        if (!Directory.Exists(sqlDirectoryPath))
        {
            string errorMsg = $"SQL directory not found: {sqlDirectoryPath}";
            ErrorMessages.Add(errorMsg);
            throw new DirectoryNotFoundException(errorMsg);
        }

        StatusMessages.Add($"Processing SQL files from: {sqlDirectoryPath}");

        // Paths are made relative to sqlDirectoryPath; ProcessSqlFile later joins them onto the
        // scripts base path from the constructor, and uses their folder part to locate the
        // package.
        var sqlFiles =
            Directory.GetFiles(sqlDirectoryPath, "*.sql", SearchOption.AllDirectories)
                .Select(path => Path.GetRelativePath(sqlDirectoryPath, path))
                .ToArray();

        StatusMessages.Add($"Found {sqlFiles.Length} SQL files");

        int processedCount = 0;
        foreach (var sqlFile in sqlFiles)
        {
            try
            {
                // A false result means the file was understood but not applied; the reason is
                // already in ErrorMessages.
                if (ProcessSqlFile(sqlFile))
                {
                    StatusMessages.Add($"Successfully processed SQL file: {sqlFile}");
                }
                else
                {
                    StatusMessages.Add($"Failed to process SQL file: {sqlFile}");
                }
                // Counts every file that threw no exception, including those that returned false,
                // so this is not a success count.
                processedCount++;
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error processing {sqlFile}: {ex.Message}";
                ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
            }
            finally
            {
                // Cleared after every file, whatever the outcome, so a package selected for one
                // file never leaks into the next.
                repointingContext.CurrentPackage = null;
            }
        }

        StatusMessages.Add($"Completed SQL replacements: {processedCount} of {sqlFiles.Length} files processed");

        // The result comes from the context's registered edits, not from the message lists.
        return repointingContext.GetChangedComponents();
    }
    
    private bool ProcessSqlFile(string sqlFilePath)
    {

        string sqlFileName = Path.GetFileNameWithoutExtension(sqlFilePath);
        // The script is read before the name is validated, so an unreadable file throws and is
        // caught by the loop even if its name is invalid.
        string sqlContent = File.ReadAllText(Path.Join(_ssisSqlScriptsPath, sqlFilePath));

        var fileParts = sqlFileName.Split('.');
        // A name with one part, e.g. "Load", has no task to target and is rejected.
        if (fileParts.Length < 2)
        {
            ErrorMessages.Add($"Invalid SQL file name format: {sqlFileName}");
            return false;
        }

        // The folder holding the script, plus ".dtsx", names the package file:
        // "Sales/Load/Load.Dft.Src.SqlCommand.sql" gives "Sales/Load.dtsx".
        string relativeToSsis = Path.GetDirectoryName(sqlFilePath).ToString() + ".dtsx";

        string packagePath = Path.Join(_ssisBasePath, relativeToSsis);

        var packageName = fileParts[0];

        // Handle Data Flow component file
        if (fileParts.Length > 2)
        {
            // Parts are read from the end so parent names may contain dots: for
            // "Load.Dft.Src.SqlCommand", Take(1) gives parent "Load", then task "Dft", component
            // "Src", property "SqlCommand". With only three parts the parent is empty.
            string parentTaskName = string.Join('.', fileParts.Take(fileParts.Length - 3));
            string taskName = fileParts[^3];
            string componentName = fileParts[^2];
            string sqlScript = fileParts[^1];


            // A package must match by sanitized name and its FilePath must start with the derived
            // .dtsx path, both case-insensitive; the first match wins.
            var package = _packages.FirstOrDefault(p => string.Equals(SanitizeForComparison(p.Name), SanitizeForComparison(packageName), StringComparison.OrdinalIgnoreCase) && p.FilePath.StartsWith(packagePath, StringComparison.OrdinalIgnoreCase));

            // When no package matches, control falls through to the unrecognized-format error at
            // the end of the method.
            if (package != null)
            {
                repointingContext.CurrentPackage = package;

                // Find the task first
                Miberia.Snow.SSISInventory.Models.Task? task = package.Tasks.FirstOrDefault(t =>
                                        string.Equals(SanitizeForComparison(t.ParentContainerName), SanitizeForComparison(parentTaskName), StringComparison.OrdinalIgnoreCase) &&
                                        string.Equals(SanitizeForComparison(t.Name), SanitizeForComparison(taskName), StringComparison.OrdinalIgnoreCase));

                // Find the component within the task
                DataFlowComponent? component = task?.DataFlowComponents.FirstOrDefault(c =>
                                        string.Equals(SanitizeForComparison(c.Name), SanitizeForComparison(componentName), StringComparison.OrdinalIgnoreCase));

                // Task and component may be null here; the callee reports a missing component, and
                // the component can only be non-null when the task was found.
                return ReplaceDataFlowComponentSqlCode(package, task, component, sqlScript, sqlContent);
            }

        }
        else if (fileParts.Length == 2)
        {
            // For two parts such as "Load.RunMerge", the task is matched by name alone, with no
            // parent container check.
            string taskName = fileParts[1];
            var package = _packages.FirstOrDefault(p => string.Equals(SanitizeForComparison(p.Name), SanitizeForComparison(packageName), StringComparison.OrdinalIgnoreCase) && p.FilePath.StartsWith(packagePath, StringComparison.OrdinalIgnoreCase));

            if (package != null)
            {
                repointingContext.CurrentPackage = package;

                // Find the task first
                Miberia.Snow.SSISInventory.Models.Task? task = package.Tasks.FirstOrDefault(t =>
                                                              string.Equals(SanitizeForComparison(t.Name), SanitizeForComparison(taskName), StringComparison.OrdinalIgnoreCase));


                // A null task is handled inside the callee, which logs it and returns false.
                return ReplaceExecuteSqlTaskCode(package, task, sqlContent);
            }
        }

        ErrorMessages.Add($"Unrecognized SQL file name format: {sqlFileName}");
        return false;
    }

    /// <summary>
    /// Replaces SQL code in an Execute SQL Task
    /// </summary>
    private bool ReplaceExecuteSqlTaskCode(Miberia.Snow.SSISInventory.Models.Package package, Miberia.Snow.SSISInventory.Models.Task? task, string sqlContent)
    {
        // The finally block clears CurrentPackage on every exit path, including the early returns.
        try
        {
            if (task == null)
            {
                ErrorMessages.Add($"Could not find Execute SQL Task in package '{package.Name}'");
                return false;
            }

            repointingContext.CurrentPackage = package;

            // Find the executable element in the XML
            XElement? executableElement = FindExecutableElement(package.Document, task.TaskId);
            if (executableElement == null)
            {
                ErrorMessages.Add($"Could not find XML element for task '{task.Name}' in package '{package.Name}'");
                return false;
            }

            // Find SQL statement source in the task data
            XElement? objectData = executableElement.Element(dts + "ObjectData");
            XElement? sqlTaskData = objectData?.Element(sqltask + "SqlTaskData");
            if (sqlTaskData == null)
            {
                ErrorMessages.Add($"Could not find SQL task data for '{task.Name}' in package '{package.Name}'");
                return false;
            }

            XAttribute sqlAttribute = sqlTaskData.Attribute(sqltask + "SqlStatementSource");
            if (sqlAttribute == null)
            {
                ErrorMessages.Add($"Could not find SQL statement attribute for '{task.Name}' in package '{package.Name}'");
                return false;
            }

            // Replace the SQL code
            sqlAttribute.Value = sqlContent;

            // Only edits that reach this point are registered, so the result lists tasks whose SQL
            // was actually replaced.
            repointingContext.RegisterProcessedRefId(task.RefID);

            StatusMessages.Add($"Updated SQL in Execute SQL Task: {package.Name}.{task.Name}");

            return true;
        }
        finally
        {
            repointingContext.CurrentPackage = null;
        }

    }

    /// <summary>
    /// Replaces SQL code in a Data Flow Component
    /// </summary>
    private bool ReplaceDataFlowComponentSqlCode(Miberia.Snow.SSISInventory.Models.Package package, Miberia.Snow.SSISInventory.Models.Task? dataFlowTask, DataFlowComponent? component, string sqlPropertyName, string sqlContent)
    {
        // Unlike the Execute SQL path, this method has no try/finally; the caller's loop clears
        // CurrentPackage instead.
        if (component == null)
        {
            ErrorMessages.Add($"Data Flow Component not found");
            return false;
        }

        string dataFlowName = component.ParentContainerName;
        string componentName = component.Name;

        // Find the executable element in the XML
        XElement executableElement = FindExecutableElement(package.Document, dataFlowTask.TaskId);
        if (executableElement == null)
        {
            ErrorMessages.Add($"Could not find XML element for Data Flow '{dataFlowName}' in package '{package.Name}'");
            return false;
        }

        // Find pipeline in the XML
        XElement objectData = executableElement.Element(dts + "ObjectData");
        // Elements below ObjectData (pipeline, components, component, properties, property) are
        // looked up with no namespace.
        XElement pipeline = objectData?.Element("pipeline");
        if (pipeline == null)
        {
            ErrorMessages.Add($"Could not find pipeline element for Data Flow '{dataFlowName}' in package '{package.Name}'");
            return false;
        }

        // Find the components element in the pipeline
        XElement components = pipeline.Element("components");
        if (components == null)
        {
            ErrorMessages.Add($"Could not find components element for Data Flow '{dataFlowName}' in package '{package.Name}'");
            return false;
        }

        // Find the component with the matching name
        XElement componentElement = components.Elements("component")
            .FirstOrDefault(c => string.Equals(SanitizeForComparison(c.Attribute("name")?.Value), SanitizeForComparison(componentName), StringComparison.OrdinalIgnoreCase));

        if (componentElement == null)
        {
            ErrorMessages.Add($"Could not find component element '{componentName}' in Data Flow '{dataFlowName}' in package '{package.Name}'");
            return false;
        }

        // Find the properties element
        XElement properties = componentElement.Element("properties");
        if (properties == null)
        {
            ErrorMessages.Add($"Could not find properties element for component '{componentName}' in Data Flow '{dataFlowName}' in package '{package.Name}'");
            return false;
        }

        // The last name part selects the property with a case-sensitive comparison; "sqlcommand"
        // falls to the unrecognized-name error.
        if (sqlPropertyName == "SqlCommand")
        {
            // Find the SqlCommand property
            XElement sqlCommandProperty = properties.Elements("property")
                .FirstOrDefault(p => p.Attribute("name")?.Value == "SqlCommand");

            if (sqlCommandProperty == null)
            {
                ErrorMessages.Add($"Could not find SQL Command for component '{componentName}' in Data Flow '{dataFlowName}' in package '{package.Name}'");
                return false;
            }

            // Replace the SQL code
            sqlCommandProperty.Value = sqlContent;

        }

        else if (sqlPropertyName == "SqlCommandParam")
        {
            // Find the SqlCommandParam property
            XElement sqlCommandParamProperty = properties.Elements("property")
                .FirstOrDefault(p => p.Attribute("name")?.Value == "SqlCommandParam");

            if (sqlCommandParamProperty == null)
            {
                ErrorMessages.Add($"Could not find SQL Command Parma for component '{componentName}' in Data Flow '{dataFlowName}' in package '{package.Name}'");
                return false;
            }

            // Replace the SQL code
            sqlCommandParamProperty.Value = sqlContent;
        }
        else
        {
            ErrorMessages.Add($"Unrecognized SQL script name: {sqlPropertyName}");
            return false;
        }

        // Registered only after a property was written; every failure path above returns before
        // this line.
        repointingContext.RegisterProcessedRefId(component.RefID);

        StatusMessages.Add($"Updated SQL in Data Flow Component: {component.ParentContainerName}.{componentName}.{sqlPropertyName}");

        return true;
    }

    /// <summary>
    /// Finds an executable element in the XML document by its DTSID
    /// </summary>
    private XElement FindExecutableElement(XDocument document, string dtsId)
    {
        // All descendants are searched, so tasks nested inside containers are found; the first
        // exact, case-sensitive DTSID match is returned, or null if none matches.
        return document.Descendants(dts + "Executable")
            .FirstOrDefault(e => e.Attribute(dts + "DTSID")?.Value == dtsId);
    }

    private string SanitizeForComparison(string name)
    {
        // Null and empty names both become empty, so a null ParentContainerName matches an empty
        // parent name taken from the file name.
        if (string.IsNullOrEmpty(name))
            return string.Empty;

        // Invalid file-name characters act as separators and empty pieces are dropped, so with '/'
        // invalid, "A/B" and "A//B" both become "A_B", and "/A" becomes "A". The invalid set
        // depends on the operating system.
        return string.Join("_", name.Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries));
    }

}
