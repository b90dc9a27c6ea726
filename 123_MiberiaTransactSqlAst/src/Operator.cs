/*
 * Gives operators fixed numeric codes; the compound-assignment and bitwise members fill the
 * consecutive block 78 to 91.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum Operator
    {
        AddAssignment = 78,
        BitwiseAnd = 79,
        BitwiseAndAssignment = 80,
        BitwiseExclusiveOr = 81,
        BitwiseExclusiveOrAssignment = 82,
        BitwiseOr = 83,
        BitwiseOrAssignment = 84,
        DivideAssignment = 85,
        Modulus = 86,
        ModulusAssignment = 87,
        MultiplyAssignment = 88,
        NotGreaterThan = 89,
        NotLessThan = 90,
        SubtractAssignment = 91,

        /// <summary>
        /// LAST is 92, one above SubtractAssignment at 91, the largest other value.
        /// </summary>
        LAST = 92,
        /// <summary>
        /// These members sit out of numeric order, which is harmless because every value is
        /// explicit.
        /// </summary>
        Assignment = 10,
        Dot = 3,
        DoubleDot = 5,
        Is = 25,
        NotSymbol = 68,
        ScopeResolution = 4
    }
}
