using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Where a target transformation lands, resolved from the INFPC <c>TableNamePrefix</c>. Absolute pins (a literal
/// schema, a <c>$DBName.$SchemaName</c> token pair, or a project var) carry a database, schema or schema var.
/// Relative ones (a session parameter, or a variable that is not a declared project variable) carry only the
/// unresolved variable name.
/// </summary>
public readonly record struct DbtTargetSchemaPin(
    string? Database,
    string? Schema,
    string? SchemaVar,
    string? UnresolvedVariableName,
    string? OverQualifiedPrefix = null) : IEquatable<DbtTargetSchemaPin>
{
    /// <summary>
    /// Declared again so the positional parameters become init-only properties; with-expressions
    /// can then change a single part of the pin.
    /// </summary>
    public string? Database { get; init; } = Database;

    public string? Schema { get; init; } = Schema;

    public string? SchemaVar { get; init; } = SchemaVar;

    public string? UnresolvedVariableName { get; init; } = UnresolvedVariableName;

    /// <summary>
    /// The source-qualified text of a target prefix that is deeper than the <c>&lt;db&gt;.&lt;schema&gt;</c>
    /// pair, as reported by the prefix split; <c>null</c> otherwise.
    /// </summary>
    public string? OverQualifiedPrefix { get; init; } = OverQualifiedPrefix;

    /// <summary>
    /// The default struct has every member null, so it is neither absolute nor unresolved.
    /// </summary>
    public static DbtTargetSchemaPin None => default;

    /// <summary>
    /// Only the absolute parts count: a pin that holds just an unresolved variable name is
    /// relative.
    /// </summary>
    public bool IsAbsolute => Database is not null || Schema is not null || SchemaVar is not null;

    /// <summary>
    /// Resolves the pin for a target transformation, or <see cref="None"/> for non-targets or prefixes carrying no token.
    /// A prefix resolving to a mapping variable is emitted as a <c>schema_var</c> pin when the var is a declared
    /// project variable, or as an unresolved identifier otherwise.
    /// </summary>
    public static DbtTargetSchemaPin Resolve(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        if (transformation is not TargetTransformation target)
        {
            return None;
        }

        // The prefix is read from the INFPC session on the target; the split decides which one of
        // the shapes below it has.
        var prefix = target.InfPcSession().TableNamePrefix;
        var split = InfPcNameUtilities.SplitTargetSchemaPrefix(prefix);
        // A literal schema wins over any variable the split may also report, and it is the only
        // shape that keeps the over-qualified prefix text.
        if (split.Schema is not null)
        {
            return new(split.Database, split.Schema, SchemaVar: null, UnresolvedVariableName: null,
                split.OverQualifiedPrefix);
        }

        // Session parameters are never checked against project vars, so they always stay relative.
        if (split.SessionParameterName is { } parameter)
        {
            return new(Database: null, Schema: null, SchemaVar: null, UnresolvedVariableName: parameter);
        }

        if (split.MappingVariableName is not { } varKey)
        {
            return None;
        }

        // The same variable name becomes absolute only when a visible project definition declares
        // it; otherwise it stays relative, the same as a session parameter.
        return DeclaresProjectVar(ctx, varKey)
            ? new(Database: null, Schema: null, SchemaVar: varKey, UnresolvedVariableName: null)
            : new(Database: null, Schema: null, SchemaVar: null, UnresolvedVariableName: varKey);
    }

    private static bool DeclaresProjectVar(IEtlIrToDbtContext ctx, string varKey)
    {
        // Contexts that carry no variables never declare a var, so every mapping variable resolves
        // to an unresolved pin. The name match ignores case.
        return ctx is IContextWithVariables withVariables
               && withVariables.AllDefinitions.Any(definition =>
                   definition.IsProjectVarVisibleTo(ctx.CurrentContextName)
                   && string.Equals(definition.ConstantReference, varKey, StringComparison.OrdinalIgnoreCase));
    }
}
