"""Test generation and ETL lineage: run_testing, request_testing_cancel, run_etl_lineage, probe_etl_connection.

run_etl_lineage re-derives the cross-workflow lineage of ETL units: from the code unit registry
(code-units.json of the registry directory: ETL units and their dependsOn edges) and/or from the ETL
sources (Informatica XML: each WORKFLOW reads the SOURCE and writes the TARGET tables of the mappings of
its sessions, and a workflow reading a table another writes depends on it; SSIS .dtsx: a package that
executes another package comes before it). It writes cur_lineage.json: the workflows, the edges, the
execution levels and, when both sides are read, the source edges the registry lacks (gaps).
run_testing runs the seeded test cases for test capture (source) and test validate (Snowflake).
"""
import glob
import json
import os
import re
import shutil
import threading
import tomllib
import xml.etree.ElementTree as ElementTree

import psycopg2
import yaml

from testbed_load_dotnet_api import _POSTGRES_DIALECTS, _snowflake

_cancel = threading.Event()
_DTS = "{www.microsoft.com/SqlServer/Dts}"


def _registry_lineage(registry_dir):
    with open(os.path.join(registry_dir, "code-units.json"), encoding="utf-8") as f:
        units = json.load(f).get("codeUnits", [])
    names = {u["id"]: (u.get("source") or {}).get("name") or u["id"] for u in units if u.get("kind") != "databaseObject"}
    edges = set()
    for u in units:
        for dependency in (u.get("dependencies") or {}).get("dependsOn", []):
            if u["id"] in names and dependency.get("id") in names:
                edges.add((names[dependency["id"]], names[u["id"]]))
    return set(names.values()), edges


def _informatica_lineage(xml_dir):
    reads, writes = {}, {}
    for file in sorted(os.listdir(xml_dir)):
        if not file.lower().endswith(".xml"):
            continue
        folder_nodes = ElementTree.parse(os.path.join(xml_dir, file)).getroot().iter("FOLDER")
        for folder in folder_nodes:
            mappings = {}
            for mapping in folder.iter("MAPPING"):
                instances = list(mapping.iter("INSTANCE"))
                mappings[mapping.get("NAME")] = (
                    {i.get("TRANSFORMATION_NAME") for i in instances if i.get("TYPE") == "SOURCE"},
                    {i.get("TRANSFORMATION_NAME") for i in instances if i.get("TYPE") == "TARGET"})
            sessions = {s.get("NAME"): s.get("MAPPINGNAME") for s in folder.iter("SESSION")}
            for workflow in folder.iter("WORKFLOW"):
                name = workflow.get("NAME")
                reads.setdefault(name, set())
                writes.setdefault(name, set())
                for task in workflow.iter("TASKINSTANCE"):
                    source, target = mappings.get(sessions.get(task.get("TASKNAME")), (set(), set()))
                    reads[name] |= source
                    writes[name] |= target
    edges = {(writer, reader) for writer in writes for reader in reads
             if writer != reader and writes[writer] & reads[reader]}
    return set(reads), edges


def _ssis_lineage(xml_dir):
    packages, edges = set(), set()
    for file in sorted(os.listdir(xml_dir)):
        if not file.lower().endswith(".dtsx"):
            continue
        name = os.path.splitext(file)[0]
        packages.add(name)
        for task in ElementTree.parse(os.path.join(xml_dir, file)).getroot().iter("ExecutePackageTask"):
            called = (task.findtext("PackageName") or "").strip()
            if called:
                edges.add((os.path.splitext(os.path.basename(called))[0], name))
    return packages, edges


def _levels(workflows, edges):
    level = {}
    remaining = set(workflows)
    depth = 0
    while remaining:
        ready = {w for w in remaining if not any(b == w and a in remaining for a, b in edges)}
        if not ready:
            raise ValueError("the lineage has a cycle through " + ", ".join(sorted(remaining)))
        for w in ready:
            level[w] = depth
        remaining -= ready
        depth += 1
    return [sorted(w for w in level if level[w] == d) for d in range(depth)]


