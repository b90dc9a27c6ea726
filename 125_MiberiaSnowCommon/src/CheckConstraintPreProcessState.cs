using System.Collections.Generic;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

/// <summary>
/// Per-file state for the CHECK constraint classification pre-pass. Tracks
/// whether a parse event is currently inside a CHECK constraint body, so
/// the unsupported functions FileStartedParams handler can classify any
/// detected unsupported function as CheckConstraint instead of UserDefinedObject.
/// </summary>
public sealed class CheckConstraintPreProcessState
{
    /// <summary>
    /// True when the parser is currently descending into a CHECK constraint body.
    /// Set on CheckConstraintStarted (bool check) and CheckConstraintDefinedStarted,
    /// cleared on CheckConstraintEnded.
    /// </summary>
    public bool IsInsideCheckConstraint { get; set; }

    /// <summary>
    /// The table (or ALTER TABLE) name the generator should attribute the next
    /// CHECK constraint pre-declaration to. Set on CreateTableStarted and on
    /// AlterTableStarted so out-of-line CONSTRAINT clauses inside the same
    /// statement resolve to the right table.
    /// </summary>
    public string? CurrentCreateTableName { get; set; }

    /// <summary>
    /// Reason tags collected during the pre-pass for the constraint that is
    /// currently being classified. The both-engines applicability loop seeds
    /// these into the per-check UnsupportedCheckConstraintContext's
    /// DetectedReason chain so per-function reason tags surface into the
    /// emitted error message. Cleared on each CheckConstraintStarted /
    /// CheckConstraintDefinedStarted event, accumulated on each
    /// UnsupportedFunctionExpressionStarted event while inside a constraint,
    /// and consumed by the both-engines loop on the matching
    /// CheckConstraintDefinedEnded.
    /// </summary>
    public List<(UnsupportedCheckConstraintReason Reason, string Detail)> PendingUnsupportedReasons { get; }
        = new();
}
