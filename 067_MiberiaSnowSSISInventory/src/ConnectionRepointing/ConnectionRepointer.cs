/*
 * Drives repointing across a set of parsed SSIS packages, then across the .conmgr files under
 * basePath. In each package, connection managers with a mapped DTSID are rewritten through
 * ConnectionManagerUpdater and reported as Success. Source and destination data flow components on
 * a mapped connection are converted by DataflowComponentTransformer and reported as
 * PartialSuccess. Tasks and other components are logged to the ConnectionRepointingContext as
 * repointed, unmodified, skipped or unsupported. Component connection references are resolved to
 * DTSIDs through SSISConnectionIdMapper, which is initialised once from all packages, and
 * ConnectionStringBuilder formats the Snowflake ODBC string.
 */
using System.Xml.Linq;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

public class ConnectionRepointer
{
    private const string ComponentClassIdAttributeName = "componentClassID";
    private const string FallbackTextValue = "Unknown";

    /// <summary>
    /// A component whose class ID is here is never transformed. It is reported as needing manual
    /// work only when it uses a mapped connection. Matching ignores case.
    /// </summary>
    private static readonly HashSet<string> UnsupportedComponents = new(StringComparer.OrdinalIgnoreCase)
    {
        "Microsoft.OLEDBCommand"
    };

    /// <summary>
    /// Only these class IDs reach the transformer. A component of any other class on a mapped
    /// connection is logged as repointed, but its XML is left as it is.
    /// </summary>
    private static readonly HashSet<string> SupportedDataflowComponents = new(StringComparer.OrdinalIgnoreCase)
    {
        "Microsoft.SSISODBCSrc",
        "Microsoft.SSISODBCDst",
        "Microsoft.OleDbSource",
        "Microsoft.OleDbDestination"
    };

    private readonly IEnumerable<Package> packages;

    private readonly DataflowComponentTransformer dataflowComponentTransformer;

    private readonly ConnectionManagerUpdater connectionManagerUpdater;

    private readonly Dictionary<string, SnowflakeConnectionInfo> connectionMappings;

    private readonly string basePath;

    /// <summary>
    /// These lists are passed by reference to ConnectionManagerUpdater, so .conmgr messages also
    /// end up here.
    /// </summary>
    public List<string> StatusMessages { get; } = new();
    public List<string> ErrorMessages { get; } = new();

    /// <summary>
    /// The refId serves as the full name, and the changed flag comes from the context's record of
    /// SQL changes for that refId.
    /// </summary>
    private static void LogRepointedComponent(ConnectionRepointingContext context, string refId, XElement component)
    {
        var componentFullName = refId;
        var classId = GetComponentClassId(component);
        var isChanged = context.ElementHasChangedSql(refId);
        context.AddRepointedComponent(classId, componentFullName, isChanged);
    }

    /// <summary>
    /// A missing componentClassID yields "Unknown", which matches neither class ID set.
    /// </summary>
    private static string GetComponentClassId(XElement component)
    {
        return XmlPropertyHelper.GetAttributeValue(
            component,
            ComponentClassIdAttributeName,
            FallbackTextValue);
    }

    private readonly XNamespace sqlServerDts = "www.microsoft.com/SqlServer/Dts";

    /// <summary>
    /// Initialised with every package in the constructor, before any GetConnectionManagerId lookup.
    /// </summary>
    private readonly SSISConnectionIdMapper ssisConnectionIdMapper = new SSISConnectionIdMapper();

    public ConnectionRepointer(
        IEnumerable<Package> packages,
        Dictionary<string, SnowflakeConnectionInfo> mappings,
        string basePath,
        IEtlAndBiRepointingCalculator reportCalculator)
    {
        ArgumentNullException.ThrowIfNull(packages);
        ArgumentNullException.ThrowIfNull(mappings);

        this.packages = packages;
        connectionMappings = mappings;

        ssisConnectionIdMapper.Initialize(packages);

        dataflowComponentTransformer = new DataflowComponentTransformer();
        connectionManagerUpdater = new ConnectionManagerUpdater(
            mappings,
            StatusMessages,
            ErrorMessages,
            reportCalculator);

        this.basePath = basePath;
    }