def run_etl_lineage(config_json):
    config = json.loads(config_json)
    try:
        if config.get("cur_only") and config.get("xml_only"):
            raise ValueError("--cur-only and --xml-only leave no lineage source; pass at most one")
        workflows, edges, gaps = set(), set(), None
        if not config.get("xml_only"):
            if not config.get("registry_dir"):
                raise ValueError("a registry directory (--registry-dir) is needed unless --xml-only")
            yield json.dumps({"message": "Reading the registry " + config["registry_dir"]})
            workflows, edges = _registry_lineage(config["registry_dir"])
        if not config.get("cur_only"):
            if not config.get("xml_dir"):
                raise ValueError("an ETL source directory (--xml-dir) is needed unless --cur-only")
            yield json.dumps({"message": "Parsing the ETL sources in " + config["xml_dir"]})
            parse = _ssis_lineage if (config.get("etl_type") or "").lower() == "ssis" else _informatica_lineage
            source_workflows, source_edges = parse(config["xml_dir"])
            if not config.get("xml_only"):
                gaps = sorted(source_edges - edges)
            workflows |= source_workflows
            edges |= source_edges
        if config.get("only_workflow"):
            only = config["only_workflow"]
            edges = {e for e in edges if only in e}
            workflows = {w for w in workflows if w == only or any(w in e for e in edges)}
        report = {"workflows": sorted(workflows),
                  "edges": [{"from": a, "to": b} for a, b in sorted(edges)],
                  "levels": _levels(workflows, edges)}
        if gaps is not None:
            report["gaps"] = [{"from": a, "to": b} for a, b in gaps]
        text = json.dumps(report, indent=2)
        output = config.get("output")
        if output:
            os.makedirs(os.path.dirname(os.path.abspath(output)), exist_ok=True)
            with open(output, "w", encoding="utf-8") as f:
                f.write(text)
            if config.get("emit_mermaid"):
                with open(os.path.splitext(output)[0] + ".mmd", "w", encoding="utf-8") as f:
                    f.write("graph LR\n" + "".join('  "%s" --> "%s"\n' % e for e in sorted(edges)))
        else:
            yield json.dumps({"message": text})
        failed = bool(gaps) and config.get("fail_on_gap")
        yield json.dumps({"type": "result", "success": not failed, "output_path": output,
                          "error_message": "%d lineage edge(s) of the sources are missing from the registry" % len(gaps)
                          if failed else None})
    except (OSError, ValueError, ElementTree.ParseError) as error:
        yield json.dumps({"type": "result", "success": False, "error_message": str(error)})


def probe_etl_connection(platform, connection_name, project_root):
    home = os.environ.get("SNOWFLAKE_HOME") or os.path.join(os.path.expanduser("~"), ".snowflake")
    path = os.path.join(home, "scai", "connections", platform + ".toml")
    steps = []
    try:
        with open(path, "rb") as f:
            document = tomllib.load(f)
        name = connection_name or document.get("default_connection", "")
        fields = document.get("connections", {})[name]
        steps.append({"name": "Credentials", "ok": True, "detail": ""})
    except (OSError, KeyError, tomllib.TOMLDecodeError) as error:
        steps.append({"name": "Credentials", "ok": False, "detail": "no connection '%s' in %s (%s)" % (
            connection_name, path, error)})
        return json.dumps({"ok": False, "message": steps[0]["detail"], "steps": steps})
    tool = fields.get("pmcmd_path") or ("pmcmd" if platform == "informatica" else "dtexec")
    found = shutil.which(tool) is not None
    steps.append({"name": "Executable", "ok": found,
                  "detail": "" if found else "'%s' is not an executable on this machine" % tool})
    return json.dumps({"ok": found, "message": "connection usable" if found else steps[-1]["detail"],
                       "steps": steps, "connection": name,
                       "fields": {k: str(v) for k, v in fields.items() if "password" not in k and "passphrase" not in k}})


def request_testing_cancel():
    _cancel.set()



def _cases(root, only):
    for test_file in sorted(glob.glob(os.path.join(root, "artifacts", "**", "test", "*.yml"), recursive=True)):
        with open(test_file, encoding="utf-8") as f:
            spec = yaml.safe_load(f) or {}
        stem = os.path.splitext(os.path.basename(test_file))[0]
        for number, args in enumerate((spec.get("validation") or {}).get("test_cases") or [], 1):
            name = "%s#%d" % (stem, number)
            if not only or name in only:
                yield stem, name, spec["validation"]["steps"], list(args or [])


