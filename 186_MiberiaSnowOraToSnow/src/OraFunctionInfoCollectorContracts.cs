/*
 * Contract key strings; each value equals its own constant name.
 */
namespace Miberia.Snow.OraToSnow;

public static class OraFunctionInfoCollectorContracts
{
    public const string PlProcedureContract = "PlProcedureContract";
    public const string CommonFunctionContract = "CommonFunctionContract";
}
