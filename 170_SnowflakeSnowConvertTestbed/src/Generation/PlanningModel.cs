using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A fillable column TMS can populate from the database: effective type plus the DQS-drawn
/// pool, in pool order, per rule-set member (<see cref="RuleSetSize"/> pools each).
/// </summary>
internal sealed record FillColumn(string Table, string Column, string EffectiveType,
    IReadOnlyList<IReadOnlyList<string>> SetValues, int? Precision, int? Scale,
    IReadOnlyList<SlotFact> Facts, bool PrimaryKey);

/// <summary>One lookup link for fact propagation: a branch's PK field threads into (Table, LookupColumn).</summary>
internal sealed record TableJoin(string Table, string AnchorColumn, string LookupColumn);

/// <summary>One branch's column-pools Parquet fill: the fillable columns with their DQS pools.</summary>
internal sealed record BranchColumnPlan(int Index, string Name, string FilePath,
    IReadOnlyList<FillColumn> Columns, IReadOnlyList<TableJoin> Joins);
