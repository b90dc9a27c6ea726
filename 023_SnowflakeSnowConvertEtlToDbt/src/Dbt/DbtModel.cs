using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Base class for all DBT models (mart, staging, intermediate). Contains properties, fields,
/// and config generation logic common to every model type.
/// </summary>
public abstract class DbtModel : IDbtModel
{
    /// <summary>
    /// Four spaces, matching the fixed indent of the first config item written in
    /// FormatConfigBlock.
    /// </summary>
    protected static string ConfigIndentation = new(' ', 4);
    private const string UniqueKeyConfigKey = "unique_key";
    private const string SchemaConfigKey = "schema";
    private const string DatabaseConfigKey = "database";
    private const string AliasConfigKey = "alias";
    private string content;

    public abstract string[] GetModelPathParts();
    protected abstract string GetModelName();

    protected string Content => content;

    protected DbtModel(string originalName,
        string[]? tags = null,
        DbtModelMaterialization? materialization = null,
        string content = "",
        string? preHook = null,
        string? postHook = null,
        string? alias = null,
        DbtIncrementalConfig? incrementalConfig = null,
        InstanceLocationOverride? locationOverride = null,
        IReadOnlyList<string>? postHooks = null)
    {
        OriginalName = originalName;
        Tags = tags ?? [];
        Materialization = materialization;
        this.content = content;
        PreHook = preHook;
        // The single post-hook always comes before the list, and blank hooks are dropped here so
        // later code never sees an empty hook.
        PostHooks = CombinePostHooks(postHook, postHooks);
        Alias = alias;
        // Never null afterwards, so config generation can read its members without null checks.
        IncrementalConfig = incrementalConfig ?? new DbtIncrementalConfig();
        LocationOverride = locationOverride;
    }

    public string Name => GetModelName();

    /// <summary>
    /// The pre-normalization model name used to key model registries and resolve
    /// cross-model references, regardless of whether the producing model is staging,
    /// intermediate or mart.
    /// </summary>
    public string BaseName => OriginalName;

    /// <summary>
    /// The original, pre-normalization model name. Used to key model registries and resolve cross-model
    /// references. Changed through <see cref="RenameTo"/> so a duplicate can be renamed without discarding its artifact.
    /// </summary>
    protected string OriginalName { get; private set; }

    protected string[] Tags { get; private set; }

    /// <summary>
    /// Appends a tag to this model's dbt config (if not already present), so the model can be
    /// selected with <c>--select tag:&lt;tag&gt;</c>.
    /// </summary>
    public void AddTag(string tag)
    {
        // Blank tags and exact (case-sensitive) duplicates are ignored, so "Nightly" and "nightly"
        // both stay.
        if (string.IsNullOrWhiteSpace(tag) || Tags.Contains(tag, StringComparer.Ordinal)) return;
        Tags = [.. Tags, tag];
    }

    /// <summary>
    /// When true, renaming pins the current <see cref="Name"/> as this model's alias (if none is set) so the
    /// renamed model still points at the already-built table. Marts override this to true.
    /// </summary>
    protected virtual bool PinsAliasWhenRenamed => false;

    /// <summary>
    /// Renames this model to <paramref name="newOriginalName"/>, pinning the materialized table name first when
    /// <see cref="PinsAliasWhenRenamed"/>, so the rename does not orphan an already-built table.
    /// </summary>
    public void RenameTo(string newOriginalName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(newOriginalName);
        // The alias is taken from Name before OriginalName changes; doing it after would pin the
        // new name and orphan the built table. An existing alias is kept.
        if (PinsAliasWhenRenamed && Alias is null)
        {
            Alias = Name;
        }
        OriginalName = newOriginalName;
    }

    /// <summary>
    /// Rewrites model references in this model's compiled SQL (and its pre/post-hooks) so references to a
    /// renamed model point at the sole survivor. See <see cref="DbtModelReferenceRewriter"/>.
    /// </summary>
    public void ReplaceModelReferences(IReadOnlyDictionary<string, string> renamedModels)
    {
        content = DbtModelReferenceRewriter.Rewrite(content, renamedModels);
        if (PreHook is not null)
        {
            PreHook = DbtModelReferenceRewriter.Rewrite(PreHook, renamedModels);
        }
        // Hooks are rewritten one by one and keep their order.
        PostHooks = [.. PostHooks.Select(hook => DbtModelReferenceRewriter.Rewrite(hook, renamedModels))];
    }

    protected DbtModelMaterialization? Materialization { get; }
    protected string? PreHook { get; private set; }

