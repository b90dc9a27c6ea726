/*
 * Supplies the package macros for three custom dbt incremental strategies, plus the config text
 * that feeds them. Each macro body is a Jinja template that reads its specification from config
 * under its own key and takes the target and temp relations from arg_dict. It then runs a fixed
 * series of SQL statements that ends in SELECT 1. BuildStrategyMacro picks the key and wraps the
 * matching body through BuildMacro. RenderSpecBlock writes the spec entries, quoted by QuoteValue,
 * under a given name, so that name must be the same key the chosen body reads.
 */
using App.Resources;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace AssessmentAdapters;

/// <summary>
/// Holds no state: each call to BuildStrategyMacro builds a new DbtMacro, and all three bodies are
/// compile-time constants.
/// </summary>
static class HopMacros
{
    /// <summary>
    /// Each key serves both as the incremental strategy name and as the config key. The bodies
    /// below hard-code the same literals in config.get, so renaming a constant without editing its
    /// body leaves that macro without its spec.
    /// </summary>
    internal const string SynchronizeConfigKey = "hop_synchronize";
    /// <summary>
    /// SCD2 technical keys come from a sequence, from UUID_STRING, or from the technical key field
    /// of each segment's first row. Otherwise they are the current maximum plus a rank ordered by
    /// segment start and then key: a maximum of 40 and three new versions give 41, 42 and 43. When
    /// unknown_row is set, a row with not_found_key and version 1 is added once, and only if the
    /// temp relation has rows. Changed punch columns overwrite every target row of the key with the
    /// latest value, including versions inserted in the same run.
    /// </summary>
    internal const string Scd2ConfigKey = "hop_scd2";
    /// <summary>
    /// Combination counts a key combination as already present when every key column matches under
    /// EQUAL_NULL, so null key values match target nulls. Without a sequence, each new technical
    /// key is the current maximum plus the combination's rank in key order. With a maximum of 10
    /// and two new combinations, they get 11 and 12, and an empty target starts at 1. With a
    /// sequence, one NEXTVAL is drawn per new row and paired with the rows by rank.
    /// </summary>
    internal const string CombinationConfigKey = "hop_combination";

    /// <summary>
    /// Synchronize lets each temp row's operation field decide what that row does to the target,
    /// matched on all key columns. Deletes run first, then updates, then inserts, and a step is
    /// left out when its value is none; updates are also left out when update_columns is empty.
    /// With keys [id], a row with id 5 flagged with delete_value removes target id 5, and a second
    /// id 5 row flagged with insert_value adds it back afterwards. Several update rows for one key
    /// collapse to the first in update column order. Single quotes in the flag values are doubled
    /// so the values stay string literals.
    /// </summary>
    private const string SynchronizeBody = """

    {%- set spec = config.get('hop_synchronize') -%}
    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set keys = spec['keys'] -%}
    {%- set op = spec['operation_field'] -%}
    {%- set key_match = [] -%}
    {%- for k in keys -%}{%- do key_match.append('t.' ~ k ~ ' = s.' ~ k) -%}{%- endfor -%}
    {%- if spec['delete_value'] is not none %}
    DELETE FROM {{ target_relation }} AS t
    USING (
        SELECT DISTINCT {{ keys | join(', ') }}
        FROM {{ temp_relation }}
        WHERE {{ op }} = '{{ spec['delete_value'] | replace("'", "''") }}'
    ) AS s
    WHERE {{ key_match | join(' AND ') }};
    {%- endif %}
    {%- if spec['update_value'] is not none and spec['update_columns'] %}
    UPDATE {{ target_relation }} AS t
    SET {% for c in spec['update_columns'] %}{{ c }} = s.{{ c }}{% if not loop.last %}, {% endif %}{% endfor %}
    FROM (
        SELECT {{ (keys + spec['update_columns']) | join(', ') }}
        FROM {{ temp_relation }}
        WHERE {{ op }} = '{{ spec['update_value'] | replace("'", "''") }}'
        QUALIFY ROW_NUMBER() OVER (PARTITION BY {{ keys | join(', ') }} ORDER BY {{ spec['update_columns'] | join(', ') }}) = 1
    ) AS s
    WHERE {{ key_match | join(' AND ') }};
    {%- endif %}
    {%- if spec['insert_value'] is not none %}
    INSERT INTO {{ target_relation }} ({{ spec['columns'] | join(', ') }})
    SELECT {{ spec['columns'] | join(', ') }}
    FROM {{ temp_relation }}
    WHERE {{ op }} = '{{ spec['insert_value'] | replace("'", "''") }}';
    {%- endif %}
    SELECT 1

""";

