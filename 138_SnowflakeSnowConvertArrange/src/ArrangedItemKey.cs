/*
 * Identifies an arranged object by name, database, schema, type and destination folder. All five
 * are compared case-insensitively, so the key can serve in dictionaries or sets.
 */
namespace Snowflake.SnowConvert.Arrange;

public sealed class ArrangedItemKey(
    string objectName,
    string objectDatabase,
    string objectSchema,
    string objectType,
    string destinationFolder) : IEquatable<ArrangedItemKey>
{
    private readonly string objectName = objectName;
    private readonly string objectDatabase = objectDatabase;
    private readonly string objectSchema = objectSchema;
    private readonly string objectType = objectType;
    private readonly string destinationFolder = destinationFolder;

    /// <summary>
    /// Every field must match under ordinal ignore-case comparison; for example, keys that differ
    /// only as "Dbo" versus "dbo" are equal.
    /// </summary>
    public bool Equals(ArrangedItemKey other)
    {
        return other is not null &&
            objectName.Equals(other.objectName, StringComparison.OrdinalIgnoreCase) &&
            objectDatabase.Equals(other.objectDatabase, StringComparison.OrdinalIgnoreCase) &&
            objectType.Equals(other.objectType, StringComparison.OrdinalIgnoreCase) &&
            objectSchema.Equals(other.objectSchema, StringComparison.OrdinalIgnoreCase) &&
            destinationFolder.Equals(other.destinationFolder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Delegates to the typed overload; null or any object that is not a key compares unequal.
    /// </summary>
    public override bool Equals(object obj) => obj is ArrangedItemKey other && Equals(other);

    /// <summary>
    /// Each part is hashed with the same ignore-case comparer Equals uses, so equal keys always
    /// hash equally; HashCode.Combine is randomized per process, so hashes should not be persisted.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(
        StringComparer.OrdinalIgnoreCase.GetHashCode(objectName),
        StringComparer.OrdinalIgnoreCase.GetHashCode(objectDatabase),
        StringComparer.OrdinalIgnoreCase.GetHashCode(objectSchema),
        StringComparer.OrdinalIgnoreCase.GetHashCode(objectType),
        StringComparer.OrdinalIgnoreCase.GetHashCode(destinationFolder));
}
