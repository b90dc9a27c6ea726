"""Testbed loading (TestbedLoadService): load, source_now, check_source.

load streams JSON lines (progress, table, migrate, summary) while it copies the generated CSVs of
.scai/testbed/manifest.json into the source tables and then into the Snowflake tables. The source is
reached through the connection fields it is handed (PostgreSQL and Redshift speak the PostgreSQL
protocol); Snowflake through the named connection of connections.toml, whose host is the Snowflake
stand-in (a PostgreSQL server: database = Snowflake database, unquoted names in lower case).
"""
import json
import os
import tomllib

import psycopg2
from psycopg2 import sql

_POSTGRES_DIALECTS = ("postgresql", "redshift")


def _source(request):
    if request["sourceDialect"] not in _POSTGRES_DIALECTS:
        raise ValueError("the %s source is not supported by this loader" % request["sourceDialect"])
    fields = request["sourceConnection"]
    return psycopg2.connect(host=fields.get("host"), port=fields.get("port") or 5432,
                            user=fields.get("username"), password=fields.get("password"),
                            dbname=fields.get("database"), connect_timeout=10)


def _snowflake(name, database):
    home = os.environ.get("SNOWFLAKE_HOME") or os.path.join(os.path.expanduser("~"), ".snowflake")
    with open(os.path.join(home, "connections.toml"), "rb") as f:
        connections = tomllib.load(f)
    if not name:
        with open(os.path.join(home, "config.toml"), "rb") as f:
            name = tomllib.load(f).get("default_connection_name", "default")
    c = connections[name]
    # A connection that names no database connects to the server's default one.
    database = database or c.get("database")
    return psycopg2.connect(host=c.get("host", "localhost"), port=c.get("port", 5432), user=c.get("user"),
                            password=c.get("password"), dbname=_name(database) if database else None,
                            connect_timeout=10)


def _name(name):
    return name[1:-1] if name.startswith('"') else name.lower()


def _line(kind, **values):
    return json.dumps(dict(type=kind, **values))


def _clear(tables):
    """Empties the tables children first (highest load_level first), so no foreign key blocks a parent's rows;
    a table that cannot be emptied is left for its copy to report."""
    for connection, schema, table in reversed(tables):
        try:
            with connection.cursor() as cursor:
                cursor.execute(sql.SQL("DELETE FROM {}").format(sql.Identifier(_name(schema), _name(table))))
            connection.commit()
        except psycopg2.Error:
            connection.rollback()


def _copy(connection, schema, table, csv_path):
    with connection.cursor() as cursor, open(csv_path, encoding="utf-8") as f:
        target = sql.Identifier(_name(schema), _name(table))
        header = f.readline()
        f.seek(0)
        columns = sql.SQL(", ").join(sql.Identifier(_name(c)) for c in header.strip().split(","))
        cursor.copy_expert(sql.SQL("COPY {} ({}) FROM STDIN WITH (FORMAT csv, HEADER true)")
                           .format(target, columns).as_string(cursor), f)
        rows = cursor.rowcount
    connection.commit()
    return rows


def load(request_json):
    request = json.loads(request_json)
    root = request["projectRoot"]
    with open(os.path.join(root, ".scai", "testbed", "manifest.json"), encoding="utf-8") as f:
        tables = [t for t in json.load(f)["tables"]
                  if not request.get("whereObjectNames") or t["object"] in request["whereObjectNames"]]
    # Parents (lower load_level) are loaded before the tables whose foreign keys reference them.
    tables.sort(key=lambda t: t.get("load_level") or 0)
    summary = dict(tables_total=len(tables), tables_loaded=0, tables_failed=0, tables_skipped=0, rows_loaded=0,
                   tables_migrated=0, tables_migrate_failed=0, rows_migrated=0)
    try:
        source = _source(request)
        target = None if request.get("sourceOnly") else _snowflake(request.get("snowflakeConnectionName"),
                                                                    request.get("snowflakeDatabase"))
        bindings = request.get("targetDatabaseBindings") or {}
        targets = {}
        for t in tables:
            database = t.get("target_database") or bindings.get(t["object"])
            targets[t["object"]] = _snowflake(request.get("snowflakeConnectionName"), database) \
                if target is not None and database else target
    except Exception as error:  # noqa: BLE001 - any connection failure stops the load in setup
        yield _line("setup_failed", step="connect", reason=str(error).strip())
        yield _line("exit", code=2)
        return
    if not request.get("skipClear"):
        _clear([(source, t["source_schema"], t["source_name"]) for t in tables])
    if target is not None:
        _clear([(targets[t["object"]], t.get("target_schema") or t["source_schema"],
                 t.get("target_name") or t["source_name"]) for t in tables])
    for done, t in enumerate(tables):
        csv_path = os.path.join(root, t["csv_path"])
        yield _line("progress", table=t["object"], phase="loading", completed=done, total=len(tables),
                    rows_loaded=summary["rows_loaded"])
        try:
            rows = _copy(source, t["source_schema"], t["source_name"], csv_path)
            summary["tables_loaded"] += 1
            summary["rows_loaded"] += rows
            yield _line("table", table=t["object"], loaded=True, rows=rows)
        except Exception as error:  # noqa: BLE001 - reported per table
            source.rollback()
            summary["tables_failed"] += 1
            yield _line("table", table=t["object"], loaded=False, rows=0, error=str(error).strip())
            continue
        if target is None:
            continue
        try:
            connection = targets[t["object"]]
            rows = _copy(connection, t.get("target_schema") or t["source_schema"],
                         t.get("target_name") or t["source_name"], csv_path)
            summary["tables_migrated"] += 1
            summary["rows_migrated"] += rows
            yield _line("migrate", table=t["object"], phase="loaded", rows_copied=rows)
        except Exception as error:  # noqa: BLE001 - reported per table
            targets[t["object"]].rollback()
            summary["tables_migrate_failed"] += 1
            yield _line("migrate", table=t["object"], phase="failed", error=str(error).strip())
    for connection in set(targets.values()) - {target}:
        connection.close()
    yield _line("progress", table="", phase="done", completed=len(tables), total=len(tables),
                rows_loaded=summary["rows_loaded"])
    yield _line("summary", **summary)


def source_now(request_json):
    with _source(json.loads(request_json)) as connection, connection.cursor() as cursor:
        cursor.execute("SELECT to_char(LOCALTIMESTAMP, 'YYYY-MM-DD\"T\"HH24:MI:SS')")
        return cursor.fetchone()[0]


def check_source(request_json):
    try:
        return json.dumps(dict(ok=True, sourceClock=source_now(request_json)))
    except Exception as error:  # noqa: BLE001 - the answer names the failing part
        return json.dumps(dict(ok=False, component="connection", library="psycopg2", detail=str(error).strip()))
