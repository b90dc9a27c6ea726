using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Assessment.Testbed;

// The non-literal kind-rule producers. New rules join by appending an exported
// IParameterKindRule.
public sealed class ParameterKindRuleRegistry
{
    /// <summary>
    /// Compiled once for reuse, matched case-insensitively and without culture-specific casing.
    /// </summary>
    private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;

    // The four-token harness quartet ETL_{BATCH,EXECUTION}_{ID,DT}.
    [Export(typeof(IParameterKindRule))]
    public IParameterKindRule EtlHarnessQuartet { get; } =
        new ParameterKindRule(0, new Regex("^ETL_(BATCH|EXECUTION)_(ID|DT)$", Options), "harness");
}
