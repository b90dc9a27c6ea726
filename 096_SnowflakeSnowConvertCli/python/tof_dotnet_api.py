"""Test generation and ETL lineage: run_testing, request_testing_cancel, run_etl_lineage, probe_etl_connection.

run_etl_lineage re-derives the cross-workflow lineage of ETL units: from the code unit registry
(code-units.json of the registry directory: ETL units and their dependsOn edges) and/or from the ETL
sources (Informatica XML: each WORKFLOW reads the SOURCE and writes the TARGET tables of the mappings of
its sessions, and a workflow reading a table another writes depends on it; SSIS .dtsx: a package that
executes another package comes before it). It writes cur_lineage.json: the workflows, the edges, the
execution levels and, when both sides are read, the source edges the registry lacks (gaps).
run_testing runs the seeded test cases for test capture (source) and test validate (Snowflake, with the coverage
payload of the calls it ran and of the statements they ran under --coverage), and the converted ETL units for test etl-validate.
"""
import datetime
import glob
import hashlib
import json
import os
import re
import shutil
import subprocess
import threading
import tomllib
import xml.etree.ElementTree as ElementTree

import psycopg2
import yaml

from psycopg2 import sql

from testbed_load_dotnet_api import _POSTGRES_DIALECTS, _name, _snowflake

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


def _etl_connections_file(platform):
    home = os.environ.get("SNOWFLAKE_HOME") or os.path.join(os.path.expanduser("~"), ".snowflake")
    return os.path.join(home, "scai", "connections", platform + ".toml")


def _etl_connection(path, connection_name):
    """The name and the fields, secrets included, of an ETL connection of the platform's connections file."""
    with open(path, "rb") as f:
        document = tomllib.load(f)
    name = connection_name or document.get("default_connection", "")
    return name, document.get("connections", {})[name]


def probe_etl_connection(platform, connection_name, project_root):
    path = _etl_connections_file(platform)
    steps = []
    try:
        name, fields = _etl_connection(path, connection_name)
        steps.append({"name": "Credentials", "ok": True, "detail": ""})
    except (OSError, KeyError, tomllib.TOMLDecodeError) as error:
        # The connection looked for: the one given, else the file's default_connection (the KeyError's key).
        missing = isinstance(error, KeyError)
        name = connection_name or (error.args[0] if missing else "")
        if name:
            detail = "no connection '%s' in %s" % (name, path)
        else:
            detail = "no ETL connection is named: none was given and %s %s" % (
                path, "names no default_connection" if missing else "cannot be read")
        if not missing:
            detail += " (%s)" % error
        steps.append({"name": "Credentials", "ok": False, "detail": detail})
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
            if not only or number in only:
                yield stem, name, spec["validation"]["steps"], list(args or []), test_file


def _registry_units(root):
    """The code units of the project's registry (.scai/registry/code-units.json); none when it is missing."""
    path = os.path.join(root, ".scai", "registry", "code-units.json")
    if not os.path.isfile(path):
        return []
    with open(path, encoding="utf-8") as f:
        return json.load(f).get("codeUnits", [])


def _unit_of_test(units, root, test_file):
    """The unit whose artifacts folder holds the test file (<artifacts path>/test/<unit>.yml)."""
    folder = os.path.relpath(os.path.dirname(os.path.dirname(test_file)), root).replace(os.sep, "/")
    return next((u for u in units if (((u.get("files") or {}).get("artifacts") or {}).get("path") or "").strip("/") == folder),
                None)


def _run(connection, query, args):
    # The seeded call holds a slot "{ N }" for the case's argument N, or leaves its argument list empty: the case's
    # arguments fill it as parameters.
    slots = [int(n) for n in re.findall(r"\{\s*(\d+)\s*\}", query)]
    if slots:
        query, args = re.sub(r"\{\s*\d+\s*\}", "%s", query), [args[n] for n in slots]
    elif query.rstrip().endswith("()"):
        query = query.rstrip()[:-1] + ", ".join(["%s"] * len(args)) + ")"
    with connection.cursor() as cursor:
        cursor.execute(query, args)
        return [[None if v is None else str(v) for v in row] for row in cursor.fetchall()] if cursor.description else []