    /// <summary>
    /// Package documents are modified in place, and nothing here saves them. The .conmgr pass runs
    /// after all packages even if some failed, writing under ctx.OutputPath\&lt;last folder of
    /// basePath&gt;.
    /// </summary>
    public void RepointConnections(ConnectionRepointingContext ctx)
    {
        // An empty package list returns before the .conmgr pass, so standalone files are not
        // processed either.
        if (!packages.Any())
        {
            var noPackageMessage = "No packages available for connection repointing.";
            ErrorMessages.Add(noPackageMessage);
            return;
        }

        foreach (var p in packages)
            try
            {
                ctx.CurrentPackage = p;
                StatusMessages.Add("Processing package: " + p.Name);

                var doc = p.Document;

                // The snapshot keeps enumeration stable while UpdateConnectionManagerInDtsx clears
                // ObjectData and inserts new ConnectionManager elements into the tree being
                // walked.
                foreach (var connectionManager in doc.Descendants(sqlServerDts + "ConnectionManager")
                             .ToList())
                {
                    var dtsId = connectionManager.Attribute(sqlServerDts + "DTSID")?.Value;
                    if (dtsId != null && connectionMappings.TryGetValue(dtsId,
                            out var snowflakeInfo))
                    {
                        // Registered before the update so that the reported class ID is the
                        // original CreationName.
                        RegisterRepointedConnectionManager(ctx, connectionManager, p, EtlAndBiRepointStatus.Success);
                        connectionManagerUpdater.UpdateConnectionManagerInDtsx(
                            connectionManager,
                            snowflakeInfo,
                            sqlServerDts);
                        StatusMessages.Add($"Updated connection manager: {dtsId}, inside of package {p.Name} ({p.PackageId})");
                    }
                    else if (IsNestedConnectionManagerElement(connectionManager))
                    {
                        RegisterRepointedConnectionManager(ctx, connectionManager, p, EtlAndBiRepointStatus.Skipped);
                    }
                }

                UpdateDataFlowComponents(doc, connectionMappings, ctx);
            }
            catch (Exception ex)
            {
                var packageError = $"Error processing package {p.Name}: {ex.Message}";
                ErrorMessages.Add(packageError);
                StatusMessages.Add(packageError);
            }
            finally
            {
                // Reset after every package, whether it succeeded or failed, because the logging
                // helpers read CurrentPackage.
                ctx.CurrentPackage = null;
            }

        try
        {
            connectionManagerUpdater.ProcessConmgrFiles(basePath, ctx.OutputPath);
        }
        catch (Exception ex)
        {
            var procError = $"Error processing connection manager files: {ex.Message}";
            ErrorMessages.Add(procError);
            StatusMessages.Add(procError);
        }
    }

    /// <summary>
    /// Returns false for null, for a parentless element and for a direct child of ObjectData.
    /// </summary>
    private static bool IsNestedConnectionManagerElement(XElement connectionManager)
    {
        return connectionManager?.Parent != null &&
               connectionManager.Parent.Name?.LocalName != "ObjectData";
    }

    private void RegisterRepointedConnectionManager(
        ConnectionRepointingContext ctx,
        XElement connectionManager,
        Package package,
        EtlAndBiRepointStatus status)
    {
        // For example, package "Load" and ObjectName "Src" give "Load\Src"; a missing ObjectName
        // gives "Load\<NoName>".
        var name = XmlPropertyHelper.GetAttributeValue(connectionManager, sqlServerDts + "ObjectName", "<NoName>");
        var fullName = $"{package.Name}\\{name}";
        var classId = XmlPropertyHelper.GetAttributeValue(connectionManager, sqlServerDts + "CreationName");

        ctx.AddRepointedConnectionManager(classId, fullName, status);
    }

    /// <summary>
    /// Logging runs over all components before any transform, so the classification reads the
    /// original class IDs and connection references.
    /// </summary>
    private void UpdateDataFlowComponents(
        XDocument doc,
        Dictionary<string, SnowflakeConnectionInfo> mappings,
        ConnectionRepointingContext ctx)
    {
        LogElementUsage(doc, mappings, ctx);

        // Data flow component elements are matched by unqualified name, not in the DTS namespace.
        var dataflowComponents = doc.Descendants("component")
            .Where(c =>
            {
                var classId = GetComponentClassId(c);
                return SupportedDataflowComponents.Contains(classId);
            });

        foreach (var component in dataflowComponents)
            try
            {
                var connectionManagerId = GetConnectionManagerId(component);
                var packageName = ctx.CurrentPackage.Name;

                // Components that are not on a mapped connection are left alone here;
                // LogComponentUsage has already recorded them.
                if (mappings.ContainsKey(connectionManagerId))
                {
                    var classIdAttr = component.Attribute(ComponentClassIdAttributeName);
                    var descriptionAttr = component.Attribute("description");
                    var fullName = packageName + "\\" +
                                   XmlPropertyHelper.GetAttributeValue(component, "name", "");

                    // OLE DB sources and destinations are registered with requiresRefresh left at
                    // true, while the ODBC ones pass false. Registration precedes the transform,
                    // so the recorded class ID is the pre-transform one.
                    if (classIdAttr?.Value.Equals("Microsoft.OleDbSource", StringComparison.OrdinalIgnoreCase) ==
                        true)
                    {
                        RegisterPartiallySupportedElement(ctx, classIdAttr.Value, fullName);
                        dataflowComponentTransformer.TransformOleDbSourceComponent(
                            classIdAttr,
                            descriptionAttr,
                            component);
                    }
                    else if (classIdAttr?.Value.Equals("Microsoft.OleDbDestination",
                                 StringComparison.OrdinalIgnoreCase) == true)
                    {
                        RegisterPartiallySupportedElement(ctx, classIdAttr.Value, fullName);
                        dataflowComponentTransformer.TransformOleDbDestinationComponent(
                            classIdAttr,
                            descriptionAttr,
                            component);
                    }
                    else if (classIdAttr != null)
                    {
                        RegisterPartiallySupportedElement(ctx, classIdAttr.Value, fullName, false);
                        dataflowComponentTransformer.TransformOdbcComponent(component);
                    }
                    else
                    {
                        ErrorMessages.Add("Component with no class ID.");
                    }

                    StatusMessages.Add(
                        $"Updated data flow component to ODBC: '{component.Attribute("name")?.Value}'");
                }
            }
            catch (Exception ex)
            {
                ErrorMessages.Add($"Error updating data flow component: {ex.Message}");
            }
    }

