using System.Collections.Generic;

namespace Miberia.Snow.Common;

/// <summary>
/// The order Snowflake requires of a stored procedure's parameters: once one parameter has a
/// <c>DEFAULT</c>, every parameter after it needs one too. A required parameter met after a
/// defaulted one therefore breaks the order, and the parameters are then emitted with the
/// defaulted ones moved to the end.
/// </summary>
public static class SnowflakeParameterOrder
{
    /// <summary>
    /// Classifies one declared parameter by its position category, which is what decides whether
    /// its declaration may still carry a <c>DEFAULT</c>.
    /// </summary>
    /// <param name="emitsOutMode">Whether the converter writes the <c>OUT</c> mode for this parameter.</param>
    /// <param name="emitsDefault">Whether the converter writes a <c>DEFAULT</c> for this parameter.</param>
    public static SnowflakeParameterKind Classify(bool emitsOutMode, bool emitsDefault)
    {
        // A default wins over the OUT mode: a parameter that emits both is Optional, so it is
        // moved with the other defaulted ones.
        if (emitsDefault)
        {
            return SnowflakeParameterKind.Optional;
        }

        // Output parameters are kept apart from Required ones because an Output parameter after a
        // defaulted one does not by itself force a reorder.
        return emitsOutMode ? SnowflakeParameterKind.Output : SnowflakeParameterKind.Required;
    }

    /// <summary>
    /// Whether any required parameter stands after a parameter that carries a default.
    /// </summary>
    public static bool RequiresReorder(IReadOnlyList<SnowflakeParameterKind> kinds)
    {
        // A single pass suffices: only whether some Optional came earlier matters, not how many.
        bool defaultedSeen = false;
        for (int i = 0; i < kinds.Count; i++)
        {
            if (kinds[i] == SnowflakeParameterKind.Optional)
            {
                defaultedSeen = true;
                continue;
            }

            // Only a required parameter stranded after a defaulted parameter breaks the order.
            if (defaultedSeen && kinds[i] == SnowflakeParameterKind.Required)
            {
                return true;
            }
        }

        // An empty list, or one with no Required after an Optional, keeps its written order.
        return false;
    }

    /// <summary>
    /// The order the parameters are to be declared and passed in, as indexes into the written
    /// sequence. When the written order already satisfies Snowflake's rule, it comes back unchanged.
    /// </summary>
    public static List<int> EmissionOrder(IReadOnlyList<SnowflakeParameterKind> kinds)
    {
        // The result always holds every index from 0 to Count - 1 exactly once, so callers can use
        // it to permute both declarations and call arguments.
        var ordered = new List<int>(kinds.Count);
        if (!RequiresReorder(kinds))
        {
            for (int i = 0; i < kinds.Count; i++)
            {
                ordered.Add(i);
            }

            return ordered;
        }

        // Parameters without a default keep their written relative order; the defaulted ones
        // follow them, also in their written relative order.
        for (int i = 0; i < kinds.Count; i++)
            if (kinds[i] != SnowflakeParameterKind.Optional) ordered.Add(i);
        // Example: kinds Required, Optional, Required, Output give the order 0, 2, 3, 1.
        for (int i = 0; i < kinds.Count; i++)
            if (kinds[i] == SnowflakeParameterKind.Optional) ordered.Add(i);
        return ordered;
    }
}
