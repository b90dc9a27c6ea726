namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Represents a DBT model destined for the <c>staging</c> folder. Names are
/// prefixed with <c>stg_raw__</c>, following the standard dbt naming convention.
/// </summary>
public class DbtStagingModel(
    string originalName,
    string[]? tags = null,
    DbtModelMaterialization? materialization = null,
    string contents = "",
    string? preHook = null,
    string? postHook = null)
    : DbtModel(originalName, tags, materialization, contents, preHook, postHook)
{
    /// <summary>
    /// For example "orders" becomes "stg_raw__orders".
    /// </summary>
    public static string FormatModelName(string originalName)
    {
        return $"stg_raw__{originalName}";
    }

    public override string[] GetModelPathParts()
    {
        return ["staging"];
    }

    protected override string GetModelName()
    {
        return FormatModelName(OriginalName);
    }
}
