/*
 * Four selections valued 0 to 3; an unset value reads Attributes.
 */
namespace Miberia.Snow.TSqlToSnow.Utilities;

public enum TSqlXmlNamespaceSelection
{
    Attributes,
    Elements,
    ElementTexts,
    FirstElement
}
