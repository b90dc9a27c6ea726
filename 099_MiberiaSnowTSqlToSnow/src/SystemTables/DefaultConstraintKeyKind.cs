/*
 * No None member: an unset value reads as DefaultObjectId, the zero member.
 */
namespace Miberia.Snow.TSqlToSnow.SystemTables;

public enum DefaultConstraintKeyKind
{
    DefaultObjectId,
    ParentObjectId,
    ParentColumnId
}
