namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

using System;

/// <summary>
/// Resolves unique names for UDF input parameters.
/// </summary>
internal static class InfPcUdfParameterNamer
{
    /// <summary>
    /// Builds a unique parameter name from <paramref name="prefix"/> +
    /// <paramref name="varName"/> (e.g. <c>EXP_ID</c>), walking a <c>_0</c>,
    /// <c>_1</c>… suffix until <paramref name="isTaken"/> reports the
    /// candidate as free.
    /// </summary>
    public static string Resolve(string prefix, string varName, Func<string, bool> isTaken)
    {
        // The bare name is tried first, so the suffix appears only on a clash; e.g. "p_" and "ID"
        // give "p_ID", then "p_ID_0", "p_ID_1".
        var baseName = prefix + varName;
        if (!isTaken(baseName))
        {
            return baseName;
        }

        var suffix = 0;
        // The loop never ends if isTaken reports every candidate as taken.
        while (true)
        {
            var candidate = $"{baseName}_{suffix}";
            if (!isTaken(candidate))
            {
                return candidate;
            }

            suffix++;
        }
    }
}
