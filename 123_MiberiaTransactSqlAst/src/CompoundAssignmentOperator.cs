/*
 * Compound assignment operators with explicit, non-contiguous values; zero is unnamed, so
 * default(CompoundAssignmentOperator) matches no member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum CompoundAssignmentOperator {
        AddAssignment = 78,
        Assignment = 10,
        BitwiseAndAssignment = 80,
        BitwiseExclusiveOrAssignment = 82,
        BitwiseOrAssignment = 84,
        DivideAssignment = 85,
        ModulusAssignment = 87,
        MultiplyAssignment = 88,
        SubtractAssignment = 91,
    }
}
