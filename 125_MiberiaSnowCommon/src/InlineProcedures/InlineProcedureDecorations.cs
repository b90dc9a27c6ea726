using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.Common.InlineProcedures;

/// <summary>
/// Typed decoration access for the inline procedure analysis.
/// </summary>
public static class InlineProcedureDecorations
{
    /// <summary>
    /// Decoration key of the inline-eligibility decision for a <c>CREATE PROCEDURE</c> site.
    /// </summary>
    private const long InlineProcedureEligibilityKey = 638920123456700001L;

    /// <summary>
    /// Records the inline-eligibility decision for a <c>CREATE PROCEDURE</c> site.
    /// </summary>
    public static void SetInlineProcedureEligibility(
        this ICompound node, IDecorable instance, InlineProcedureEligibility eligibility) =>
        instance.GetDecoration<InlineProcedureEligibility>(InlineProcedureEligibilityKey)
            .Save(node, eligibility);

    /// <summary>
    /// Reads the inline-eligibility decision recorded for a <c>CREATE PROCEDURE</c> site.
    /// </summary>
    public static InlineProcedureEligibility GetInlineProcedureEligibility(
        this ICompound node, IDecorable instance) =>
        instance.GetDecoration<InlineProcedureEligibility>(InlineProcedureEligibilityKey).TryGetValue(node, out var eligibility) ? eligibility : default;
}