    /// <summary>
    /// Ordered dbt post-hook statements for this model. May contain more than one hook for models
    /// whose producing transformation already authored its own post-hooks and then triggers the
    /// duplicate/cross-data-flow workaround. The first element of the list is the
    /// transformation's own user post-hook (when present), followed by the hooks passed through
    /// the constructor's <c>postHooks</c> overload.
    /// </summary>
    protected IReadOnlyList<string> PostHooks { get; private set; }

    /// <summary>
    /// Optional alias for the dbt model. When set the generated dbt config emits a literal
    /// <c>alias='…'</c>; when null the dbt model name is used. A configured
    /// <see cref="DbtIncrementalConfig.AliasVar"/> takes precedence, with this alias as its default.
    /// </summary>
    protected string? Alias { get; private set; }

    /// <summary>
    /// The name this model is actually built/published as — the dbt <c>alias</c> when set,
    /// otherwise <see cref="Name"/>.
    /// </summary>
    public string EffectiveTargetName => Alias ?? Name;

    /// <summary>
    /// Bundles materialization strategy, incremental strategy, unique key and
    /// generic config options (schema, alias, tags) that originate from the
    /// Informatica session's "Write into" settings.
    /// </summary>
    protected DbtIncrementalConfig IncrementalConfig { get; }

    /// <summary>
    /// Session-instance location override whose project variables replace the generated
    /// <c>database</c>/<c>schema</c>/<c>alias</c> (see <see cref="InstanceLocationOverride"/>).
    /// </summary>
    protected InstanceLocationOverride? LocationOverride { get; }

    /// <summary>
    /// True when this model has no <see cref="LocationOverride"/>, its schema is absolute and a schema config
    /// item is generated, so the package's <c>generate_schema_name</c>/<c>generate_database_name</c> macros are
    /// needed. Marked non-serialized so report summaries stay unchanged.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public bool RequiresAbsoluteSchemaMacros =>
        LocationOverride is null
        && IncrementalConfig.SchemaIsAbsolute
        && BuildSchemaConfigItem() is not null;

    public virtual string GetModelContent()
    {
        var configBlock = GetDbtConfigBlock();

        if (!string.IsNullOrWhiteSpace(configBlock))
        {
            // The config block goes first, followed by a newline and then the SQL.
            return configBlock + "\n" + content;
        }

        return content;
    }

    protected static string FormatConfigBlock(IList<string> configItems)
    {
        if (!configItems.Any())
            return string.Empty;

        // The first item gets its indent from the template below; later items get it from this
        // separator. Items are separated by Environment.NewLine while the wrapper uses "\n", so
        // line endings can mix on Windows.
        var innerConfigBlock = string.Join($",{Environment.NewLine}{ConfigIndentation}", configItems);
        return $"{{{{ config(\n    {innerConfigBlock}\n) }}}}";
    }

