/*
 * Maps one field to one column; either may be null.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedHttpSinkField(string? Field, string? Column)
{
    public string? ClrType { get; init; }

    public TestbedHttpClrIssue? ClrIssue { get; init; }
}
