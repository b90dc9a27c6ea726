using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// The recognizer's output for a self-reference-counter accumulator, plus the hints
/// that describe how its groups are formed.
/// <para>
/// <paramref name="Section"/>, when set, pins the group-break test to a specific section counter.
/// </para>
/// </summary>
/// <param name="PreviousKeyLocals">
/// The locals that become this accumulator's <c>over</c>/<c>keys</c>.
/// </param>
internal record SelfRefAccumulatorMatch(
    string VarName,
    string ConditionText,
    string IncrementText,
    SelfRefAccumulatorShape Shape,
    SectionCounterSpec? Section = null,
    IReadOnlyList<string>? PreviousKeyLocals = null,
    StickyLookupHit StickyHit = StickyLookupHit.FirstNonEmpty);
