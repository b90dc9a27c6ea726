using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// A macro is not produced by any transformation, so the transformation, metadata and source output
/// members are empty placeholders.
/// </summary>
public class DbtMacro : IDbtArtifact, ITranslationResult
{
    private readonly IEnumerable<string> parameters;
    private readonly string body;

    /// <summary>
    /// Optional subfolder (relative to the project's "macros" folder) where the macro file is written
    /// at publish time (e.g. "update_strategy"). Empty when the macro lives at the macros root.
    /// </summary>
    public string Subfolder { get; init; } = string.Empty;

    public DbtMacro(string name, IEnumerable<string> parameters, string body)
    {
        Name = name;
        this.parameters = parameters;
        this.body = body;
    }

    public string Name { get; }

    /// <summary>
    /// The package this macro was registered under, used by the DAG renderer to distinguish
    /// macros shared with a dependency package from macros owned by the current package.
    /// </summary>
    public string? PackageName { get; init; }

    /// <summary>
    /// Parameters are joined with ", ", so a macro "f" with parameters a and b renders "{% macro
    /// f(a, b) %}", then the body on its own lines, then "{% endmacro %}".
    /// </summary>
    public virtual string GetContent()
    {
        var paramStr = string.Join(", ", parameters);
        return $"{{% macro {Name}({paramStr}) %}}\n{body}\n{{% endmacro %}}";
    }

    public string TransformationName => Name;

    public Transformation? Transformation => null;

    /// <summary>
    /// A fresh metadata object is returned on each read, so changes to it are not kept.
    /// </summary>
    public DbtArtifactMetadata Metadata => new();

    public string? SourceElementOutput => null;
}
