namespace Miberia.Snow.Constants;

/// <summary>
/// Reasons a check constraint cannot be converted.
/// </summary>
public enum UnsupportedCheckConstraintReason
{
    UserDefinedFunction,
    NonDeterministicFunction
}