    /// <summary>
    /// <c>hop_combination</c>: lands the distinct business-key combinations that the target
    /// doesn't hold yet, stamping each with the run's start timestamp — and a fresh sequence key
    /// when key_creation is sequence — so a rerun of the same run is a no-op.
    /// </summary>
    private const string CombinationBody = """

    {%- set spec = config.get('hop_combination') -%}
    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set new_rel = make_temp_relation(target_relation, '__hop_new') -%}
    {%- set keys_rel = make_temp_relation(target_relation, '__hop_keys') -%}
    {%- set keys = spec['keys'] -%}
    {%- set tk = spec['technical_key'] -%}
    {%- set run_ts = "'" ~ run_started_at.strftime('%Y-%m-%d %H:%M:%S.%f') ~ "'::TIMESTAMP_NTZ" -%}
    {%- set missing = [] -%}
    {%- for k in keys -%}{%- do missing.append('EQUAL_NULL(t.' ~ k ~ ', s.' ~ k ~ ')') -%}{%- endfor %}
    CREATE OR REPLACE TEMPORARY TABLE {{ new_rel }} AS
    SELECT s.*, ROW_NUMBER() OVER (ORDER BY {{ keys | join(', ') }}) AS hop_rn__
    FROM (SELECT DISTINCT {{ keys | join(', ') }} FROM {{ temp_relation }}) AS s
    WHERE NOT EXISTS (SELECT 1 FROM {{ target_relation }} AS t WHERE {{ missing | join(' AND ') }});
    {%- if spec['key_creation'] == 'sequence' %}
    CREATE OR REPLACE TEMPORARY TABLE {{ keys_rel }} AS
    SELECT {{ target_relation.database }}.{{ target_relation.schema }}.{{ spec['sequence'] }}.NEXTVAL AS hop_tk__
    FROM {{ new_rel }};
    {%- endif %}
    INSERT INTO {{ target_relation }} ({{ tk }}, {{ keys | join(', ') }}{% if spec['last_update_column'] %}, {{ spec['last_update_column'] }}{% endif %})
    SELECT
        {%- if spec['key_creation'] == 'sequence' %} k.hop_tk__,
        {%- else %} (SELECT COALESCE(MAX({{ tk }}), 0) FROM {{ target_relation }}) + n.hop_rn__,
        {%- endif %}
        {% for k in keys %}n.{{ k }}{% if not loop.last %}, {% endif %}{% endfor %}
        {%- if spec['last_update_column'] %}, {{ run_ts }}{% endif %}
    FROM {{ new_rel }} AS n
    {%- if spec['key_creation'] == 'sequence' %}
    JOIN (SELECT hop_tk__, ROW_NUMBER() OVER (ORDER BY hop_tk__) AS hop_rn__ FROM {{ keys_rel }}) AS k
      ON k.hop_rn__ = n.hop_rn__
    {%- endif %};
    SELECT 1

""";

