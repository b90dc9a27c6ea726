namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// A formal parameter of one stored procedure that is forwarded to another
/// procedure, either by name or positional index.
/// </summary>
public sealed record ForwardedParameterRef(
    string TargetProcedure,
    string ParameterName,
    int? PositionalIndex,
    string SourceName);
