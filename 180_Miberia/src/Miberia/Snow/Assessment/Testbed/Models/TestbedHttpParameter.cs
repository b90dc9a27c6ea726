using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>One substituted request-body variable. A single value is a parameter with no range.</summary>
public sealed record TestbedHttpParameter(string Variable, TestbedHttpParameterRange? Range, IReadOnlyList<TestbedHttpIssue> Issues);

/// <summary>A range of integer test values.</summary>
public sealed record TestbedHttpParameterRange(TestbedHttpParameterBound Low, TestbedHttpParameterBound High, int Step);

/// <summary>One end of a test-key range.</summary>
public sealed record TestbedHttpParameterBound(string? Variable, string? Statement, string? Table, string? Column, string? FilterColumn, TestbedHttpBoundFilter? FilterValueKind, int Offset, long? Value);
