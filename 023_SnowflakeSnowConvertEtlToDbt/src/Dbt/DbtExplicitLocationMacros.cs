namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Project-level overrides that make dbt resolve model schema and database to EXACTLY
/// the value from <c>+schema:</c> / <c>+database:</c> — no target.schema prefix, even in
/// dev/CI targets. Appended LAST so they win over the auto-written routing macros.
/// </summary>
public static class DbtExplicitLocationMacros
{
    /// <summary>
    /// A schema given explicitly is used trimmed and as is, with no target.schema prefix; only a
    /// missing schema falls back to the target schema.
    /// </summary>
    public const string GenerateSchemaNameBody = """
        {% macro generate_schema_name(custom_schema_name, node) -%}
            {%- if custom_schema_name is none -%}{{ target.schema }}
            {%- else -%}{{ custom_schema_name | trim }}{%- endif -%}
        {%- endmacro %}
        """;

    /// <summary>
    /// Scoped run isolation: non-mart models land in <c>&lt;base&gt;_&lt;run_id&gt;</c>.
    /// Models whose fqn path contains "marts" stay unsuffixed, and an empty run_id keeps
    /// the plain schema. run_id is validated to fullmatch [A-Za-z0-9_]+.
    ///
    /// IMPORTANT: the mart exclusion must sit inside the is-not-none check — `==` does NOT
    /// short-circuit in Jinja, so comparing na.resource_type against none raises "'none' has no
    /// attribute resource_type" for dbt's most common none-node call (schema setup).
    /// </summary>
    public const string RunIsolatedGenerateSchemaNameBody = """
        {% macro generate_schema_name(custom_schema_name, node) -%}
            {%- set run_id = var('run_id', '') | string | trim -%}
            {%- if run_id != '' and modules.re.fullmatch('[A-Za-z0-9_]+', run_id) is none -%}
                {{ exceptions.raise_compiler_error("Invalid run_id '" ~ run_id ~ "': a run id may contain only letters, digits and underscore.") }}
            {%- endif -%}
            {%- if custom_schema_name is none -%}{%- set base_schema = target.schema -%}
            {%- else -%}{%- set base_schema = custom_schema_name | trim -%}{%- endif -%}
            {%- if run_id != '' and node is not none and node.resource_type == 'model' and 'marts' not in node.fqn[:-1] -%}
                {{ base_schema }}_{{ run_id }}
            {%- else -%}{{ base_schema }}{%- endif -%}
        {%- endmacro %}
        """;

    public const string GenerateDatabaseNameBody = """
        {% macro generate_database_name(custom_database_name, node) -%}
            {%- if custom_database_name is none -%}{{ target.database }}
            {%- else -%}{{ custom_database_name | trim }}{%- endif -%}
        {%- endmacro %}
        """;

    /// <summary>
    /// Both overrides are yielded together; AppendMissing adds whichever of them is not already
    /// present.
    /// </summary>
    public static IEnumerable<DbtMacro> Create()
    {
        yield return CreateGenerateSchemaName();
        yield return new DbtVerbatimMacro("generate_database_name", GenerateDatabaseNameBody);
    }

    public static DbtMacro CreateGenerateSchemaName() =>
        new DbtVerbatimMacro("generate_schema_name", GenerateSchemaNameBody);

    /// <summary>Run-isolation variant: non-mart models -> &lt;schema&gt;_&lt;run_id&gt;.</summary>
    public static DbtMacro CreateRunIsolatedGenerateSchemaName() =>
        new DbtVerbatimMacro("generate_schema_name", RunIsolatedGenerateSchemaNameBody);

    /// <summary>
    /// Appended AFTER the existing routing macros so the last definition of each
    /// macro wins in dbt's package macro resolution. Existing ones are never duplicated.
    /// </summary>
    public static IEnumerable<DbtMacro> AppendMissing(IEnumerable<DbtMacro> macros)
    {
        var list = macros.ToList();
        var existingKeys = list.Select(m => (m.Subfolder, m.Name)).ToHashSet();
        // Identity is the pair (Subfolder, Name), so a macro of the same name in another subfolder
        // does not block the append. The existing macros keep their order, and the new ones go at
        // the end.
        return list.Concat(Create().Where(m => !existingKeys.Contains((m.Subfolder, m.Name))));
    }
}
