/*
 * Declares ten short upper-case constants without a leading dot, in runs of a long spelling
 * followed by shorter ones, such as MLOAD, MLD and ML.
 */
namespace Miberia.T12Data.Script.Ast
{
    public static class TdsFileExtensions
    {
        public const string BTEQ = "BTEQ";
        public const string BTQ = "BTQ";
        public const string FLOAD = "FLOAD";
        public const string FL = "FL";
        public const string MLOAD = "MLOAD";
        public const string MLD = "MLD";
        public const string ML = "ML";
        public const string TPT = "TPT";
        public const string TPUMP = "TPUMP";
        public const string TP = "TP";
    }
}
