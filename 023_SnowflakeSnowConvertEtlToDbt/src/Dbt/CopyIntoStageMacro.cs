/*
 * Builds a dbt macro that unloads the current model's relation into a stage path as CSV through
 * COPY INTO, or only logs a warning when stage_path is empty.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Generates a copy_into_stage macro that emits a COPY INTO @stage FROM target query.
/// </summary>
public class CopyIntoStageMacro : DbtMacro
{
    public const string MacroName = "copy_into_stage";

    /// <summary>
    /// Each optional FILE_FORMAT clause is emitted only when its argument differs from its default,
    /// so with defaults just TYPE and FIELD_DELIMITER appear; HEADER, OVERWRITE and SINGLE appear
    /// only when true.
    /// </summary>
    private const string MacroBody =
        """
          {% if stage_path %}
            {% set target_relation = this %}
            {% set copy_sql %}
              COPY INTO @{{ stage_path }}
              FROM {{ target_relation }}
              FILE_FORMAT = (
                TYPE = 'CSV'
                FIELD_DELIMITER = '{{ field_delimiter }}'
                {% if field_optionally_enclosed_by != 'NONE' %}FIELD_OPTIONALLY_ENCLOSED_BY = '{{ field_optionally_enclosed_by }}'{% endif %}
                {% if record_delimiter != '\\n' %}RECORD_DELIMITER = '{{ record_delimiter }}'{% endif %}
              )
              {% if header %}HEADER = TRUE{% endif %}
              {% if overwrite %}OVERWRITE = TRUE{% endif %}
              {% if single %}SINGLE = TRUE{% endif %}
            {% endset %}
            {% do run_query(copy_sql) %}
          {% else %}
            {% do log("WARN: stage_path is empty — skipping COPY INTO for " ~ this, info=true) %}
          {% endif %}
        """;

    /// <summary>
    /// stage_path has no default, so every call must pass it; the rest fall back to these values.
    /// </summary>
    private static readonly string[] MacroParameters =
    [
        "stage_path",
        "field_delimiter=','",
        "field_optionally_enclosed_by='NONE'",
        "record_delimiter='\\\\n'",
        "header=false",
        "overwrite=true",
        "single=true"
    ];

    public CopyIntoStageMacro() : base(
        MacroName,
        MacroParameters,
        MacroBody)
    {
    }
}
