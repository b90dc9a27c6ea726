"""Stand-in of the maker's snowflake-data-exchange-agent package (not used: it comes from this product's maker).

Written from scai's callers (`python -m data_exchange_agent -c <worker.toml> --no-server`, `... doctor`): the local
worker takes the queued table tasks of the orchestrator stand-in from the metadata database of the Snowflake stand-in
and copies each source table of the local PostgreSQL source into its target table in the Snowflake stand-in's
PostgreSQL (creating the schema and the table with the source's column types), then records the rows loaded.
"""
import os
import pathlib
import subprocess
import tomllib

from snowflake_data_validation import columns, compare, ident, pg_name, psql, snowflake_connection


def read_config(path):
    with open(path, "rb") as file:
        return tomllib.load(file)


def source_connection(config):
    """The [connections.source.<engine>] table: its own host/port/... or a scai source connection by name."""
    engine, entry = next(iter(config["connections"]["source"].items()))
    if "connection_name" in entry and "host" not in entry:
        home = pathlib.Path(os.environ.get("SNOWFLAKE_HOME") or pathlib.Path.home() / ".snowflake")
        saved = tomllib.loads((home / "scai" / "connections" / f"{engine}.toml").read_text())
        entry = saved["connections"][entry["connection_name"]]
    return {"host": entry.get("host", "localhost"), "port": entry.get("port", 5432),
            "user": entry.get("username") or entry.get("user"), "password": entry.get("password", ""),
            "database": entry.get("database")}


def metadata_connection(config):
    name = config.get("task_source", {}).get("snowflake_stored_procedure", {}).get("connection_name")
    database = config.get("application", {}).get("snowflake_database_for_metadata")
    conn = snowflake_connection(name)
    return dict(conn, database=pg_name(os.environ.get("CUSTOM_SNOWCONVERT_DATABASE") or database or "SNOWCONVERT_AI"))


def psql_command(conn, database, sql):
    return (["psql", "-X", "-v", "ON_ERROR_STOP=1", "-h", str(conn["host"]), "-p", str(conn["port"]),
             "-U", str(conn["user"]), "-d", database, "-c", sql],
            dict(os.environ, PGPASSWORD=str(conn.get("password") or "")))


def copy_table(source_conn, source, target_conn, target):
    """Copies source (database, schema, table) into target (database, schema, table); returns the rows copied."""
    cols = columns(source_conn, *source)
    definition = ", ".join(f"{ident(name)} {kind}" for name, kind in cols)
    psql(target_conn, f"CREATE SCHEMA IF NOT EXISTS {ident(target[1])}; "
                      f"CREATE TABLE IF NOT EXISTS {ident(target[1], target[2])} ({definition});", database=target[0])
    names = ", ".join(ident(name) for name, _ in cols)
    read_cmd, read_env = psql_command(source_conn, source[0], f"COPY (SELECT {names} FROM {ident(source[1], source[2])}) TO STDOUT")
    write_cmd, write_env = psql_command(target_conn, target[0], f"COPY {ident(target[1], target[2])} ({names}) FROM STDIN")
    reader = subprocess.Popen(read_cmd, stdout=subprocess.PIPE, stderr=subprocess.PIPE, env=read_env)
    writer = subprocess.run(write_cmd, stdin=reader.stdout, capture_output=True, text=True, env=write_env)
    reader.stdout.close()
    read_error = reader.stderr.read().decode()
    if reader.wait() != 0 or writer.returncode != 0:
        raise RuntimeError((read_error + writer.stderr).strip())
    return int(writer.stdout.split()[-1]) if writer.stdout.strip() else 0


def validate_table(metadata, workflow_id, source_conn, source, target_conn, target):
    """Compares a source table with its target (snowflake-data-validation) and records the results scai reports."""
    s = (source_conn["database"] or source["databaseName"], source["schemaName"] or "public", source["tableName"])
    t = (pg_name(target["databaseName"]), target["schemaName"] or "public", target["tableName"])
    result = compare(source_conn, s, target_conn, t)
    checks = [("ROW_COUNT", None, result["source_rows"], result["target_rows"])] + [
        ("CHECKSUM", column, value, result["target_checksums"].get(column)) for column, value in result["source_checksums"].items()]
    for criteria, column, source_value, target_value in checks:
        psql(metadata, "INSERT INTO data_validation.metrics_validation_results (workflow_id, validation_type, table_name, "
                       "column_validated, evaluation_criteria, source_value, snowflake_value, status) VALUES "
                       "(:'w', 'METRICS', :'t', NULLIF(:'c', ''), :'e', :'s', :'v', :'st');",
             {"w": workflow_id, "t": source["tableName"], "c": column or "", "e": criteria, "s": source_value,
              "v": target_value if target_value is not None else "", "st": "SUCCESS" if source_value == target_value else "FAILURE"})
    psql(metadata, "INSERT INTO data_validation.row_validation_summary (workflow_id, table_name, total_chunks, matching_chunks, "
                   "differing_chunks, total_rows_compared, rows_not_found_in_target, rows_not_found_in_source, rows_with_differences, "
                   "is_valid) VALUES (:'w', :'t', 1, :'m', :'d', :'n', :'nt', :'ns', :'rd', :'v');",
         {"w": workflow_id, "t": source["tableName"], "m": int(result["equal"]), "d": int(not result["equal"]),
          "n": result["source_rows"], "nt": result["rows_not_found_in_target"], "ns": result["rows_not_found_in_source"],
          "rd": result["rows_with_differences"], "v": str(result["equal"]).lower()})
    return result
