using System.Xml.Linq;

namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

/// <summary>
/// Provides methods to transform OLE DB Source and Destination components in SSIS DataFlow Task components
/// to their ODBC equivalents for connection repointing.
/// </summary>
public class DataflowComponentTransformer
{
    /// <summary>
    /// Column names are compared case-insensitively, so "ErrorCode" and "ERRORCODE" both match and
    /// skip type conversion.
    /// </summary>
    private HashSet<string> SpecialColumns { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        "ERRORCODE",
        "ERRORCOLUMN"
    };

    /// <summary>
    /// Transforms an OLE DB Source component to an ODBC Source component
    /// </summary>
    /// <param name="classIdAttr">The classId attribute to update</param>
    /// <param name="componentTypeAttr">The componentType attribute to update</param>
    /// <param name="component">The complete component element</param>
    public void TransformOleDbSourceComponent(XAttribute classIdAttr, XAttribute? componentTypeAttr, XElement component)
    {
        // Update the classID to the ODBC equivalent
        classIdAttr.Value = "Microsoft.SSISODBCSrc";
        // Some components carry no componentType attribute; the class id is still rewritten in
        // that case.
        if (componentTypeAttr != null)
            componentTypeAttr.Value = "ODBC Source";

        // Update the version attribute to a supported version
        component.SetAttributeValue("version", "1");
        
        // Update contactInfo to ODBC Source info (standard SSIS ODBC source contact info)
        component.SetAttributeValue("contactInfo", "ODBC Source;Microsoft Corporation;Microsoft SQL Server;(C) Microsoft Corporation; All Rights Reserved;http://www.microsoft.com/sql/support;4");
        
        // Get the properties element
        // If it doesn't exist, the package will fail to execute, but since we cannot know the other properties,
        // we won't try to create or recover the element
        XElement? properties = component.Element("properties");
        // Returning here leaves the class id, version and contactInfo already rewritten, but the
        // connection and outputs unchanged.
        if (properties == null)
            return;
        
        // Get old properties
        string? sqlCommand = XmlPropertyHelper.GetPropertyValue(properties, "SqlCommand");
        // Read before RemoveAll below, which deletes every old property element.
        string? openRowset = XmlPropertyHelper.GetPropertyValue(properties, "OpenRowset");
        // Missing AccessMode defaults to "0", so it stays "0"; any other value, such as "3",
        // becomes "1".
        string accessMode = XmlPropertyHelper.GetPropertyValue(properties, "AccessMode", "0");
        // A missing CommandTimeout becomes StatementTimeout "0".
        string commandTimeout = XmlPropertyHelper.GetPropertyValue(properties, "CommandTimeout", "0");
        // AccessMode OA & UDL = SqlCommand, AccessMode TVF = SqlCommandVariable, rest = TableViewName
        string updatedAccessMode = accessMode == "0" ? "0" : "1";

        // Clear existing properties
        properties.RemoveAll();
        
        // Add standard ODBC Source properties according to the ODBC Source documentation
        properties.Add(
            // Standard required properties
            new XElement("property", new XAttribute("name", "AccessMode"), new XAttribute("dataType", "System.Int32"), updatedAccessMode),
            new XElement("property", new XAttribute("name", "BatchSize"), new XAttribute("dataType", "System.Int32"), "1000"),
            new XElement("property", new XAttribute("name", "StatementTimeout"), new XAttribute("dataType", "System.Int32"), commandTimeout),
            new XElement("property", new XAttribute("name", "LobChunkSize"), new XAttribute("dataType", "System.Int32"), "32768"),
            new XElement("property", new XAttribute("name", "FetchMethod"), new XAttribute("dataType", "System.Int32"), "1"),
            new XElement("property", new XAttribute("name", "BindNumericAs"), new XAttribute("dataType", "System.Int32"), "1"),
            new XElement("property", new XAttribute("name", "BindCharColumnsAs"), new XAttribute("dataType", "System.Int32"), "1"),
            new XElement("property", new XAttribute("name", "ExposeCharColumnsAsUnicode"), new XAttribute("dataType", "System.Boolean"), "true"),
            new XElement("property", new XAttribute("name", "SqlCommand"), new XAttribute("dataType", "System.String"), sqlCommand),
            new XElement("property", new XAttribute("name", "DefaultCodePage"), new XAttribute("dataType", "System.Int32"), "1252")
        );

        // TableName is only added when OpenRowset had a value; a query-only source gets no
        // TableName property.
        if (!string.IsNullOrEmpty(openRowset))
        {
            // Brackets become double quotes and the name is upper-cased, so [dbo].[Orders] turns
            // into "DBO"."ORDERS".
            properties.Add(
                new XElement("property", new XAttribute("name", "TableName"), new XAttribute("dataType", "System.String"), openRowset.Replace('[', '"').Replace(']', '"').ToUpperInvariant())
            );
        }

        // Update connection to use the ODBC Connection
        RepointConnectionAttributes(component);

        // Runs after the properties are rebuilt; it only touches outputs, so the order relative to
        // the connection rewrite does not matter.
        TransformOutputs(component);
    }

