/*
 * Holds the DB2 function names DEC and DECIMAL as shared constants.
 */
namespace Miberia.Snow.Db2ToSnow;

public static class Db2FunctionNames
{
    public const string Dec = "DEC";
    public const string Decimal = "DECIMAL";
}
