namespace Miberia.Snow.RSToSnow;

using Miberia.AnsiSql.AST;

/// <summary>
/// Captures DDL metadata needed for CREATE EXTERNAL TABLE (Parquet format, location, volume, partitions).
/// </summary>
public class ExternalTableMetadata
{
    /// <summary>
    /// Whether the source uses PARQUET format.
    /// </summary>
    public bool IsParquet { get; set; }

    /// <summary>
    /// The original Redshift FILE_FORMAT identifier.
    /// </summary>
    public string? FileFormat { get; set; }

    /// <summary>
    /// The S3 base location path extracted from the LOCATION clause (e.g., "s3://bucket/base_path/").
    /// </summary>
    public string? BaseLocation { get; set; }

    /// <summary>
    /// The Snowflake external volume name.
    /// </summary>
    public string? VolumeName { get; set; }

    /// <summary>
    /// Whether the external table has partition columns.
    /// </summary>
    public bool HasPartitions { get; set; }

    /// <summary>
    /// Partition column definitions.
    /// </summary>
    public SqlTableElementList? PartitionColumns { get; set; }
}