    protected virtual string GetDbtConfigBlock()
    {
        var configItems = new List<string>();

        // A dynamic table always gets refresh_mode='AUTO' alongside its materialization.
        if (Materialization == DbtModelMaterialization.DynamicTable)
        {
            configItems.Add("materialized='dynamic_table'");
            configItems.Add("refresh_mode='AUTO'");
        }
        else if (Materialization.HasValue)
        {
            // The enum name is lower-cased, so Table becomes materialized='table'.
            configItems.Add($"materialized='{Materialization.ToString()!.ToLowerInvariant()}'");
        }

        if (!string.IsNullOrWhiteSpace(IncrementalConfig.IncrementalStrategy))
        {
            configItems.Add($"incremental_strategy='{IncrementalConfig.IncrementalStrategy}'");
        }

        // The key may be a string or a string array; any other type emits no unique_key.
        if (IncrementalConfig.UniqueKey is { } rawUniqueKey)
        {
            string? uniqueKeyComma = rawUniqueKey switch
            {
                string singleKey => $"{UniqueKeyConfigKey}='{singleKey}'",
                // A unique_key array of just one element is GENERATED AS "unique_key='UniqueKeyValue'"
                // instead of "unique_key=['UniqueKeyValue']"
                string[] { Length: 1 } singleArrayValue => $"unique_key='{singleArrayValue[0]}'",
                string[] multipleKeys => $"{UniqueKeyConfigKey}=[{string.Join(", ", multipleKeys.Select(k => $"'{k}'"))}]",
                _ => null
            };

            if (uniqueKeyComma is not null)
            {
                configItems.Add(uniqueKeyComma);
            }
        }

        // Per-column incremental UPDATE SET clause — when enabled the merge updates only these
        // columns on existing rows instead of all of them.
        if (IncrementalConfig.MergeUpdateColumns is { Length: > 0 } mergeUpdateColumns)
        {
            // For columns a and b this emits merge_update_columns=['a', 'b'].
            var quotedColumns = string.Join(", ", mergeUpdateColumns.Select(c => $"'{c}'"));
            configItems.Add($"merge_update_columns=[{quotedColumns}]");
        }

        if (IncrementalConfig.MergeUpdateLegs is { Length: > 0 } mergeUpdateLegs)
        {
            // Each leg becomes its own quoted inner array, in the order of the legs.
            var innerArrays = string.Join(", ", mergeUpdateLegs.Select(leg =>
            {
                var columns = string.Join(", ", leg.Select(column => $"'{column}'"));
                return $"[{columns}]";
            }));
            // Legs [[a],[b, c]] become merge_update_legs=[['a'], ['b', 'c']], and the inserts flag
            // is always written next to them as a lowercase true or false.
            configItems.Add($"merge_update_legs=[{innerArrays}]");
            configItems.Add(
                $"merge_update_leg_inserts={IncrementalConfig.MergeUpdateLegInsertsUnmatched.ToString().ToLowerInvariant()}");
        }

        // Database + schema configuration, both of which accept either a static value
        // or a `var('NAME', '<escaped-default>')` reference. See BuildDatabaseConfigItem and
        // BuildSchemaConfigItem for the per-kind rules.
        var databaseConfigItem = BuildDatabaseConfigItem();
        if (databaseConfigItem is not null)
        {
            configItems.Add(databaseConfigItem);
        }

        var schemaConfigItem = BuildSchemaConfigItem();
        if (schemaConfigItem is not null)
        {
            configItems.Add(schemaConfigItem);
        }

        if (Tags.Length > 0)
        {
            var tagLiterals = string.Join(", ", Tags.Select(t => $"'{t}'"));
            configItems.Add($"tags=[{tagLiterals}]");
        }

        if (!string.IsNullOrWhiteSpace(PreHook))
        {
            // The hook is wrapped in double quotes without escaping, so an embedded double quote
            // ends the literal early.
            configItems.Add($"pre_hook=\"{PreHook}\"");
        }

        // One hook is written as a plain string and several as a list, keeping their order.
        if (PostHooks.Count == 1)
        {
            configItems.Add($"post_hook=\"{PostHooks[0]}\"");
        }
        else if (PostHooks.Count > 1)
        {
            var postHookLiterals = string.Join(", ", PostHooks.Select(hook => $"\"{hook}\""));
            configItems.Add($"post_hook=[{postHookLiterals}]");
        }

        // An alias variable takes precedence; the pinned alias becomes its default.
        if (!string.IsNullOrWhiteSpace(IncrementalConfig.AliasVar))
        {
            // With no pinned alias the default is empty, e.g. alias=var('T', '').
            var defaultLiteral = DynamicBindingHelper.EscapeJinjaStringDefault(Alias ?? string.Empty);
            configItems.Add($"alias=var('{IncrementalConfig.AliasVar}', '{defaultLiteral}')");
        }
        else if (!string.IsNullOrWhiteSpace(Alias))
        {
            configItems.Add($"alias={QuoteConfigValue(Alias!)}");
        }

        // The location override runs last so it can strip the database, schema and alias items
        // built above.
        return FormatConfigBlock(ApplyLocationOverride(configItems));
    }

    /// <summary>
    /// Replaces the model's <c>database</c>, <c>schema</c> and <c>alias</c> config keys with the session-instance
    /// override's <c>var()</c> references, dropping the generated values and keeping unrelated config.
    /// No-op when there is no <see cref="LocationOverride"/>.
    /// </summary>
    private List<string> ApplyLocationOverride(List<string> configItems)
    {
        // All three keys are always replaced together, even when the model generated only some of
        // them.
        if (LocationOverride is not { } m) return configItems;
        var overridden = configItems.Where(item =>
                // Strip the static output location (database/schema/alias) but keep unrelated
                // config such as materialized/tags.
                !StartsWithConfigKey(item, DatabaseConfigKey)
                && !StartsWithConfigKey(item, SchemaConfigKey)
                && !StartsWithConfigKey(item, AliasConfigKey))
            .ToList();
        overridden.Add($"database=var('{m.DbVarKey}')");
        overridden.Add($"schema=var('{m.SchemaVarKey}')");
        overridden.Add($"alias=var('{m.TableVarKey}')");
        return overridden;
    }

