/*
 * Carries one flag: whether an operation's right operand is a date.
 */
namespace Miberia.Snow.TSqlToSnow;

public struct OperationInfo
{
    public bool RightIsDate;
}
