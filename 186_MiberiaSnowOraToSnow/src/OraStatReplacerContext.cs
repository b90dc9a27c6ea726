/*
 * Value-type context holding one settable flag, LoweredDbmsSqlPipeline, defaulting to false.
 */
namespace Miberia.Snow.OraToSnow
{
    public struct OraStatReplacerContext
    {
        public bool LoweredDbmsSqlPipeline { get; set; }
    }
}