    private static bool StartsWithConfigKey(string configItem, string key)
    {
        var item = configItem.TrimStart();
        // The key must be followed by '=' or whitespace, so "schema=" matches but a longer key
        // such as "schemas=" does not.
        return item.StartsWith(key, StringComparison.OrdinalIgnoreCase)
            && item.Length > key.Length
            && (item[key.Length] == '=' || char.IsWhiteSpace(item[key.Length]));
    }

    /// <summary>
    /// Builds the dbt <c>schema</c> config item from <see cref="IncrementalConfig"/>. Variable
    /// references win over static literals.
    ///
    /// <para>Resulting shapes, in priority order:</para>
    /// <list type="bullet">
    /// <item><c>schema=var('NAME', '&lt;default&gt;')</c> — variable reference with a static
    /// fallback</item>
    /// <item><c>schema=var('NAME')</c> — variable reference with no fallback</item>
    /// <item><c>schema='&lt;literal&gt;'</c> — plain literal</item>
    /// </list>
    /// </summary>
    private string? BuildSchemaConfigItem()
    {
        // A schema variable wins over a literal schema; a blank default emits var('NAME') with no
        // fallback.
        if (!string.IsNullOrWhiteSpace(IncrementalConfig.TargetSchemaVar))
        {
            var varName = IncrementalConfig.TargetSchemaVar;
            if (!string.IsNullOrWhiteSpace(IncrementalConfig.SchemaVarDefault))
            {
                var escaped = DynamicBindingHelper.EscapeJinjaStringDefault(IncrementalConfig.SchemaVarDefault);
                return $"{SchemaConfigKey}=var('{varName}', '{escaped}')";
            }

            return $"{SchemaConfigKey}=var('{varName}')";
        }

        if (!string.IsNullOrWhiteSpace(IncrementalConfig.TargetSchema))
        {
            return $"{SchemaConfigKey}={QuoteConfigValue(IncrementalConfig.TargetSchema!)}";
        }

        return null;
    }

    /// <summary>
    /// Builds the dbt <c>database</c> config item from <see cref="IncrementalConfig"/>. Mirrors
    /// <see cref="BuildSchemaConfigItem"/> exactly — variable references win over static literals,
    /// and the same priority order applies:
    ///
    /// <list type="bullet">
    /// <item><c>database=var('NAME', '&lt;default&gt;')</c> — variable reference with a static
    /// fallback</item>
    /// <item><c>database=var('NAME')</c> — variable reference with no fallback</item>
    /// <item><c>database='&lt;literal&gt;'</c> — plain literal</item>
    /// </list>
    /// </summary>
    private string? BuildDatabaseConfigItem()
    {
        if (!string.IsNullOrWhiteSpace(IncrementalConfig.TargetDatabaseVar))
        {
            var varName = IncrementalConfig.TargetDatabaseVar;
            if (!string.IsNullOrWhiteSpace(IncrementalConfig.DatabaseVarDefault))
            {
                var escaped = DynamicBindingHelper.EscapeJinjaStringDefault(IncrementalConfig.DatabaseVarDefault);
                return $"{DatabaseConfigKey}=var('{varName}', '{escaped}')";
            }

            return $"{DatabaseConfigKey}=var('{varName}')";
        }

        // Returns null when nothing is set, so no database item is emitted.
        return string.IsNullOrWhiteSpace(IncrementalConfig.TargetDatabase)
            ? null
            : $"{DatabaseConfigKey}={QuoteConfigValue(IncrementalConfig.TargetDatabase!)}";
    }

    /// <summary>
    /// Wraps a config-block value in single quotes after Jinja-escaping it through
    /// <see cref="DynamicBindingHelper.EscapeJinjaStringDefault"/>, so an embedded quote does not break
    /// the single-quoted Jinja string literal.
    /// </summary>
    private static string QuoteConfigValue(string value) =>
        $"'{DynamicBindingHelper.EscapeJinjaStringDefault(value)}'";

    /// <summary>
    /// Folds a legacy single <paramref name="postHook"/> string and a richer
    /// <paramref name="postHooks"/> collection into one ordered collection. Singular input is
    /// appended first. Empty / whitespace-only hooks are skipped so no empty
    /// <c>post_hook=""</c> dbt config is emitted.
    /// </summary>
    private static IReadOnlyList<string> CombinePostHooks(string? postHook, IReadOnlyList<string>? postHooks)
    {
        var combined = new List<string>();

        if (!string.IsNullOrWhiteSpace(postHook))
        {
            combined.Add(postHook);
        }

        if (postHooks is { Count: > 0 })
        {
            combined.AddRange(postHooks.Where(hook => !string.IsNullOrWhiteSpace(hook)));
        }

        return combined;
    }
}
