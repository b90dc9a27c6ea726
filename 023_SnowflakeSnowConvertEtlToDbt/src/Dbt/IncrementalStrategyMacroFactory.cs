/*
 * Builds four dbt macros, each holding a Jinja template that renders a MERGE statement for a
 * custom incremental strategy. Every template reads target_relation, temp_relation and unique_key
 * from arg_dict and raises a compiler error when unique_key is none. When unique_key is a
 * non-string sequence, the template ANDs one equality per key; otherwise it builds a single
 * equality. The templates differ only in their WHEN clauses, which update configured columns,
 * delete, insert unmatched rows, or update per leg. Every macro is placed in the same subfolder.
 */
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Factory for dbt incremental strategy macros that correspond to SSIS data flow update semantics.
/// These macros encapsulate MERGE INTO logic configured in dbt as incremental strategies.
/// </summary>
public static class IncrementalStrategyMacroFactory
{
    /// <summary>
    /// Every macro below assigns this value to its own Subfolder property.
    /// </summary>
    public const string Subfolder = "incremental_strategies";

    /// <summary>
    /// Creates a dbt macro for an incremental update-only strategy.
    /// Updates existing rows matching the unique_key based on merge_update_columns configuration.
    /// Does NOT insert new rows — destination row count is preserved.
    /// </summary>
    public static DbtMacro CreateUpdateOnly()
    {
        // With unique_key ['id','region'] and merge_update_columns ['name'], the template renders
        // ON DBT_INTERNAL_DEST.id = DBT_INTERNAL_SOURCE.id AND DBT_INTERNAL_DEST.region =
        // DBT_INTERNAL_SOURCE.region, then UPDATE SET DBT_INTERNAL_DEST.name =
        // DBT_INTERNAL_SOURCE.name. Column names are concatenated unquoted, and an empty or absent
        // merge_update_columns list stops compilation. Because the statement has no NOT MATCHED
        // clause, source rows without a key match have no effect.
        return new DbtMacro(
            name: "get_incremental_update_only_sql",
            parameters: ["arg_dict"],
            body: """

    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set unique_key = arg_dict["unique_key"] -%}
    {%- set dest_columns = arg_dict["dest_columns"] -%}

    {%- set merge_update_columns = config.get('merge_update_columns', none) -%}

    {%- if unique_key is none -%}
        {{ exceptions.raise_compiler_error("update_only strategy requires a unique_key to be specified") }}
    {%- endif -%}

    {%- if merge_update_columns is none or merge_update_columns | length == 0 -%}
        {{ exceptions.raise_compiler_error("update_only strategy requires merge_update_columns to be specified") }}
    {%- endif -%}

    {%- if unique_key is sequence and unique_key is not string -%}
        {%- set predicates = [] -%}
        {%- for key in unique_key -%}
            {%- do predicates.append("DBT_INTERNAL_DEST." ~ key ~ " = DBT_INTERNAL_SOURCE." ~ key) -%}
        {%- endfor -%}
        {%- set join_predicate = predicates | join(" AND ") -%}
    {%- else -%}
        {%- set join_predicate = "DBT_INTERNAL_DEST." ~ unique_key ~ " = DBT_INTERNAL_SOURCE." ~ unique_key -%}
    {%- endif -%}

    {%- set set_clauses = [] -%}
    {%- for col in merge_update_columns -%}
        {%- do set_clauses.append("DBT_INTERNAL_DEST." ~ col ~ " = DBT_INTERNAL_SOURCE." ~ col) -%}
    {%- endfor -%}

    MERGE INTO {{ target_relation }} AS DBT_INTERNAL_DEST
    USING {{ temp_relation }} AS DBT_INTERNAL_SOURCE
    ON {{ join_predicate }}
    WHEN MATCHED THEN UPDATE SET
        {{ set_clauses | join(",\n        ") }}

""")
        {
            // The left side is the macro's property and the right side is this class's constant.
            Subfolder = Subfolder
        };
    }

