using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Builds the <c>vars:</c> dictionary that goes in the output <c>dbt_project.yml</c>.
/// </summary>
public static class DbtProjectVarsBuilder
{
    /// <summary>
    /// Dbt-style <c>var('NAME')</c> reference inside a vendored model or packaged macro body.
    /// Anchored on the <c>var(</c> token so it never matches the same identifier inside an unrelated
    /// string literal or hardcoded SQL.
    /// </summary>
    private static readonly Regex VarReference = new(@"\bvar\(\s*'([^']+)'\s*\)", RegexOptions.Compiled);

    /// <summary>
    /// Yields one <see cref="EtlVariableDefinition"/> per <c>var('NAME')</c> reference used by any
    /// <see cref="IDbtModel"/> artifact in <paramref name="artifacts"/> that the supplied
    /// <paramref name="variables"/> don't already declare. The returned
    /// <see cref="EtlVariableDefinition.IsProjectVariable"/> is <see langword="true"/> so
    /// <see cref="BuildVarsDictionary"/> keeps the entry in the vars map.
    ///
    /// The default value comes from <see cref="DefaultValueOf"/>. Names already declared in the kept
    /// set are excluded so the explicit user-supplied value always wins.
    ///
    /// Empty input produces empty output — packages with no var references are a no-op.
    /// </summary>
    public static IReadOnlyList<EtlVariableDefinition> DefaultsForReferencedVars(
        IReadOnlyCollection<EtlVariableDefinition> variables,
        IEnumerable<IDbtArtifact> artifacts)
    {
        // Distinct then ordinal ordering makes the synthesized list deterministic, so the emitted
        // YAML is stable across runs regardless of artifact order; names differing only by case
        // stay separate entries.
        var names = artifacts
            .OfType<IDbtModel>()
            .SelectMany(model =>
            {
                // A model with no content contributes no names instead of failing the match.
                var content = model.GetModelContent() ?? string.Empty;
                return VarReference.Matches(content).Select(match => match.Groups[1].Value);
            })
            .Distinct(StringComparer.Ordinal)
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToList();

        // Skipping the declared-set build when nothing is referenced keeps packages without var
        // calls a cheap no-op.
        if (names.Count == 0)
        {
            return Array.Empty<EtlVariableDefinition>();
        }

        // Comparing against the rendered vars keys, not the raw list, means a variable that exists
        // but is not emitted as a project var still gets a synthesized default.
        HashSet<string> declared = BuildVarsDictionary(variables).Keys
            .ToHashSet(StringComparer.Ordinal);

        // Lookup carrying the declared variable (when known) so the synthesized placeholder can reuse
        // its value and declared type.
        var byReference = variables
            .GroupBy(variable => variable.ConstantReference, StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.Ordinal);

        // Each surviving name yields exactly one entry because names were de-duplicated above.
        return names
            .Where(name => !declared.Contains(name))
            .Select(name =>
            {
                // The lookup miss leaves declaredVariable null, which falls through to a VARCHAR
                // type and an empty-string placeholder.
                byReference.TryGetValue(name, out var declaredVariable);
                // IsProjectVariable is set so these entries pass the emission filter when later
                // fed to BuildVarsDictionary.
                return new EtlVariableDefinition
                {
                    Name = name,
                    Value = DefaultValueOf(declaredVariable),
                    DataType = declaredVariable?.DataType ?? "VARCHAR",
                    IsProjectVariable = true,
                    KeyShape = EtlVariableKeyShape.NamespaceName,
                    ScopeHierarchy = Array.Empty<string>(),
                };
            })
            .ToList();
    }

    /// <summary>
    /// Builds the <c>vars</c> dictionary consumed by the YAML serializer. Keyed by the variable's dotted
    /// reference (the form users write in <c>var('…')</c> macro calls); values are rendered by
    /// <see cref="RenderVariableValue"/>. Only variables emitted as project vars are kept, one per reference.
    /// </summary>
    public static Dictionary<string, object?> BuildVarsDictionary(IEnumerable<EtlVariableDefinition> variables)
        => variables
            .Where(v => v.IsEmittedAsProjectVar())
            .DistinctBy(v => v.ConstantReference)
            .ToDictionary(v => v.ConstantReference, RenderVariableValue);

    /// <summary>
    /// Renders one variable's YAML value: path-string variables become <see cref="DoubleQuotedYamlScalar"/>
    /// wrappers (so the YAML scalar lands double-quoted), every other shape passes through verbatim.
    /// </summary>
    public static object? RenderVariableValue(EtlVariableDefinition variable)
        => variable.RenderValueDoubleQuoted && variable.Value is string text
            ? new DoubleQuotedYamlScalar(text)
            : variable.Value;

    /// <summary>
    /// Resolves the placeholder value to emit for a referenced-but-undeclared dbt var. Prefers the
    /// declared variable's <see cref="EtlVariableDefinition.Value"/>, falling back to the
    /// <see cref="PlaceholderOf"/> type family when the value is unknown or an empty string.
    /// </summary>
    static object? DefaultValueOf(EtlVariableDefinition? variable)
        => variable?.Value switch
        {
            null => PlaceholderOf(variable?.DataType),
            string s when s.Length == 0 => PlaceholderOf(variable?.DataType),
            var value => value,
        };

    /// <summary>
    /// Type-stable default for a referenced-but-undeclared dbt var, sized to the declared type (when known):
    /// <list type="bullet">
    /// <item><c>0</c> for numeric types.</item>
    /// <item><c>false</c> for boolean types.</item>
    /// <item><c>''</c> for string types and unknown declarations.</item>
    /// </list>
    /// </summary>
    static object PlaceholderOf(string? dataType) =>
        SqlTypeOf(dataType) switch
        {
            SqlType.Bool or SqlType.Boolean => false,
            SqlType.Bigint or SqlType.Byteint or SqlType.Dec or SqlType.Decimal or SqlType.Double
                or SqlType.Float or SqlType.Float4 or SqlType.Float8 or SqlType.Int or SqlType.Integer
                or SqlType.Number or SqlType.Numeric or SqlType.Real or SqlType.Smallint
                or SqlType.Tinyint => 0,
            _ => string.Empty,
        };

    /// <summary>
    /// Parses the leading type keyword from a data-type string (<c>"INT32"</c>,
    /// <c>"VARCHAR(100)"</c>) into a <see cref="SqlType"/>. Returns <see langword="null"/> for empty
    /// input, unparseable shapes, and values outside the <see cref="SqlType"/> enum.
    /// </summary>
    static SqlType? SqlTypeOf(string? dataType)
    {
        // Strip "(size)" / "(precision, scale)" — keep the leading type-keyword token only.
        var head = dataType?.Split('(', 2)[0].Trim();
        // Enum.IsDefined rejects numeric strings such as "5" that TryParse would otherwise accept
        // as a SqlType value, so unknown types fall back to the string placeholder.
        return string.IsNullOrEmpty(head)
                   || !Enum.TryParse<SqlType>(head, ignoreCase: true, out var parsed)
                   || !Enum.IsDefined(parsed)
            ? null
            : parsed;
    }
}
