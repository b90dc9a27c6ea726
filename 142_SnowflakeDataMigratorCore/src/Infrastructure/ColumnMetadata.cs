/*
 * Holds an immutable description of one source column: its name, source type, nullability and
 * primary key flag. The constructor throws ArgumentNullException for a null, empty or whitespace
 * name or type.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure;

public class ColumnMetadata
{
    public string Name { get; }
    public string SourceType { get; }
    public bool IsNullable { get; }
    public bool IsPrimaryKey { get; }

    public ColumnMetadata(string name, string sourceType, bool isNullable, bool isPrimaryKey)
    {
        if (string.IsNullOrWhiteSpace(name)) throw new ArgumentNullException(nameof(name));
        if (string.IsNullOrWhiteSpace(sourceType)) throw new ArgumentNullException(nameof(sourceType));

        Name = name;
        SourceType = sourceType;
        IsNullable = isNullable;
        IsPrimaryKey = isPrimaryKey;
    }

    /// <summary>
    /// For example, a column Id of type int that is a non-null key prints as "Id | Type: int,
    /// Nullable: False, PK: True".
    /// </summary>
    public override string ToString() => $"{Name} | Type: {SourceType}, Nullable: {IsNullable}, PK: {IsPrimaryKey}";
}
