using System.Collections.Generic;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Runtime;

/// <summary>
/// One runtime's statements, divided for a single unit's report: those attributed to the
/// unit itself, those reached through a call and reported under a callee instead, and a
/// count of rows placed in neither.
/// </summary>
public sealed record AttributedStatements(
    IReadOnlyList<CoverageStatement> Own,
    IReadOnlyList<CalleeStatement> Excluded,
    int Unplaced);

/// <summary>
/// A statement reached through a call, together with the callee it is attributed to.
/// </summary>
public sealed record CalleeStatement(CoverageStatement Statement, string Callee);
