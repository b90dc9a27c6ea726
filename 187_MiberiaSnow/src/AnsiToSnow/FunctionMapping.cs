/*
 * Pairs a target function name with an optional issue to report alongside it.
 */
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

public readonly record struct FunctionMapping(string targetFunction, IssueName? targetIssue = null);
