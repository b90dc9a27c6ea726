namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Names of the T-SQL partition-related catalog views.
/// </summary>
public static class TSqlPartitionCatalogNames
{
    /// <summary>Schema the named catalog objects live in.</summary>
    public const string SourceSchemaName = "sys";

    /// <summary>sys.partition_functions view name.</summary>
    public const string PartitionFunctionsViewName = "partition_functions";

    /// <summary>sys.partition_schemes view name.</summary>
    public const string PartitionSchemesViewName = "partition_schemes";

    /// <summary>sys.data_spaces view name.</summary>
    public const string DataSpacesViewName = "data_spaces";

    /// <summary>sys.destination_data_spaces view name.</summary>
    public const string DestinationDataSpacesViewName = "destination_data_spaces";

    /// <summary>sys.column_store_dictionaries view name.</summary>
    public const string ColumnStoreDictionariesViewName = "column_store_dictionaries";
}
