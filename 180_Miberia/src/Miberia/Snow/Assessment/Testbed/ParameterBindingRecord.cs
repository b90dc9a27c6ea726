using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// A parameter of a testbed procedure and whether something in the procedure body binds it.
///
/// `BranchLinked == false` means nothing in the body references the parameter at all — it is
/// just sitting in the signature — which is the ProofHarness `Code=None` / ZeroScope-
/// equality-reject situation. Such a procedure can cover branches; it cannot do so
/// *through* that parameter, so equality tests against it stay deferred.
///
/// `BranchLinked == true` says the parameter is *used*, not that it is used interestingly.
/// Whether it is a gate or merely fed to one is the job of `ParamGateBindingRecord` further
/// up the stack; this record deliberately stops at presence, because "present" is what the
/// proven cluster has worth keeping evidence of.
/// </summary>
public sealed record ParameterBindingRecord(
    string Parameter,
    IReadOnlyList<ParameterBinding> Bindings
)
{
    /// <summary>
    /// Holds the conflict text when one is recorded; null means no conflict was recorded for this
    /// parameter.
    /// </summary>
    public string? Conflict { get;
        init;
    }

    /// <summary>
    /// Nullable on purpose: null means presence was not determined, which is distinct from false
    /// (no reference in the body) and true (referenced).
    /// </summary>
    public bool? BranchLinked { get; init; }
}