def _log_nested_statements(connection):
    """Has the server log the plan of every statement a call runs to this session (auto_explain, which a superuser
    loads); False when it cannot, and only the calls are recorded."""
    try:
        with connection.cursor() as cursor:
            cursor.execute("LOAD 'auto_explain'")
            cursor.execute("SET auto_explain.log_min_duration = 0; SET auto_explain.log_nested_statements = on; "
                           "SET auto_explain.log_format = json; SET client_min_messages = log")
        connection.commit()
        connection.notices = []
        return True
    except psycopg2.Error:
        connection.rollback()
        return False


def _nested_statements(connection):
    """The statements the session's last queries ran inside a call, from the plans logged since the notices were
    cleared (the call itself logs none)."""
    texts = []
    for notice in connection.notices:
        plan = notice[notice.find("{"):]
        try:
            texts.append(json.loads(plan)["Query Text"].strip().rstrip(";"))
        except (ValueError, KeyError):
            continue
    return texts


def _binds(text, names):
    """A statement a call ran, with each reference to one of the procedure's parameters written as the converted body
    reads it, a bind (:name); quoted text, qualified names and binds stay as they are."""
    if not names:
        return text
    pattern = r"""'(?:[^']|'')*'|"[^"]*"|(?<![\w.:$])(%s)(?![\w$])""" % "|".join(map(re.escape, names))
    return re.sub(pattern, lambda match: ":" + match.group(1) if match.group(1) else match.group(0), text, flags=re.I)


def _unit_name(unit):
    return (unit.get("source") or {}).get("name") or unit["id"]


def _like(pattern):
    """A SQL LIKE pattern (% any run, _ any character) as a case-insensitive regular expression."""
    return re.compile("^" + "".join(".*" if c == "%" else "." if c == "_" else re.escape(c) for c in pattern) + "$", re.I)


def _sql_statements(text):
    """The statements of a SQL file, split at semicolons outside quotes and $$ bodies."""
    statements, start, quote, i = [], 0, None, 0
    while i < len(text):
        if quote:
            if text.startswith(quote, i):
                i, quote = i + len(quote), None
                continue
        elif text.startswith("$$", i) or text[i] in "'\"":
            quote = "$$" if text.startswith("$$", i) else text[i]
            i += len(quote)
            continue
        elif text.startswith("--", i):
            i = text.find("\n", i) if text.find("\n", i) >= 0 else len(text)
            continue
        elif text[i] == ";":
            statements.append(text[start:i])
            start = i + 1
        i += 1
    statements.append(text[start:])
    return [st.strip() for st in statements if st.strip()]


def _converted_sql_files(unit, root):
    """The unit's converted SQL: its converted file or folder and the .sql targets of its parts."""
    paths = [((unit.get("files") or {}).get("converted") or {}).get("path")]
    paths += [(part.get("target") or {}).get("path") for part in unit.get("parts") or []]
    files = []
    for path in filter(None, paths):
        full = os.path.join(root, path)
        found = sorted(glob.glob(os.path.join(full, "**", "*.sql"), recursive=True)) if os.path.isdir(full) else [full]
        files += [f for f in found if f.lower().endswith(".sql") and os.path.isfile(f) and f not in files]
    return files


def _table_rows(connection, table):
    with connection.cursor() as cursor:
        cursor.execute(sql.SQL("SELECT * FROM {}").format(sql.Identifier(*[_name(n) for n in table.split(".")[-2:]])))
        return sorted(["" if v is None else str(v) for v in row] for row in cursor.fetchall())