    /// <summary>
    /// Creates a dbt macro for an incremental delete-only strategy.
    /// Deletes existing rows matching the unique_key. Does NOT insert new rows.
    /// </summary>
    public static DbtMacro CreateDeleteOnly()
    {
        // Needs only unique_key and no column config: each target row whose key matches a source
        // row is deleted, and the other source columns play no part.
        return new DbtMacro(
            name: "get_incremental_delete_only_sql",
            parameters: ["arg_dict"],
            body: """

    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set unique_key = arg_dict["unique_key"] -%}

    {%- if unique_key is none -%}
        {{ exceptions.raise_compiler_error("delete_only strategy requires a unique_key to be specified") }}
    {%- endif -%}

    {%- if unique_key is sequence and unique_key is not string -%}
        {%- set predicates = [] -%}
        {%- for key in unique_key -%}
            {%- do predicates.append("DBT_INTERNAL_DEST." ~ key ~ " = DBT_INTERNAL_SOURCE." ~ key) -%}
        {%- endfor -%}
        {%- set join_predicate = predicates | join(" AND ") -%}
    {%- else -%}
        {%- set join_predicate = "DBT_INTERNAL_DEST." ~ unique_key ~ " = DBT_INTERNAL_SOURCE." ~ unique_key -%}
    {%- endif -%}

    MERGE INTO {{ target_relation }} AS DBT_INTERNAL_DEST
    USING {{ temp_relation }} AS DBT_INTERNAL_SOURCE
    ON {{ join_predicate }}
    WHEN MATCHED THEN DELETE

""")
        {
            Subfolder = Subfolder
        };
    }

    /// <summary>
    /// Creates a dbt macro for an incremental insert-only strategy.
    /// Inserts only NEW rows that don't already exist in the destination.
    /// Does NOT update existing rows.
    /// </summary>
    public static DbtMacro CreateInsertOnly()
    {
        // Source rows with no key match are inserted across every dest_columns entry, using
        // col.quoted for both the column list and the DBT_INTERNAL_SOURCE values. For example,
        // columns id and name render INSERT (id, name) VALUES (DBT_INTERNAL_SOURCE.id,
        // DBT_INTERNAL_SOURCE.name) with quoting applied. Matched rows are not touched.
        return new DbtMacro(
            name: "get_incremental_insert_only_sql",
            parameters: ["arg_dict"],
            body: """

    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set unique_key = arg_dict["unique_key"] -%}
    {%- set dest_columns = arg_dict["dest_columns"] -%}

    {%- if unique_key is none -%}
        {{ exceptions.raise_compiler_error("insert_only strategy requires a unique_key to be specified") }}
    {%- endif -%}

    {%- if unique_key is sequence and unique_key is not string -%}
        {%- set predicates = [] -%}
        {%- for key in unique_key -%}
            {%- do predicates.append("DBT_INTERNAL_DEST." ~ key ~ " = DBT_INTERNAL_SOURCE." ~ key) -%}
        {%- endfor -%}
        {%- set join_predicate = predicates | join(" AND ") -%}
    {%- else -%}
        {%- set join_predicate = "DBT_INTERNAL_DEST." ~ unique_key ~ " = DBT_INTERNAL_SOURCE." ~ unique_key -%}
    {%- endif -%}

    {%- set insert_cols = [] -%}
    {%- set source_cols = [] -%}
    {%- for col in dest_columns -%}
        {%- do insert_cols.append(col.quoted) -%}
        {%- do source_cols.append("DBT_INTERNAL_SOURCE." ~ col.quoted) -%}
    {%- endfor -%}

    MERGE INTO {{ target_relation }} AS DBT_INTERNAL_DEST
    USING {{ temp_relation }} AS DBT_INTERNAL_SOURCE
    ON {{ join_predicate }}
    WHEN NOT MATCHED THEN INSERT
        ({{ insert_cols | join(", ") }})
    VALUES
        ({{ source_cols | join(", ") }})

""")
        {
            Subfolder = Subfolder
        };
    }

