/*
 * Four object kinds; None is zero, the value of an unset field.
 */
namespace Miberia.Snow.TSqlToSnow.SystemTables;

public enum DefinitionCatalogObjectKind
{
    None,
    View,
    Procedure,
    Function
}