    /// <summary>
    /// SCD2 numbers each key's incoming rows by stream date and then tracked columns (hop_seq__).
    /// It compares each row with the one before it, which is the target version valid at the first
    /// row's date or else the previous row. It then labels the row new_key, new_version, update or
    /// none. A running count of new_key and new_version rows splits the rows into segments: segment
    /// 0 updates the current version, and each later segment becomes one inserted version. For
    /// example, current version 3 with rows update, new_version, new_version gives segments 0, 1
    /// and 2. Version 3 takes segment 0's values and is closed; versions 4 and 5 are inserted, with
    /// 4 ending where 5 starts and 5 ending at max_date.
    /// </summary>
    private const string Scd2Body = """

    {%- set spec = config.get('hop_scd2') -%}
    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set rows_rel = make_temp_relation(target_relation, '__hop_rows') -%}
    {%- set act_rel = make_temp_relation(target_relation, '__hop_act') -%}
    {%- set seg_rel = make_temp_relation(target_relation, '__hop_seg') -%}
    {%- set keys_rel = make_temp_relation(target_relation, '__hop_keys') -%}
    {%- set keys = spec['keys'] -%}
    {%- set tracked = spec['insert_columns'] + spec['update_columns'] + spec['punch_columns'] -%}
    {%- set tk = spec['technical_key'] -%}
    {%- set version = spec['version'] -%}
    {%- set date_from = spec['date_from'] -%}
    {%- set date_to = spec['date_to'] -%}
    {%- set alt = spec['start_date_alternative'] -%}
    {%- set run_ts = "'" ~ run_started_at.strftime('%Y-%m-%d %H:%M:%S.%f') ~ "'::TIMESTAMP_NTZ" -%}
    {%- set min_date = "'" ~ spec['min_date'] ~ "'::TIMESTAMP_NTZ" -%}
    {%- set max_date = "'" ~ spec['max_date'] ~ "'::TIMESTAMP_NTZ" -%}
    {%- set vdate = ('CAST(b.' ~ spec['stream_date'] ~ ' AS TIMESTAMP_NTZ)') if spec['stream_date'] else run_ts -%}
    {%- set touched = spec['date_inserted_updated_columns'] + spec['date_updated_columns'] -%}
    {%- set inserted = spec['date_inserted_updated_columns'] + spec['date_inserted_columns'] -%}
    {%- set rk = [] -%}{%- set ck = [] -%}{%- set fk = [] -%}{%- set nk = [] -%}{%- set on_cur = [] -%}{%- set on_t = [] -%}
    {%- for k in keys -%}
      {%- do rk.append('r.' ~ k) -%}{%- do fk.append('f.' ~ k) -%}{%- do nk.append('n.' ~ k) -%}
      {%- do on_cur.append('c.' ~ k ~ ' = r.' ~ k) -%}{%- do on_t.append('t.' ~ k ~ ' = s.' ~ k) -%}
    {%- endfor -%}
    {%- set ins_changed = [] -%}{%- set any_changed = [] -%}{%- set punch_changed = [] -%}
    {%- for c in spec['insert_columns'] -%}{%- do ins_changed.append('NOT EQUAL_NULL(p.' ~ c ~ ', p.hop_prev_' ~ c ~ ')') -%}{%- endfor -%}
    {%- for c in tracked -%}{%- do any_changed.append('NOT EQUAL_NULL(p.' ~ c ~ ', p.hop_prev_' ~ c ~ ')') -%}{%- endfor -%}
    {%- for c in spec['punch_columns'] -%}{%- do punch_changed.append('NOT EQUAL_NULL(p.' ~ c ~ ', p.hop_prev_' ~ c ~ ')') -%}{%- endfor -%}
    {%- set order_in_key = ((['b.' ~ spec['stream_date']] if spec['stream_date'] else []) + (tracked if tracked else keys)) | join(', ') -%}
    {%- set new_key_from = min_date if alt == 'none' else (run_ts if alt == 'pipeline_start' else 'n.hop_start_vdate__') -%}
    {%- set new_version_from = run_ts if alt == 'pipeline_start' else 'n.hop_start_vdate__' -%}
    {%- set close_next = run_ts if alt == 'pipeline_start' else 'n.hop_next_vdate__' -%}
    {%- set close_current = run_ts if alt == 'pipeline_start' else 's.hop_close_vdate__' -%}
    {%- if spec['unknown_row'] %}
    INSERT INTO {{ target_relation }} ({{ tk }}, {{ version }})
    SELECT {{ spec['not_found_key'] }}, 1
    WHERE EXISTS (SELECT 1 FROM {{ temp_relation }})
      AND NOT EXISTS (SELECT 1 FROM {{ target_relation }} WHERE {{ tk }} = {{ spec['not_found_key'] }});
    {%- endif %}
    CREATE OR REPLACE TEMPORARY TABLE {{ rows_rel }} AS
    SELECT b.*, {{ vdate }} AS hop_vdate__,
        ROW_NUMBER() OVER (PARTITION BY {{ keys | join(', ') }} ORDER BY {{ order_in_key }}) AS hop_seq__
    FROM {{ temp_relation }} AS b;
    CREATE OR REPLACE TEMPORARY TABLE {{ act_rel }} AS
    WITH cur AS (
        SELECT {{ fk | join(', ') }}, d.{{ tk }} AS hop_cur_tk__, d.{{ version }} AS hop_cur_version__
            {%- for c in tracked %}, d.{{ c }} AS hop_cur_{{ c }}{% endfor %}
        FROM {{ rows_rel }} AS f
        JOIN {{ target_relation }} AS d
          ON {% for k in keys %}d.{{ k }} = f.{{ k }} AND {% endfor %}f.hop_vdate__ >= d.{{ date_from }} AND f.hop_vdate__ < d.{{ date_to }}
        WHERE f.hop_seq__ = 1
        QUALIFY ROW_NUMBER() OVER (PARTITION BY {{ fk | join(', ') }} ORDER BY d.{{ version }} DESC) = 1
    ),
    prev AS (
        SELECT r.*, c.hop_cur_tk__, c.hop_cur_version__
            {%- for c in tracked %},
            IFF(r.hop_seq__ = 1, c.hop_cur_{{ c }}, LAG(r.{{ c }}) OVER (PARTITION BY {{ rk | join(', ') }} ORDER BY r.hop_seq__)) AS hop_prev_{{ c }}
            {%- endfor %}
        FROM {{ rows_rel }} AS r
        LEFT JOIN cur AS c ON {{ on_cur | join(' AND ') }}
    ),
    classified AS (
        SELECT p.*,
            CASE
                WHEN p.hop_seq__ = 1 AND p.hop_cur_tk__ IS NULL THEN 'new_key'
                {%- if ins_changed %}
                WHEN {{ ins_changed | join(' OR ') }} THEN 'new_version'
                {%- endif %}
                {%- if any_changed %}
                WHEN {{ any_changed | join(' OR ') }} THEN 'update'
                {%- endif %}
                ELSE 'none'
            END AS hop_action__,
            {%- if punch_changed %}
            (p.hop_cur_tk__ IS NOT NULL OR p.hop_seq__ > 1) AND ({{ punch_changed | join(' OR ') }}) AS hop_punch__
            {%- else %}
            FALSE AS hop_punch__
            {%- endif %}
        FROM prev AS p
    )
    SELECT x.*,
        SUM(IFF(x.hop_action__ IN ('new_key', 'new_version'), 1, 0))
            OVER (PARTITION BY {% for k in keys %}x.{{ k }}{% if not loop.last %}, {% endif %}{% endfor %} ORDER BY x.hop_seq__ ROWS UNBOUNDED PRECEDING) AS hop_seg__
    FROM classified AS x;
    CREATE OR REPLACE TEMPORARY TABLE {{ seg_rel }} AS
    WITH segs AS (
        SELECT {{ keys | join(', ') }}, hop_seg__,
            MIN(hop_seq__) AS hop_start_seq__,
            MIN_BY(hop_action__, hop_seq__) AS hop_start_action__,
            MIN_BY(hop_vdate__, hop_seq__) AS hop_start_vdate__,
            BOOLOR_AGG(hop_action__ = 'update') AS hop_updated__,
            MAX(IFF(hop_action__ = 'update', hop_vdate__, NULL)) AS hop_update_vdate__,
            {%- if spec['technical_key_field'] %}
            MIN_BY({{ spec['technical_key_field'] }}, hop_seq__) AS hop_tk_field__,
            {%- endif %}
            {%- for c in tracked %}
            MAX_BY({{ c }}, hop_seq__) AS {{ c }},
            {%- endfor %}
            ANY_VALUE(hop_cur_tk__) AS hop_cur_tk__,
            ANY_VALUE(hop_cur_version__) AS hop_cur_version__
        FROM {{ act_rel }}
        GROUP BY {{ keys | join(', ') }}, hop_seg__
    )
    SELECT s.*,
        LEAD(s.hop_start_vdate__) OVER (PARTITION BY {% for k in keys %}s.{{ k }}{% if not loop.last %}, {% endif %}{% endfor %} ORDER BY s.hop_seg__) AS hop_next_vdate__,
        MAX(s.hop_seg__) OVER (PARTITION BY {% for k in keys %}s.{{ k }}{% if not loop.last %}, {% endif %}{% endfor %}) AS hop_last_seg__
    FROM segs AS s;
    UPDATE {{ target_relation }} AS t
    SET {{ date_to }} = IFF(s.hop_has_new__, {{ close_current }}, t.{{ date_to }})
        {%- for c in tracked %},
        {{ c }} = IFF(s.hop_updated__, s.{{ c }}, t.{{ c }})
        {%- endfor %}
        {%- for c in touched %},
        {{ c }} = IFF(s.hop_has_new__, {{ run_ts }}, IFF(s.hop_updated__, s.hop_update_vdate__, t.{{ c }}))
        {%- endfor %}
        {%- for c in spec['last_version_columns'] %},
        {{ c }} = IFF(s.hop_has_new__, FALSE, t.{{ c }})
        {%- endfor %}
    FROM (
        SELECT hop_cur_tk__,
            MAX(hop_seg__) >= 1 AS hop_has_new__,
            MAX(IFF(hop_seg__ = 1, hop_start_vdate__, NULL)) AS hop_close_vdate__,
            COALESCE(BOOLOR_AGG(IFF(hop_seg__ = 0, hop_updated__, NULL)), FALSE) AS hop_updated__,
            MAX(IFF(hop_seg__ = 0, hop_update_vdate__, NULL)) AS hop_update_vdate__
            {%- for c in tracked %},
            MAX(IFF(hop_seg__ = 0, {{ c }}, NULL)) AS {{ c }}
            {%- endfor %}
        FROM {{ seg_rel }}
        WHERE hop_cur_tk__ IS NOT NULL
        GROUP BY hop_cur_tk__
    ) AS s
    WHERE t.{{ tk }} = s.hop_cur_tk__ AND (s.hop_has_new__ OR s.hop_updated__);
    {%- if spec['key_creation'] == 'sequence' %}
    CREATE OR REPLACE TEMPORARY TABLE {{ keys_rel }} AS
    SELECT {{ target_relation.database }}.{{ target_relation.schema }}.{{ spec['sequence'] }}.NEXTVAL AS hop_tk__
    FROM {{ seg_rel }}
    WHERE hop_seg__ >= 1;
    {%- endif %}
    INSERT INTO {{ target_relation }} ({{ tk }}, {{ version }}, {{ date_from }}, {{ date_to }}, {{ keys | join(', ') }}
        {%- for c in tracked + inserted + spec['date_updated_columns'] + spec['last_version_columns'] %}, {{ c }}{% endfor %})
    SELECT
        {%- if spec['key_creation'] == 'sequence' %} k.hop_tk__,
        {%- elif spec['key_creation'] == 'uuid' %} UUID_STRING(),
        {%- elif spec['key_creation'] == 'field' %} n.hop_tk_field__,
        {%- else %} (SELECT COALESCE(MAX({{ tk }}), 0) FROM {{ target_relation }}) + n.hop_tk_rn__,
        {%- endif %}
        COALESCE(n.hop_cur_version__, 0) + n.hop_seg__,
        IFF(n.hop_start_action__ = 'new_key', {{ new_key_from }}, {{ new_version_from }}),
        IFF(n.hop_seg__ < n.hop_last_seg__, {{ close_next }}, {{ max_date }}),
        {{ nk | join(', ') }}
        {%- for c in tracked %}, n.{{ c }}{% endfor %}
        {%- for c in inserted %}, {{ run_ts }}{% endfor %}
        {%- for c in spec['date_updated_columns'] %}, IFF(n.hop_seg__ < n.hop_last_seg__, {{ run_ts }}, NULL){% endfor %}
        {%- for c in spec['last_version_columns'] %}, n.hop_seg__ = n.hop_last_seg__{% endfor %}
    FROM (
        SELECT *, ROW_NUMBER() OVER (ORDER BY hop_start_seq__, {{ keys | join(', ') }}) AS hop_tk_rn__
        FROM {{ seg_rel }}
        WHERE hop_seg__ >= 1
    ) AS n
    {%- if spec['key_creation'] == 'sequence' %}
    JOIN (SELECT hop_tk__, ROW_NUMBER() OVER (ORDER BY hop_tk__) AS hop_tk_rn__ FROM {{ keys_rel }}) AS k
      ON k.hop_tk_rn__ = n.hop_tk_rn__
    {%- endif %};
    {%- if spec['punch_columns'] %}
    UPDATE {{ target_relation }} AS t
    SET {% for c in spec['punch_columns'] %}{{ c }} = s.{{ c }}{% if not loop.last %}, {% endif %}{% endfor %}
        {%- for c in touched %}, {{ c }} = {{ run_ts }}{% endfor %}
    FROM (
        SELECT {{ keys | join(', ') }}
            {%- for c in spec['punch_columns'] %}, MAX_BY({{ c }}, hop_seq__) AS {{ c }}{% endfor %}
        FROM {{ act_rel }}
        GROUP BY {{ keys | join(', ') }}
        HAVING BOOLOR_AGG(hop_punch__)
    ) AS s
    WHERE {{ on_t | join(' AND ') }};
    {%- endif %}
    SELECT 1

""";

