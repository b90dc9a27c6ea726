using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Utility methods for generating dbt dynamic binding constructs (variable references instead of literal values).
/// </summary>
public static class DynamicBindingHelper
{
    private const string VarcharDataType = "VARCHAR";

    /// <summary>
    /// Generates the synthetic variable name for a prefixed property (prefix already includes instance name).
    /// Example: "TGT_MySQL_insert_sql_override" => "tgt_mysql_insert_sql_override"
    /// </summary>
    /// <param name="instanceName">The variable prefix (e.g., "tgt_mysql_insert_sql_override")</param>
    /// <returns>The generated synthetic variable name, lowercased for dbt convention</returns>
    public static string GenerateSyntheticVarName(string instanceName)
    {
        // Lowercasing is the whole transformation. The prefix is expected to already contain the
        // instance name.
        return instanceName.ToLowerInvariant();
    }

    /// <summary>
    /// Escapes a string for use as an escaped single-quote inside a Jinja 2 default value.
    /// In Jinja 2, single quotes inside a quoted string must be escaped with a backslash.
    /// Example: "it's" => "it\'s"
    /// </summary>
    /// <param name="value">The string to escape</param>
    /// <returns>The escaped string</returns>
    public static string EscapeJinjaStringDefault(string value)
    {
        // Null returns an empty string, so the quoted default in the var() call is always
        // well-formed.
        if (string.IsNullOrEmpty(value))
            return string.Empty;

        // Escape single quotes for Jinja: ' -> \'
        return value.Replace("'", "\\'");
    }

    /// <summary>
    /// Escapes a string for use inside a double-quoted SQL string literal in the config() call.
    /// Example: He said "hello" => He said \"hello\"
    /// </summary>
    /// <param name="value">The string to escape</param>
    /// <returns>The escaped string</returns>
    public static string EscapeDoubleQuotes(string value)
    {
        // Null input is not handled here and would throw.
        return value.Replace("\"", "\\\"");
    }

