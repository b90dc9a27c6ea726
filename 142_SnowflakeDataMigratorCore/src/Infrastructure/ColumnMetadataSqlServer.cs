/*
 * Extends the shared column description with SQL Server identity, index and key-order details and
 * the CLR type that values map to.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure;

public class ColumnMetadataSqlServer : ColumnMetadata
{
    public bool IsIdentity { get; }
    public bool IsUniqueIndex { get; }
    public bool IsClusterIndex { get; }
    public Type ClrType { get; }
    public int OrdinalPosition { get; }
    public int? KeyOrdinalPosition { get; }

    public ColumnMetadataSqlServer(string name, Type clrType, string sourceType, bool isNullable, bool isPrimaryKey,
        bool isIdentity, bool isUniqueIndex, bool isClusterIndex, int ordinalPosition,
        int? keyOrdinalPosition = null) : base(name, sourceType, isNullable, isPrimaryKey)
    {
        IsIdentity = isIdentity;
        IsUniqueIndex = isUniqueIndex;
        IsClusterIndex = isClusterIndex;
        OrdinalPosition = ordinalPosition;
        KeyOrdinalPosition = keyOrdinalPosition;
        // Checked after the other assignments, but a null CLR type still aborts construction with
        // ArgumentNullException.
        ClrType = clrType ?? throw new ArgumentNullException(nameof(clrType));
    }

    /// <summary>
    /// True when any of the four flags is set. For example, a column that is only an identity
    /// returns true, and a column with all four false returns false.
    /// </summary>
    public bool IsDeterministicSortColumn()
    {
        return this.IsPrimaryKey || this.IsClusterIndex || this.IsIdentity || this.IsUniqueIndex;
    }
}
