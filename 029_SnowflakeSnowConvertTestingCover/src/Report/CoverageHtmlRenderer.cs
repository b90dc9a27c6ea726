/*
 * Builds the whole HTML coverage report as one string from a RunReport. Each private section
 * renderer appends to a single StringBuilder in a fixed order: a header with summary stat cards, a
 * procedure index, per-procedure detail with optional highlighted source, the uncovered-branch
 * tables, and a legend. Report strings such as names, paths, predicates and caveats go through Enc
 * before they are inserted. Numbers and fixed class names are appended directly. Index rows link
 * to detail sections through anchors that Anchor derives from the same procedure id, so both
 * places must keep using the same transformation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Report;

/// <summary>
/// Renders the static, self-contained HTML coverage report. No scripts and no external
/// resources: every value is HTML-encoded and embedded statically.
/// </summary>
internal static class CoverageHtmlRenderer
{
    /// <summary>Context lines shown above/below a procedure's covered region.</summary>
    private const int SourceContextLines = 2;

    /// <summary>
    /// The stylesheet is embedded inline in the style element, so the page needs no external file.
    /// The class names here (src-line hit/uncovered/partial/unresolved, badge.&lt;status&gt;,
    /// tier-*) must match what the renderer writes, because badge and line classes come straight
    /// from node status strings. A class with no rule, such as "none", gets no shading. The doubled
    /// quotes are verbatim-string escapes that produce single quotes in the CSS.
    /// </summary>
    private const string Css = @":root{--fg:#0f172a;--muted:#64748b;--bg:#f8fafc;--card:#fff;--border:#e2e8f0;--hit:#16a34a;--miss:#dc2626;--warn:#b45309;--unresolved:#d97706;--excl:#64748b;--code-bg:#0f172a;--code-fg:#e2e8f0;--code-gutter:#64748b;--hit-line:rgba(22,163,74,.18);--miss-line:rgba(220,38,38,.18);--unresolved-line:rgba(217,119,6,.18);--partial:#ca8a04;--partial-line:rgba(202,138,4,.18)}
*{box-sizing:border-box}body{font-family:-apple-system,BlinkMacSystemFont,""Segoe UI"",Roboto,sans-serif;font-size:14px;color:var(--fg);background:var(--bg);margin:0;padding:0 0 64px}
.container{max-width:1100px;margin:0 auto;padding:0 32px}code{font-family:""SF Mono"",Menlo,Consolas,monospace;font-size:12.5px}
header.run-header{background:linear-gradient(135deg,#0f172a,#1e293b);color:#f1f5f9;padding:28px 0 32px;margin-bottom:32px}
header.run-header h1{margin:0;font-size:22px}header.run-header .meta{color:#94a3b8;font-size:13px;margin-top:4px}
header.run-header .meta code{color:#cbd5e1;background:rgba(255,255,255,.08);padding:1px 6px;border-radius:4px}
.warn{color:#fef3c7;background:rgba(180,83,9,.35);border-left:3px solid var(--warn);padding:8px 12px;border-radius:4px;margin-top:12px}
.note{color:var(--muted);background:rgba(100,116,139,.08);border-left:3px solid var(--border);padding:8px 12px;border-radius:4px;margin-top:12px}
.stat-grid{display:grid;grid-template-columns:repeat(auto-fit,minmax(180px,1fr));gap:16px;margin-top:24px}
.stat-card{background:rgba(255,255,255,.06);border:1px solid rgba(255,255,255,.08);border-radius:8px;padding:14px 18px}
.stat-card .label{font-size:11px;font-weight:600;letter-spacing:.06em;text-transform:uppercase;color:#94a3b8}
.stat-card .value{font-size:28px;font-weight:600;margin-top:4px;color:#f8fafc}.stat-card .sub{font-size:12px;color:#94a3b8}
.value.tier-good{color:#4ade80}.value.tier-mid{color:#fbbf24}.value.tier-low{color:#f87171}.value.tier-none{color:#94a3b8}
.views-note{margin-top:18px;font-size:12.5px;line-height:1.6;color:#cbd5e1;background:rgba(255,255,255,.05);border-left:3px solid #475569;border-radius:4px;padding:10px 14px}
.views-note b{color:#f1f5f9}
h2.section-title{font-size:13px;font-weight:600;letter-spacing:.06em;text-transform:uppercase;color:var(--muted);margin:32px 0 12px}
.card{background:var(--card);border:1px solid var(--border);border-radius:10px;overflow:hidden}
table{width:100%;border-collapse:collapse;font-variant-numeric:tabular-nums}
th,td{text-align:left;padding:10px 14px;border-bottom:1px solid var(--border);font-size:13px}
thead th{font-size:11px;font-weight:600;letter-spacing:.06em;text-transform:uppercase;color:var(--muted);background:#f1f5f9}
tbody tr:last-child td{border-bottom:none}th.num,td.num{text-align:right}
.bar-cell{display:flex;align-items:center;gap:10px}.bar{flex:1;height:8px;background:#e2e8f0;border-radius:4px;overflow:hidden;max-width:280px}
.bar-fill{height:100%}.bar-fill.tier-good{background:var(--hit)}.bar-fill.tier-mid{background:#d97706}.bar-fill.tier-low{background:var(--miss)}.bar-fill.tier-none{background:var(--excl)}
.bar-pct{font-size:12px;color:var(--muted);min-width:42px}
section.procedure{margin-top:20px;background:var(--card);border:1px solid var(--border);border-radius:10px;padding:20px 24px}
section.procedure .proc-header{display:flex;justify-content:space-between;align-items:flex-start;gap:24px;flex-wrap:wrap;border-bottom:1px solid var(--border);padding-bottom:14px;margin-bottom:16px}
section.procedure .proc-name{font-size:15px;margin:0}
section.procedure .proc-meta{color:var(--muted);font-size:12px;margin-top:4px}
section.procedure .proc-pct{text-align:right;min-width:160px;display:flex;gap:28px}
section.procedure .proc-pct .big{font-size:24px;font-weight:600}
.proc-pct .view-label{font-size:10px;font-weight:600;letter-spacing:.06em;text-transform:uppercase;color:var(--muted)}
.proc-pct .big.tier-good{color:var(--hit)}.proc-pct .big.tier-mid{color:#b45309}.proc-pct .big.tier-low{color:var(--miss)}.proc-pct .big.tier-none{color:var(--muted)}
section.procedure .proc-pct .ratio{font-size:12px;color:var(--muted);margin-top:2px}
.view-title{font-size:11px;font-weight:600;letter-spacing:.06em;text-transform:uppercase;color:var(--muted);margin:18px 0 8px;padding-bottom:4px;border-bottom:1px solid var(--border)}
pre.source{background:var(--code-bg);color:var(--code-fg);border-radius:8px;padding:14px 0;margin:0 0 16px;overflow-x:auto;font-size:12.5px;line-height:1.55;font-family:""SF Mono"",Menlo,Consolas,monospace}
pre.source .src-line{display:block;padding:0 16px 0 0;white-space:pre;border-left:3px solid transparent}
pre.source .src-line .gutter{display:inline-block;width:52px;padding:0 12px 0 0;margin-right:12px;text-align:right;color:var(--code-gutter);user-select:none;border-right:1px solid #1e293b}
pre.source .src-line.hit{background:var(--hit-line);border-left-color:var(--hit)}
pre.source .src-line.uncovered{background:var(--miss-line);border-left-color:var(--miss)}
pre.source .src-line.partial{background:var(--partial-line);border-left-color:var(--partial)}
pre.source .src-line.unresolved{background:var(--unresolved-line);border-left-color:var(--unresolved)}
.source-error{color:var(--miss);font-style:italic;background:rgba(220,38,38,.1);padding:10px 14px;border-left:3px solid var(--miss);border-radius:4px;margin-bottom:12px}
details.node-tree-wrap>summary{cursor:pointer;color:var(--muted);font-size:12px;font-weight:500;user-select:none;margin-top:4px}
table.nodes,table.proc-index{border:1px solid var(--border);border-radius:8px;margin-top:12px}
.matched-row td{padding-top:0;border-bottom:1px solid var(--border)}
details.matched-by summary{cursor:pointer;color:var(--muted);font-size:11.5px}
details.matched-by pre{background:#f1f5f9;padding:8px 12px;border-radius:4px;margin:4px 0 0;white-space:pre-wrap;font-size:11.5px;border:1px solid var(--border)}
.badge{display:inline-block;padding:1px 8px;border-radius:999px;font-size:10px;font-weight:600;text-transform:uppercase;min-width:96px;text-align:center}
.badge.hit{background:rgba(22,163,74,.12);color:var(--hit)}
.badge.partial{background:rgba(202,138,4,.14);color:var(--partial)}
.badge.ambiguous{background:rgba(180,83,9,.12);color:var(--warn)}
.badge.uncovered{background:rgba(220,38,38,.12);color:var(--miss)}
.badge.unresolved{background:rgba(217,119,6,.14);color:var(--unresolved)}
.badge.not_measurable,.badge.removed,.badge.nested{background:rgba(100,116,139,.14);color:var(--excl)}
footer.legend{margin-top:32px;padding-top:16px;border-top:1px solid var(--border);font-size:12px;color:var(--muted)}";

    public static string Render(RunReport report)
    {
        // Passing a null reader makes every RenderSourceBlock call return early, so each view
        // shows only its scope note and node table.
        return Render(report, null);
    }

    /// <param name="readSourceLines">
    /// Reads a repo-relative SQL path into its lines, or <c>null</c> when the file is absent or
    /// escapes the repository. When supplied, each procedure's source file is rendered with its
    /// covered lines highlighted. Omit it and the report still renders, just without source.
    /// </param>
    public static string Render(RunReport report, Func<string, string[]> readSourceLines)
    {
        var sb = new StringBuilder();
        // The document head, and the style block after it, must be written before any body markup,
        // so this fixed preamble comes first.
        sb.Append("<!DOCTYPE html>\n<html lang=\"en\">\n<head>\n<meta charset=\"utf-8\">\n");
        // The run id comes from the report and is encoded even inside the title element.
        sb.Append("<title>SQL Coverage Report — ").Append(Enc(report.RunId)).Append("</title>\n");
        sb.Append("<style>").Append(Css).Append("</style>\n</head>\n<body>\n");

        RenderHeader(sb, report);
        sb.Append("<main class=\"container\">\n");
        // The index is written before the detail sections, and its links point to the section ids
        // that are written next.
        RenderProcedureIndex(sb, report);
        RenderProcedureDetails(sb, report, readSourceLines);
        // The converted list comes before the source list. Each section is left out entirely when
        // its list is empty.
        RenderUncoveredBranches(sb, "Uncovered branches — converted", report.ConvertedUncoveredBranches);
        RenderUncoveredBranches(sb, "Uncovered branches — source", report.SourceUncoveredBranches);
        RenderLegend(sb);
        sb.Append("</main>\n</body>\n</html>\n");
        return sb.ToString();
    }

    // ---------- Header ----------

    private static void RenderHeader(StringBuilder sb, RunReport report)
    {
        // The summary is read once here and used by every stat card below.
        var s = report.Summary;
        sb.Append("<header class=\"run-header\"><div class=\"container\">\n");
        sb.Append("<h1>SQL Coverage Report</h1>\n");
        sb.Append("<div class=\"meta\">run <code>").Append(Enc(report.RunId)).Append("</code> · generated ").Append(Enc(report.GeneratedAt)).Append("</div>\n");
        // The warning banner appears only for incomplete runs and lists the reasons, separated by
        // commas.
        if (!report.Complete)
        {
            sb.Append("<div class=\"warn\">Incomplete: ").Append(Enc(string.Join(", ", report.IncompleteReasons))).Append("</div>\n");
        }

        // This is the share of measurable source nodes that are not unresolved. For example, 40
        // measurable and 6 unresolved gives 34/40 = 0.85. The measurable count is also passed to
        // Pct on its own.
        double sourceResolution = Resolution(s.Source.MeasurableNodes, s.Source.UnresolvedNodes);
        // The count sums both the converted and the source uncovered-branch lists.
        int uncovered = report.ConvertedUncoveredBranches.Count + report.SourceUncoveredBranches.Count;

        sb.Append("<div class=\"stat-grid\">\n");
        StatCard(sb, "Legacy converted subset", ViewPctText(s.Converted), Ratio(s.Converted), "tier-none");
        StatCard(sb, "Legacy source subset", ViewPctText(s.Source), Ratio(s.Source), "tier-none");
        // The card's value is the converted-only credited count, and its sub line carries the
        // source-only count next to it.
        StatCard(sb,
            "Legacy count difference",
            s.Reconciliation.ConvertedOnlyCredited.ToString(CultureInfo.InvariantCulture),
            "converted-only; " + s.Reconciliation.SourceOnlyCredited.ToString(CultureInfo.InvariantCulture)
                               + " source-only; not a count of unmatched relationships", null);
        StatCard(sb, "Legacy source resolution", CoverageFormat.Pct(sourceResolution, s.Source.MeasurableNodes),
                 $"{s.Source.UnresolvedNodes} unresolved; excludes mapping gaps", "tier-none");
        // The value is the number of procedures counted with an inventory, shown against the total
        // number of tagged procedures.
        StatCard(sb, "With inventory", s.CountedProcedures.ToString(CultureInfo.InvariantCulture),
                 $"of {s.TotalProcedures} tagged", null);
        StatCard(sb, "Converted measurable", s.Converted.MeasurableProcedures.ToString(CultureInfo.InvariantCulture),
                 $"of {s.CountedProcedures} with inventory", null);
        StatCard(sb, "Source measurable", s.Source.MeasurableProcedures.ToString(CultureInfo.InvariantCulture),
                 $"of {s.CountedProcedures} with inventory", null);
        StatCard(sb, "Uncovered branches", uncovered.ToString(CultureInfo.InvariantCulture), string.Empty, null);
        sb.Append("</div>\n");
        sb.Append("<div class=\"views-note\">Legacy scores describe a subset, not whole-code coverage. ")
          .Append("Source attribution is inferred from target execution, not behavioral equivalence. ")
          .Append("MERGE observation does not establish which actions ran. Code/mapping/deployment identity is unverified unless recorded.</div>\n");
        // Two scope lines, one per view, are produced by CoverageConsoleSummary and encoded,
        // separated by a br.
        sb.Append("<div class=\"views-note\">").Append(Enc(CoverageConsoleSummary.ScopeLine("converted", s.Converted))).Append("<br>")
          .Append(Enc(CoverageConsoleSummary.ScopeLine("source", s.Source))).Append("</div>\n");

        sb.Append("</div></header>\n");
    }

    private static void StatCard(StringBuilder sb, string label, string value, string sub, string tier)
    {
        sb.Append("<div class=\"stat-card\"><div class=\"label\">").Append(Enc(label)).Append("</div>");
        // A null tier adds no extra class, so the value keeps the default stat-card colour.
        sb.Append("<div class=\"value").Append(tier == null ? string.Empty : " " + tier).Append("\">").Append(Enc(value)).Append("</div>");
        // An empty sub, such as the Uncovered branches card's string.Empty or an empty Ratio,
        // leaves out the sub div entirely.
        if (!string.IsNullOrEmpty(sub))
        {
            sb.Append("<div class=\"sub\">").Append(Enc(sub)).Append("</div>");
        }

        sb.Append("</div>\n");
    }

    // ---------- Procedure index ----------

    private static void RenderProcedureIndex(StringBuilder sb, RunReport report)
    {
        sb.Append("<h2 class=\"section-title\">Procedures</h2>\n<div class=\"card\"><table class=\"proc-index\">\n");
        sb.Append("<thead><tr><th>Procedure</th><th>Legacy converted</th><th class=\"num\">Covered / measurable</th>")
          .Append("<th>Legacy source</th><th class=\"num\">Covered / measurable</th></tr></thead>\n<tbody>\n");
        foreach (ProcedureReport proc in report.Procedures)
        {
            // The fragment is "proc-" plus Anchor(id), which must match the section id written at
            // the matching point in RenderProcedureDetails. Enc leaves the anchor unchanged, since
            // Anchor only keeps letters, digits, '.', '_' and '-'.
            sb.Append("<tr><td><a href=\"#proc-").Append(Enc(Anchor(proc.ProcedureId))).Append("\"><code>").Append(Enc(proc.ProcedureFqn)).Append("</code></a>");
            if (proc.NestedCallsPresent)
            {
                // The nested-call targets are joined with commas into the badge's hover title.
                sb.Append(" <span class=\"badge nested\" title=\"Calls ").Append(Enc(string.Join(", ", proc.NestedCallTargets))).Append("\">nested calls</span>");
            }

            sb.Append("</td>");
            IndexCells(sb, proc.Converted);
            IndexCells(sb, proc.Source);
            sb.Append("</tr>\n");
        }

        sb.Append("</tbody></table></div>\n");
    }

    /// <summary>
    /// Writes two cells per view: a bar with its percentage label, and the covered/measurable
    /// counts. It is called for Converted and then Source, matching the order of the header
    /// columns.
    /// </summary>
    private static void IndexCells(StringBuilder sb, CoverageView view)
    {
        string tier = "tier-none";
        // The bar width uses the one-argument Pct on CoveragePct. The visible label comes from
        // ViewPctText, which also passes the measurable count.
        sb.Append("<td class=\"bar-cell\"><div class=\"bar\"><div class=\"bar-fill ").Append(tier).Append("\" style=\"width:")
          .Append(CoverageFormat.Pct(view.CoveragePct)).Append("\"></div></div><span class=\"bar-pct\">")
          .Append(ViewPctText(view)).Append("</span></td>");
        sb.Append("<td class=\"num\">").Append(view.CoveredNodes).Append(" / ").Append(view.MeasurableNodes).Append("</td>");
    }

    // ---------- Per-procedure detail ----------

    private static void RenderProcedureDetails(StringBuilder sb, RunReport report, Func<string, string[]> readSourceLines)
    {
        sb.Append("<h2 class=\"section-title\">Per-procedure detail</h2>\n");
        foreach (ProcedureReport proc in report.Procedures)
        {
            // The section id pairs with the index link, so clicking a procedure in the index jumps
            // here.
            sb.Append("<section class=\"procedure\" id=\"proc-").Append(Enc(Anchor(proc.ProcedureId))).Append("\">\n");
            sb.Append("<div class=\"proc-header\"><div><h2 class=\"proc-name\"><code>").Append(Enc(proc.ProcedureFqn)).Append("</code></h2>");
            FilePathLine(sb, "converted", proc.ConvertedFilePath);
            FilePathLine(sb, "source", proc.SourceFilePath);
            // The identity status reuses the path-line helper, so it shows as code under the label
            // "identity" and is omitted when empty.
            FilePathLine(sb, "identity", proc.IdentityStatus);
            sb.Append("</div><div class=\"proc-pct\">");
            ViewPct(sb, "legacy converted subset", proc.Converted);
            ViewPct(sb, "legacy source subset", proc.Source);
            sb.Append("</div></div>\n");
            // Each caveat becomes its own note box, placed above both views.
            foreach (string caveat in proc.CoverageCaveats)
            {
                sb.Append("<div class=\"note\">").Append(Enc(caveat)).Append("</div>\n");
            }
            // The converted view is rendered before the source view, each with its own file path
            // and node list.
            RenderView(sb, "Converted (Snowflake)", proc.ConvertedFilePath, proc.Converted, readSourceLines);
            RenderView(sb, "Source", proc.SourceFilePath, proc.Source, readSourceLines);
            sb.Append("</section>\n");
        }
    }

    /// <summary>Emits a definition file's repo-relative path, when the manifest recorded one.</summary>
    private static void FilePathLine(StringBuilder sb, string label, string path)
    {
        // A null or empty value writes nothing, so a procedure without a recorded file gets no
        // line for it.
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        sb.Append("<div class=\"proc-meta\">").Append(Enc(label)).Append(": <code>").Append(Enc(path)).Append("</code></div>");
    }

    private static void ViewPct(StringBuilder sb, string label, CoverageView view)
    {
        string tier = "tier-none";
        sb.Append("<div class=\"view-pct\"><div class=\"view-label\">").Append(Enc(label)).Append("</div>");
        sb.Append("<div class=\"big ").Append(tier).Append("\">").Append(ViewPctText(view)).Append("</div>");
        // Ratio is empty when there are no measurable nodes. Partial and unresolved counts are
        // appended only when positive, for example "12 / 20 statements · 3 partial".
        sb.Append("<div class=\"ratio\">").Append(Ratio(view));
        if (view.PartialNodes > 0)
        {
            sb.Append(" · ").Append(view.PartialNodes).Append(" partial");
        }
        if (view.UnresolvedNodes > 0)
        {
            sb.Append(" · ").Append(view.UnresolvedNodes).Append(" unresolved");
        }

        sb.Append("</div></div>");
    }

    /// <summary>Renders one view of a procedure: its source with covered lines highlighted.</summary>
    private static void RenderView(StringBuilder sb, string label, string filePath, CoverageView view,
                                   Func<string, string[]> readSourceLines)
    {
        // The same label serves as the view title, as the scope name passed to ScopeLine and as
        // the breakdown's summary text.
        sb.Append("<div class=\"view-title\">").Append(Enc(label)).Append("</div>\n");
        // The scope line is computed from the label and the view and then encoded.
        sb.Append("<div class=\"scope-note\">").Append(Enc(CoverageConsoleSummary.ScopeLine(label, view))).Append("</div>\n");
        RenderSourceBlock(sb, filePath, view.Nodes, readSourceLines);
        RenderNodeBreakdown(sb, label, view.Nodes);
    }

    /// <summary>Renders <paramref name="filePath"/> with per-line status highlighting. No-op when no reader is supplied.</summary>
    private static void RenderSourceBlock(StringBuilder sb, string filePath, IReadOnlyList<JoinedNode> nodes,
                                          Func<string, string[]> readSourceLines)
    {
        // Nothing is written without both a reader and a path. The node breakdown still follows in
        // RenderView.
        if (readSourceLines == null || string.IsNullOrEmpty(filePath))
        {
            return;
        }

        string[] lines = readSourceLines(filePath);
        // A null result from the reader is shown as an inline error instead of source.
        if (lines == null)
        {
            sb.Append("<div class=\"source-error\">file not found: ").Append(Enc(filePath)).Append("</div>\n");
            return;
        }

        (int first, int last) = SourceWindow(nodes, lines.Length);
        // The classes array is indexed by line number minus first, one entry per line in the
        // window.
        string[] classes = LineClasses(first, last, nodes);

        // These nodes are counted only for the note. SourceWindow and LineClasses clamp their
        // ranges to the file, so lines past the end are never read.
        int outOfRange = nodes.Count(n => n.LineEnd > lines.Length);
        if (outOfRange > 0)
        {
            sb.Append("<div class=\"note\">").Append(outOfRange).Append(" of ").Append(nodes.Count)
              .Append(" nodes claim lines past the end of this file (").Append(lines.Length)
              .Append(" lines); those are not highlighted and the rest may be misaligned.</div>\n");
        }

        sb.Append("<pre class=\"source\">");
        for (int n = first; n <= last; n++)
        {
            sb.Append("<span class=\"src-line ").Append(classes[n - first]).Append("\"><span class=\"gutter\">")
              .Append(n).Append("</span>").Append(Enc(lines[n - 1])).Append("</span>\n");
        }

        sb.Append("</pre>\n");
    }

    /// <summary>The covered region plus <see cref="SourceContextLines"/> of surrounding context.</summary>
    private static (int First, int Last) SourceWindow(IReadOnlyList<JoinedNode> nodes, int lineCount)
    {
        // With no nodes there is no region to centre on, so the whole file is shown.
        if (nodes.Count == 0)
        {
            return (1, lineCount);
        }

        // The window is the smallest start minus the context and the largest end plus the context,
        // clamped to the file. Nodes spanning 10–30 in a 100-line file give 8–32, and nodes on 1–3
        // give 1–5.
        int first = Math.Max(1, nodes.Min(n => n.LineStart) - SourceContextLines);
        int last = Math.Min(lineCount, nodes.Max(n => n.LineEnd) + SourceContextLines);
        // If every node lies past the end, the window inverts. Nodes at 120–130 in a 100-line file
        // give first 118 and last 100, so the whole file is shown instead.
        return last >= first ? (first, last) : (1, lineCount);
    }

    /// <summary>
    /// Classifies each line for highlighting. A line inside several nodes takes the status of
    /// the innermost node, with the most decisive status breaking ties at equal depth. Branch
    /// nodes and nodes with an assessment gap are not shaded.
    /// </summary>
    private static string[] LineClasses(int first, int last, IReadOnlyList<JoinedNode> nodes)
    {
        // best holds one slot per window line and stays null until a shading node claims that
        // line.
        int count = last - first + 1;
        (int Depth, int Precedence, string Class)?[] best = new (int, int, string)?[count];

        foreach (JoinedNode node in nodes)
        {
            // Nodes with an assessment gap never shade, even when they carry a status.
            if (node.AssessmentGap != null)
            {
                continue;
            }
            // The evidence status takes priority over the plain status, both here and in the
            // breakdown badge.
            string status = node.EvidenceStatus ?? node.Status;
            // Only four statuses shade. Nodes for which NodeType.IsBranch returns true are skipped
            // even when their status would shade.
            bool shades = status == "hit" || status == "partial" || status == "uncovered" || status == "unresolved";
            if (!shades || NodeType.IsBranch(node.NodeType))
            {
                continue;
            }

            // This precedence only breaks ties at equal depth: hit over partial over uncovered
            // over unresolved.
            int precedence = status switch
            {
                "hit" => 3,
                "partial" => 2,
                "uncovered" => 1,
                _ => 0,
            };

            // The node's range is clipped to the window, so parts outside it and lines past the
            // end of the file are ignored.
            for (int n = Math.Max(node.LineStart, first); n <= Math.Min(node.LineEnd, last); n++)
            {
                int i = n - first;
                // A deeper node always wins, whatever its status. At equal depth the higher
                // precedence wins, and with equal precedence the earlier node keeps the line. For
                // example, a line in a depth-1 uncovered node and a depth-2 hit node is shaded
                // hit.
                if (best[i] == null || node.Depth > best[i].Value.Depth
                    || (node.Depth == best[i].Value.Depth && precedence > best[i].Value.Precedence))
                {
                    best[i] = (node.Depth, precedence, status);
                }
            }
        }

        var classes = new string[count];
        for (int i = 0; i < count; i++)
        {
            (int Depth, int Precedence, string Class) b = best[i] ?? (0, 0, "none");
            // Lines that no node claimed get the "none" class, which has no CSS rule and so no
            // highlight.
            classes[i] = b.Class;
        }

        return classes;
    }

    private static void RenderNodeBreakdown(StringBuilder sb, string label, IReadOnlyList<JoinedNode> nodes)
    {
        // The table sits inside a collapsed details element, and its summary shows the node count.
        sb.Append("<details class=\"node-tree-wrap\"><summary>").Append(Enc(label)).Append(" node breakdown (").Append(nodes.Count).Append(")</summary>\n");
        sb.Append("<table class=\"nodes\"><thead><tr><th>Status</th><th>Type</th><th>Lines</th><th>Predicate</th></tr></thead>\n<tbody>\n");
        foreach (JoinedNode node in nodes)
        {
            // The badge class is the raw status string, so it is styled only when it matches one
            // of the badge.* rules.
            sb.Append("<tr><td><span class=\"badge ").Append(Enc(node.EvidenceStatus ?? node.Status)).Append("\">")
              .Append(Enc(StatusLabel(node))).Append("</span></td>");
            // Indentation grows with depth: 8 px plus 16 px per level, so depth 2 gives 40 px.
            sb.Append("<td style=\"padding-left:").Append(8 + node.Depth * 16).Append("px\"><code>").Append(Enc(node.NodeType)).Append("</code></td>");
            sb.Append("<td class=\"num\">").Append(node.LineStart).Append("–").Append(node.LineEnd).Append("</td>");
            sb.Append("<td>").Append(node.Predicate == null ? string.Empty : "<code>" + Enc(node.Predicate) + "</code>").Append("</td></tr>\n");
            // An extra row carrying the matched statement is added only when MatchedBy is
            // non-empty.
            if (!string.IsNullOrEmpty(node.MatchedBy))
            {
                sb.Append("<tr class=\"matched-row\"><td></td><td colspan=\"3\"><details class=\"matched-by\">")
                  .Append("<summary>matched by (executed Snowflake statement)</summary><pre>")
                  .Append(Enc(node.MatchedBy)).Append("</pre></details></td></tr>\n");
            }
        }

        sb.Append("</tbody></table>\n</details>\n");
    }

    private static string StatusLabel(JoinedNode node)
    {
        string evidence = node.EvidenceStatus;
        // Without an evidence status the label is Status, plus observed/total when both have
        // values, for example "hit 3/4". Otherwise it is the bare status.
        if (evidence == null)
        {
            return node.TargetsObserved is int hit && node.TargetsTotal is int total
                ? $"{node.Status} {hit}/{total}"
                : node.Status;
        }

        // With an evidence status the label is the evidence, the assessment gap or else the
        // matching method in parentheses, and a target-key suffix whenever TargetsTotal has a
        // value.
        return $"{evidence} ({node.AssessmentGap ?? node.MatchingMethod})"
               + (node.TargetsTotal is int all ? $" {node.TargetsObserved}/{all} target keys observed" : "");
    }

    // ---------- Detail sections ----------

    private static void RenderUncoveredBranches(StringBuilder sb, string title, IReadOnlyList<UncoveredBranch> branches)
    {
        // An empty list writes nothing, not even the heading.
        if (branches.Count == 0)
        {
            return;
        }

        sb.Append("<h2 class=\"section-title\">").Append(Enc(title)).Append("</h2>\n<div class=\"card\"><table class=\"nodes\">\n");
        sb.Append("<thead><tr><th>Procedure</th><th>Type</th><th>Predicate</th><th class=\"num\">Line</th></tr></thead>\n<tbody>\n");
        foreach (UncoveredBranch branch in branches)
        {
            sb.Append("<tr><td><code>").Append(Enc(branch.ProcedureFqn)).Append("</code></td><td><code>").Append(Enc(branch.NodeType)).Append("</code></td>");
            sb.Append("<td>").Append(branch.Predicate == null ? string.Empty : "<code>" + Enc(branch.Predicate) + "</code>").Append("</td>");
            // Only the branch's starting line is shown.
            sb.Append("<td class=\"num\">").Append(branch.LineStart).Append("</td></tr>\n");
        }

        sb.Append("</tbody></table></div>\n");
    }

    private static void RenderLegend(StringBuilder sb)
    {
        // The legend is static text that names the statuses and adds a caveat, regardless of which
        // statuses occur in the report.
        sb.Append("<footer class=\"legend\">hit · partial · ambiguous · uncovered · unresolved · not_measurable · removed · unknown · observed_unattributed. Observed SQL is not proof of successful completion or validation.</footer>\n");
    }

    // ---------- Helpers ----------

    private static double Resolution(int measurable, int unresolved)
    {
        // Zero or negative measurable counts give 0 rather than dividing by zero.
        return measurable <= 0 ? 0 : (double)(measurable - unresolved) / measurable;
    }

    private static string ViewPctText(CoverageView view)
    {
        return CoverageFormat.Pct(view.CoveragePct, view.MeasurableNodes);
    }

    private static string Ratio(CoverageView view)
    {
        // With zero measurable nodes the text is empty, which also makes StatCard leave out its
        // sub line.
        return view.MeasurableNodes == 0 ? string.Empty : $"{view.CoveredNodes} / {view.MeasurableNodes} statements";
    }

    /// <summary>
    /// The pattern matches any character other than ASCII letters, digits, '.', '_' and '-'. It is
    /// compiled once and shared by every call.
    /// </summary>
    private static readonly Regex AnchorUnsafeChars = new Regex("[^A-Za-z0-9._-]", RegexOptions.Compiled);

    private static string Enc(string value)
    {
        // A null becomes an empty string, so missing report values render as nothing.
        return WebUtility.HtmlEncode(value ?? string.Empty);
    }

    private static string Anchor(string id)
    {
        // Each unsafe character becomes '-' on its own, so "db.schema.proc(1)" becomes
        // "db.schema.proc-1-".
        return AnchorUnsafeChars.Replace(id, "-");
    }
}