def _pmrep(fields):
    """pmrep as the ETL connection names it, else beside pmcmd, else on PATH."""
    beside = os.path.join(os.path.dirname(fields.get("pmcmd_path") or ""), "pmrep")
    return fields.get("pmrep_path") or (beside if os.path.isfile(beside) else "pmrep")


def _deploy(platform, unit, root, connection_name, run_id, dry_run):
    """--deploy-units: the unit's workflow export is imported into the PowerCenter repository of its ETL connection
    (pmrep connect, then objectimport, replacing what the folder holds); with dry_run the deploy is only resolved.
    Gives the deploy record and the commands (the password masked); a platform with no deploy gives None."""
    if platform != "informatica":
        return None, []
    fields = _etl_connection(_etl_connections_file(platform), connection_name)[1]
    if not fields.get("repository"):
        raise ValueError("the ETL connection names no repository (--repository) to import the workflow into")
    artifact = os.path.join(root, ((unit.get("files") or {}).get("source") or {}).get("path") or "")
    export = ElementTree.parse(artifact).getroot()
    source_repository, folder = export.find("REPOSITORY").get("NAME"), next(export.iter("FOLDER")).get("NAME")
    control = os.path.join(root, ".scai", "deploy", _unit_name(unit) + ".import.xml")
    pmrep = _pmrep(fields)
    commands = [[pmrep, "connect", "-r", fields["repository"], "-d", fields.get("domain", ""), "-n", fields.get("user", ""),
                 "-x", fields.get("password", ""), "-s", fields.get("security_domain") or "Native"],
                [pmrep, "objectimport", "-i", artifact, "-c", control]]
    shown = [" ".join("****" if i and c[i - 1] == "-x" else a for i, a in enumerate(c)) for c in commands]
    if not dry_run:
        os.makedirs(os.path.dirname(control), exist_ok=True)
        with open(control, "w", encoding="utf-8") as f:
            f.write('<?xml version="1.0" encoding="UTF-8"?>\n<!DOCTYPE IMPORTPARAMS SYSTEM "impcntl.dtd">\n'
                    '<IMPORTPARAMS CHECKIN_AFTER_IMPORT="YES" CHECKIN_COMMENTS="scai test etl-validate --deploy-units">\n'
                    '<FOLDERMAP SOURCEFOLDERNAME="%s" SOURCEREPOSITORYNAME="%s" TARGETFOLDERNAME="%s" TARGETREPOSITORYNAME="%s"/>\n'
                    '<RESOLVECONFLICT><TYPEOBJECT OBJECTTYPENAME="ALL" RESOLUTION="REPLACE"/></RESOLVECONFLICT>\n'
                    '</IMPORTPARAMS>\n' % (folder, source_repository, folder, fields["repository"]))
        for command, text in zip(commands, shown):
            run = subprocess.run(command, capture_output=True, text=True, timeout=3600, check=False)
            if run.returncode != 0:
                raise ValueError("the import failed (%s): %s" % (text, (run.stdout + run.stderr).strip()[-500:]))
    with open(artifact, "rb") as f:
        sha256 = hashlib.sha256(f.read()).hexdigest()
    return {"run_id": run_id, "platform": platform, "unit_id": unit["id"], "artifact_path": artifact,
            "artifact_sha256": sha256, "target_location": "%s/%s" % (fields["repository"], folder), "tool": "pmrep",
            "deployed_at": "" if dry_run else datetime.datetime.now(datetime.timezone.utc).isoformat()}, shown


