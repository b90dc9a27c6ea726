/*
 * Three disclosure kinds; None is zero, the value of an unset field.
 */
namespace Miberia.Snow.TSqlToSnow.Procedure;

public enum TSqlNvarcharSplitDisclosure
{
    None,
    Runtime,
    StaticLiteral
}
