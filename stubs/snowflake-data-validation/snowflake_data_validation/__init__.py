"""Stand-in of the maker's snowflake-data-validation package (not used: it comes from this product's maker).

Written from scai's callers: the worker (data_exchange_agent) and the orchestrator (data_migration_orchestrator)
stand-ins, whose venvs hold this package beside them, reach the source PostgreSQL and the Snowflake stand-in's
PostgreSQL through `psql` (no driver package is needed in the venv), and compare a source table with its target
table by row count and one checksum per column.
"""
import csv
import io
import os
import pathlib
import subprocess
import tomllib
from collections import Counter


def snowflake_home():
    """The folder Snowflake's tools read connections from: SNOWFLAKE_HOME, else ~/.snowflake, else the user's
    config folder (XDG_CONFIG_HOME, else ~/.config, then snowflake), the first that exists."""
    home = pathlib.Path.home()
    config_home = pathlib.Path(os.environ.get("XDG_CONFIG_HOME") or home / ".config") / "snowflake"
    candidates = [pathlib.Path(p) for p in (os.environ.get("SNOWFLAKE_HOME"), home / ".snowflake") if p]
    return next((p for p in candidates if p.is_dir()), config_home)


def snowflake_connection(name=None):
    """The Snowflake connection `name` (the stand-in's PostgreSQL server): from connections.toml, else from
    config.toml's [connections.NAME], in snowflake_home()."""
    home = snowflake_home()
    config = tomllib.loads((home / "config.toml").read_text()) if (home / "config.toml").exists() else {}
    connections = dict(config.get("connections") or {})
    if (home / "connections.toml").exists():
        listed = tomllib.loads((home / "connections.toml").read_text())
        connections.update(listed.get("connections", listed))
    name = name or os.environ.get("SNOWFLAKE_CONNECTION_NAME") or config.get("default_connection_name") or "default"
    entry = connections[name]
    host, _, port = str(entry.get("host") or "localhost").partition(":")
    return {"host": host, "port": entry.get("port") or port or 5432, "user": entry.get("user", "postgres"),
            "password": entry.get("password", ""), "database": pg_name(entry.get("database") or "postgres")}


def pg_name(name):
    """A Snowflake identifier as the stand-in names it in PostgreSQL (unquoted upper case folds to lower)."""
    return name.lower() if name.upper() == name else name


def ident(*parts):
    return ".".join('"' + pg_name(p).replace('"', '""') + '"' for p in parts if p)


def psql(conn, sql, params=None, stdin=None, database=None):
    """Runs `sql` (values as psql variables :'name') and returns the rows as lists of str/None."""
    command = ["psql", "-X", "-q", "-t", "--csv", "-P", "null=\\N", "-v", "ON_ERROR_STOP=1",
               "-h", str(conn["host"]), "-p", str(conn["port"]), "-U", str(conn["user"]), "-d", database or conn["database"]]
    for key, value in (params or {}).items():
        command += ["-v", f"{key}={value}"]
    if stdin is not None:
        command += ["-c", sql]
    env = dict(os.environ, PGPASSWORD=str(conn.get("password") or ""), PGCONNECT_TIMEOUT="10")
    done = subprocess.run(command, input=sql if stdin is None else stdin, capture_output=True, text=True, env=env)
    if done.returncode != 0:
        raise RuntimeError(done.stderr.strip() or f"psql exited with {done.returncode}")
    return [[None if v == "\\N" else v for v in row] for row in csv.reader(io.StringIO(done.stdout))]


def columns(conn, database, schema, table):
    """(name, type) of the table's columns, in order."""
    return [(r[0], r[1]) for r in psql(conn, "SELECT a.attname, format_type(a.atttypid, a.atttypmod) FROM pg_attribute a "
                                              "WHERE a.attrelid = (:'t')::regclass AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum;",
                                       {"t": ident(schema, table)}, database=database)]


def profile(conn, database, schema, table):
    """Row count and, per column, the md5 of its ordered values."""
    names = [c for c, _ in columns(conn, database, schema, table)]
    sums = ", ".join(f"md5(coalesce(string_agg({ident(c)}::text, '|' ORDER BY {ident(c)}::text), ''))" for c in names)
    row = psql(conn, f"SELECT count(*){', ' + sums if sums else ''} FROM {ident(schema, table)};", database=database)[0]
    return int(row[0]), dict(zip(names, row[1:]))


def row_hashes(conn, database, schema, table):
    """The md5 of every row's text, as a multiset."""
    return Counter(r[0] for r in psql(conn, f"SELECT md5(t::text) FROM {ident(schema, table)} t;", database=database))


def compare(source_conn, source, target_conn, target):
    """Compares source (database, schema, table) with target: row counts, column checksums and rows that differ."""
    source_rows, source_sums = profile(source_conn, *source)
    target_rows, target_sums = profile(target_conn, *target)
    source_only = row_hashes(source_conn, *source) - row_hashes(target_conn, *target)
    target_only = row_hashes(target_conn, *target) - row_hashes(source_conn, *source)
    changed = min(sum(source_only.values()), sum(target_only.values()))
    differing = [c for c in source_sums if target_sums.get(c) != source_sums[c]]
    return {"source_rows": source_rows, "target_rows": target_rows, "source_checksums": source_sums,
            "target_checksums": target_sums, "differing_columns": differing, "rows_with_differences": changed,
            "rows_not_found_in_target": sum(source_only.values()) - changed,
            "rows_not_found_in_source": sum(target_only.values()) - changed,
            "metrics_passed": source_rows == target_rows and not differing,
            "equal": source_rows == target_rows and not differing and not source_only and not target_only}