    /// <summary>
    /// Builds the dbt `{% set %}` / `{{ config() }}` block for dynamic binding of pre/post SQL hooks.
    /// This block must be placed before the SELECT clause in the generated SQL.
    /// Returns an empty string when neither pre nor post SQL is present.
    /// </summary>
    /// <param name="varPrefix">The variable prefix (e.g., "tgt_mysql_insert_pre_sql")</param>
    /// <param name="hasPreSql">Whether the mapping defines a pre-SQL statement</param>
    /// <param name="hasPostSql">Whether the mapping defines a post-SQL statement</param>
    /// <param name="mappingPreSql">The pre-SQL mapping default (already Jinja-escaped)</param>
    /// <param name="mappingPostSql">The post-SQL mapping default (already Jinja-escaped)</param>
    /// <returns>The dbt config/set block, or empty string if neither hook is present</returns>
    public static string BuildDynamicConfigBlock(
        string varPrefix,
        bool hasPreSql,
        bool hasPostSql,
        string mappingPreSql,
        string mappingPostSql)
    {
        // No hooks means no block at all. Callers can concatenate the result unconditionally.
        if (!hasPreSql && !hasPostSql)
            return string.Empty;

        // The key suffixes must stay in step with RegisterSyntheticVariables. Otherwise the
        // registered variables would never match the var() lookups.
        var preKey = varPrefix + "_pre_sql";
        var postKey = varPrefix + "_post_sql";

        var sb = new StringBuilder();
        sb.AppendLine("-- Pre/Post SQL hooks: the orchestration task may override these defaults at runtime via dbt --vars.");

        if (hasPreSql)
        {
            var escapedPre = EscapeJinjaStringDefault(mappingPreSql);
            sb.AppendLine($"{{% set pre_sql = var('{preKey}', '{escapedPre}') %}}");
        }

        if (hasPostSql)
        {
            var escapedPost = EscapeJinjaStringDefault(mappingPostSql);
            sb.AppendLine($"{{% set post_sql = var('{postKey}', '{escapedPost}') %}}");
        }

        // Each hook is checked at render time. A runtime override of '' disables that hook while
        // the other hook is still configured.
        if (hasPreSql && hasPostSql)
        {
            sb.AppendLine("{% if pre_sql != '' and post_sql != '' %}");
            sb.AppendLine("  {{ config(pre_hook=pre_sql, post_hook=post_sql) }}");
            sb.AppendLine("{% elif pre_sql != '' %}");
            sb.AppendLine("  {{ config(pre_hook=pre_sql) }}");
            sb.AppendLine("{% elif post_sql != '' %}");
            sb.AppendLine("  {{ config(post_hook=post_sql) }}");
            // Append is used without a line ending, so the caller controls what comes after the
            // block.
            sb.Append("{% endif %}");
        }
        else if (hasPreSql)
        {
            sb.AppendLine("{% if pre_sql != '' %}");
            sb.AppendLine("  {{ config(pre_hook=pre_sql) }}");
            sb.Append("{% endif %}");
        }
        else
        {
            sb.AppendLine("{% if post_sql != '' %}");
            sb.AppendLine("  {{ config(post_hook=post_sql) }}");
            sb.Append("{% endif %}");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Builds the dbt `{% set %}` / `{{ config() }}` block supporting multiple hook elements
    /// (e.g., when Open (inline) union SQL contributes a second hook) appended after the mapping default.
    /// Returns an empty string when neither pre nor post SQL list is non-empty.
    /// </summary>
    /// <param name="preHookElements">Ordered Jinja expressions for pre_hook components (e.g. var expression + escaped open hook literals).</param>
    /// <param name="postHookElements">Ordered Jinja expressions for post_hook components.</param>
    /// <returns>The dbt config/set block, or empty string if neither hook is present</returns>
    public static string BuildDynamicConfigBlockWithLists(
        List<string> preHookElements,
        List<string> postHookElements)
    {
        if (preHookElements.Count == 0 && postHookElements.Count == 0)
            return string.Empty;

        var sb = new StringBuilder();
        sb.AppendLine("-- Pre/Post SQL hooks: the orchestration task may override these defaults at runtime via dbt --vars.");

        var hasPre = preHookElements.Count > 0;
        var hasPost = postHookElements.Count > 0;

        if (hasPre)
        {
            // The elements are inserted verbatim as Jinja expressions. They must already be
            // quoted, for example by FormatFlatHookElement or FormatVarHookElement.
            var preList = "[" + string.Join(", ", preHookElements) + "]";
            // Empty elements are filtered out at render time. An overridden var that resolves to
            // '' then drops out of the list, and an all-empty list is falsy in the check below.
            sb.AppendLine($"{{% set pre_sql = {preList} | reject('equalto', '') | list %}}");
        }

        if (hasPost)
        {
            var postList = "[" + string.Join(", ", postHookElements) + "]";
            sb.AppendLine($"{{% set post_sql = {postList} | reject('equalto', '') | list %}}");
        }

        if (hasPre && hasPost)
        {
            sb.AppendLine("{% if pre_sql and post_sql %}");
            sb.AppendLine("  {{ config(pre_hook=pre_sql, post_hook=post_sql) }}");
            sb.AppendLine("{% elif pre_sql %}");
            sb.AppendLine("  {{ config(pre_hook=pre_sql) }}");
            sb.AppendLine("{% elif post_sql %}");
            sb.AppendLine("  {{ config(post_hook=post_sql) }}");
            sb.Append("{% endif %}");
        }
        else if (hasPre)
        {
            sb.AppendLine("{% if pre_sql %}");
            sb.AppendLine("  {{ config(pre_hook=pre_sql) }}");
            sb.Append("{% endif %}");
        }
        else
        {
            sb.AppendLine("{% if post_sql %}");
            sb.AppendLine("  {{ config(post_hook=post_sql) }}");
            sb.Append("{% endif %}");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Formats a flat SQL string as a double-quoted element for Jinja list components.
    /// </summary>
    public static string FormatFlatHookElement(string sql) => $"\"{EscapeDoubleQuotes(sql)}\"";

    /// <summary>
    /// Formats a var() expression with the mapping default as an element for Jinja list components.
    /// </summary>
    public static string FormatVarHookElement(string varName, string mappingDefault)
    {
        var escapedDefault = EscapeJinjaStringDefault(mappingDefault);
        // The default is single-quoted, so only single quotes need escaping here. Compare
        // FormatFlatHookElement, which uses double quotes.
        return $"var('{varName}', '{escapedDefault}')";
    }

    /// <summary>
    /// Registers session-level properties as synthetic variables in the context so the YAML
    /// companion will contain `type: varchar` entries for them.
    /// Variables are scoped to the workflow and session (or "mapping") and named using the {varPrefix}_{suffix} pattern.
    /// </summary>
    /// <param name="ctx">The translation context</param>
    /// <param name="varPrefix">The variable prefix (e.g., "tgt_mysql_insert_pre_sql")</param>
    /// <param name="workflowName">The workflow name for scope</param>
    /// <param name="sessionName">The session name for scope</param>
    /// <param name="sessionSqlOverride">SQL override value (if present)</param>
    /// <param name="sessionPreSql">Pre-SQL value (if present)</param>
    /// <param name="sessionPostSql">Post-SQL value (if present)</param>
    public static void RegisterSyntheticVariables(
        IEtlIrToDbtContext ctx,
        string varPrefix,
        string workflowName,
        string sessionName,
        string? sessionSqlOverride,
        string? sessionPreSql,
        string? sessionPostSql)
    {
        // A context without variable support silently skips registration, so no YAML entries are
        // produced.
        if (ctx is not IContextWithVariables varContext)
            return;

        // Both names must be non-empty to form a combined scope, for example "wf1_s_load".
        // Otherwise every variable is scoped to "mapping".
        var scope = !string.IsNullOrEmpty(workflowName) && !string.IsNullOrEmpty(sessionName)
            ? $"{workflowName}_{sessionName}"
            : "mapping";

        var syntheticDefinitions = new List<EtlVariableDefinition>();

        // Null or empty session values do not create variables. A hook whose session value is
        // empty therefore has no YAML entry.
        if (!string.IsNullOrEmpty(sessionSqlOverride))
        {
            syntheticDefinitions.Add(CreateSyntheticVariable(ctx, $"{varPrefix}_sql_override", sessionSqlOverride, scope));
        }

        if (!string.IsNullOrEmpty(sessionPreSql))
        {
            syntheticDefinitions.Add(CreateSyntheticVariable(ctx, $"{varPrefix}_pre_sql", sessionPreSql, scope));
        }

        if (!string.IsNullOrEmpty(sessionPostSql))
        {
            syntheticDefinitions.Add(CreateSyntheticVariable(ctx, $"{varPrefix}_post_sql", sessionPostSql, scope));
        }

        if (syntheticDefinitions.Count > 0)
        {
            // The synthetic variables are appended to AllDefinitions so the YAML companion includes them.
            varContext.AllDefinitions =
                varContext.AllDefinitions.Concat(syntheticDefinitions).ToList();
        }
    }

    /// <summary>
    /// Creates a synthetic <see cref="EtlVariableDefinition"/> for a session-level property.
    /// </summary>
    private static EtlVariableDefinition CreateSyntheticVariable(
        IEtlIrToDbtContext ctx,
        string varName,
        string value,
        string scope)
    {
        return new EtlVariableDefinition
        {
            Name = varName,
            Id = $"{ctx.CurrentFileName}.{varName}",
            DataType = VarcharDataType,
            Value = value,
            Scope = scope,
            IsProjectVariable = false,
            IsParameter = false,
            IsPersistent = false,
            ScopeHierarchy = [ctx.CurrentContextName],
            Namespace = string.Empty
        };
    }
}
