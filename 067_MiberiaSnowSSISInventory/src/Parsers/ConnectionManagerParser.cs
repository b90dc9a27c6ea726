/*
 * Reads one connection manager XML file into a ConnectionManager model. Parse checks the path,
 * loads the root element, fills identity fields from its attributes, then copies the connection
 * string from the nested ObjectData element; each failure is recorded in ErrorMessages and also
 * thrown.
 */
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

/// <summary>
/// Parser for SSIS connection managers (CONMGR-INV-001 through CONMGR-INV-006)
/// </summary>
public class ConnectionManagerParser : BaseParser
{
    /// <summary>
    /// Parses a DTSX package XML to extract connection manager information (CONMGR-INV-001)
    /// </summary>
    public ConnectionManager Parse(string filePath)
    {
        // Each failure below adds its message to ErrorMessages before throwing, so a caller that
        // catches can still read it there.
        if (string.IsNullOrEmpty(filePath))
        {
            var errorMsg = "File path cannot be null or empty";
            ErrorMessages.Add(errorMsg);
            throw new ArgumentException(errorMsg, nameof(filePath));
        }

        if (!File.Exists(filePath))
        {
            var errorMsg = $"Connection manager file not found: {filePath}";
            ErrorMessages.Add(errorMsg);
            throw new FileNotFoundException(errorMsg, filePath);
        }

        // The catch filter lets ArgumentException, FileNotFoundException and
        // InvalidOperationException through unchanged, so the missing-root error is not logged or
        // wrapped twice; any other error, such as malformed XML, is wrapped in an
        // InvalidOperationException.
        try
        {
            var connectionManagerElement = XDocument.Load(filePath).Root;
            if (connectionManagerElement == null)
            {
                var errorMsg = "Invalid CONMGR file format: root element not found";
                ErrorMessages.Add(errorMsg);
                throw new InvalidOperationException(errorMsg);
            }

            var connection = CreateConnectionManager(filePath, connectionManagerElement);

            ParseConnectionString(connectionManagerElement, connection);

            return connection;
        }
        catch (Exception ex) when (ex is not ArgumentException and not FileNotFoundException and not InvalidOperationException)
        {
            var errorMsg = $"Error parsing connection manager file {filePath}: {ex.Message}";
            ErrorMessages.Add(errorMsg);
            throw new InvalidOperationException(errorMsg, ex);
        }
    }

    /// <summary>
    /// Creates a new ConnectionManager with basic information
    /// </summary>
    private ConnectionManager CreateConnectionManager(string filePath, XElement connectionManagerElement)
    {
        // Name is the file name without extension, e.g. "Source.conmgr" gives "Source"; absent
        // attributes become empty strings.
        return new ConnectionManager
        {
            FilePath = filePath,
            Name = Path.GetFileNameWithoutExtension(filePath),
            ConnectionType = GetAttributeValue(connectionManagerElement, "CreationName", dts),
            ConnectionId = GetAttributeValue(connectionManagerElement, "DTSID", dts)
        };
    }

    /// <summary>
    /// Parses the connection string from the connection manager XML
    /// </summary>
    private void ParseConnectionString(XElement connectionManagerElement, ConnectionManager connection)
    {
        var objectData = connectionManagerElement.Element(dts + "ObjectData");
        var innerConnectionManager = objectData?.Element(dts + "ConnectionManager");
        // Without ObjectData or its inner ConnectionManager, ConnectionString is left untouched
        // and no error is recorded.
        if (innerConnectionManager == null)
            return;

        // An absent attribute sets ConnectionString to an empty string.
        connection.ConnectionString = GetAttributeValue(innerConnectionManager, "ConnectionString", dts);
    }
}