    /// <summary>
    /// Creates a dbt macro for an incremental merge-by-update-leg strategy.
    /// This branches matched updates on the source row's etl_update_leg__ value
    /// while allowing inserts of new rows based on config.
    /// </summary>
    public static DbtMacro CreateMergeByUpdateLeg()
    {
        // merge_update_legs is a list of column lists, and loop.index is 1-based. For example,
        // legs [['a'],['b','c']] render one WHEN MATCHED clause per leg: the first applies when
        // DBT_INTERNAL_SOURCE.etl_update_leg__ = 1 and updates a, and the second applies when it
        // equals 2 and updates b and c. A matched row whose leg value fits no index is left
        // unchanged. merge_update_leg_inserts defaults to true and then appends a NOT MATCHED
        // INSERT of all dest columns; when it is false, insert_clause stays empty.
        return new DbtMacro(
            name: "get_incremental_merge_by_update_leg_sql",
            parameters: ["arg_dict"],
            body: """

    {%- set target_relation = arg_dict["target_relation"] -%}
    {%- set temp_relation = arg_dict["temp_relation"] -%}
    {%- set unique_key = arg_dict["unique_key"] -%}
    {%- set dest_columns = arg_dict["dest_columns"] -%}

    {%- set merge_update_legs = config.get('merge_update_legs', none) -%}
    {%- set merge_update_leg_inserts = config.get('merge_update_leg_inserts', true) -%}

    {%- if unique_key is none -%}
        {{ exceptions.raise_compiler_error("merge_by_update_leg strategy requires a unique_key to be specified") }}
    {%- endif -%}

    {%- if merge_update_legs is none or merge_update_legs | length == 0 -%}
        {{ exceptions.raise_compiler_error("merge_by_update_leg strategy requires merge_update_legs to be specified") }}
    {%- endif -%}

    {%- if unique_key is sequence and unique_key is not string -%}
        {%- set predicates = [] -%}
        {%- for key in unique_key -%}
            {%- do predicates.append("DBT_INTERNAL_DEST." ~ key ~ " = DBT_INTERNAL_SOURCE." ~ key) -%}
        {%- endfor -%}
        {%- set join_predicate = predicates | join(" AND ") -%}
    {%- else -%}
        {%- set join_predicate = "DBT_INTERNAL_DEST." ~ unique_key ~ " = DBT_INTERNAL_SOURCE." ~ unique_key -%}
    {%- endif -%}

    {%- set matched_clauses = [] -%}
    {%- for leg in merge_update_legs -%}
        {%- set set_clauses = [] -%}
        {%- for col in leg -%}
            {%- do set_clauses.append("DBT_INTERNAL_DEST." ~ col ~ " = DBT_INTERNAL_SOURCE." ~ col) -%}
        {%- endfor -%}
        {%- do matched_clauses.append("WHEN MATCHED AND DBT_INTERNAL_SOURCE.etl_update_leg__ = " ~ loop.index ~ " THEN UPDATE SET\n        " ~ (set_clauses | join(",\n        "))) -%}
    {%- endfor -%}

    {%- set insert_clause = "" -%}
    {%- if merge_update_leg_inserts -%}
        {%- set insert_cols = [] -%}
        {%- set source_cols = [] -%}
        {%- for col in dest_columns -%}
            {%- do insert_cols.append(col.quoted) -%}
            {%- do source_cols.append("DBT_INTERNAL_SOURCE." ~ col.quoted) -%}
        {%- endfor -%}
        {%- set insert_clause = "\nWHEN NOT MATCHED THEN INSERT\n    (" ~ (insert_cols | join(", ")) ~ ")\nVALUES\n    (" ~ (source_cols | join(", ")) ~ ")" -%}
    {%- endif -%}

    MERGE INTO {{ target_relation }} AS DBT_INTERNAL_DEST
    USING {{ temp_relation }} AS DBT_INTERNAL_SOURCE
    ON {{ join_predicate }}
    {{ matched_clauses | join("\n") }}{{ insert_clause }}

""")
        {
            Subfolder = Subfolder
        };
    }
}
