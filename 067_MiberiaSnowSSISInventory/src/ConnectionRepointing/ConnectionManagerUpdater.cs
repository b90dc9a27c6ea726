/*
 * Rewrites SSIS connection managers to reach Snowflake over ODBC, both inside package XML and in
 * standalone .conmgr files. A connection manager is rewritten only when its DTSID is a key in the
 * mapping dictionary. Its CreationName becomes ODBC, and the contents of its ObjectData child are
 * replaced by one element carrying the connection string from ConnectionStringBuilder. Each
 * .conmgr file is also reported to the repointing calculator as Success or Skipped, and each
 * repointed file is saved under a mirror of the source tree. Status and error text go into lists
 * that the caller may supply and read afterwards.
 */
using System.Xml.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

public class ConnectionManagerUpdater
{
    private readonly ConnectionStringBuilder connectionStringBuilder;

    /// <summary>
    /// Keyed by DTSID attribute value; a connection manager whose DTSID is not a key here is left
    /// unchanged.
    /// </summary>
    private readonly Dictionary<string, SnowflakeConnectionInfo> connectionMappings;

    /// <summary>
    /// Held by reference, so when a caller passes its own lists, as ConnectionRepointer does,
    /// messages land in those lists directly.
    /// </summary>
    private readonly List<string> statusMessages;
    private readonly List<string> errorMessages;

    private IEtlAndBiRepointingCalculator etlBiRepointingCalculator;

    /// <summary>
    /// Creates fresh message lists that nothing in this class exposes afterwards.
    /// </summary>
    public ConnectionManagerUpdater(
        Dictionary<string, SnowflakeConnectionInfo> mappings,
        IEtlAndBiRepointingCalculator etlBiRepointingCalculator)
        : this(mappings,
            new List<string>(),
            new List<string>(),
            etlBiRepointingCalculator)
    {
        this.etlBiRepointingCalculator = etlBiRepointingCalculator;
    }

    private readonly XNamespace sqlServerDts = "www.microsoft.com/SqlServer/Dts";

    public ConnectionManagerUpdater(
        Dictionary<string, SnowflakeConnectionInfo> mappings,
        List<string> statusMessages,
        List<string> errorMessages,
        IEtlAndBiRepointingCalculator etlBiRepointingCalculator)
    {
        this.etlBiRepointingCalculator = etlBiRepointingCalculator;
        connectionStringBuilder = new ConnectionStringBuilder();
        connectionMappings = mappings;
        this.statusMessages = statusMessages;
        this.errorMessages = errorMessages;
    }

    /// <summary>
    /// Mutates the given element in place. Besides the CreationName and ObjectData changes, the
    /// value of any PropertyExpression named ConnectionString is overwritten with the literal
    /// Snowflake connection string.
    /// </summary>
    public void UpdateConnectionManagerInDtsx(XElement connectionManager, SnowflakeConnectionInfo snowflakeInfo,
        XNamespace dts)
    {
        connectionManager.SetAttributeValue(dts + "CreationName", "ODBC");

        foreach (var propExpression in connectionManager.Elements(dts + "PropertyExpression").ToList())
            if (propExpression.Attribute(dts + "Name")?.Value == "ConnectionString")
                propExpression.Value = connectionStringBuilder.BuildSnowflakeOdbcConnectionString(
                    snowflakeInfo);

        XNamespace ns = dts;
        var objectData = connectionManager.Element(ns + "ObjectData");
        // A connection manager without ObjectData gets only the attribute and expression changes.
        if (objectData != null)
        {
            // RemoveAll drops both the child nodes and the attributes of ObjectData, leaving the
            // new ConnectionManager element as its only content.
            objectData.RemoveAll();
            objectData.Add(connectionStringBuilder.CreateSnowflakeOdbcConnectionElement(snowflakeInfo));
        }
    }

