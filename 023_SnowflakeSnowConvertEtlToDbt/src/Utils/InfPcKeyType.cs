/*
 * Reads key-type text by case-insensitive substring match, so a value containing both markers can
 * pass both checks; a foreign-key reference is returned only when the referenced table and field
 * are also non-empty.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class InfPcKeyType
{
    public const string PrimaryMarker = "PRIMARY";
    public const string ForeignMarker = "FOREIGN";

    public static bool IsPrimary(string keyType) =>
        !string.IsNullOrEmpty(keyType) && keyType.Contains(PrimaryMarker, StringComparison.OrdinalIgnoreCase);

    public static bool TryGetForeignKeyReference(Column column, out string referencedTable, out string referencedField)
    {
        if (string.IsNullOrEmpty(column.KeyType)
            || !column.KeyType.Contains(ForeignMarker, StringComparison.OrdinalIgnoreCase)
            || string.IsNullOrEmpty(column.ReferencedTable)
            || string.IsNullOrEmpty(column.ReferencedField))
        {
            // Any failed check leaves both out values as empty strings rather than null.
            referencedTable = string.Empty;
            referencedField = string.Empty;
            return false;
        }

        referencedTable = column.ReferencedTable;
        referencedField = column.ReferencedField;
        return true;
    }
}