def _etl_validate(request, config, result):
    """etl-validate: each converted ETL unit of the platform (the registry's etl units, narrowed by --pipeline, in
    lineage order with --with-lineage) that test seed gave an etl-test file (<artifacts>/etl-test/<unit>.yml):
    the package runs on its platform (unless --skip-source-execution), the unit's converted SQL runs on Snowflake,
    and each comparison.tables pair is compared, source rows against Snowflake rows. --where keeps the units the
    registry selected (unitIds); --deploy-units imports each unit into its platform first (_deploy), and
    --deploy-dry-run only resolves and logs every unit's deploy, each unit skipped. --check-env checks the Snowflake
    connection, the platform's executable (and the deploy tooling) and the units instead."""
    root, platform = request["projectRoot"], (config.get("platform") or "").lower()
    target = request.get("target") or {}
    units = [u for u in _registry_units(root) if u.get("kind") == "etl"
             and ((u.get("source") or {}).get("platform") or "").lower() == platform]
    if config.get("pipeline"):
        units = [u for u in units if _like(config["pipeline"]).match(_unit_name(u))]
    if config.get("unitIds") is not None:
        units = [u for u in units if u["id"] in config["unitIds"]]
    deploy, dry_run = config.get("deployUnits") or config.get("deployDryRun"), config.get("deployDryRun")
    if config.get("withLineage"):
        with open(os.path.join(root, "reports", "lineage", "cur_lineage.json"), encoding="utf-8") as f:
            level = {w: i for i, names in enumerate(json.load(f).get("levels", [])) for w in names}
        units = sorted((u for u in units if _unit_name(u) in level), key=lambda u: level[_unit_name(u)])

    def snowflake():
        return _snowflake(config.get("snowflakeConnectionName") or target.get("connectionName"),
                          config.get("validationDatabase") or target.get("database"))

    def outcome(name, status, message=None, infra=None):
        key = {"PASS": "passed", "FAIL": "failed", "ERROR": "errors", "NO_TEST": "no_baseline", "SKIPPED": "not_run"}[status]
        result[key] += 1
        if status in ("FAIL", "ERROR"):
            result["failed_cases"].append({"name": name, "status": status.lower(), "error_message": message,
                                           "infra_reason": infra})
        return json.dumps({"type": "progress", "procedure": name, "status": status, "error_message": message})

    if config.get("checkEnv"):
        probe = json.loads(probe_etl_connection(platform, config.get("etlConnectionName"), root))
        checks = [("%s units" % platform, bool(units), "no converted %s unit is in the registry" % platform),
                  ("%s executable" % platform, probe["ok"], probe["message"])]
        try:
            snowflake().close()
            checks.append(("Snowflake connection", True, None))
        except (OSError, KeyError, psycopg2.Error) as error:
            checks.append(("Snowflake connection", False, str(error).strip()))
        if deploy and platform == "informatica":
            fields = probe.get("fields") or {}
            checks += [("pmrep executable", shutil.which(_pmrep(fields)) is not None, "'%s' is not an executable on this machine" % _pmrep(fields)),
                       ("deploy repository", bool(fields.get("repository")), "the ETL connection names no repository (--repository)")]
        for name, ok, message in checks:
            yield outcome(name, "PASS" if ok else "ERROR", None if ok else message, None if ok else "environment")
        # The figures count the units, not the checks: each unit is ready when every check passed, an error if not.
        failed = result["errors"] > 0
        result.update(total_cases=len(units), passed=0 if failed else len(units), errors=len(units) if failed else 0)
        return
    for unit in units:
        if _cancel.is_set():
            break
        name = _unit_name(unit)
        stem = os.path.splitext(os.path.basename(((unit.get("files") or {}).get("source") or {}).get("path") or unit["id"]))[0]
        spec_path = os.path.join(root, ((unit.get("files") or {}).get("artifacts") or {}).get("path") or "", "etl-test", stem + ".yml")
        result["total_cases"] += 1
        if not dry_run and not os.path.isfile(spec_path):
            yield outcome(name, "NO_TEST")
            continue
        try:
            record, commands = _deploy(platform, unit, root, config.get("etlConnectionName"),
                                       request.get("sessionId") or "etl-validate", dry_run) if deploy else (None, [])
        except (OSError, KeyError, ValueError, StopIteration, AttributeError, tomllib.TOMLDecodeError, ElementTree.ParseError) as error:
            yield outcome(name, "ERROR", "the unit's deploy failed: %s" % error, "deploy")
            continue
        if record is not None:
            result["deploy_records"].append(record)
        if dry_run:
            result["deploy_dry_run_units"] += 1
            yield json.dumps({"type": "output", "message": "%s: %s" % (name, "; ".join(commands) if commands
                                                                        else "%s has no deploy step" % platform)})
            yield outcome(name, "SKIPPED")
            continue
        with open(spec_path, encoding="utf-8") as f:
            spec = yaml.safe_load(f) or {}
        tables = [t for t in (spec.get("comparison") or {}).get("tables") or [] if t.get("source") and t.get("target")]
        connection = None
        try:
            source = None
            if not config.get("skipSourceExecution"):
                probe = json.loads(probe_etl_connection(platform, config.get("etlConnectionName"), root))
                if not probe["ok"]:
                    yield outcome(name, "ERROR", "the package cannot run on its platform here: %s "
                                  "(--skip-source-execution validates the Snowflake side alone)" % probe["message"], "source_execution")
                    continue
                fields = _etl_connection(_etl_connections_file(platform), config.get("etlConnectionName"))[1]
                package = os.path.join(root, ((unit.get("files") or {}).get("source") or {}).get("path") or "")
                command = [fields.get("pmcmd_path") or "pmcmd", "startworkflow", "-sv", fields.get("service", ""), "-d",
                           fields.get("domain", ""), "-u", fields.get("user", ""), "-p", fields.get("password", ""), "-wait", name] \
                    if platform == "informatica" else ["dtexec", "/F", package]
                run = subprocess.run(command, capture_output=True, text=True, timeout=3600, check=False)
                if run.returncode != 0:
                    yield outcome(name, "ERROR", "the package's run on %s failed: %s" % (platform, (run.stdout + run.stderr).strip()[-500:]),
                                  "source_execution")
                    continue
            # The source tables are read through the source connection (PostgreSQL and Redshift speak its protocol);
            # without one, only the Snowflake side is checked.
            fields = request.get("source") or {}
            if fields and fields.get("platform") not in _POSTGRES_DIALECTS:
                yield outcome(name, "ERROR", "the source tables of a %s source cannot be read here" % fields.get("platform"),
                              "source_connection")
                continue
            if fields:
                source = psycopg2.connect(host=fields.get("host"), port=fields.get("port") or 5432, user=fields.get("username"),
                                          password=fields.get("password"), dbname=fields.get("database"), connect_timeout=10)
            connection = snowflake()
            ran = 0
            for path in _converted_sql_files(unit, root):
                with open(path, encoding="utf-8") as f:
                    for statement in _sql_statements(f.read()):
                        with connection.cursor() as cursor:
                            cursor.execute(statement)
                        ran += 1
            connection.commit()
            if ran == 0:
                yield outcome(name, "ERROR", "the unit has no converted SQL to run")
                continue
            differences = []
            for table in tables:
                target_rows = _table_rows(connection, table["target"])
                if source is not None and _table_rows(source, table["source"]) != target_rows:
                    differences.append("%s -> %s" % (table["source"], table["target"]))
            yield outcome(name, "FAIL", "the rows of %s differ" % ", ".join(differences)) if differences else outcome(name, "PASS")
        except (OSError, KeyError, psycopg2.Error) as error:
            if connection is not None:
                connection.rollback()
            yield outcome(name, "ERROR", str(error).strip())


