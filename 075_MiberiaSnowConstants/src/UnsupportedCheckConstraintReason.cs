namespace Miberia.Snow.Constants;

/// <summary>
/// Reasons a check constraint cannot be converted.
/// </summary>
public enum UnsupportedCheckConstraintReason
{
    UserDefinedFunction,
    NonDeterministicFunction,
    // Any other expression a check constraint cannot keep (187 SqlCheckConstraintFunctionPreprocess; its label
    // is the generic one of CheckConstraintUnsupportedExpressionHelper.MapReasonToLabel).
    UnsupportedExpression
}
