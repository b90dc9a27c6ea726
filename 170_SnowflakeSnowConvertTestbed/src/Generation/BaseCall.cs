using Snowflake.SnowConvert.Testbed.Emit;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;


/// <summary>The callee's classified <i>base</i> call shape: the value <see cref="ExecArg"/>s a
/// no-explicit-overload EXEC stamps into the callee's leading slots — directly (no BETWEEN
/// filter), and wrapped in the callee's real <c>GetData</c>/<c>GetDataFrom</c> table-dispatch
/// wrap when the callee dispatches its filters by unique axis — plus each BETWEEN filter's own
/// leading bounds call (verbatim: <c>caller = FALSE</c> is the callee's no-filter
/// <b>applicability probe</b> — the per-filter sibling of <see cref="Slots"/>).
/// Distinct calls that differ only in a variable's <i>name</i>
/// collapse to ONE argument, so instantiating an overload gives all of them that shared value;
/// and distinct same-axis BETWEEN filters carry distinct <see cref="PairCalls"/>, so equality
/// alone must not pick a winner.</summary>
internal sealed record BaseCall(
    IReadOnlyList<ExecArg> Slots,
    IReadOnlyList<(int Axis, IReadOnlyList<ExecArg> Candidates)> Axes,
    IReadOnlyList<(BetweenPair Pair, IReadOnlyList<ExecArg> Args)> PairCalls);
