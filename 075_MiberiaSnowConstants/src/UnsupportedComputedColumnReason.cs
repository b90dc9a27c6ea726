/*
 * Lists reasons numbered from 0 in order, so NonDeterministicFunction is 0;
 * UnsupportedCheckConstraintReason starts with UserDefinedFunction instead.
 */
namespace Miberia.Snow.Constants;

public enum UnsupportedComputedColumnReason
{
    NonDeterministicFunction ,
    UserDefinedFunction ,
    UnsupportedExpression,
    UdfHelperFunction,
    Subquery
}
