/*
 * Declares a three-member enum whose default value, zero, is Text.
 */
namespace Miberia.Snow.TSqlToSnow.XML;

public enum TSqlForXmlExplicitAttributeKind
{
    Text,
    Base64Binary,
    Integer
}