    /// <summary>
    /// Every data flow conversion is recorded as PartialSuccess, never Success.
    /// </summary>
    private static void RegisterPartiallySupportedElement(ConnectionRepointingContext ctx, string classId,
        string fullName, bool requiresRefresh = true)
    {
        var status = EtlAndBiRepointStatus.PartialSuccess;
        ctx.AddRepointedConnectionComponent(classId, fullName, status, requiresRefresh);
    }

    private void LogElementUsage(
        XDocument doc,
        Dictionary<string, SnowflakeConnectionInfo> mappings,
        ConnectionRepointingContext context)
    {
        LogTaskUsage(doc, context);
        LogComponentUsage(doc, mappings, context);
    }

    /// <summary>
    /// The order of the checks decides the category. An unsupported class is tested first, so an
    /// unsupported component on an unmapped connection falls into no branch and is recorded
    /// nowhere. Mapped components of a supported class also match no branch here;
    /// UpdateDataFlowComponents records them.
    /// </summary>
    private void LogComponentUsage(
        XDocument doc,
        Dictionary<string, SnowflakeConnectionInfo> mappings,
        ConnectionRepointingContext context)
    {
        foreach (var component in doc.Descendants("component"))
        {
            var refId = XmlPropertyHelper.GetAttributeValue(component, "refId");

            if (IsUnsupportedComponent(component))
            {
                LogUnsupportedComponent(mappings, context, component, refId);
            }
            else if (IsUnmodifiedComponent(mappings, component))
            {
                LogUnmodifiedComponent(context, component);
            }
            else if (IsRepointedComponent(mappings, component))
            {
                LogRepointedComponent(context, refId, component);
            }
        }
    }

    private static bool IsUnsupportedComponent(XElement component)
    {
        var classId = GetComponentClassId(component);
        return UnsupportedComponents.Contains(classId);
    }

    private bool IsRepointedComponent(Dictionary<string, SnowflakeConnectionInfo> mappings, XElement component)
    {
        return mappings.ContainsKey(GetConnectionManagerId(component)) &&
               !SupportedDataflowComponents.Contains(GetComponentClassId(component));
    }

    private bool IsUnmodifiedComponent(Dictionary<string, SnowflakeConnectionInfo> mappings, XElement component)
    {
        var connectionManagerId = GetConnectionManagerId(component);
        return !mappings.ContainsKey(connectionManagerId);
    }

    /// <summary>
    /// The name falls back from refId to name to "Unknown".
    /// </summary>
    private static void LogUnmodifiedComponent(ConnectionRepointingContext context, XElement component)
    {
        var componentFullName = component.Attribute("refId")?.Value ?? component.Attribute("name")?.Value ??
                                FallbackTextValue;
        var classId = GetComponentClassId(component);
        context.AddUnmodifiedComponent(classId, componentFullName);
    }

    private void LogUnsupportedComponent(Dictionary<string, SnowflakeConnectionInfo> mappings,
        ConnectionRepointingContext context, XElement component, string refId)
    {
        var connectionManagerId = GetConnectionManagerId(component);
        if (mappings.ContainsKey(connectionManagerId))
        {
            var name = component.Attribute("name")?.Value ?? FallbackTextValue;
            var classId = GetComponentClassId(component);
            var unsupportedComponentMessage =
                $"Component '{name}' of type '{classId}' is not supported for ODBC conversion. Manual intervention required.";
            ErrorMessages.Add(unsupportedComponentMessage);
            StatusMessages.Add(unsupportedComponentMessage);
            context.AddUnsupportedComponent(classId, refId);
        }
    }