def run_testing(config_json):
    """capture: runs each seeded case (artifacts/**/test/*.yml, validation.test_cases) on the source and keeps
    what its steps return as the baseline (.scai/baselines/<unit>.json); validate: runs the target queries on
    Snowflake (the validation database) and compares them with the baseline. Each case is rolled back."""
    _cancel.clear()
    request = json.loads(config_json)
    mode, root, config = request["mode"], request["projectRoot"], request.get("config") or {}
    result = {"type": "result", "success": False, "total_cases": 0, "passed": 0, "failed": 0, "errors": 0,
              "no_baseline": 0, "not_run": 0, "failed_cases": [], "baseline_files": [], "captured_rows": 0,
              "deploy_records": [], "deploy_dry_run_units": 0}
    try:
        if mode == "etl-validate":
            yield from _etl_validate(request, config, result)
            result["success"] = (result["passed"] > 0 or result["deploy_dry_run_units"] > 0) and not result["failed"] \
                and not result["errors"]
            if not result["total_cases"]:
                result["error_message"] = "no converted %s unit is in the registry" % config.get("platform")
            yield json.dumps(result)
            return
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
        # --coverage: the statements each procedure's cases ran on Snowflake, by registry unit.
        coverage = {} if mode == "validate" and config.get("coverage") else None
        nested = coverage is not None and _log_nested_statements(connection)
        # --where: only the cases of the units the registry selected.
        only_units = config.get("unitIds")
        units = _registry_units(root) if coverage is not None or only_units is not None else []
        for stem, name, steps, args, test_file in _cases(root, config.get("onlyCases")):
            if _cancel.is_set():
                break
            if only_units is not None and (_unit_of_test(units, root, test_file) or {}).get("id") not in only_units:
                continue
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
                    queries = [re.sub(r"^(\s*CALL\s+)\w+\.(\w+\.\w+)", r"\1\2", step["target_query"], flags=re.I)
                               for step in steps]
                    unit = _unit_of_test(units, root, test_file) if coverage is not None else None
                    parameters = [argument["name"] for argument in (((unit or {}).get("signature") or {}).get("parameters")
                                                                    or {}).get("arguments") or []]
                    rows, statements = [], []
                    for query in queries:
                        del connection.notices[:]
                        rows.append(_run(connection, query, args))
                        # The statements a call ran, read back from the plans the server logged (no call tree): they
                        # stand for what Snowflake runs for the converted procedure, which reads its parameters as binds.
                        statements += [(query, 0)] + ([(_binds(text, parameters), None) for text in _nested_statements(connection)]
                                                      if nested and re.match(r"\s*CALL\b", query, re.I) else [])
                    if unit is not None:
                        ran = coverage.setdefault(unit["id"], ((unit.get("source") or {}).get("name") or stem, {}))[1]
                        for statement in statements:
                            ran[statement] = ran.get(statement, 0) + 1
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
        if coverage is not None:
            yield json.dumps({"type": "coverage", "run_id": request.get("sessionId") or "validate", "complete": nested,
                              "incomplete_reasons": [] if nested else [
                                  "the Snowflake connection keeps no history of the statements a call runs, so only "
                                  "the calls themselves are recorded"],
                              "procedures": [{"procedure_id": unit_id, "procedure": procedure,
                                              "statements": [{"text": text, "count": count, "depth": depth}
                                                             for (text, depth), count in ran.items()]}
                                             for unit_id, (procedure, ran) in coverage.items()]})
        if mode == "capture":
            for stem, cases in baselines.items():
                path = os.path.join(root, ".scai", "baselines", stem + ".json")
                os.makedirs(os.path.dirname(path), exist_ok=True)
                with open(path, "w", encoding="utf-8") as f:
                    json.dump(cases, f, indent=1)
                result["baseline_files"].append(path)
        result["success"] = result["total_cases"] > 0 and result["total_cases"] == result["passed"]
        if result["total_cases"] == 0:
            result["error_message"] = "no seeded test case has arguments (validation.test_cases of artifacts/**/test/*.yml)" \
                + ("" if only_units is None else " among the %d unit(s) --where selects" % len(only_units))
    except (OSError, ValueError, KeyError, psycopg2.Error) as error:
        result["error_message"] = str(error).strip()
    yield json.dumps(result)
