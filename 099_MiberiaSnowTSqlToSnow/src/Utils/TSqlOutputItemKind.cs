/*
 * Declares a three-member enum whose default value, zero, is InsertedColumn.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlOutputItemKind
{
    InsertedColumn,
    Literal,
    DeletedColumn
}
