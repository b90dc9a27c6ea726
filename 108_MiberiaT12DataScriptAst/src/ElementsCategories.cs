/*
 * Holds five category name constants, two of which, FAST_LOAD and MULTI_LOAD, have mixed case and
 * a space.
 */
namespace Miberia.T12Data.Script.Ast
{
    public static class ElementsCategories
    {
        public const string BTEQ = "BTEQ";
        public const string FAST_LOAD = "Fast Load";
        public const string MULTI_LOAD = "Multi Load";
        public const string TPT = "TPT";
        public const string TPUMP = "TPUMP";
    }
}