    /// <summary>
    /// Transforms an OLE DB Destination component to an ODBC Destination component
    /// </summary>
    /// <param name="classIdAttr">The classId attribute to update</param>
    /// <param name="componentTypeAttr">The componentType attribute to update</param>
    /// <param name="component">The complete component element</param>
    public void TransformOleDbDestinationComponent(XAttribute classIdAttr, XAttribute? componentTypeAttr, XElement component)
    {
        // Update the classID to the ODBC equivalent
        classIdAttr.Value = "Microsoft.SSISODBCDst";
        // Same as the source: a missing componentType attribute leaves only the class id changed.
        if (componentTypeAttr != null)
            componentTypeAttr.Value = "ODBC Destination";
        
        // Update the version attribute to a supported version
        component.SetAttributeValue("version", "1");
        
        // Update contactInfo to ODBC Destination info (standard SSIS ODBC destination contact info)
        component.SetAttributeValue("contactInfo", "ODBC Destination;Microsoft Corporation; Microsoft SQL Server; (C) Microsoft Corporation; All Rights Reserved; http://www.microsoft.com/sql/support;1");
        
        // Get the properties element
        // If it doesn't exist, the package will fail to execute, but since we cannot know the other properties,
        // we won't try to create or recover the element
        XElement? properties = component.Element("properties");
        // Returning here skips the connection, input and error output rewrites, leaving a
        // half-converted destination.
        if (properties == null)
            return;
        
        // Get old properties
        string? openRowset = XmlPropertyHelper.GetPropertyValue(properties, "OpenRowset");
        // Read before RemoveAll below; after that the old values are gone.
        string? sqlCommand = XmlPropertyHelper.GetPropertyValue(properties, "SqlCommand");
        // A missing CommandTimeout becomes StatementTimeout "0".
        string? commandTimeout = XmlPropertyHelper.GetPropertyValue(properties, "CommandTimeout", "0");
        // A missing FastLoadMaxInsertCommitSize defaults to "2147483647", the largest Int32,
        // carried over as TransactionSize.
        string transactionSize = XmlPropertyHelper.GetPropertyValue(properties, "FastLoadMaxInsertCommitSize", "2147483647");
        
        // Clear existing properties
        properties.RemoveAll();
        
        // Add standard ODBC Destination properties according to the ODBC Destination documentation
        properties.Add(
            // Standard required properties
            new XElement("property", new XAttribute("dataType", "System.String"), new XAttribute("description", "The name of the table to be fetched."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "TableName"), !string.IsNullOrEmpty(openRowset) ? openRowset.Replace('[', '"').Replace(']', '"').ToUpperInvariant() : string.Empty),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "Specify the number of rows fetched per batch."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "BatchSize"), "1000"),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "The number of rows inserted under the same transaction."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "TransactionSize"), transactionSize),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "Determines the chunk size allocation for LOB columns"), new XAttribute("expressionType", "Notify"), new XAttribute("name", "LobChunkSize"), "32768"),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "The number of seconds to wait for an SQL statement to execute before returning to the application."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "StatementTimeout"), commandTimeout),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "The code page to use when code page information is unavailable from the data source."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "DefaultCodePage"), "1252"),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "The method used for inserting data. Possible values are 'Batch' or 'Row by row'."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "InsertMethod"), "1"),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "The ODBC C data type for binding numeric data."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "BindNumericAs"), "0"),
            new XElement("property", new XAttribute("dataType", "System.Int32"), new XAttribute("description", "Determines how the component would bind columns of (multi)-byte string types."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "BindCharColumnsAs"), "0")
        );
        
        // SqlCommand is added only when non-empty, unlike the source, which always writes it even
        // when null.
        if (!string.IsNullOrEmpty(sqlCommand))
        {
            properties.Add(
                new XElement("property", new XAttribute("dataType", "System.String"), new XAttribute("description", "The SQL command to be executed."), new XAttribute("expressionType", "Notify"), new XAttribute("name", "SqlCommand"), sqlCommand)
            );
        }
        
        // Update connection to use the ODBC Connection
        RepointConnectionAttributes(component);

        // Inputs are processed before the error output; the two touch disjoint elements.
        TransformInputs(component);

        // Update metadata columns for the error output - (matched with ODBC where possible)
        XElement? errorOutput = component
            .Elements("outputs").Elements("output")
            .FirstOrDefault(o => o.Attribute("isErrorOut")?.Value == "true");

        // Only the first output flagged isErrorOut="true" is rewritten; normal outputs of the
        // destination are left untouched.
        if (errorOutput != null)
        {
            foreach (XElement column in errorOutput.Elements("outputColumns").Elements("outputColumn"))
            {
                // Passing true keeps specialFlags and the error/truncation attributes on these
                // columns.
                TransformOutputColumn(column, true);
            }
        }
    }

    /// <summary>
    /// Transforms an ODBC Component inside of the tasks/components (different to the SSIS Data Flow tasks) 
    /// since similar to the OLE DB same ODBC identifier names wouldn't be valid, for instance [ODBC Source]
    /// </summary>
    /// <param name="odbcComponent">The complete ODBC component element</param>
    public void TransformOdbcComponent(XElement odbcComponent)
    {
        // A component without properties is left unchanged.
        XElement? properties = odbcComponent.Element("properties");
        if (properties != null)
        {
            // Only the first TableName property is upper-cased; any later duplicate keeps its
            // case.
            XElement? tableName = properties.Elements("property")
                .FirstOrDefault(p => p.Attribute("name")?.Value == "TableName");
            if (tableName != null)
            {
                string orignalValue = tableName.Value;
                tableName.Value = orignalValue.ToUpperInvariant(); // Convert to uppercase for consistency
            }
        }
    }

    /// <summary>
    /// Transforms input columns for destination components
    /// </summary>
    private void TransformInputs(XElement component)
    {
        // Process all inputs
        foreach (XElement input in component.Elements("inputs").Elements("input"))
        {
            // Add standard ODBC Destination input attributes
            input.SetAttributeValue("errorRowDisposition", "FailComponent");
            // Inputs always fail the component on error or truncation, overwriting any redirect
            // setting the OLE DB input had.
            input.SetAttributeValue("truncationRowDisposition", "FailComponent");
            
            // Update input columns
            foreach (XElement inputColumn in input.Elements("inputColumns").Elements("inputColumn"))
            {
                // Each input column is renamed and retyped in place.
                TransformInputColumn(inputColumn);
            }
        }
    }

    /// <summary>
    /// Transforms output columns for source components
    /// </summary>
    private void TransformOutputs(XElement component)
    {
        // Process all outputs
        XElement? outputs = component.Element("outputs");
        // A component with no outputs element is left as is.
        if (outputs == null)
            return;
        
        foreach (XElement output in outputs.Elements("output"))
        {
            // The match is case-sensitive: only the exact value "true" counts as an error output.
            bool isErrorOutput = output.Attribute("isErrorOut")?.Value == "true";
            
            // Set error/truncation disposition for normal output only, since the other one is expected by the ODBC component to match the original IS done by the OLE DB component
            if (!isErrorOutput)
            {
                // Add standard ODBC Source output attributes
                output.SetAttributeValue("errorRowDisposition", "FailComponent");
                // Overwrites any existing disposition on the normal output.
                output.SetAttributeValue("truncationRowDisposition", "FailComponent");
            }
            
            // Update external metadata columns
            XElement? externalMetadataColumns = output.Element("externalMetadataColumns");
            
            // Update output columns for both normal and error outputs
            if (externalMetadataColumns != null)
            {
                // Mark external metadata columns as used - different thatn the OLE DB Source
                externalMetadataColumns.SetAttributeValue("isUsed", "True");
                
                // Update external metadata columns
                foreach (XElement outputColumn in externalMetadataColumns.Elements())
                {
                    // External metadata columns are retyped the same way as output columns, so the
                    // two stay matching.
                    TransformOutputColumn(outputColumn, isErrorOutput);
                }
            }

            // Update the output columns
            XElement? outputColumns = output.Element("outputColumns");
            if (outputColumns is not null)
            {
                foreach (XElement outputColumn in outputColumns.Elements())
                {
                    // Error output columns keep their error attributes because isErrorOutput is
                    // passed through.
                    TransformOutputColumn(outputColumn, isErrorOutput);
                }
            }
        }
    }

    /// <summary>
    /// Upper-cases the name, retypes the column through TypeMap, and mirrors each attribute to its
    /// cached form.
    /// </summary>
    private void TransformInputColumn(XElement column)
    {
        // The ODBC destination normalizes the column names to uppercase
        XAttribute? nameAttr = column.Attribute("name") ?? column.Attribute("cachedName");
        // Only the first of name or cachedName is upper-cased; if both exist, cachedName keeps its
        // case.
        if (nameAttr != null)
        {
            nameAttr.Value = nameAttr.Value.ToUpperInvariant();
        }

        // In output columns, the order of these attributes matters while in inputColumns they don't
        XAttribute? dataTypeAttr = column.Attribute("cachedDataType") ?? column.Attribute("dataType");
        // Types absent from TypeMap, for example "str", keep their data type and size attributes
        // untouched.
        if (dataTypeAttr == null || !OleDbToOdbcDataTypeMapper.TypeMap.ContainsKey(dataTypeAttr.Value))
            return;

        (string odbcDataType, Dictionary<string, string> attributes) = OleDbToOdbcDataTypeMapper.TypeMap[dataTypeAttr.Value];
        // Whichever attribute was found, cachedDataType or dataType, is overwritten; the other
        // keeps its old value.
        dataTypeAttr.Value = odbcDataType;
        
        foreach ((string key, string value) in attributes)
        {
            // Each attribute is written twice: "precision" sets precision and cachedPrecision,
            // both to "38".
            column.SetAttributeValue(key, value);
            // key[0] must exist, so every TypeMap attribute key has to be non-empty.
            column.SetAttributeValue("cached" + key[0].ToString().ToUpper() + key.Substring(1), value);
        }

        // For destination, we need flag to use same length and precision settings
        string? length = column.Attribute("cachedLength")?.Value ?? column.Attribute("length")?.Value;
        // cachedLength wins over length; both end up equal to it.
        if (length is not null)
        {
            column.SetAttributeValue("length", length);
            column.SetAttributeValue("cachedLength", length);
        }
    }

    /// <summary>
    /// Renames to upper case, strips error attributes from normal outputs, then retypes the column
    /// while keeping its length, precision and scale.
    /// </summary>
    private void TransformOutputColumn(XElement column, bool isErrorOutput)
    {
        // The ODBC source normalizes the column names to uppercase
        XAttribute? nameAttr = column.Attribute("name") ?? column.Attribute("cachedName");
        // Only the first of name or cachedName is upper-cased.
        if (nameAttr != null)
        {
            nameAttr.Value = nameAttr.Value.ToUpperInvariant();
        }

        // Special columns such as ERRORCODE and ERRORCOLUMN are handled differently by the ODBC
        if (isErrorOutput)
        {
            // specialFlags is written back with its own value, so it is kept unchanged on error
            // columns.
            string? specialFlags = column.Attribute("specialFlags")?.Value;
            if (!string.IsNullOrEmpty(specialFlags))
            {
                column.SetAttributeValue("specialFlags", specialFlags);
            }
        }
        else
        {
            // Remove other flags
            column.Attribute("errorOrTruncationOperation")?.Remove();
            // Column-level dispositions are dropped on normal outputs, which carry them at output
            // level instead.
            column.Attribute("truncationRowDisposition")?.Remove();
            column.Attribute("errorRowDisposition")?.Remove();
        }

        // Check if the column is a special one that shouldn't be converted
        string columnName = nameAttr?.Value ?? string.Empty;
        // Checked after upper-casing, so ERRORCODE and ERRORCOLUMN keep their original types.
        if (SpecialColumns.Contains(columnName))
        {
            // Keep special columns as-is
            return;
        }

        // In the normal outputs the SSIS uses dataType and not cachedDataType, but for the error outputs 
        // it uses the cachedDataType (add support for the dataType too)
        string? dataType = column.Attribute("dataType")?.Value ?? column.Attribute("cachedDataType")?.Value;
        // dataType takes priority over cachedDataType; only types listed in TypeMap are converted.
        if (dataType != null && OleDbToOdbcDataTypeMapper.TypeMap.TryGetValue(dataType, out (string odbcDataType, Dictionary<string, string> attributes) result))
        {
            // Update data type - this is the only attribute where the normal output and error output have
            // different sets of attributes. For the data type, the accurate value is found in 
            // attribute dataType for the normal output, and in cachedDataType for the error output.
            // This works because TypeMap returns the new ODBC dataType set in result.odbcDataType
            string? originalLength = column.Attribute("length")?.Value;
            // Captured before the TypeMap attributes overwrite them.
            string? originalPrecision = column.Attribute("precision")?.Value;
            string? originalScale = column.Attribute("scale")?.Value;
            
            // The new type is written back to whichever attribute it was read from.
            column.SetAttributeValue(column.Attribute("dataType") != null ? "dataType" : "cachedDataType", result.odbcDataType);
            
            // Set attributes
            foreach (KeyValuePair<string, string> attr in result.attributes)
            {
                // TypeMap may set precision "38" here; the original value, if any, is restored
                // below.
                column.SetAttributeValue(attr.Key, attr.Value);
            }

            // Reset size props
            // Restore original attributes if the length, precision, or scale was set in the original column
            if (originalLength != null)
                column.SetAttributeValue("length", originalLength);
            // An i4 with no precision keeps the precision "38" from TypeMap.
            if (originalPrecision != null)
                column.SetAttributeValue("precision", originalPrecision);
            // Scale is never set by TypeMap, so it is only restored.
            if (originalScale != null)
                column.SetAttributeValue("scale", originalScale);

            // Numeric columns without an original precision get the default precision
            if (result.odbcDataType == "numeric" && originalPrecision == null)
                column.SetAttributeValue("precision", "38");
        }
    }

    /// <summary>
    /// Only the first connection element is repointed; others keep their OLE DB references.
    /// </summary>
    private static void RepointConnectionAttributes(XElement component)
    {
        XElement? connection = component.Element("connections")?.Element("connection");
        // Components without a connection are left unchanged.
        if (connection != null)
        {
            connection.SetAttributeValue("name", "ODBCConnection");
            // The refId swaps only the "[OleDbConnection]" segment, e.g.
            // "Package\X.Connections[OleDbConnection]" becomes
            // "Package\X.Connections[ODBCConnection]"; a missing refId stays missing.
            connection.SetAttributeValue("refId", connection.Attribute("refId")?.Value.Replace("[OleDbConnection]", "[ODBCConnection]"));
            // A missing description yields " - Repointed to ODBC by SnowConvert." with an empty
            // prefix.
            connection.SetAttributeValue("description", $"{connection.Attribute("description")?.Value} - Repointed to ODBC by SnowConvert.");
        }
    }
}
