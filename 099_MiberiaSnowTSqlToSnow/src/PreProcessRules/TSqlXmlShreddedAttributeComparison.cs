/*
 * Three comparison kinds; None is zero, the value of an unset field.
 */
namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

public enum TSqlXmlShreddedAttributeComparison
{
    None,
    Character,
    Number
}