    /// <summary>
    /// The dbt incremental strategy attached to the write model of a given result status, with
    /// the package macro that implements it.
    /// </summary>
    internal static (string Strategy, DbtMacro Macro) BuildStrategyMacro(ResultStatus status) => status switch
    {
        ResultStatus.synchronized => (SynchronizeConfigKey, BuildMacro(SynchronizeConfigKey, SynchronizeBody)),
        ResultStatus.scd2  => (Scd2ConfigKey, BuildMacro(Scd2ConfigKey, Scd2Body)),
        ResultStatus.combination => (CombinationConfigKey, BuildMacro(CombinationConfigKey, CombinationBody)),
        _ => throw new InvalidOperationException(
            $"{status} does not materialize as an incremental model."),
    };

    /// <summary>
    /// The model configuration block that carries a strategy's specification entries.
    /// </summary>
    internal static string RenderSpecBlock(string name, IReadOnlyDictionary<string, object> spec) =>
        StringTable.GetString628() + name + StringTable.GetString629()
        + string.Join(StringTable.GetString66(), spec.Select(entry =>
            StringTable.GetString34() + entry.Key + StringTable.GetString736() + QuoteValue(entry.Value)))
        + StringTable.GetString630();

    /// <summary>
    /// Renders one spec value for the config block. Null and bools map to fixed strings. A string
    /// is wrapped in the same delimiter on both sides after two ordinal replacements, and the first
    /// runs before the second, so text the second inserts is not rewritten again. A string
    /// sequence, such as a key list, is quoted item by item and joined with the separator
    /// RenderSpecBlock uses. Any other type, such as a number, throws with its type name, so every
    /// spec entry has to be one of these four kinds.
    /// </summary>
    private static string QuoteValue(object? value) => value switch
    {
        null => StringTable.GetString348(),
        bool flag => flag ? StringTable.GetString594() : StringTable.GetString593(),
        string text => StringTable.GetString34()
            + text.Replace(StringTable.GetString631(), StringTable.GetString632(), StringComparison.Ordinal)
                .Replace(StringTable.GetString34(), StringTable.GetString633(), StringComparison.Ordinal)
            + StringTable.GetString34(),
        IEnumerable<string> items => StringTable.GetString634()
            + string.Join(StringTable.GetString66(), items.Select(QuoteValue))
            + StringTable.GetString635(),
        _ => throw new InvalidOperationException(StringTable.GetString636() + value.GetType().Name),
    };

    /// <summary>
    /// The macro name puts fixed text around the config key. Its single parameter name comes from
    /// the same string table entry that BuildDedupMacro in ReplaceIfRows uses, and it gets the same
    /// library subfolder.
    /// </summary>
    static DbtMacro BuildMacro(string name, string body) =>
        new(StringTable.GetString637() + name + StringTable.GetString638(), [StringTable.GetString639()], body)
        { Subfolder = PackageMacroModelGenerator.LibraryFolder };
}
