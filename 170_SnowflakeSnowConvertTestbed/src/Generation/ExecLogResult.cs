using Snowflake.SnowConvert.Testbed.Emit;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;


/// <summary>The classified SQL body: every parsed <see cref="ExecStatement"/>,
/// the EXEC callees we could not resolve to a source .sql, and — per procedure —
/// which CASE branches and IF/WHILE conditions actually ran (the coverage record
/// consumed by the measured assertion).</summary>
internal sealed record ExecLogResult(
    IReadOnlyList<ExecStatement> Statements,
    IReadOnlyList<string> Unresolved,
    IReadOnlyList<ProcedureCoverage> Coverage);
