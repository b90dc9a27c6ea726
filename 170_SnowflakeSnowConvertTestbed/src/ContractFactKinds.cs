using System.Collections.Frozen;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// The contract fact kinds accepted in the testbed consumption evidence, their acceptance order
/// is stable so the contract JSON's field order can be documented too.
///
/// See schema/consumption_evidence.schema.json for authoritative value meanings.
/// </summary>
internal static class ContractFactKinds
{
    /// <summary>The column's recorded data_profile reports null_count zero.</summary>
    internal const string NotNull = "not_null";

    /// <summary>The column was at or near program level cardinality-1.</summary>
    internal const string Unique = "unique";

    /// <summary>The column joins with another recorded entity.</summary>
    internal const string JoinKey = "join_key";

    /// <summary>The processing filter retained a population subset.</summary>
    internal const string RowFilter = "row_filter";

    /// <summary>The column belongs to a finite recorded associated-value set.</summary>
    internal const string ValueSet = "value_set";

    /// <summary>The values required by comparisons outside a value-set conjunction.</summary>
    internal const string ValueBound = "value_bound";

    /// <summary>
    /// A textual format modelled by consumption.
    ///
    /// The current verified cases are Excel-style date patterns, for example
    /// `yyyyMMdd` or `MM/dd/yyyy`, converted to a .NET date pattern before parsing.
    /// </summary>
    internal const string ValueFormat = "value_format";

    /// <summary>The program computed this column as a transformation from other values.</summary>
    internal const string Derivation = "derivation";

    /// <summary>
    /// Records that several target rows must hold equal values in this column.
    /// Emitted when the job reads more than one input element and writes one
    /// target against them, so consuming each completely does not by itself
    /// keep the elements mutually consistent. Set up by replaying every element
    /// from a shared seed and driving each through a key relationship that holds
    /// across all of them.
    ///
    /// The verified case is merge / upsert, where each source feeds a different
    /// arm of the write and the arms must agree.
    /// </summary>
    internal const string DuplicatesRequired = "duplicates_required";

    /// <summary>
    /// The column merely gates control flow: the program compares it against literals and
    /// branches, so a contract that declares the column gets exactly those literal values
    /// planted and covers both sides of their conditions. Settled from evidence alone -- the
    /// column carries one of these facts and none of the data facts that would talk it out,
    /// that it flows into no target, and that its only recorded values are its tested
    /// literals. The constraint floor already covers the far side, so a column gated on an
    /// exotic literal reaches a generated row that the backend fills with a value the program
    /// would have emptied long before. A column with observed or derivation evidence never
    /// qualifies, and one that reaches a target stays on the model side -- the default region
    /// must not hand a job source a verified condition value.
    ///
    /// The verified case is an RI_ first-view shim: the legacy base table's TEMPORAL_FROM /
    /// TEMPORAL_UNTIL are only ever compared to the program variables RI_ReportDate and
    /// RI_LastReportDate, and the conversion succeeds only when both equal the base view's
    /// constants (1900-01-01 and 9999-12-31). The interval itself came from the per-program
    /// contract record: the target lost its declared bounds, every row reached the final
    /// target and none of the rows the current rule admits duplicated.
    /// </summary>
    internal const string ParamGate = "param_gate";

    /// <summary>
    /// Two recorded columns of this entity must compare with <c>&lt;</c> or
    /// <c>&lt;=</c>, as a temporal-validity interval does.
    ///
    /// Per row, never across versions of one identifying key: the family is
    /// dominated by a current-row sentinel on the far side, and every
    /// replacement the extracted program makes leaves the replaced version's
    /// own closing timestamp earlier than the new one's opening. A sequencing
    /// predicate cannot tell a copy that could have happened from one that
    /// could not, so no comparison of this kind has been profitable.
    /// </summary>
    internal const string TemporalOrder = "temporal_order";

    /// <summary>A recorded fact kind outside the testbed acceptance subset.</summary>
    internal const string Other = "other";

    /// <summary>Every fact kind, in the acceptance order the contract JSON is documented in.</summary>
    internal static readonly IReadOnlyList<string> Ordered =
    [
        NotNull,
        Unique,
        JoinKey,
        RowFilter,
        ValueSet,
        ValueBound,
        ValueFormat,
        Derivation,
        DuplicatesRequired,
        ParamGate,
        TemporalOrder,
        Other,
    ];

    /// <summary>Every fact kind, for ordinal membership tests.</summary>
    internal static readonly FrozenSet<string> All = Ordered.ToFrozenSet(System.StringComparer.Ordinal);
}
