/*
 * Converts the two BranchArm values to and from lowercase text tokens, and renders a predicate for
 * an arm by wrapping it in NOT for the negating arm.
 */
namespace Snowflake.SnowConvert.Testbed.Emit
{
    internal static class BranchArmText
    {
        internal const string Satisfying = "satisfying";
        internal const string Negating = "negating";

        internal static string ToToken(BranchArm arm)
        {
            return arm switch
            {
                BranchArm.Satisfying => Satisfying,
                BranchArm.Negating => Negating,
                _ => throw new ArgumentOutOfRangeException(nameof(arm))
            };
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Negating" yields null rather than an arm.
        /// </summary>
        internal static BranchArm? TryParse(string token)
        {
            return token switch
            {
                Satisfying => BranchArm.Satisfying,
                Negating => BranchArm.Negating,
                _ => null
            };
        }

        internal static string Render(BranchArm arm, string predicate)
        {
            // The parentheses keep precedence: "a = 1 OR b = 2" becomes "NOT (a = 1 OR b = 2)".
            return arm == BranchArm.Negating ? $"NOT ({predicate})" : predicate;
        }
    }
}
