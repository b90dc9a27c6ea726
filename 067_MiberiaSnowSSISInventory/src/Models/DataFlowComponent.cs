/*
 * Models one component inside a data flow: its identity, its neighbouring components, its SQL text
 * and its column lists. IsSource and IsDestination classify the component by looking for any of a
 * fixed set of identifiers inside ComponentType. The two checks are independent, so a type name
 * containing both "Source" and "Destination" is reported as both. SQL generation, table-name
 * extraction and INSERT building each create a new DataFlowComponentSqlGenerator and pass this
 * instance to it. The generator therefore reads the same properties that the parser filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.SSISInventory.Services;

namespace Miberia.Snow.SSISInventory.Models;

public class DataFlowComponent
{
    /// <summary>
    /// The column lists and dictionaries start empty rather than null, so callers can add to them
    /// straight away. Their setters can still replace them with null.
    /// </summary>
    public DataFlowComponent()
    {
        InputColumns = new List<string>();
        OutputColumns = new List<string>();
        ExternalInputColumns = new Dictionary<string, string>();
        ExternalOutputColumns = new Dictionary<string, string>();
        InputColumnDetails = new List<DataFlowColumnDetail>();
        OutputColumnDetails = new List<DataFlowColumnDetail>();
    }

    public string Name { get; set; }
    public string RefID { get; set; }
    public string ComponentType { get; set; }
    public string Description { get; set; }
    public string ConnectionId { get; set; }
    public string DataFlowId { get; set; }
    public string ParentContainerName { get; set; }
    public string PrecedenceInputComponent { get; set; }
    public string PrecedenceOutputComponent { get; set; }

    /// <summary>
    /// True when either SqlCommand or SqlCommandParam has a non-whitespace character.
    /// SqlCommandVariable and OpenRowset are not checked, so a component that only has those
    /// reports no SQL.
    /// </summary>
    public bool ContainsSQLCode =>
        !string.IsNullOrWhiteSpace(SqlCommand) || !string.IsNullOrWhiteSpace(SqlCommandParam);

    public string SqlCommand { get; set; }
    public string SqlCommandParam { get; set; }
    public List<string> InputColumns { get; set; }
    public List<string> OutputColumns { get; set; }
    public Dictionary<string, string> ExternalInputColumns { get; set; }
    public Dictionary<string, string> ExternalOutputColumns { get; set; }
    public List<DataFlowColumnDetail> InputColumnDetails { get; set; }
    public List<DataFlowColumnDetail> OutputColumnDetails { get; set; }

    public int ExecutionOrder { get; set; }
    public string SqlCommandVariable { get; set; }
    public string OpenRowset { get; set; }
    public string OpenRowsetVariable { get; set; }
    public string AccessMode { get; set; }    
    /// <summary>
    /// Matches on substrings, not exact names. "Microsoft.SSISODBCSrc" matches through the short
    /// "Src" entry, and any type containing "source" in any case matches through "Source".
    /// </summary>
    public bool IsSource() 
    { 
        // A null or empty type is not a source, and this return also keeps IndexOf from running on
        // null.
        if (string.IsNullOrEmpty(ComponentType))
            return false;

        // IndexOf with OrdinalIgnoreCase ignores case on every entry, so the set's own comparer
        // does not affect matching.
        return SourceIdentifiers.Any(s => ComponentType.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0);
    }

    /// <summary>
    /// Uses the same substring rule as IsSource, against the destination list.
    /// </summary>
    public bool IsDestination() 
    { 
        // A null or empty type is not a destination, and this return also keeps IndexOf from
        // running on null.
        if (string.IsNullOrEmpty(ComponentType))
            return false;

        // The generic "Destination" and "Dest" entries already cover every longer name here except
        // the ODBC "Dst" form, which only its own entry matches.
        return DestinationIdentifiers.Any(d => ComponentType.IndexOf(d, StringComparison.OrdinalIgnoreCase) >= 0);
    }

    /// <summary>
    /// The case-insensitive comparer only removes duplicate entries. "COZYROC.Source" and
    /// "CozyRoc.Source" collapse to one, and because the initializer calls Add, which returns false
    /// on a duplicate, building the set does not throw.
    /// </summary>
    private static readonly HashSet<string> SourceIdentifiers = new(StringComparer.OrdinalIgnoreCase)
        {
            // SSIS / SSDT standard sources
            "Source", "Src",
            "Microsoft.OLEDBSource", "Microsoft.FlatFileSource", "Microsoft.ExcelSource",
            "Microsoft.SSISODBCSrc", "Microsoft.RawSource", "Microsoft.XMLSource",
            "Microsoft.ADONETSource", "Microsoft.SqlServerSource", "Microsoft.DataReaderSource",
            "Microsoft.ODBCSource", "Microsoft.RecordsetSource", "Microsoft.ScriptSource",
            "Microsoft.ExchangeSource", "Microsoft.FileSource", "Microsoft.DQSCleansingSource",
            "Microsoft.SmtpSource", "Microsoft.WmiSource", "Microsoft.CacheSource",
            "Microsoft.MsmqSource", "Microsoft.MQSource", "Microsoft.HDFSSource",
            
            // Source Aliases
            "OLEDBSource", "FlatFileSource", "ExcelSource",
            "SSISODBCSrc", "RawSource", "XMLSource", 
            "ADONETSource", "SqlServerSource", "DataReaderSource", 
            "ODBCSource", "RecordsetSource", "ScriptSource", 
            "ExchangeSource", "FileSource", "DQSCleansingSource", 
            "SmtpSource", "WmiSource", "CacheSource", 
            "MsmqSource", "MQSource", "SqlCESource",
            
            // Internal/Additional Aliases
            "TeradataSource", "DB2Source", "OracleSource", 
            "SAPSource", "DynamicsSource", "HDFSSource",
            "SybaseSource", "AdoSource", "AccessSource",
            "ImportColumnSource",
            
            // Third-Party Vendors
            "Attunity.OracleSource", "Attunity.TeradataSource", "Attunity.DB2Source", 
            "Attunity.SybaseSource", "Attunity.SQLSource",
            "Konesans.Source", "Konesans.DelimitedFileSource", "Konesans.DatabaseSource",
            "TaskFactory.Source", "TaskFactory.DataSource", "TaskFactory.RestSource",
            "TaskFactory.GoogleAnalyticsSource", "TaskFactory.SalesforceSource",
            "KingswaySoft.Source", "ZappySys.Source", "HillsideSoft.Source",
            "COZYROC.Source", "SentryOne.Source", "PragmaticWorks.Source", 
            "CozyRoc.Source", "Devart.Source"
        };

    /// <summary>
    /// The case-insensitive comparer also merges the two CozyRoc spellings here. Any new entry that
    /// contains "Dest" adds no matches, because the "Dest" entry already covers it.
    /// </summary>
    private static readonly HashSet<string> DestinationIdentifiers = new(StringComparer.OrdinalIgnoreCase)
        {
            // SSIS / SSDT standard destinations
            "Destination", "Dest",
            "Microsoft.OLEDBDestination", "Microsoft.FlatFileDestination", "Microsoft.ExcelDestination",
            "Microsoft.SSISODBCDest", "Microsoft.RawDestination", "Microsoft.SQLServerDestination",
            "Microsoft.ADONETDestination", "Microsoft.DataReaderDestination", "Microsoft.ODBCDestination",
            "Microsoft.RecordsetDestination", "Microsoft.ScriptDestination", "Microsoft.ExchangeDestination",
            "Microsoft.FileDestination", "Microsoft.CacheDestination", "Microsoft.MsmqDestination",
            "Microsoft.DimensionProcessingDestination", "Microsoft.DataMiningModelTrainingDestination",
            "Microsoft.SharePointDestination", "Microsoft.ParquetDestination", "Microsoft.AvroDestination",
            "Microsoft.HDFSDestination", "Microsoft.JsonDestination",

            // Destination Aliases
            "OLEDBDestination", "FlatFileDestination", "ExcelDestination",
            "SSISODBCDest", "SSISODBCDst", "RawDestination", "SQLServerDestination",
            "ADONETDestination", "DataReaderDestination", "ODBCDestination", 
            "RecordsetDestination", "ScriptDestination", 
            "ExchangeDestination", "FileDestination", "CacheDestination", 
            "MsmqDestination", "MQDestination", "SqlCEDestination",
            
            // Internal/Additional Aliases
            "TeradataDestination", "DB2Destination", "OracleDestination", 
            "SAPDestination", "DynamicsDestination", "HDFSDestination",
            "SybaseDestination", "AdoDestination", "AccessDestination",
            "DimensionProcessingDestination", "DataMiningModelTrainingDestination",
            "SharePointDestination", "ParquetDestination", "AvroDestination", "JsonDestination",
            
            // Third-Party Vendors
            "Attunity.OracleDestination", "Attunity.TeradataDestination", "Attunity.DB2Destination", 
            "Attunity.SybaseDestination", "Attunity.SQLDestination",
            "Konesans.Destination", "Konesans.DelimitedFileDestination", "Konesans.DatabaseDestination",
            "TaskFactory.Destination", "TaskFactory.DataDestination", "TaskFactory.RestDestination",
            "TaskFactory.SalesforceDestination", "TaskFactory.ExcelDestination",
            "KingswaySoft.Destination", "ZappySys.Destination", "HillsideSoft.Destination",
            "COZYROC.Destination", "SentryOne.Destination", "PragmaticWorks.Destination", 
            "CozyRoc.Destination", "Devart.Destination"
        };

    /// <summary>
    /// Generates SQL code for the component
    /// </summary>
    public string GenerateSql(string sequenceNumber = "") => new DataFlowComponentSqlGenerator().GenerateSql(this, sequenceNumber);
    
    /// <summary>
    /// Extracts the table name from the SQL command
    /// </summary>
    public string ExtractTableName() => new DataFlowComponentSqlGenerator().ExtractTableName(this);
    
    /// <summary>
    /// Generates a complete INSERT statement for this destination component
    /// </summary>
    public string GenerateInsertStatement(string tableName) => new DataFlowComponentSqlGenerator().GenerateInsertStatement(this, tableName);
}