def _run(connection, query, args):
    # The seeded call leaves its argument list empty: the case's arguments fill it as parameters.
    if query.rstrip().endswith("()"):
        query = query.rstrip()[:-1] + ", ".join(["%s"] * len(args)) + ")"
    with connection.cursor() as cursor:
        cursor.execute(query, args)
        return [[None if v is None else str(v) for v in row] for row in cursor.fetchall()] if cursor.description else []


def run_testing(config_json):
    """capture: runs each seeded case (artifacts/**/test/*.yml, validation.test_cases) on the source and keeps
    what its steps return as the baseline (.scai/baselines/<unit>.json); validate: runs the target queries on
    Snowflake (the validation database) and compares them with the baseline. Each case is rolled back."""
    _cancel.clear()
    request = json.loads(config_json)
    mode, root, config = request["mode"], request["projectRoot"], request.get("config") or {}
    result = {"type": "result", "success": False, "total_cases": 0, "passed": 0, "failed": 0, "errors": 0,
              "no_baseline": 0, "failed_cases": [], "baseline_files": [], "captured_rows": 0}
    try:
        if mode == "capture":
            source = request.get("source") or {}
            if source.get("platform") not in _POSTGRES_DIALECTS:
                raise ValueError("capture runs on a PostgreSQL or Redshift source, not %s" % source.get("platform"))
            connection = psycopg2.connect(host=source.get("host"), port=source.get("port") or 5432,
                                          user=source.get("username"), password=source.get("password"),
                                          dbname=source.get("database"), connect_timeout=10)
        elif mode == "validate":
            target = request.get("target") or {}
            connection = _snowflake(target.get("connectionName"), config.get("validationDatabase") or target.get("database"))
        else:
            raise ValueError("'%s' is not run by this test runner" % mode)
        baselines = {}
        for stem, name, steps, args in _cases(root, config.get("onlyCases")):
            if _cancel.is_set():
                break
            result["total_cases"] += 1
            path = os.path.join(root, ".scai", "baselines", stem + ".json")
            if stem not in baselines:
                baselines[stem] = json.load(open(path, encoding="utf-8")) if os.path.isfile(path) else {}
            status = "PASS"
            try:
                if mode == "capture":
                    rows = [_run(connection, step["source_query"], args) for step in steps]
                    baselines[stem][name] = rows
                    result["captured_rows"] += sum(len(r) for r in rows)
                    result["passed"] += 1
                elif name not in baselines[stem]:
                    status = "NO_BASELINE"
                    result["no_baseline"] += 1
                else:
                    # The converted objects live in the validation database: the source database qualifier goes.
                    rows = [_run(connection, re.sub(r"^(\s*CALL\s+)\w+\.(\w+\.\w+)", r"\1\2", step["target_query"], flags=re.I), args)
                            for step in steps]
                    if rows == baselines[stem][name]:
                        result["passed"] += 1
                    else:
                        status = "FAIL"
                        result["failed"] += 1
                        result["failed_cases"].append({"name": name, "status": "failed", "error_message":
                                                       "Snowflake returned %s, the source %s" % (rows, baselines[stem][name])})
            except psycopg2.Error as error:
                result["errors"] += 1
                result["failed_cases"].append({"name": name, "status": "error", "error_message": str(error).strip()})
                status = "ERROR"
            finally:
                connection.rollback()
            yield json.dumps({"type": "progress", "procedure": name, "status": status})
        if mode == "capture":
            for stem, cases in baselines.items():
                path = os.path.join(root, ".scai", "baselines", stem + ".json")
                os.makedirs(os.path.dirname(path), exist_ok=True)
                with open(path, "w", encoding="utf-8") as f:
                    json.dump(cases, f, indent=1)
                result["baseline_files"].append(path)
        result["success"] = result["total_cases"] > 0 and result["total_cases"] == result["passed"]
        if result["total_cases"] == 0:
            result["error_message"] = "no seeded test case has arguments (validation.test_cases of artifacts/**/test/*.yml)"
    except (OSError, ValueError, KeyError, psycopg2.Error) as error:
        result["error_message"] = str(error).strip()
    yield json.dumps(result)
