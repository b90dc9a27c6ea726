using System.Collections.Generic;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// One bound parameter on a JobActivity child task.
/// </summary>
/// <param name="Name">Bound parameter name as exposed by the invoked job.</param>
/// <param name="Expression">Bound expression as it appears in the DSX.</param>
public record DsxJobActivityParameterBinding(string Name, string Expression)
{
    /// <summary>
    /// Walks the child task's <c>ParameterValues</c> sub-section and projects every parameter
    /// that has both a non-empty <c>Name</c> and a non-empty <c>DisplayValue</c>. Empty rows
    /// are skipped.
    /// </summary>
    /// <param name="activity">The child task activity record.</param>
    /// <returns>Ordered list of bindings, preserving source order.</returns>
    public static IReadOnlyList<DsxJobActivityParameterBinding> ReadFrom(DsxRecord activity)
    {
        // Source order is kept, so a duplicate name yields two bindings and consumers decide which
        // wins.
        var results = new List<DsxJobActivityParameterBinding>();

        foreach (var value in activity.Section("ParameterValues", "CParamValues"))
        {
            var name = value.Property("Name");
            var displayValue = value.Property("DisplayValue");
            // Whitespace-only names or values count as empty too, so those rows produce no
            // binding.
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(displayValue))
            {
                continue;
            }
            // DisplayValue is stored unparsed as the expression.
            results.Add(new DsxJobActivityParameterBinding(name, displayValue));
        }

        return results;
    }
}
