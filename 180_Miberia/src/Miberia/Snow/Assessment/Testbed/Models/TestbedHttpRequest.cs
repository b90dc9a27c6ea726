/*
 * Immutable record holding one HTTP request: method, URL parts, parameters, optional auth,
 * response and combined-file targets with their encodings, and issues.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedHttpRequest(
    string? PackagePath,
    string? Task,
    string? Method,
    string? UrlExpression,
    string? UrlTemplate,
    string? BaseUrlVariable,
    string? BaseUrlParameter,
    string? BaseUrl,
    IReadOnlyList<TestbedHttpParameter>? Parameters,
    TestbedHttpAuth? Auth = null,
    string? ResponseFile = null,
    TestbedHttpEncoding? ResponseFileEncoding = null,
    string? CombinedInto = null,
    TestbedHttpEncoding? CombinedEncoding = null,
    IReadOnlyList<TestbedHttpIssue>? Issues = null)
{
    /// <summary>
    /// Init-only, so it is set in an object initializer rather than the constructor, and
    /// Deconstruct leaves it out.
    /// </summary>
    public TestbedHttpSink? Sink { get; init; }
}
