"""Stand-in of the maker's data_migration_orchestrator command line (see __init__.py)."""
import argparse
import json
import time
import os

from data_migration_orchestrator import config_errors, metadata_connection, migrate_schema, table_tasks
from snowflake_data_validation import psql

parser = argparse.ArgumentParser(prog="data_migration_orchestrator")
commands = parser.add_subparsers(dest="command", required=True)
doctor = commands.add_parser("doctor")
doctor.add_argument("-c", "--config")
doctor.add_argument("--source-platform")
check = commands.add_parser("validate-workflow-config")
check.add_argument("--flow")
check.add_argument("-c", "--config", required=True)
check.add_argument("--source-platform")
commands.add_parser("migrate-schema")
start = commands.add_parser("start")
start.add_argument("--log-destination")
args = parser.parse_args()

if args.command == "doctor":
    try:
        migrate_schema(metadata_connection())
        checks = [{"label": "Snowflake metadata schema", "status": "pass", "section": "Orchestrator"}]
    except Exception as error:  # reported as a failed check
        checks = [{"label": "Snowflake metadata schema", "status": "fail", "detail": str(error), "section": "Orchestrator"}]
    print(json.dumps(checks))
elif args.command == "validate-workflow-config":
    with open(args.config, encoding="utf-8") as file:
        errors = config_errors(json.load(file))
    print(json.dumps({"valid": not errors, "errors": errors}))
elif args.command == "migrate-schema":
    migrate_schema(metadata_connection())
    print("DATA_MIGRATION schema is up to date")
else:
    conn = metadata_connection()
    migrate_schema(conn)
    affinity = os.environ.get("DATA_MIGRATION_ORCHESTRATOR_AFFINITY", "")
    interval = float(os.environ.get("ORCHESTRATOR_WORKFLOW_CYCLE_INTERVAL_SECONDS") or 3)
    print(f"orchestrator started (affinity {affinity or 'any'})", flush=True)
    while True:
        print("Handling workflows", flush=True)
        for workflow_id, config in psql(conn, "UPDATE data_migration.workflow SET status = 'running' WHERE status = 'pending' "
                                              "AND (:'a' = '' OR affinity IS NULL OR affinity = :'a') RETURNING id, configuration::text;",
                                        {"a": affinity}):
            for table, spec in table_tasks(json.loads(config)):
                psql(conn, "INSERT INTO data_migration.task (workflow_id, table_name, spec) VALUES (:'w', :'t', :'s');",
                     {"w": workflow_id, "t": table, "s": json.dumps(spec)})
            print(f"workflow {workflow_id} running", flush=True)
        for workflow_id, status in psql(conn, "UPDATE data_migration.workflow w SET end_time = now(), status = CASE WHEN EXISTS "
                                              "(SELECT 1 FROM data_migration.task t WHERE t.workflow_id = w.id AND t.status = 'failed') "
                                              "THEN 'failed' ELSE 'finished' END, last_error_message = (SELECT string_agg(t.table_name || ': ' || t.error, '; ') "
                                              "FROM data_migration.task t WHERE t.workflow_id = w.id AND t.status = 'failed') WHERE w.status = 'running' "
                                              "AND NOT EXISTS (SELECT 1 FROM data_migration.task t WHERE t.workflow_id = w.id AND t.status IN ('queued', 'running')) "
                                              "RETURNING w.id, w.status;"):
            print(f"workflow {workflow_id} {status}", flush=True)
        print("Completed workflows", flush=True)
        time.sleep(interval)
