/*
 * Three lookup roles; None is zero, so an unset value reads as None.
 */
namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

public enum ColumnCatalogLookupRole
{
    None,
    Replaced,
    OrdinalPosition
}
