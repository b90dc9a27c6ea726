namespace Snowflake.SnowConvert.EtlToDbt.Models.Columns;

/// <summary>
/// Column metadata shared by conversion and expression columns. Precision and Scale default to
/// zero, while the Declared variants stay null unless the source declared them.
/// </summary>
public class Column
{
    public string Name { get; set; } = string.Empty;

    public string DataType { get; set; } = string.Empty;

    public int Precision { get; set; }

    public int Scale { get; set; }

    public int? DeclaredPrecision { get; set; }

    public int? DeclaredScale { get; set; }

    public string TableColumnReference { get; set; }

    public string DefaultValue { get; set; }

    /// <summary>
    /// Together with IsNullable this drives IsNotNullWithoutTableDefault: a non-nullable column
    /// with no table default must get a value from the writer.
    /// </summary>
    public bool HasTableDefault { get; set; }

    /// <summary>
    /// True when the column is not nullable and has no table-side default.
    /// </summary>
    public bool IsNotNullWithoutTableDefault => !IsNullable && !HasTableDefault;

    /// <summary>
    /// Defaults to nullable, so columns with no metadata never count as not-null.
    /// </summary>
    public bool IsNullable { get; set; } = true;

    public bool IsPrimaryKey { get; set; }

    public string KeyType { get; set; }

    public string ReferencedTable { get; set; }

    public string ReferencedField { get; set; }

    /// <summary>
    /// Original or option-side <c>DataType</c> value from external DDL metadata
    /// (e.g. <c>DECIMAL(8,0)</c>).
    /// </summary>
    public string ExternalMetadataDataType { get; set; }

    /// <summary>
    /// External metadata fields stay null when no DDL source supplied them.
    /// </summary>
    public int? ExternalMetadataPrecision { get; set; }

    /// <summary>
    /// Option-side column length from external metadata.
    /// </summary>
    public int? ExternalMetadataLength { get; set; }

    public int? ExternalMetadataScale { get; set; }

    /// <summary>
    /// Records the DDL source that supplied the external type metadata, shaped as
    /// <c>"&lt;Table&gt;.&lt;Column&gt;"</c> (e.g. <c>"Sample_Table.SAMPLE_ID"</c>).
    /// </summary>
    public string QualifiedColumnId { get; set; }
}
