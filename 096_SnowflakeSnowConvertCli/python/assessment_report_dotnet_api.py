"""Assessment report (AssessmentReportService): generate_report(config_json).

Writes one HTML page at outputPath: the code units of the registry counted by kind, object type and
source platform, then one section per analysis JSON it is given (object exclusion, dynamic SQL, waves,
anti-patterns, SSIS, Informatica, data lineage) with its scalar fields and the size of its lists.
Answers {"success": true, "output": path} or {"success": false, "error": message}.
"""
import collections
import html
import json
import os

_ANALYSES = [("exclusionJsonPath", "Object exclusion"), ("dynamicSqlJsonPath", "Dynamic SQL"),
             ("wavesJsonPath", "Waves"), ("antiPatternsJsonPath", "Anti-patterns"), ("ssisJsonPath", "SSIS"),
             ("informaticaJsonPath", "Informatica"), ("dataLineageJsonPath", "Data lineage")]


def _table(rows):
    cells = "".join("<tr><th>%s</th><td>%s</td></tr>" % (html.escape(str(k)), html.escape(str(v))) for k, v in rows)
    return "<table>%s</table>" % cells


def _summary(value, prefix=""):
    for key, item in value.items():
        name = prefix + str(key)
        if isinstance(item, dict):
            yield from _summary(item, name + ".")
        elif isinstance(item, list):
            yield name, "%d item(s)" % len(item)
        else:
            yield name, item


def _registry(registry_dir):
    path = os.path.join(registry_dir, "code-units.json")
    if not os.path.isfile(path):
        return "<p>No code unit registry.</p>"
    with open(path, encoding="utf-8") as f:
        units = json.load(f).get("codeUnits", [])
    counts = collections.Counter(
        (u.get("kind", ""), (u.get("source") or {}).get("objectType", ""), (u.get("source") or {}).get("platform", ""))
        for u in units)
    rows = sorted(("%s / %s / %s" % key, n) for key, n in counts.items())
    return "<p>%d code unit(s).</p>%s" % (len(units), _table(rows))


def generate_report(config_json):
    config = json.loads(config_json)
    try:
        title = "Assessment report: " + os.path.basename(os.path.normpath(config["projectRoot"]))
        parts = ["<h1>%s</h1>" % html.escape(title)]
        if config.get("pluginVersion"):
            parts.append("<p>Version %s</p>" % html.escape(config["pluginVersion"]))
        registry_dir = config.get("registryDir") or os.path.join(config["projectRoot"], ".scai", "registry")
        parts.append("<h2>Code units</h2>" + _registry(registry_dir))
        for key, label in _ANALYSES:
            if config.get(key):
                with open(config[key], encoding="utf-8") as f:
                    data = json.load(f)
                rows = list(_summary(data)) if isinstance(data, dict) else [("items", len(data))]
                parts.append("<h2>%s</h2>%s" % (html.escape(label), _table(rows)))
        page = ("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>%s</title></head><body>%s</body></html>"
                % (html.escape(title), "\n".join(parts)))
        with open(config["outputPath"], "w", encoding="utf-8") as f:
            f.write(page)
        return json.dumps({"success": True, "output": config["outputPath"]})
    except (OSError, ValueError) as error:
        return json.dumps({"success": False, "error": str(error)})
