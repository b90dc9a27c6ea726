"""Stand-in of the maker's data_exchange_agent command line (see __init__.py)."""
import argparse
import json
import os
import time

from data_exchange_agent import copy_table, validate_table, metadata_connection, read_config, source_connection
from snowflake_data_validation import pg_name, psql

parser = argparse.ArgumentParser(prog="data_exchange_agent")
parser.add_argument("command", nargs="?", choices=["doctor"])
parser.add_argument("-c", "--config")
parser.add_argument("--no-server", action="store_true")
parser.add_argument("--local-results-directory")
args = parser.parse_args()

if args.command == "doctor":
    checks = []
    if args.config:
        config = read_config(args.config)
        for label, connect in (("Source connection", source_connection), ("Snowflake connection", metadata_connection)):
            try:
                conn = connect(config)
                psql(conn, "SELECT 1;", database=conn["database"])
                checks.append({"label": label, "status": "pass", "section": "DEW"})
            except Exception as error:  # reported as a failed check
                checks.append({"label": label, "status": "fail", "detail": str(error), "section": "DEW"})
    print(json.dumps(checks))
else:
    config = read_config(args.config)
    source, metadata = source_connection(config), metadata_connection(config)
    interval = float(os.environ.get("DATA_EXCHANGE_AGENT_TASK_PULL_INTERVAL_SECONDS") or 2)
    print("Starting data exchange agent (local) and 1 worker(s).", flush=True)
    print("worker-1 started and ready to process tasks.", flush=True)
    while True:
        claimed = psql(metadata, "UPDATE data_migration.task SET status = 'running', start_time = now() WHERE id = (SELECT id "
                                 "FROM data_migration.task WHERE status = 'queued' ORDER BY id LIMIT 1 FOR UPDATE SKIP LOCKED) "
                                 "RETURNING id, spec::text, workflow_id;")
        if not claimed:
            time.sleep(interval)
            continue
        task_id, spec = claimed[0][0], json.loads(claimed[0][1])
        s, t = spec["source"], spec["target"]
        try:
            if spec.get("kind") == "validate":
                result = validate_table(metadata, claimed[0][2], source, s, dict(metadata), t)
                psql(metadata, "UPDATE data_migration.task SET status = 'done', result = :'r', end_time = now() WHERE id = :'i';",
                     {"r": json.dumps(result), "i": task_id})
                print(f"task {task_id}: {t['tableName']} {'equal' if result['equal'] else 'differs'}", flush=True)
                continue
            rows = copy_table(source, (source["database"] or s.get("databaseName"), s.get("schemaName") or "public", s["tableName"]),
                              dict(metadata), (pg_name(t["databaseName"]), t["schemaName"] or "public", t["tableName"]))
            psql(metadata, "UPDATE data_migration.task SET status = 'done', rows_loaded = :'r', end_time = now() WHERE id = :'i';",
                 {"r": rows, "i": task_id})
            print(f"task {task_id}: {rows} rows into {t['tableName']}", flush=True)
        except Exception as error:  # recorded on the task, which fails the workflow
            psql(metadata, "UPDATE data_migration.task SET status = 'failed', error = :'e', end_time = now() WHERE id = :'i';",
                 {"e": str(error), "i": task_id})
            print(f"task {task_id} failed: {error}", flush=True)
