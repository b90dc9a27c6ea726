namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
///     One parsed <c>worklet_value_pair_assignment</c> child of
///     <c>PROGRAM_PARAMETERS/WORKLET_VALUE_PAIRS</c>. Pure data carrier.
/// </summary>
/// <param name="TargetName">
///     The child-worklet's declared parameter name this pair assigns.
/// </param>
/// <param name="SourceValue">
///     The assignment's source value: either a <c>$$OuterParam</c> reference
///     to an outer workflow parameter or a plain string literal.
/// </param>
public sealed record InfPcWorkletValuePairAssignment(string TargetName, string SourceValue);
