/*
 * Dictionary key for an arranged object, made from its name, database, schema, type and
 * destination folder. Equals and GetHashCode both ignore case, so two keys that differ only in
 * case count as the same. For example, "dbo.Orders" and "DBO.orders" in the same folder are one
 * key.
 */
using System;

namespace Miberia.Snow.Arrange;

public class ArrangedItemKey(string objectName, string objectDatabase, string objectSchema, string objectType, string destinationFolder)
{
    private string ObjectName { get; } = objectName;
    private string ObjectDatabase { get; } = objectDatabase;
    private string ObjectSchema { get; } = objectSchema;
    private string ObjectType { get; } = objectType;
    private string DestinationFolder { get; } = destinationFolder;

    public override bool Equals(object obj)
    {
        var key = obj as ArrangedItemKey;

        return key is not null && ObjectName.Equals(key.ObjectName, StringComparison.OrdinalIgnoreCase) &&
               ObjectDatabase.Equals(key.ObjectDatabase, StringComparison.OrdinalIgnoreCase) &&
               ObjectType.Equals(key.ObjectType, StringComparison.OrdinalIgnoreCase) &&
               ObjectSchema.Equals(key.ObjectSchema, StringComparison.OrdinalIgnoreCase) &&
               DestinationFolder.Equals(key.DestinationFolder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Each part is hashed with the same case-insensitive comparer that Equals uses. This keeps
    /// equal keys on equal hashes, which dictionaries need.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(
            StringComparer.OrdinalIgnoreCase.GetHashCode(ObjectName),
            StringComparer.OrdinalIgnoreCase.GetHashCode(ObjectDatabase),
            StringComparer.OrdinalIgnoreCase.GetHashCode(ObjectSchema),
            StringComparer.OrdinalIgnoreCase.GetHashCode(ObjectType),
            StringComparer.OrdinalIgnoreCase.GetHashCode(DestinationFolder));
}
