/*
 * Immutable record of optional string-layout constraints; every parameter defaults to null, so a
 * caller can set only the constraints it needs.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedStringLayout(
    int? MinLength = null,
    IEnumerable<string>? Prefixes = null,
    IEnumerable<string>? Suffixes = null,
    IEnumerable<TestbedRequiredLiteral>? RequiredLiterals = null,
    IEnumerable<TestbedStringSegment>? Segments = null,
    IEnumerable<TestbedMiddleValue>? MiddleValues = null
);
