using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Classifies stage records by the <c>Context</c> value carried in their sub-records.
/// Source and Target stages share the same sub-record structure, so the
/// classifier picks one out by value.
/// </summary>
public static class DsxStageContextClassifier
{
    /// <summary>Returns <c>true</c> when the stage's <c>Context</c> property equals
    /// <c>"source"</c>.</summary>
    public static bool IsSource(DsxRecord stage)
    {
        return HasContext(stage, "source");
    }

    /// <summary>Returns <c>true</c> when the stage's <c>Context</c> property equals
    /// <c>"target"</c>.</summary>
    public static bool IsTarget(DsxRecord stage)
    {
        return HasContext(stage, "target");
    }

    private static bool HasContext(DsxRecord stage, string contextValue)
    {
        // Only direct sub-records are inspected. A stage with both a "source" and a "target"
        // Context sub-record satisfies both IsSource and IsTarget.
        return stage.Content.OfType<DsxSubRecord>().Any(subRecord =>
            subRecord.Property("Name") == "Context"
            && subRecord.Property("Value") == contextValue);
    }
}
