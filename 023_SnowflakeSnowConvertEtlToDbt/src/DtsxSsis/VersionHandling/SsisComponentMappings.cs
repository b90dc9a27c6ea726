/*
 * Normalizes the many ways legacy SSIS packages name a component or executable into one set of
 * modern IDs, and classifies container executables and third-party components. The sources are
 * versioned ProgIDs, GUID class IDs, assembly-qualified .NET type names and ContactInfo display
 * names. Every table is a static readonly collection built with StringComparer.OrdinalIgnoreCase,
 * so lookups ignore case. Several keys often share one target, as when multiple GUIDs all yield
 * Microsoft.OLEDBSource, so the mappings are many-to-one and cannot be reversed.
 * ContainerExecutableTypes lists both the legacy strings and the IDs that OldFormatTypeMapping
 * turns them into, so a container test gives the same answer before or after that translation.
 * Each helper method reads only these tables and returns null when nothing matches, leaving any
 * fallback order between the tables to its callers.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;

/// <summary>
/// Static dictionaries mapping legacy SSIS type strings to modern PipelineComponent IDs.
/// </summary>
internal static class SsisComponentMappings
{
    /// <summary>
    /// Mapping from legacy/old-format CreationName to modern PipelineComponent ID.
    /// Also includes assembly-qualified task type names mapped to simple names.
    /// </summary>
    internal static readonly Dictionary<string, string> OldFormatTypeMapping = new(StringComparer.OrdinalIgnoreCase)
    {
        // Old-format versioned strings → modern IDs
        { "SSIS.Package.3", "Microsoft.Package" },
        { "SSIS.Package.2", "Microsoft.Package" },
        { "DTS.Package.1", "Microsoft.Package" },
        { "DTS.Package", "Microsoft.Package" },

        { "SSIS.Pipeline.3", "Microsoft.Pipeline" },
        { "SSIS.Pipeline.2", "Microsoft.Pipeline" },
        { "DTS.Pipeline.1", "Microsoft.Pipeline" },
        { "DTS.Pipeline", "Microsoft.Pipeline" },
        { "{E3CFBEA8-1F48-40D8-91E1-2DEDC1EDDD56}", "Microsoft.Pipeline" },

        { "SSIS.ExecutePackageTask.3", "Microsoft.ExecutePackageTask" },
        { "SSIS.ExecutePackageTask.2", "Microsoft.ExecutePackageTask" },
        { "SSIS.ExecutePackageTask", "Microsoft.ExecutePackageTask" },

        { "SSIS.Sequence.3", "STOCK:SEQUENCE" },
        { "SSIS.Sequence.2", "STOCK:SEQUENCE" },
        { "SSIS.ForLoop.3", "STOCK:FORLOOP" },
        { "SSIS.ForLoop.2", "STOCK:FORLOOP" },
        { "SSIS.ForEachLoop.3", "STOCK:FOREACHLOOP" },
        { "SSIS.ForEachLoop.2", "STOCK:FOREACHLOOP" },

        { "{5918251B-2970-45A4-AB5F-01C3C588FE5A}", "Microsoft.Pipeline" },
    };

    /// <summary>
    /// Mapping from assembly-qualified .NET type to simple type name.
    /// Used for SSIS 2012-2016 task executables with CreationName="Microsoft.SqlServer.Dts.Tasks.*".
    /// </summary>
    internal static readonly Dictionary<string, string> AssemblyQualifiedTypeToSimpleType = new(StringComparer.OrdinalIgnoreCase)
    {
        { "Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask", "Microsoft.ExecuteSQLTask" },
        { "Microsoft.SqlServer.Dts.Tasks.SendMailTask.SendMailTask", "Microsoft.SendMailTask" },
        { "Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.ExecutePackageTask", "Microsoft.ExecutePackageTask" },
        { "Microsoft.SqlServer.Dts.Tasks.ExpressionTask.ExpressionTask", "Microsoft.ExpressionTask" },
        { "Microsoft.SqlServer.Dts.Tasks.FileSystemTask.FileSystemTask", "Microsoft.FileSystemTask" },
        { "Microsoft.SqlServer.Dts.Tasks.FtpTask.FtpTask", "Microsoft.FtpTask" },
        { "Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask", "Microsoft.ScriptTask" },
        { "Microsoft.SqlServer.Dts.Pipeline.Wrapper.MainPipeClass", "Microsoft.Pipeline" },
        { "SSIS.Pipeline", "Microsoft.Pipeline" },
        { "Microsoft.SqlServer.Dts.Tasks.BulkInsertTask.BulkInsertTask", "Microsoft.BulkInsertTask" },
        { "Microsoft.SqlServer.Dts.Pipeline.DataReaderSourceAdapter", "Microsoft.DataReaderSourceAdapter" },
        { "Microsoft.SqlServer.Dts.Tasks.ExecuteProcess.ExecuteProcess", "Microsoft.ExecuteProcessTask" },
        { "Microsoft.SqlServer.Dts.Tasks.WebServiceTask.WebServiceTask", "Microsoft.WebServiceTask" },
        { "Microsoft.SqlServer.Dts.Tasks.XMLTask.XMLTask", "Microsoft.XMLTask" },
        { "Microsoft.SqlServer.Dts.Tasks.WmiDataReaderTask.WmiDataReaderTask", "Microsoft.WMIDataReaderTask" },
        { "Microsoft.SqlServer.Dts.Tasks.WmiEventWatcherTask.WmiEventWatcherTask", "Microsoft.WMIEventWatcherTask" },
        { "Microsoft.SqlServer.Dts.Tasks.TransferDatabaseTask.TransferDatabaseTask", "Microsoft.TransferDatabaseTask" },
        { "Microsoft.SqlServer.Dts.Tasks.TransferErrorMessagesTask.TransferErrorMessagesTask", "Microsoft.TransferErrorMessagesTask" },
        { "Microsoft.SqlServer.Dts.Tasks.TransferJobsTask.TransferJobsTask", "Microsoft.TransferJobsTask" },
        { "Microsoft.SqlServer.Dts.Tasks.TransferLoginsTask.TransferLoginsTask", "Microsoft.TransferLoginsTask" },
        { "Microsoft.SqlServer.Dts.Tasks.TransferStoredProceduresTask.TransferStoredProceduresTask", "Microsoft.TransferStoredProceduresTask" },
        { "Microsoft.SqlServer.Dts.Tasks.TransferSqlServerObjectsTask.TransferSqlServerObjectsTask", "Microsoft.TransferSqlServerObjectsTask" },
        // Database Maintenance Tasks
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceBackupTask", "Microsoft.DbMaintenanceBackupTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceCheckIntegrityTask", "Microsoft.DbMaintenanceCheckIntegrityTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceExecuteAgentJobTask", "Microsoft.DbMaintenanceExecuteAgentJobTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceHistoryCleanupTask", "Microsoft.DbMaintenanceHistoryCleanupTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceNotifyOperatorTask", "Microsoft.DbMaintenanceNotifyOperatorTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceRebuildIndexTask", "Microsoft.DbMaintenanceRebuildIndexTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceReorgIndexTask", "Microsoft.DbMaintenanceReorgIndexTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceShrinkTask", "Microsoft.DbMaintenanceShrinkTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceTSQLExecuteTask", "Microsoft.DbMaintenanceTSQLExecuteTask" },
        { "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceUpdateStatisticsTask", "Microsoft.DbMaintenanceUpdateStatisticsTask" },
    };

    /// <summary>
    /// Mapping from known GUID CreationNames to modern PipelineComponent IDs.
    /// </summary>
    internal static readonly Dictionary<string, string> KnownGuidComponentClassIds = new(StringComparer.OrdinalIgnoreCase)
    {
        { "{BCEFE59B-6819-47F7-A125-63753B33ABB7}", "Microsoft.OLEDBSource" },
        { "{150E6007-7C6A-4CC3-8FF3-FC73783A972E}", "Microsoft.RowCount" },
        { "{A4B1E1C8-17F3-46C8-AAD0-34F0C6FE42DE}", "Microsoft.ExcelSource" },
        { "{874F7595-FB5F-40FF-96AF-FBFF8250E3EF}", "Microsoft.RawSource" },
        { "{51DC0B24-7421-45C3-B4AB-9481A683D91D}", "Microsoft.RawFileSrc" },
        { "{FC90C8E8-5F25-4F98-8DCA-02C2ECC3BA00}", "Microsoft.XMLSource" },
        { "{5ACD952A-F16A-41D8-A681-713640837664}", "Microsoft.SSISODBCSrc" },
        { "{D291A406-2DBE-4E3D-B4CE-2FC3C8E9D67A}", "Microsoft.ADONETSource" },
        { "{E2568105-9550-4F71-A638-B7FE42E66923}", "Microsoft.CDCSource" },
        { "{079541F8-3B5C-4BB9-9F09-A3BCFE87F0A7}", "Microsoft.SharePointSource" },
        { "{165A526D-D5DE-47FF-96A6-F8274C19826B}", "Microsoft.OLEDBSource" },
        { "{5A0B62E8-D91D-49F5-94A5-7BE58DE508F0}", "Microsoft.OLEDBDestination" },
        { "{C5E47A29-265C-4F93-82CA-D8462EE23278}", "Microsoft.ExcelDestination" },
        { "{E2568105-9550-4F71-A638-B7FE42E66922}", "Microsoft.RawDestination" },
        { "{485E7329-8754-42B4-AA5B-29C5DA09CAD5}", "Microsoft.RawFileDest" },
        { "{9CF90BF0-5BCC-4C63-B91D-1F322DC12C26}", "Microsoft.DerivedColumn" },
        { "{4ADA7EAA-136C-4215-8098-D7A7C27FC0D1}", "Microsoft.OLEDBDestination" },
        { "{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}", "Microsoft.ADONETDestination" },
        { "{2C0A8BE5-1EDC-4353-A0EF-B778599C65A0}", "Microsoft.OLEDBSource" },
        { "{C3BF62C8-7C5C-4F85-83C3-E0B6F6BE267C}", "Microsoft.SQLServerDestination" },
        { "{3F48A3C3-0D56-4D2C-88A4-F1BB42DE39E4}", "Microsoft.DimensionProcessingDestination" },
        { "{5E2FDEF6-3CFE-4F07-9E5E-F9A2AC6D04E8}", "Microsoft.PartitionProcessingDestination" },
        { "{BEC2B0E7-7E65-4F9C-B997-BE56C4B67BD9}", "Microsoft.DataMiningModelTrainingDestination" },
        { "{2932025B-AB99-40F6-B5B8-783A73F80E24}", "Microsoft.DerivedColumn" },
        { "{167AF7E9-BA81-425F-B73D-E30C2DCC0F09}", "Microsoft.DataConvert" },
        { "{27648839-180F-45E6-838D-AFF53DF682D2}", "Microsoft.Lookup" },
        { "{07127A7C-164B-422A-AD1F-24BE39B4DB38}", "Microsoft.Sort" },
        { "{4D9F9B7C-84D9-4335-ADB0-2542A7E35422}", "Microsoft.UnionAll" },
        { "{A18A4D58-7C7A-4448-8B98-AE2CEFE81B4C}", "Microsoft.MergeJoin" },
        { "{BD06A22E-BC69-4AF7-A69B-C44C2EF684BB}", "Microsoft.Multicast" },
        { "{3AE878C6-0D6C-4F48-8128-40E00E9C1B7D}", "Microsoft.ConditionalSplit" },
        { "{D658C424-8CF0-441C-B3C4-955E183B7FBA}", "Microsoft.Aggregate" },
        { "{9ABE8DF3-0052-42DB-8B18-2089E1D1D1B7}", "Microsoft.RowCount" },
        { "{C9269E28-EBDE-4DED-91EB-0BF42842F9F4}", "Microsoft.CharacterMap" },
        { "{1ACA4459-ACE0-496F-814A-8611F9C27E23}", "Microsoft.CopyColumn" },
        { "{90C7770B-DE7C-435E-880E-E718C92C0573}", "Microsoft.Pivot" },
        { "{8E61C8F6-C91D-43B6-97EB-3423C06571CC}", "Microsoft.Unpivot" },
        { "{98F16A65-E02F-4B0F-87D4-C217EA074619}", "Microsoft.OLEDBCommand" },
        { "{BDD54891-2A95-4679-8C1A-2561CC1AB91A}", "Microsoft.ScriptComponent" },
        { "{A236DD44-4409-433E-A1CE-283DA18F4E0F}", "Microsoft.CacheTransform" },
        { "{5A0F715B-0D99-4F91-B355-FE49FF5DF8B1}", "Microsoft.FuzzyLookup" },
        { "{5056651F-F227-4978-94DF-53CDF9E8CCB6}", "Microsoft.FuzzyGrouping" },
        { "{1D0C76B0-2B68-4F59-A48F-B78D8A05D858}", "Microsoft.TermExtraction" },
        { "{E3DBFCD8-9D92-479C-B31A-46D2F7E1F78A}", "Microsoft.TermLookup" },
        { "{F8C7E8C2-3BBF-4796-8B73-2A0B6FA5E3B7}", "Microsoft.SlowlyChangingDimension" },
        { "{0DF73A0F-40D6-42CB-9F3D-C4E51D52D67E}", "Microsoft.Lineage" },
        { "{4F883D9F-C5EF-40CC-A67B-F71D57F5F3D5}", "Microsoft.RowSampling" },
        { "{18E9A11B-7393-45AC-B8E8-FC4B2C9BCEBD}", "Microsoft.PercentageSampling" },
        { "{58581B5A-3B47-46FE-BC63-34F64E17E5A4}", "Microsoft.CacheTransform" },
        { "{7FAD3DE2-FE55-4B51-BD0B-2A5460B1F3E1}", "Microsoft.ExportColumn" },
        { "{8F1C9C28-51A1-4F36-8B41-D17E8E2A2C32}", "Microsoft.ImportColumn" },
        { "{42C0E171-4E52-4F91-8B6D-5A39FB0F2F76}", "Microsoft.BalancedDataDistributor" },
        { "{E2697D8C-70DA-42B2-8208-A19CE3A9FE41}", "Microsoft.RowCount" },
        { "{5B201335-B360-485C-BB93-75C34E09B3D3}", "Microsoft.Aggregate" },
        { "{7F88F654-4E20-4D14-84F4-AF9C925D3087}", "Microsoft.ConditionalSplit" },
        { "{62B1106C-7DB8-4EC8-ADD6-4C664DFFC54A}", "Microsoft.DataConvert" },
        { "{49928E82-9C4E-49F0-AABE-3812B82707EC}", "Microsoft.DerivedColumn" },
        { "{671046B0-AA63-4C9F-90E4-C06E0B710CE3}", "Microsoft.Lookup" },
        { "{36E0E750-2510-4776-AA6E-17EAE84FD63E}", "Microsoft.Merge" },
        { "{14D43A4F-D7BD-489D-829E-6DE35750CFE4}", "Microsoft.MergeJoin" },
        { "{EC139FBC-694E-490B-8EA7-35690FB0F445}", "Microsoft.Multicast" },
        { "{93FFEC66-CBC8-4C7F-9C6A-CB1C17A7567D}", "Microsoft.OLEDBCommand" },
        { "{25BBB0C5-369B-4303-B3DF-D0DC741DEE58}", "Microsoft.SlowlyChangingDimension" },
        { "{5B1A3FF5-D366-4D75-AD1F-F19A36FCBEDB}", "Microsoft.Sort" },
        { "{B594E9A8-4351-4939-891C-CFE1AB93E925}", "Microsoft.UnionAll" },
        { "{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}", "Microsoft.FlatFileDestination" },
        { "{C457FD7E-CE98-4C4B-AEFE-F3AE0044F181}", "Microsoft.RecordsetDestination" },
        { "{8C084929-27D1-479F-9641-ABB7CDADF1AC}", "Microsoft.ExcelSource" },
        { "{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}", "Microsoft.FlatFileSource" },
        // Legacy ProgIDs (DTS.XYZ.3 / DTSAdapter.XYZ.3)
        { "DTSTransform.RowCount.3", "Microsoft.RowCount" },
        { "DTSTransform.RowCount", "Microsoft.RowCount" },
        { "DTSTransform.DerivedColumn.3", "Microsoft.DerivedColumn" },
        { "DTSTransform.DerivedColumn", "Microsoft.DerivedColumn" },
        { "DTSTransform.Lookup.3", "Microsoft.Lookup" },
        { "DTSTransform.Lookup", "Microsoft.Lookup" },
        { "DTSTransform.DataConversion.3", "Microsoft.DataConvert" },
        { "DTSTransform.DataConversion", "Microsoft.DataConvert" },
        { "DTSTransform.Sort.3", "Microsoft.Sort" },
        { "DTSTransform.Sort", "Microsoft.Sort" },
        { "DTSTransform.MergeJoin.3", "Microsoft.MergeJoin" },
        { "DTSTransform.MergeJoin", "Microsoft.MergeJoin" },
        { "DTSTransform.Merge.3", "Microsoft.Merge" },
        { "DTSTransform.Merge", "Microsoft.Merge" },
        { "DTSTransform.UnionAll.3", "Microsoft.UnionAll" },
        { "DTSTransform.UnionAll", "Microsoft.UnionAll" },
        { "DTSTransform.ConditionalSplit.3", "Microsoft.ConditionalSplit" },
        { "DTSTransform.ConditionalSplit", "Microsoft.ConditionalSplit" },
        { "DTSTransform.Multicast.3", "Microsoft.Multicast" },
        { "DTSTransform.Multicast", "Microsoft.Multicast" },
        { "DTSTransform.Aggregate.3", "Microsoft.Aggregate" },
        { "DTSTransform.Aggregate", "Microsoft.Aggregate" },
        { "DTSTransform.OLEDBCommand.3", "Microsoft.OLEDBCommand" },
        { "DTSTransform.OLEDBCommand", "Microsoft.OLEDBCommand" },
        { "DTSTransform.CopyColumn.3", "Microsoft.CopyColumn" },
        { "DTSTransform.CopyColumn", "Microsoft.CopyColumn" },
        { "DTSTransform.CharacterMap.3", "Microsoft.CharacterMap" },
        { "DTSTransform.CharacterMap", "Microsoft.CharacterMap" },
        { "DTSTransform.SCD.3", "Microsoft.SlowlyChangingDimension" },
        { "DTSTransform.SCD", "Microsoft.SlowlyChangingDimension" },
        { "DTSTransform.DataConvert.3", "Microsoft.DataConvert" },
        { "DTSTransform.DataConvert", "Microsoft.DataConvert" },
        { "DTS.ManagedComponentWrapper.3", "Microsoft.ScriptComponent" },
        { "DTS.ManagedComponentWrapper", "Microsoft.ScriptComponent" },
        { "DTSAdapter.OLEDBSource.3", "Microsoft.OLEDBSource" },
        { "DTSAdapter.OLEDBSource", "Microsoft.OLEDBSource" },
        { "DTSAdapter.OLEDBDestination.3", "Microsoft.OLEDBDestination" },
        { "DTSAdapter.OLEDBDestination", "Microsoft.OLEDBDestination" },
        { "DTSAdapter.FlatFileSource.3", "Microsoft.FlatFileSource" },
        { "DTSAdapter.FlatFileSource", "Microsoft.FlatFileSource" },
        { "DTSAdapter.FlatFileDestination.3", "Microsoft.FlatFileDestination" },
        { "DTSAdapter.FlatFileDestination", "Microsoft.FlatFileDestination" },
        { "DTSAdapter.ExcelSource.3", "Microsoft.ExcelSource" },
        { "DTSAdapter.ExcelSource", "Microsoft.ExcelSource" },
        { "DTSAdapter.ExcelDestination.3", "Microsoft.ExcelDestination" },
        { "DTSAdapter.ExcelDestination", "Microsoft.ExcelDestination" },
    };

    /// <summary>
    /// Well-known third-party vendor CreationName prefixes.
    /// Assembly-qualified names starting with these prefixes are classified as 3rd-party components.
    /// </summary>
    internal static readonly HashSet<string> ThirdPartyVendorPrefixes = new(StringComparer.OrdinalIgnoreCase)
    {
        "Attunity.",
        "attaborern.",
        "Qlik.",
        "CozyRoc.",
        "KingswaySoft.",
        "ZappySys.",
        "TaskFactory.",
        "PragmaticWorks.",
        "SentryOne.",
        "Devart.",
        "HillsideSoft.",
        "Informatica.",
        "Oh22.",
        "SAP.",
        "Oracle.",
    };

    /// <summary>
    /// Regex to extract the type name from an assembly-qualified .NET type string.
    /// E.g., "Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask, Microsoft.SqlServer.ExecuteSQLTask, Version=..."
    /// → group 1 = "Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask"
    /// </summary>
    internal static readonly Regex AssemblyQualifiedTypeRegex = new(
        @"^([^,]+),",
        RegexOptions.Compiled);

    /// <summary>
    /// Known container executable types (Sequence, For Loop, Foreach Loop, Package).
    /// </summary>
    internal static readonly HashSet<string> ContainerExecutableTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "STOCK:SEQUENCE",
        "STOCK:FOREACHLOOP",
        "STOCK:FORLOOP",
        "SSIS.Sequence.2",
        "SSIS.Sequence.3",
        "SSIS.ForLoop.2",
        "SSIS.ForLoop.3",
        "SSIS.ForEachLoop.2",
        "SSIS.ForEachLoop.3",
        "Microsoft.Package",
        "SSIS.Package.2",
        "SSIS.Package.3",
        "DTS.Package.1",
        "DTS.Package",
    };

    /// <summary>
    /// Mapping from ObjectData ContactInfo component names to modern PipelineComponent IDs.
    /// ContactInfo holds the component's human-readable name like "OLE DB Source;Microsoft Corporation;..."
    /// This provides a robust class ID resolution for legacy SSIS 2005-2012 packages.
    /// </summary>
    internal static readonly Dictionary<string, string> ContactInfoNameToModernId = new(StringComparer.OrdinalIgnoreCase)
    {
        { "OLE DB Source", "Microsoft.OLEDBSource" },
        { "OLE DB Destination", "Microsoft.OLEDBDestination" },
        { "Flat File Source", "Microsoft.FlatFileSource" },
        { "Flat File Destination", "Microsoft.FlatFileDestination" },
        { "Excel Source", "Microsoft.ExcelSource" },
        { "Excel Destination", "Microsoft.ExcelDestination" },
        { "Raw File Source", "Microsoft.RawFileSrc" },
        { "Raw File Destination", "Microsoft.RawFileDest" },
        { "XML Source", "Microsoft.XMLSource" },
        { "ODBC Source", "Microsoft.ODBCSource" },
        { "ODBC Destination", "Microsoft.ODBCDestination" },
        { "ADO NET Source", "Microsoft.ADONETSource" },
        { "ADO NET Destination", "Microsoft.ADONETDestination" },
        { "DataReader Destination", "Microsoft.DataReaderDestination" },
        { "SQL Server Destination", "Microsoft.SQLServerDestination" },
        { "Recordset Destination", "Microsoft.RecordsetDestination" },
        { "Sort", "Microsoft.Sort" },
        { "Lookup", "Microsoft.Lookup" },
        { "Merge Join", "Microsoft.MergeJoin" },
        { "Merge", "Microsoft.Merge" },
        { "Union All", "Microsoft.UnionAll" },
        { "Multicast", "Microsoft.Multicast" },
        { "Conditional Split", "Microsoft.ConditionalSplit" },
        { "Derived Column", "Microsoft.DerivedColumn" },
        { "Data Conversion", "Microsoft.DataConvert" },
        { "Copy Column", "Microsoft.CopyColumn" },
        { "Row Count", "Microsoft.RowCount" },
        { "Aggregate", "Microsoft.Aggregate" },
        { "OLE DB Command", "Microsoft.OLEDBCommand" },
        { "Cache Transform", "Microsoft.CacheTransform" },
        { "Character Map", "Microsoft.CharacterMap" },
        { "Pivot", "Microsoft.Pivot" },
        { "Unpivot", "Microsoft.Unpivot" },
        { "Fuzzy Lookup", "Microsoft.FuzzyLookup" },
        { "Fuzzy Grouping", "Microsoft.FuzzyGrouping" },
        { "Term Extraction", "Microsoft.TermExtraction" },
        { "Term Lookup", "Microsoft.TermLookup" },
        { "Percentage Sampling", "Microsoft.PercentageSampling" },
        { "Row Sampling", "Microsoft.RowSampling" },
        { "Audit", "Microsoft.Lineage" },
        { "Import Column", "Microsoft.ImportColumn" },
        { "Export Column", "Microsoft.ExportColumn" },
        { "Slowly Changing Dimension", "Microsoft.SlowlyChangingDimension" },
        { "Dimension Processing", "Microsoft.DimensionProcessingDestination" },
        { "Partition Processing", "Microsoft.PartitionProcessingDestination" },
        { "Data Mining Model Training", "Microsoft.DataMiningModelTrainingDestination" },
        { "Balanced Data Distributor", "Microsoft.BalancedDataDistributor" },
    };

    /// <summary>
    /// Detects if a CreationName matches a well-known third-party vendor.
    /// </summary>
    internal static string? DetectThirdPartyVendor(string? componentTypeOrClassId)
    {
        // An absent or empty CreationName can name no vendor, so the method stops here before
        // scanning the prefix set. The string.IsNullOrEmpty check also lets the compiler treat the
        // parameter as non-null for the Contains call below.
        if (string.IsNullOrEmpty(componentTypeOrClassId))
        {
            // Null here means "no known vendor", the same answer as a non-empty string that holds
            // none of the prefixes. Callers therefore cannot tell an empty input apart from an
            // unknown one by this result alone.
            return null;
        }

        // The scan stops at the first prefix that matches. HashSet enumeration order is not
        // defined, so if one string held two listed prefixes, the vendor reported would be
        // whichever one the set happens to yield first. The cost grows linearly with the number of
        // prefixes.
        foreach (var prefix in ThirdPartyVendorPrefixes)
        {
            // Contains matches the prefix anywhere in the string, not only at its start. A prefix
            // that appears only after the comma of an assembly-qualified name, in the assembly
            // part, is still detected. Each prefix ends in a dot, so a bare vendor word with no
            // following dot does not match. With OrdinalIgnoreCase, the casing of the input is
            // ignored.
            if (componentTypeOrClassId.Contains(prefix, StringComparison.OrdinalIgnoreCase))
            {
                // The result is the vendor word without its trailing dot, for example "Vendor."
                // becomes "Vendor". The casing comes from the set entry, not from the input, so
                // the caller always gets the same spelling for a vendor whatever case the package
                // used.
                return prefix.TrimEnd('.');
            }
        }

        // No prefix occurred anywhere in the string. A third-party component whose vendor is not
        // in ThirdPartyVendorPrefixes also ends here, so null does not prove the component is
        // built-in.
        return null;
    }

    /// <summary>
    /// Extracts the ContactInfo name from an ObjectData element's contactInfo attribute
    /// and maps it to a modern PipelineComponent ID.
    /// ContactInfo is in the format "ComponentName;Company;Version;Culture;Type".
    /// </summary>
    internal static string? ResolveFromContactInfo(XElement element)
    {
        // XName matching is case-sensitive, so only an attribute spelled exactly "contactInfo" is
        // read. When the attribute is absent, the null-conditional operator yields null instead of
        // throwing.
        var contactInfo = element.Attribute("contactInfo")?.Value;
        // A missing attribute and an empty value are both treated as "cannot resolve from
        // ContactInfo". In either case the method returns null without splitting anything.
        if (string.IsNullOrEmpty(contactInfo))
        {
            // Returning null lets the caller fall back to another way of resolving the class ID,
            // such as the GUID or ProgID tables.
            return null;
        }

        // ContactInfo format: "Name;Company;Version;Culture;Type"
        // Extract just the Name part (first semicolon-delimited field)
        var name = contactInfo.Split(';')[0].Trim();
        // Split(';') always yields at least one element, so index 0 exists even when the value has
        // no semicolon; the whole value then serves as the name. After Trim, a value such as "
        // ;Company;1" leaves an empty name, which is rejected here rather than looked up.
        if (string.IsNullOrEmpty(name))
        {
            // A blank first field cannot match any display name, because every key in
            // ContactInfoNameToModernId is non-empty.
            return null;
        }

        // The lookup needs the whole name to match a key, ignoring case only. For example, "Merge
        // Join;Company;1;neutral;x" gives the name "Merge Join", which maps to Microsoft.MergeJoin
        // and not to the Merge entry. Likewise "ole db source;..." resolves to
        // Microsoft.OLEDBSource. A display name that is not listed, including a misspelled one,
        // yields null.
        return ContactInfoNameToModernId.TryGetValue(name, out var modernId) ? modernId : null;
    }

    /// <summary>
    /// Converts an assembly-qualified type to a simple type if it's a known mapping.
    /// Returns the simple type or null.
    /// </summary>
    internal static string? ConvertAssemblyQualifiedToSimpleType(string assemblyQualifiedType)
    {
        // The regex is compiled once and shared by every call. Regex.Match throws
        // ArgumentNullException on a null argument, so callers must pass a string even though the
        // method returns null for other failures.
        var match = AssemblyQualifiedTypeRegex.Match(assemblyQualifiedType);
        // The pattern needs at least one non-comma character before a comma. A plain name with no
        // comma, or a string that starts with a comma, fails the match. The method then returns
        // null without consulting AssemblyQualifiedTypeToSimpleType.
        if (!match.Success)
        {
            // Null tells the caller either that the string was not assembly-qualified or, through
            // the lookup below, that the type is not mapped.
            return null;
        }

        // Group 1 is everything before the first comma. Trim removes any spaces left around it, so
        // "Microsoft.SqlServer.Dts.Tasks.FtpTask.FtpTask , SomeAssembly" still yields the exact
        // key "Microsoft.SqlServer.Dts.Tasks.FtpTask.FtpTask". The version, culture and public key
        // parts after the comma are ignored, so any assembly version maps the same way.
        var typeName = match.Groups[1].Value.Trim();
        // The lookup ignores case. For example,
        // "Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask, SomeAssembly, Version=1" gives the
        // type name "Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask", which maps to
        // Microsoft.ScriptTask. A well-formed type name that is not listed, such as an
        // unrecognized component, returns null.
        return AssemblyQualifiedTypeToSimpleType.TryGetValue(typeName, out var simpleType) ? simpleType : null;
    }
}
