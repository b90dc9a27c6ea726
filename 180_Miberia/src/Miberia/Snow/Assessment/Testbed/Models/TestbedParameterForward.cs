namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// A procedure a parameter flows into as an argument, the parameter it binds to, and
/// whether the target was resolved.
/// </summary>
public sealed record TestbedParameterForward(string Procedure, string Parameter, bool Resolved);
