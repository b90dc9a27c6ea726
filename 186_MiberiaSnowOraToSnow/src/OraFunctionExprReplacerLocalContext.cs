/*
 * Holds one integer position used while replacing function expressions.
 */
namespace Miberia.Snow.OraToSnow
{
    public struct OraFunctionExprReplacerLocalContext
    {
        public int Position { get; set; }
    }
}
