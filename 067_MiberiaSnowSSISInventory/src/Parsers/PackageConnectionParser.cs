/*
 * Reads an executable's dts:ConnectionManagers block into PackageConnection records holding a
 * name, a type, two ids, a connection string and a one-line summary. Each dts:ConnectionManager is
 * parsed on its own, so a failure is recorded in ErrorMessages and only that connection is lost.
 * DataFlowComponentParser uses the RefID and ConnectionId set here to turn a component's
 * connectionManagerID into a ConnectionId.
 */
using Miberia.Snow.SSISInventory.Models;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Miberia.Snow.SSISInventory.Parsers
{
    /// <summary>
    /// Parser for package connections
    /// </summary>
    public class PackageConnectionParser : BaseParser
    {
        /// <summary>
        /// Parses connections from an executable XML
        /// </summary>
        /// <param name="executableElement">The executable XML element</param>
        /// <returns>List of parsed connections</returns>
        public List<PackageConnection> Parse(XElement executableElement)
        {
            // A null element is recorded and yields an empty list rather than an exception.
            if (executableElement == null)
            {
                string errorMessage = "Executable element cannot be null";
                ErrorMessages.Add(errorMessage);
                return new List<PackageConnection>();
            }

            var connections = new List<PackageConnection>();

            try
            {
                var connectionsElement = executableElement.Element(dts + "ConnectionManagers");
                // An executable without connection managers yields an empty list and records no
                // error.
                if (connectionsElement == null)
                {
                    // No connections found
                    return connections;
                }

                // Process each connection
                foreach (var connElement in connectionsElement.Elements(dts + "ConnectionManager"))
                {
                    try
                    {
                        var connection = ParseConnection(connElement);
                        if (connection != null)
                        {
                            connections.Add(connection);
                        }
                    }
                    catch (Exception ex)
                    {
                        string name = GetAttributeValue(connElement, "ObjectName", dts);
                        string errorMessage = $"Error parsing connection {name}: {ex.Message}";
                        ErrorMessages.Add(errorMessage);
                        // Continue with next connection
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Error parsing connections: {ex.Message}";
                ErrorMessages.Add(errorMessage);
            }

            return connections;
        }

        /// <summary>
        /// Parses a single connection element
        /// </summary>
        private PackageConnection ParseConnection(XElement connElement)
        {
            // The name, type, DTSID and refId are all read in the dts namespace. DTSID becomes
            // ConnectionId and refId becomes RefID, the key that data flow components are matched
            // against.
            if (connElement == null)
            {
                return null;
            }

            // Basic connection properties
            var connection = new PackageConnection
            {
                Name = GetAttributeValue(connElement, "ObjectName", dts),
                ConnectionType = GetAttributeValue(connElement, "CreationName", dts),
                ConnectionId = GetAttributeValue(connElement, "DTSID", dts),
                RefID = GetAttributeValue(connElement, "refId", dts)
            };

            // Parse the connection string for database connections
            ParseConnectionString(connElement, connection);
            
            // Create a connection summary
            connection.Summary = CreateConnectionSummary(connection);

            return connection;
        }

        /// <summary>
        /// Parses the connection string for a connection
        /// </summary>
        private void ParseConnectionString(XElement connElement, PackageConnection connection)
        {
            // The connection string sits on a nested dts:ObjectData and dts:ConnectionManager
            // element. If either level is missing, ConnectionString stays unset and the summary
            // has no target part.
            var objectDataElement = connElement.Element(dts + "ObjectData")?.Element(dts + "ConnectionManager");
            if (objectDataElement != null)
            {
                connection.ConnectionString = GetAttributeValue(objectDataElement, "ConnectionString", dts);
            }
        }

        /// <summary>
        /// Creates a summary description for the connection
        /// </summary>
        private string CreateConnectionSummary(PackageConnection connection)
        {
            // With ConnectionType T and connection string S, the summary is T connection to S.
            // Without a connection string, it is just T connection.
            string summary = $"{connection.ConnectionType} connection";

            if (!string.IsNullOrEmpty(connection.ConnectionString))
            {
                summary += $" to {connection.ConnectionString}";
            }

            return summary;
        }
    }
}
