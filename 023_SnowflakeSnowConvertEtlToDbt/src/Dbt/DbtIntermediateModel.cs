/*
 * Builds a dbt model for the intermediate folder from a transformation. The constructor uses the
 * context's model name unless an override name is given, and the base class's Name reads
 * GetModelName to add the int_ prefix.
 */
using System;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Represents a DBT model stored under the "intermediate" folder.
/// The name in the package is prefixed with "int_".
/// </summary>
public class DbtIntermediateModel : DbtModel
{
    public DbtIntermediateModel(Transformation transformation,
        IEtlIrToDbtContext context,
        string[]? tags = null,
        string contents = "",
        string? preHook = "",
        string? postHook = "",
        string overrideName = "",
        DbtModelMaterialization? materialization = null)
        : base(string.IsNullOrEmpty(overrideName) ? context.GetModelName(transformation) : overrideName, tags,
            materialization, contents, preHook, postHook)
    {
        ArgumentNullException.ThrowIfNull(context, nameof(context));
        ArgumentNullException.ThrowIfNull(transformation, nameof(transformation));
    }

    /// <summary>
    /// Prefixes the name given, so "orders" becomes "int_orders".
    /// </summary>
    public static string FormatModelName(string originalName)
    {
        return $"int_{originalName}";
    }

    public override string[] GetModelPathParts()
    {
        return ["intermediate"];
    }

    /// <summary>
    /// The prefix is applied on each read, so after RenameTo the new original name is prefixed too.
    /// </summary>
    protected override string GetModelName()
    {
        return FormatModelName(OriginalName);
    }
}