    public void ProcessConmgrFiles(string sourceDirectory, string outputDirectory)
    {
        // Trimming a trailing separator makes GetFileName return the last folder name. For
        // example, "C:\src\Proj\" becomes "C:\src\Proj" and yields "Proj", so output goes under
        // outputDirectory\Proj\...
        var rootSourceFolderName = Path.GetFileName(sourceDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var rootOutputFolder = Path.Combine(outputDirectory, rootSourceFolderName);

        // Searches recursively, then drops any path that contains an obj or bin segment written
        // with either separator.
        foreach (var file in Directory.GetFiles(sourceDirectory, "*.conmgr", SearchOption.AllDirectories)
                     .Where(file => !file.Contains("\\obj\\") && !file.Contains("/obj/") &&
                                    !file.Contains("\\bin\\") && !file.Contains("/bin/"))
                     .ToArray())
            try
            {
                var relativePath = Path.GetRelativePath(sourceDirectory, file);
                var outputFile = Path.Combine(rootOutputFolder, relativePath);

                // The directory is created before the mapping is checked, so it exists even when
                // the file is skipped and nothing is saved.
                Directory.CreateDirectory(Path.GetDirectoryName(outputFile) ?? string.Empty);

                var doc = XDocument.Load(file);
                XDocument resultDoc;
                if (TryToRepointConnectionManagerFile(doc, relativePath, out resultDoc))
                {
                    resultDoc.Save(outputFile);
                    AddStatusMessage("Created modified CONMGR file: " + outputFile);
                }
            }
            catch (Exception ex)
            {
                var errorStr = $"Error processing {file}: {ex.Message}";
                AddErrorMessage(errorStr);
                AddStatusMessage(errorStr);
            }
    }

    /// <summary>
    /// Here the document root is itself the connection manager. The method returns true with
    /// resultDoc set to the same, now mutated, doc when the root's DTSID is mapped; otherwise
    /// resultDoc stays null. An unmapped root is registered as Skipped, and a document with no root
    /// registers nothing.
    /// </summary>
    public bool TryToRepointConnectionManagerFile(XDocument doc, string sourceFileName, out XDocument resultDoc)
    {
        resultDoc = null;
        var repointed = false;
        var rootNode = doc.Root;
        var dtsId = rootNode?.Attribute(sqlServerDts + "DTSID")?.Value;

        if (dtsId != null && connectionMappings.TryGetValue(dtsId, out var snowflakeInfo) &&
            rootNode != null)
        {
            // Registered before CreationName is changed, so the report's Subtype records the
            // original connection type rather than ODBC.
            RegisterRepointedConnectionManager(rootNode, sourceFileName, EtlAndBiRepointStatus.Success);
            rootNode.SetAttributeValue(sqlServerDts + "CreationName", "ODBC");
            var objectData = rootNode.Element(sqlServerDts + "ObjectData");
            if (objectData != null)
            {
                objectData.RemoveAll();
                objectData.Add(connectionStringBuilder.CreateSnowflakeOdbcConnectionElement(snowflakeInfo));
            }

            resultDoc = doc;
            repointed = true;
        }
        else if (rootNode != null)
        {
            RegisterRepointedConnectionManager(rootNode, sourceFileName, EtlAndBiRepointStatus.Skipped);
        }

        return repointed;
    }

    private void AddStatusMessage(string message)
    {
        statusMessages.Add(message);
    }

    private void AddErrorMessage(string message)
    {
        errorMessages.Add(message);
    }

    /// <summary>
    /// PendingWork is true only for Success items, which carry the credential note; Skipped items
    /// get an empty description. ContainsSql is always false for connection managers.
    /// </summary>
    private void RegisterRepointedConnectionManager(
        XElement connectionManager,
        string relativeFileName,
        EtlAndBiRepointStatus status)
    {
        var componentName = XmlPropertyHelper.GetAttributeValue(connectionManager, sqlServerDts + "ObjectName");
        var classId = XmlPropertyHelper.GetAttributeValue(connectionManager, sqlServerDts + "CreationName");

        var pendingWork = status == EtlAndBiRepointStatus.Success
            ? "Update the credential information in the SSIS UI."
            : string.Empty;

        var repointedConnectionManager = new EtlAndBiRepointingReportItem
        {
            FileName = relativeFileName,
            FullName = componentName,
            PendingWork = !string.IsNullOrWhiteSpace(pendingWork),
            PendingWorkDescription = pendingWork,
            ContainsSql = false,
            Status = status,
            Subtype = classId,
            Technology = "SSIS",
            Type = "ConnectionMngr"
        };

        etlBiRepointingCalculator.Add(repointedConnectionManager);
    }
}
