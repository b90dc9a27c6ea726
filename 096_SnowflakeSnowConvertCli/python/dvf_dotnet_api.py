"""Data validation (CSnakesDataValidationOrchestrator): run_validation.

run_validation compares each table of the validation configuration (configFilePath: the YAML that
DataValidationConfigWriter writes: tables, database_mappings, schema_mappings, validation_configuration,
output_directory_path) on the source with its table on Snowflake, through the data-validation package
(snowflake_data_validation: row counts, one checksum per column, the rows that differ). The source is reached
through the connection fields it is handed (PostgreSQL and Redshift speak the PostgreSQL protocol); Snowflake
through the saved connection the target names (connectionName: connections.toml or config.toml's
[connections.NAME], where the package finds them), on the target database. It yields the messages
CSnakesProgressHandler reads: "progress" as each table starts, "error" (a classified failure: code, message,
details) and "result" (success, errorMessage, tablesProcessed, errors, outputPath), and writes one row per
table to validation_results.csv in the output directory.
"""
import csv
import datetime
import json
import os
import sys
import uuid

import yaml

_POSTGRES_DIALECTS = ("postgresql", "redshift")
_RESULTS_FILE = "validation_results.csv"


def _package():
    # The data packages come from the checkout DATA_VALIDATION_VERSION names when it names one (as scai's
    # environment step installs them), else from the environment.
    checkout = (os.environ.get("DATA_VALIDATION_VERSION") or "").strip()
    if checkout and os.path.isdir(checkout) and checkout not in sys.path:
        sys.path.append(checkout)
    import snowflake_data_validation
    return snowflake_data_validation


def _error(code, message, trace_id, **details):
    return json.dumps({"type": "error", "code": code, "message": message, "trace_id": trace_id, "details": details})


def _result(trace_id, success, output, processed=0, errors=None, message=None):
    return json.dumps({"type": "result", "success": success, "errorMessage": message, "tablesProcessed": processed,
                       "errors": errors or [], "outputPath": output, "trace_id": trace_id})


def _checks(validation, result, schema_equal):
    failed = []
    if validation.get("schema_validation", True) and not schema_equal:
        failed.append("Schema")
    if validation.get("metrics_validation", True) and not result["metrics_passed"]:
        failed.append("Metrics")
    if validation.get("row_validation", False) and not result["equal"]:
        failed.append("Rows")
    return failed


def run_validation(config_json):
    request = json.loads(config_json)
    run = request.get("config") or {}
    trace_id = run.get("traceId") or uuid.uuid4().hex
    output = run.get("outputDirectory")
    try:
        with open(run["configFilePath"], encoding="utf-8") as f:
            config = yaml.safe_load(f) or {}
        output = output or config.get("output_directory_path")
        source, target = request.get("source") or {}, request.get("target") or {}
        if source.get("platform") not in _POSTGRES_DIALECTS:
            raise ValueError("the %s source is not validated by this engine" % source.get("platform"))
        package = _package()
        target_conn = package.snowflake_connection(target.get("connectionName"))
        if target.get("database"):
            target_conn["database"] = package.pg_name(target["database"])
    except (OSError, KeyError, ValueError, ImportError, yaml.YAMLError) as error:
        message = str(error).strip()
        yield _error("ConfigError", message, trace_id)
        yield _result(trace_id, False, output, message=message)
        return
    source_conn = {"host": source.get("host"), "port": source.get("port") or 5432, "user": source.get("username"),
                   "password": source.get("password"), "database": source.get("database")}
    for side, conn in (("source", source_conn), ("target", target_conn)):
        try:
            package.psql(conn, "SELECT 1;")
        except (OSError, RuntimeError) as error:
            message = "the %s database cannot be reached: %s" % (side, str(error).strip())
            yield _error("ConnectionError", message, trace_id, side=side, host=str(conn["host"]), port=str(conn["port"]))
            yield _result(trace_id, False, output, message=message)
            return

    run_id, started = uuid.uuid4().hex, datetime.datetime.now(datetime.timezone.utc).isoformat()
    validation = config.get("validation_configuration") or {}
    rows, errors, failed_tables = [], [], []
    for table in config.get("tables") or []:
        database, schema, name = ([None, None] + table["fully_qualified_name"].split("."))[-3:]
        source_table = (source_conn["database"], schema or "public", name)
        target_table = (package.pg_name((config.get("database_mappings") or {}).get(database) or target_conn["database"]),
                        (config.get("schema_mappings") or {}).get(schema) or schema or "public",
                        table.get("target_name") or name)
        row = {"table": table["fully_qualified_name"], "target_table": ".".join(target_table)}
        try:
            source_columns = package.columns(source_conn, *source_table)
            yield json.dumps({"type": "progress", "table": table["fully_qualified_name"],
                              "columns": [c for c, _ in source_columns], "run_id": run_id,
                              "run_start_time": started, "trace_id": trace_id})
            target_columns = package.columns(target_conn, *target_table)
            result = package.compare(source_conn, source_table, target_conn, target_table)
            schema_equal = [c.lower() for c, _ in source_columns] == [c.lower() for c, _ in target_columns]
            failed = _checks(validation, result, schema_equal)
            row.update(status="Invalid" if failed else "Valid", failed_checks=", ".join(failed),
                       source_rows=result["source_rows"], target_rows=result["target_rows"],
                       differing_columns=", ".join(result["differing_columns"]),
                       rows_with_differences=result["rows_with_differences"])
            if failed:
                failed_tables.append(name)
                errors.append("%s: failed checks: %s" % (name, ", ".join(failed)))
        except (OSError, RuntimeError) as error:
            row.update(status="ExecutionError", failed_checks=str(error).strip())
            failed_tables.append(name)
            errors.append("%s: %s" % (name, str(error).strip()))
        rows.append(row)

    if output:
        os.makedirs(output, exist_ok=True)
        with open(os.path.join(output, _RESULTS_FILE), "w", encoding="utf-8", newline="") as f:
            writer = csv.DictWriter(f, ["table", "target_table", "status", "failed_checks", "source_rows", "target_rows",
                                        "differing_columns", "rows_with_differences"])
            writer.writeheader()
            writer.writerows(rows)
    message = None
    if failed_tables:
        message = "%d table(s) failed validation (%s)" % (len(failed_tables), "; ".join(errors))
    yield _result(trace_id, not failed_tables, output, len(rows), errors, message)