    /// <summary>
    /// Every Executable except the package root is reported as a SQL task. Changed SQL gives
    /// Success, or PartialSuccess when the parsed task has parameter bindings. Unchanged tasks are
    /// Skipped and take their SQL and binding flags from the parsed task. The package is matched by
    /// Name, and CurrentPackage must be set.
    /// </summary>
    private void LogTaskUsage(XDocument doc, ConnectionRepointingContext context)
    {
        var packageFromContext =
            packages.FirstOrDefault(package => package.Name == context.CurrentPackage!.Name);

        foreach (var executable in doc.Descendants(sqlServerDts + "Executable"))
        {
            var refIdE = executable.Attribute(sqlServerDts + "refId")?.Value ?? "";

            var type = executable.Attribute(sqlServerDts + "CreationName")?.Value ??
                       FallbackTextValue;

            if (type == "Microsoft.Package")
            {
                continue;
            }

            if (context.ElementHasChangedSql(refIdE))
            {
                var repointedTask = packageFromContext?.Tasks.FirstOrDefault(task =>
                    task.RefID == refIdE);
                var hasParameterBindings = (repointedTask?.ParameterBindings?.Count ?? 0) > 0;
                var status = hasParameterBindings ? EtlAndBiRepointStatus.PartialSuccess : EtlAndBiRepointStatus.Success;
                context.AddRepointedSqlTask(type, refIdE, status, true, hasParameterBindings);
            }
            else
            {
                var unmodifiedTask = packageFromContext?.Tasks.FirstOrDefault(task =>
                    task.RefID == refIdE);
                var containsSqlCode = unmodifiedTask?.ContainsSQLCode ?? false;
                var hasParameterBindings = (unmodifiedTask?.ParameterBindings?.Count ?? 0) > 0;
                context.AddRepointedSqlTask(type, refIdE, EtlAndBiRepointStatus.Skipped, containsSqlCode, hasParameterBindings);
            }
        }
    }

    /// <summary>
    /// Uses the first connection named OleDbConnection or ODBCConnection and cuts the ID at its
    /// first colon. For example, "Package.ConnectionManagers[Src]:external" becomes
    /// "Package.ConnectionManagers[Src]"; a colon at index 0 leaves the ID whole. The mapper turns
    /// that refId into a GUID for the component's document, falling back to the refId itself.
    /// </summary>
    private string GetConnectionManagerId(XElement component)
    {
        var connection = component.Descendants("connection")
            .FirstOrDefault(p => p.Attribute("name")?.Value == "OleDbConnection" ||
                                 p.Attribute("name")?.Value == "ODBCConnection");

        var connectionManagerId = connection?.Attribute("connectionManagerID")?.Value ?? string.Empty;

        if (!string.IsNullOrEmpty(connectionManagerId))
        {
            var colonIndex = connectionManagerId.IndexOf(':');
            var refIdPart = colonIndex > 0 ? connectionManagerId.Substring(0, colonIndex) : connectionManagerId;

            return ssisConnectionIdMapper.GetGuidFromRefId(component.Document, refIdPart) ?? refIdPart;
        }

        return string.Empty;
    }
}

public class ConnectionStringBuilder
{
    private readonly XNamespace sqlServerDts = "www.microsoft.com/SqlServer/Dts";

    /// <summary>
    /// The returned element is in the DTS namespace with the connection string as its only
    /// attribute; it becomes the sole child of ObjectData.
    /// </summary>
    public XElement CreateSnowflakeOdbcConnectionElement(SnowflakeConnectionInfo info)
    {
        var connectionString = BuildSnowflakeOdbcConnectionString(info);

        return new XElement(
            sqlServerDts + "ConnectionManager",
            new XAttribute(sqlServerDts + "ConnectionString", connectionString));
    }

    /// <summary>
    /// The doubled braces emit a literal {SnowflakeDSIIDriver}, and a null property leaves an empty
    /// value after its '='. The string has no password key, and Success reports carry a note to
    /// update credentials in the SSIS UI.
    /// </summary>
    public string BuildSnowflakeOdbcConnectionString(SnowflakeConnectionInfo info)
    {
        return $"DRIVER={{SnowflakeDSIIDriver}};" +
               $"SERVER={info.Account};" +
               $"UID={info.User};" +
               $"DATABASE={info.Database};" +
               $"SCHEMA={info.Schema};" +
               $"WAREHOUSE={info.Warehouse};" +
               $"ROLE={info.Role};" +
               "CLIENT_SESSION_KEEP_ALIVE=true;" +
               "SSL=true";
    }
}
