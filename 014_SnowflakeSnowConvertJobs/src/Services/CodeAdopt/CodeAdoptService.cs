/*
 * Runs the adopt steps that tie a SnowConvert project's code-unit registry to dbt inventories,
 * parameter values, mapping and workflow links, and DDL names, and reports how far adoption has
 * got. Most operations load the registry rows into an AdoptCatalog through RequireCatalog, let a
 * planner change it, then write the catalog's recorded updates and deletions back through Save
 * unless it is a dry run. Propose operations write a JSON proposal into the work directory, Apply
 * operations read that same file back, and Run operations do both in memory with no proposal file.
 * Every public operation goes through Guard, which maps known exceptions to Result failures
 * carrying ADO codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt
{

/// <summary>Coordinates catalog reads, proposals, registry writes, and diagnostics.</summary>
public sealed class CodeAdoptService : ICodeAdoptService
{
    /// <summary>
    /// The exception message is the project path; Guard copies it into the ADO0001 failure detail.
    /// </summary>
    private sealed class AdoptRegistryException(string projectPath) : Exception(projectPath);
    /// <summary>
    /// The exception message is the missing proposal path; Guard copies it into the ADO0003 failure
    /// detail.
    /// </summary>
    private sealed class AdoptProposalException(string path) : Exception(path);
    private readonly ICodeUnitRegistryProvider _registry;
    private readonly IFileSystemService _files;
    private readonly ILogger<CodeAdoptService> _logger;

    public CodeAdoptService(ICodeUnitRegistryProvider registry, IFileSystemService files, ILogger<CodeAdoptService> logger)
    {
        _registry = registry;
        _files = files;
        _logger = logger;
    }

    /// <summary>
    /// Scans the dbt directories, writes the whole inventory as JSON to outputPath, and returns one
    /// text line per project plus a closing totals line. The totals line is also the run summary.
    /// </summary>
    public Result<CodeAdoptRun> WriteInventory(IReadOnlyList<string> dbtDirectories, string outputPath, IReadOnlyDictionary<string, string> variables)
        => Guard(() =>
        {
            if (dbtDirectories.Count == 0 || string.IsNullOrWhiteSpace(outputPath))
                throw new FormatException("inventory requires --dbt and --out");
            // A reader failure is returned as is and nothing is written. The JSON file is written
            // before the text lines are built.
            if (!DbtInventoryReader.Read(_files, dbtDirectories, variables).TryRead(out var inventory, out var error))
                return Result<CodeAdoptRun>.Failure(error!);
            WriteJson(outputPath, inventory!);
            var lines = inventory!.Projects.Select(project =>
            {
                // Counts distinct model folders. For example, three models in folders a, a and b
                // give "2 dirs".
                var dirs = project.Models.Select(model => model.ParentDir).Distinct().Count();
                // A model counts as tagged only when its config has a non-empty query_tag value.
                var tagged = project.Models.Count(model => !string.IsNullOrEmpty(model.Config.GetValueOrDefault("query_tag")));
                return $"{project.Name}: {project.Models.Count} models in {dirs} dirs, {project.Sources.Count} source tables, {tagged} models with query_tag";
            }).ToList();
            lines.Add($"inputs={inventory.Inputs.Count} outputs={inventory.Outputs.Count} -> {outputPath}");
            // lines[^1] is the inputs/outputs totals line added just above, so it becomes the
            // summary.
            return Result<CodeAdoptRun>.Success(new CodeAdoptRun(lines[^1], lines, outputPath));
        }, inventory: true);

    /// <summary>
    /// Has two modes. With listNeeded, it only reports which parameters the catalog needs and
    /// writes nothing. Otherwise it merges parameter files and --set values into a
    /// values-plus-provenance JSON file and, when a registry exists, reports which needed
    /// parameters are still missing.
    /// </summary>
    public Result<CodeAdoptRun> CollectParameters(string projectPath, IReadOnlyList<string> parameterFiles, IReadOnlyList<string> sets, bool listNeeded, bool asJson, string? outputPath)
        => Guard(() =>
        {
            // This branch needs an initialized registry, because RequireCatalog throws without
            // one. asJson produces a single serialized line instead of one tab-separated line per
            // parameter with its count.
            if (listNeeded)
            {
                var needed = ParameterValues.Needed(RequireCatalog(projectPath));
                var lines = asJson
                    ? new List<string> { JsonSerializer.Serialize(needed, AdoptJson.Options) }
                    : needed.Select(pair => $"$${pair.Key}\t{pair.Value} parameterized references").ToList();
                return new CodeAdoptRun($"{needed.Count} parameters", lines);
            }
            if (string.IsNullOrWhiteSpace(outputPath)) throw new FormatException("--out is required unless --list-needed");
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var provenance = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Files are merged in the order given and later files overwrite earlier ones. Keys are
            // case-insensitive, so "X" and "x" fill the same slot.
            foreach (var file in parameterFiles)
            {
                foreach (var (key, value) in ParameterValues.ParseFile(ParameterValues.Read(_files, file)))
                {
                    values[key] = value;
                    provenance[key] = file;
                }
            }
            // --set values are applied last, so they beat every file. provenance then records
            // "--set" for that key instead of the file path.
            foreach (var (key, value) in ParameterValues.ParseSets(sets))
            {
                values[key] = value;
                provenance[key] = "--set";
            }
            // The values file is written before the project check below. A failing catalog read
            // after this point still leaves the file on disk.
            WriteJson(outputPath!, new Dictionary<string, object>
            {
                ["values"] = values,
                ["provenance"] = provenance
            });
            var line = $"{values.Count} values -> {outputPath}";
            var notes = new List<string>();
            // IsRegistryInitialized is checked first so that the project stays optional here.
            // Without a registry the plain count line is kept instead of failing with ADO0001.
            if (!string.IsNullOrWhiteSpace(projectPath) && _registry.IsRegistryInitialized(projectPath))
            {
                var needed = ParameterValues.Needed(RequireCatalog(projectPath));
                // A parameter is missing when the catalog needs it but no file or --set supplied
                // it. Example: needed A and B with only a supplied gives "missing: B".
                var missing = needed.Keys.Where(key => !values.ContainsKey(key)).ToList();
                line = $"{values.Count} values; {needed.Count} needed; missing: {(missing.Count == 0 ? "none" : string.Join(", ", missing))}";
            }
            notes.Add(line);
            return new CodeAdoptRun(line, notes, outputPath);
        });

    /// <summary>
    /// Builds the values, proposes parameterized-reference changes, and applies them in a single
    /// pass with no proposal file. Decisions are read only when a path is given; otherwise Apply
    /// receives null.
    /// </summary>
    public Result<CodeAdoptRun> RunParameters(string projectPath, IReadOnlyList<string> parameterFiles, IReadOnlyList<string> sets, string? decisionsPath, bool keepUnits, bool dryRun)
        => Guard(() =>
        {
            var values = BuildParameterValues(parameterFiles, sets);
            var catalog = RequireCatalog(projectPath);
            var proposal = ParameterReferencePlanner.Propose(catalog, values);
            var changes = ParameterReferencePlanner.Apply(catalog, proposal, keepUnits, decisionsPath == null ? null : ReadValues(decisionsPath));
            // In a dry run Save returns at once. The report is built from the catalog as Apply
            // left it in memory, so a dry run still shows what would remain open.
            Save(projectPath, catalog, dryRun);
            var report = AdoptStatusReport.Build(catalog);
            var lines = new List<string>
            {
                $"{(dryRun ? "dry-run" : "applied")}: {values.Count} parameter values; proposal={JsonSerializer.Serialize(proposal.Summary)}; changes={JsonSerializer.Serialize(changes)}"
            };
            lines.AddRange(ParameterReferencePlanner.GapLines(proposal));
            lines.AddRange(AdoptStatusReport.OpenReferences(report.UnresolvedParameterizedReferences, report.MissingReferences, 50));
            return new CodeAdoptRun(lines[0], lines);
        });

    /// <summary>
    /// Writes param_refs_proposal.json into the work directory, creating the directory if needed.
    /// parametersPath is read through ReadValues, which accepts the file written by
    /// CollectParameters.
    /// </summary>
    public Result<CodeAdoptRun> ProposeReferences(string projectPath, string? workDirectory, string? parametersPath)
        => Guard(() =>
        {
            var proposal = ParameterReferencePlanner.Propose(RequireCatalog(projectPath), ReadValues(parametersPath!));
            var file = Proposal(projectPath, workDirectory, "param_refs_proposal.json", false);
            WriteJson(file, proposal);
            var lines = new List<string> { "summary " + JsonSerializer.Serialize(proposal.Summary) + " -> " + file };
            lines.AddRange(ParameterReferencePlanner.GapLines(proposal));
            return new CodeAdoptRun(lines[0], lines, file);
        });

    public Result<CodeAdoptRun> ApplyReferences(string projectPath, string? workDirectory, string? decisionsPath, bool keepUnits, bool dryRun)
        => Guard(() =>
        {
            // The proposal file must already exist, or AdoptProposalException makes this an
            // ADO0003 failure.
            var file = Proposal(projectPath, workDirectory, "param_refs_proposal.json");
            var proposal = ReadJson<ParamRefProposal>(file);
            var catalog = RequireCatalog(projectPath);
            var changes = ParameterReferencePlanner.Apply(catalog, proposal, keepUnits, decisionsPath == null ? null : ReadValues(decisionsPath));
            Save(projectPath, catalog, dryRun);
            var report = AdoptStatusReport.Build(catalog);
            var lines = new List<string>
            {
                $"apply: {JsonSerializer.Serialize(changes)}; parameterizedReference units remaining: {catalog.ByKind("parameterizedReference").Count()}"
            };
            lines.AddRange(AdoptStatusReport.OpenReferences(report.UnresolvedParameterizedReferences, report.MissingReferences, 50));
            return new CodeAdoptRun(lines[0], lines, file);
        });

    /// <summary>
    /// The inventory comes from a JSON file here, not from a dbt scan. Strategy is validated later
    /// in BuildMappingProposal, even though the message names it.
    /// </summary>
    public Result<CodeAdoptRun> ProposeMappings(MappingAdoptRequest request)
        => Guard(() =>
        {
            if (string.IsNullOrWhiteSpace(request.InventoryPath))
                throw new FormatException("propose requires --inventory and --strategy");
            if (!BuildMappingProposal(request, RequireCatalog(request.ProjectPath), ReadJson<DbtInventory>(request.InventoryPath))
                .TryRead(out var proposal, out var error))
                return Result<CodeAdoptRun>.Failure(error!);
            var file = Proposal(request.ProjectPath, request.WorkDirectory, "mappings_proposal.json", false);
            WriteJson(file, proposal!);
            var lines = new List<string> { JsonSerializer.Serialize(proposal!.Summary) + " -> " + file };
            // At most 50 warnings are listed. Unlinked mappings and ambiguous models are listed in
            // full.
            lines.AddRange(proposal.Warnings.Take(50).Select(warning => "  WARNING " + warning.Kind + ": " + warning.Detail));
            lines.AddRange(proposal.Unlinked.Select(item => "  unlinked mapping: " + item.Mapping));
            lines.AddRange(proposal.Ambiguous.Select(item => "  ambiguous model: " + item.Model));
            return Result<CodeAdoptRun>.Success(new CodeAdoptRun(lines[0], lines, file));
        });

    /// <summary>
    /// Reads mappings_proposal.json back from the work directory and applies it to the catalog.
    /// When LinkDbt is set, it also links projects, passing the dry-run flag on.
    /// </summary>
    public Result<CodeAdoptRun> ApplyMappings(MappingAdoptRequest request)
        => Guard(() =>
        {
            var file = Proposal(request.ProjectPath, request.WorkDirectory, "mappings_proposal.json");
            var proposal = ReadJson<MappingProposal>(file);
            var catalog = RequireCatalog(request.ProjectPath);
            // Runs before Apply and Save, so if the link target check throws, the catalog is left
            // unchanged and nothing is written.
            CheckLinkTarget(request, proposal);
            var changes = MappingLinkPlanner.Apply(catalog, proposal, request.SkipMappings, request.Deployed);
            Save(request.ProjectPath, catalog, request.DryRun);
            var lines = new List<string> { "apply: " + JsonSerializer.Serialize(changes) };
            if (!string.IsNullOrWhiteSpace(request.LinkDbt)) lines.AddRange(MappingLinkPlanner.LinkProjects(request.ProjectPath, proposal, request.LinkDbt!, request.DryRun));
            return new CodeAdoptRun(lines[0], lines, file);
        });

    /// <summary>
    /// Does the whole mapping flow in memory: obtain the inventory, propose mappings, apply them,
    /// then propose and apply workflow roots. A single Save covers both sets of changes.
    /// </summary>
    public Result<CodeAdoptRun> RunMappings(MappingAdoptRequest request)
        => Guard(() =>
        {
            // Directories take precedence: when any are given, the inventory is scanned and
            // InventoryPath is ignored. With neither, the throw expression raises a
            // FormatException, which Guard turns into ADO0002.
            var inventoryResult = request.DbtDirectories.Count > 0
                ? DbtInventoryReader.Read(_files, request.DbtDirectories, request.Variables)
                : string.IsNullOrWhiteSpace(request.InventoryPath)
                    ? throw new FormatException("informatica-pc requires --dbt or --inventory")
                    : Result<DbtInventory>.Success(ReadJson<DbtInventory>(request.InventoryPath));
            if (!inventoryResult.TryRead(out var inventory, out var inventoryError))
                return Result<CodeAdoptRun>.Failure(inventoryError!);
            var catalog = RequireCatalog(request.ProjectPath);
            if (!BuildMappingProposal(request, catalog, inventory!).TryRead(out var proposal, out var proposalError))
                return Result<CodeAdoptRun>.Failure(proposalError!);
            CheckLinkTarget(request, proposal!);
            var mappingChanges = MappingLinkPlanner.Apply(catalog, proposal!, request.SkipMappings, request.Deployed);
            // Workflow roots are proposed from the same catalog object after
            // MappingLinkPlanner.Apply, so they see the mapping changes just made.
            var workflow = WorkflowRootPlanner.Propose(catalog, proposal!);
            // request.Deployed is passed here, whereas ApplyWorkflows always passes false.
            var workflowChanges = WorkflowRootPlanner.Apply(catalog, workflow, request.Deployed);
            Save(request.ProjectPath, catalog, request.DryRun);
            var lines = new List<string>
            {
                $"{(request.DryRun ? "dry-run" : "applied")}: mappings={JsonSerializer.Serialize(mappingChanges)}; workflows={JsonSerializer.Serialize(workflowChanges)}",
                "proposal: " + JsonSerializer.Serialize(proposal!.Summary)
            };
            lines.AddRange(proposal.Warnings.Take(50).Select(warning => "  WARNING " + warning.Kind + ": " + warning.Detail));
            lines.AddRange(proposal.Ambiguous.Select(item => "  ambiguous model left unchanged: " + item.Model));
            lines.AddRange(workflow.Skipped.Select(item => "  workflow left unchanged " + item.Workflow + ": " + item.Describe()));
            if (!string.IsNullOrWhiteSpace(request.LinkDbt))
                lines.AddRange(MappingLinkPlanner.LinkProjects(request.ProjectPath, proposal, request.LinkDbt!, request.DryRun));
            return Result<CodeAdoptRun>.Success(new CodeAdoptRun(lines[0], lines));
        });

    /// <summary>
    /// Needs an existing mappings_proposal.json; workflows_proposal.json is then written beside it.
    /// </summary>
    public Result<CodeAdoptRun> ProposeWorkflows(string projectPath, string? workDirectory)
        => Guard(() =>
        {
            var mappings = ReadJson<MappingProposal>(Proposal(projectPath, workDirectory, "mappings_proposal.json"));
            var workflow = WorkflowRootPlanner.Propose(RequireCatalog(projectPath), mappings);
            var file = Proposal(projectPath, workDirectory, "workflows_proposal.json", false);
            WriteJson(file, workflow);
            var lines = new List<string> { JsonSerializer.Serialize(workflow.Summary) + " -> " + file };
            lines.AddRange(workflow.Skipped.Select(item => "  skipped " + item.Workflow + ": " + item.Describe()));
            return new CodeAdoptRun(lines[0], lines, file);
        });

    public Result<CodeAdoptRun> ApplyWorkflows(string projectPath, string? workDirectory, bool dryRun)
        => Guard(() =>
        {
            var file = Proposal(projectPath, workDirectory, "workflows_proposal.json");
            var catalog = RequireCatalog(projectPath);
            // Deployed is fixed to false on this path.
            var changes = WorkflowRootPlanner.Apply(catalog, ReadJson<WorkflowProposal>(file), false);
            Save(projectPath, catalog, dryRun);
            return new CodeAdoptRun("apply: " + JsonSerializer.Serialize(changes), ["apply: " + JsonSerializer.Serialize(changes)], file);
        });

    /// <summary>
    /// Passes the work directory to BuildNameProposal, which also writes the DDL scan extracts
    /// there next to ddl_proposal.json.
    /// </summary>
    public Result<CodeAdoptRun> ProposeNames(NameAdoptRequest request)
        => Guard(() =>
        {
            var workDirectory = WorkDir(request.ProjectPath, request.WorkDirectory);
            var proposal = BuildNameProposal(request, RequireCatalog(request.ProjectPath), workDirectory);
            var file = System.IO.Path.Combine(workDirectory, "ddl_proposal.json");
            WriteJson(file, proposal);
            var lines = new List<string> { JsonSerializer.Serialize(proposal.Summary) + " -> " + file };
            lines.AddRange(proposal.Warnings.Take(50).Select(warning => "  WARNING " + warning.Kind + ": " + warning.Detail));
            lines.AddRange(proposal.Conflict.Select(item => "  conflict  " + item.Source));
            lines.AddRange(proposal.Unmatched.Select(item => "  unmatched " + item.Source));
            return new CodeAdoptRun(lines[0], lines, file);
        });

    public Result<CodeAdoptRun> ApplyNames(string projectPath, string? workDirectory, string? decisionsPath, bool dryRun)
        => Guard(() =>
        {
            // Without decisions an empty dictionary is passed, not null as on the
            // parameter-reference path.
            var file = Proposal(projectPath, workDirectory, "ddl_proposal.json");
            var catalog = RequireCatalog(projectPath);
            var changes = NameMatchPlanner.Apply(catalog, ReadJson<NameProposal>(file), decisionsPath == null ? new Dictionary<string, string>() : ReadValues(decisionsPath));
            Save(projectPath, catalog, dryRun);
            return new CodeAdoptRun("apply: " + JsonSerializer.Serialize(changes), ["apply: " + JsonSerializer.Serialize(changes)], file);
        });

    public Result<CodeAdoptRun> RunNames(NameAdoptRequest request, string? decisionsPath, bool dryRun)
        => Guard(() =>
        {
            var catalog = RequireCatalog(request.ProjectPath);
            // No scan directory is given, so no extract files are written in this in-memory pass.
            var proposal = BuildNameProposal(request, catalog);
            var changes = NameMatchPlanner.Apply(catalog, proposal, decisionsPath == null ? new Dictionary<string, string>() : ReadValues(decisionsPath));
            Save(request.ProjectPath, catalog, dryRun);
            var lines = new List<string>
            {
                $"{(dryRun ? "dry-run" : "applied")}: proposal={JsonSerializer.Serialize(proposal.Summary)}; changes={JsonSerializer.Serialize(changes)}"
            };
            lines.AddRange(proposal.Warnings.Take(50).Select(warning => "  WARNING " + warning.Kind + ": " + warning.Detail));
            lines.AddRange(proposal.Conflict.Select(item => "  conflict left unchanged: " + item.Source));
            lines.AddRange(proposal.Unmatched.Select(item => "  unmatched: " + item.Source));
            return new CodeAdoptRun(lines[0], lines);
        });

    /// <summary>
    /// An HTML report is written when html is set or outputPath is given. Without outputPath it
    /// goes to status_report.html in the work directory; otherwise to the full path of outputPath.
    /// The summary is "complete" or "pending" in both JSON and text modes.
    /// </summary>
    public Result<CodeAdoptRun> Status(string projectPath, string? workDirectory, bool asJson, bool details, bool html, string? outputPath)
        => Guard(() =>
        {
            var report = AdoptStatusReport.Build(RequireCatalog(projectPath));
            string? htmlPath = null;
            if (html || !string.IsNullOrWhiteSpace(outputPath))
            {
                htmlPath = string.IsNullOrWhiteSpace(outputPath)
                    ? System.IO.Path.Combine(WorkDir(projectPath, workDirectory), "status_report.html")
                    : System.IO.Path.GetFullPath(outputPath);
                // GetDirectoryName returns null for a root path, so the root and then "." serve as
                // fallbacks for the directory to create.
                _files.CreateDirectory(System.IO.Path.GetDirectoryName(htmlPath) ?? System.IO.Path.GetPathRoot(htmlPath) ?? ".");
                _files.WriteAllText(htmlPath, AdoptStatusReport.Html(report, projectPath, AdoptNames.NowIso()));
            }
            if (asJson)
            {
                var json = JsonSerializer.Serialize(report, AdoptJson.Options);
                var jsonLines = new List<string> { json };
                if (htmlPath != null) jsonLines.Add("html report: " + htmlPath);
                return new CodeAdoptRun(report.Complete ? "complete" : "pending", jsonLines, htmlPath);
            }
            var lines = AdoptStatusReport.Lines(report, details).ToList();
            if (htmlPath != null) lines.Add("html report: " + htmlPath);
            return new CodeAdoptRun(report.Complete ? "complete" : "pending", lines, htmlPath);
        });

    /// <summary>
    /// Uses the same precedence as CollectParameters (files in order, then --set, case-insensitive
    /// keys) but keeps no provenance.
    /// </summary>
    private Dictionary<string, string> BuildParameterValues(IReadOnlyList<string> parameterFiles, IReadOnlyList<string> sets)
    {
        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var file in parameterFiles)
            foreach (var pair in ParameterValues.ParseFile(ParameterValues.Read(_files, file)))
                values[pair.Key] = pair.Value;
        foreach (var pair in ParameterValues.ParseSets(sets)) values[pair.Key] = pair.Value;
        return values;
    }

    /// <summary>
    /// Checks the target only when LinkDbt is set. An empty or whitespace value skips both the
    /// check and project linking.
    /// </summary>
    private static void CheckLinkTarget(MappingAdoptRequest request, MappingProposal proposal)
    {
        if (!string.IsNullOrWhiteSpace(request.LinkDbt))
            MappingLinkPlanner.CheckLinkTarget(request.ProjectPath, proposal, request.LinkDbt!);
    }

    /// <summary>
    /// Only mapping_file reads a relation file. query_tag and parent_dir pass null rows, and any
    /// other strategy is rejected before MappingLinkPlanner.Propose runs.
    /// </summary>
    private Result<MappingProposal> BuildMappingProposal(MappingAdoptRequest request, AdoptCatalog catalog, DbtInventory inventory)
    {
        IReadOnlyList<RelationRow>? rows = null;
        if (request.Strategy == "mapping_file")
        {
            if (string.IsNullOrWhiteSpace(request.MappingFile))
                throw new FormatException("--strategy mapping_file requires --mapping-file");
            var (rowValues, columns) = RelationFileReader.Read(Read(request.MappingFile!), request.MappingFile!, MappingLinkPlanner.Columns, request.Columns, request.Delimiter, request.Header, MappingLinkPlanner.Aliases);
            // The resolved columns need one of model or project and one of mapping or workflow.
            // Example: model plus workflow passes; model plus project fails.
            if (!columns.Keys.Any(key => key is "model" or "project") || !columns.Keys.Any(key => key is "mapping" or "workflow"))
                throw new RelationFileException($"mapping file columns resolved to {string.Join(", ", columns.Keys)}; need model and/or project plus mapping and/or workflow");
            rows = rowValues;
        }
        else if (request.Strategy is not "query_tag" and not "parent_dir")
            throw new FormatException("--strategy must be mapping_file, query_tag, or parent_dir");
        if (!MappingLinkPlanner.Propose(catalog, inventory, request.Strategy, request.QueryTagRegex, request.DbtPathInProject, request.WorkflowDirRegex, request.MappingNameRegex, request.MappingNameTemplate, rows, _files)
            .TryRead(out var proposal, out var error))
            return Result<MappingProposal>.Failure(error!);
        // The mapping file path is stored on the proposal so it stays with what Propose produced.
        proposal!.MappingFile = request.MappingFile;
        return Result<MappingProposal>.Success(proposal);
    }

    /// <summary>
    /// At least one of TargetDdl and NamesFile is required. Source DDL, renaming file and inventory
    /// are all optional and default to empty or null.
    /// </summary>
    private NameProposal BuildNameProposal(NameAdoptRequest request, AdoptCatalog catalog, string? scanDirectory = null)
    {
        if (string.IsNullOrWhiteSpace(request.TargetDdl) && string.IsNullOrWhiteSpace(request.NamesFile))
            throw new FormatException("names requires --target-ddl and/or --names-file");
        Dictionary<(string Kind, string Name), List<NameFileRow>>? names = null;
        var fileWarnings = new List<NameWarning>();
        if (!string.IsNullOrWhiteSpace(request.NamesFile))
        {
            var (rows, columns) = RelationFileReader.Read(Read(request.NamesFile!), request.NamesFile!, NameMatchPlanner.Columns, request.Columns, request.Delimiter, request.Header);
            // Either the short or the _name form is accepted for each side. Example: source_name
            // plus target passes; source alone fails.
            if (!columns.Keys.Any(key => key is "source" or "source_name") || !columns.Keys.Any(key => key is "target" or "target_name"))
                throw new RelationFileException($"names file columns resolved to {string.Join(", ", columns.Keys)}; need source and target");
            names = NameMatchPlanner.LoadNames(rows, fileWarnings);
        }
        // Scan returns an empty list and a null scan for a blank root, so a missing target or
        // source simply contributes no objects.
        var target = Scan(request.TargetDdl, request.TargetDialect);
        var source = Scan(request.SourceDdl, request.SourceDialect);
        // Extracts are written only for sides that were actually scanned.
        if (scanDirectory != null)
        {
            if (target.scan != null) WriteJson(System.IO.Path.Combine(scanDirectory, "ddl_extract_target.json"), target.scan);
            if (source.scan != null) WriteJson(System.IO.Path.Combine(scanDirectory, "ddl_extract_source.json"), source.scan);
        }
        var renaming = string.IsNullOrWhiteSpace(request.Renaming) ? new Dictionary<string, (string Source, string List)>()
            : NameMatchPlanner.LoadRenaming(Read(request.Renaming!), request.Renaming!.EndsWith(".json", StringComparison.OrdinalIgnoreCase));
        var inventory = string.IsNullOrWhiteSpace(request.InventoryPath) ? null : ReadJson<DbtInventory>(request.InventoryPath);
        return NameMatchPlanner.Propose(catalog, target.objects, source.objects, renaming, NameMatchPlanner.DbtRelations(inventory), request.IncludeMissing, names, request.NamesFileFallback, fileWarnings);
    }

    /// <summary>
    /// A blank path throws FormatException (ADO0002), an uninitialized registry throws
    /// AdoptRegistryException (ADO0001), and a failed read throws FormatException with the
    /// registry's message. Null data becomes an empty catalog.
    /// </summary>
    private AdoptCatalog RequireCatalog(string projectPath)
    {
        if (string.IsNullOrWhiteSpace(projectPath)) throw new FormatException("a SnowConvert project is required");
        if (!_registry.IsRegistryInitialized(projectPath)) throw new AdoptRegistryException(projectPath);
        var rows = _registry.FindAll(projectPath);
        if (!rows.Ok) throw new FormatException(rows.Error?.Message ?? "registry read failed");
        return AdoptCatalog.From(rows.Data ?? System.Array.Empty<CodeUnit>());
    }

    /// <summary>
    /// Writes nothing in a dry run. Otherwise it sends the updates as one batch and then deletes
    /// each id in catalog.Deleted one call at a time.
    /// </summary>
    private void Save(string projectPath, AdoptCatalog catalog, bool dryRun)
    {
        if (dryRun) return;
        var updates = catalog.BuildUpdates();
        if (updates.Count > 0)
        {
            // Checksums are turned off for this batch write.
            var batch = _registry.UpdateBatch(projectPath, updates, new WriteOptions { ChecksumMode = ChecksumMode.Off });
            if (!batch.Ok) throw new InvalidOperationException(batch.Error?.Message ?? "registry update failed");
            // A batch that reports Ok can still list failed units, so that count is checked
            // separately. When Data is null the comparison is false and no exception is thrown.
            if (batch.Data?.Failed.Count > 0) throw new InvalidOperationException($"{batch.Data.Failed.Count} code units were not updated");
        }
        // Deletes run only after the batch succeeds. A failed delete throws
        // InvalidOperationException (ADO0004), and updates and earlier deletes are not undone
        // here.
        foreach (var id in catalog.Deleted)
        {
            var deleted = _registry.Delete(projectPath, id);
            if (!deleted.Ok) throw new InvalidOperationException(deleted.Error?.Message ?? "could not delete " + id);
        }
    }

    private (List<DdlObject> objects, DdlScan? scan) Scan(string? root, string dialect)
    {
        if (string.IsNullOrWhiteSpace(root)) return (new List<DdlObject>(), null);
        // A missing directory throws DirectoryNotFoundException, which Guard reports as rejected
        // input.
        if (!_files.DirectoryExists(root)) throw new System.IO.DirectoryNotFoundException(root);
        // Every file under the root, in all subdirectories, is handed to the extractor, which
        // reads each one through Read.
        var scan = DdlNameExtractor.Scan(root, dialect, Read, _files.GetFiles(root, "*.*", System.IO.SearchOption.AllDirectories));
        return (scan.Objects.ToList(), scan);
    }

    /// <summary>
    /// Returns the path of a named file in the work directory. By default the file must already
    /// exist; propose steps pass false because they create it.
    /// </summary>
    private string Proposal(string projectPath, string? workDirectory, string name, bool requireExisting = true)
    {
        var file = System.IO.Path.Combine(WorkDir(projectPath, workDirectory), name);
        if (requireExisting && !_files.FileExists(file)) throw new AdoptProposalException(file);
        return file;
    }

    private string WorkDir(string projectPath, string? workDirectory)
    {
        // Defaults to a .midway folder inside the project. The directory is created on every call,
        // so the path returned always exists.
        var directory = string.IsNullOrWhiteSpace(workDirectory) ? System.IO.Path.Combine(projectPath, ".midway") : workDirectory!;
        _files.CreateDirectory(directory);
        return directory;
    }

    private void WriteJson<T>(string path, T value)
    {
        var directory = System.IO.Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory)) _files.CreateDirectory(directory);
        // The parent directory is created first, and the JSON is written with a trailing newline.
        _files.WriteAllText(path, JsonSerializer.Serialize(value, AdoptJson.Options) + "\n");
    }

    private T ReadJson<T>(string path)
    {
        var value = JsonSerializer.Deserialize<T>(Read(path), AdoptJson.Read);
        // A document that deserializes to null, such as the literal null, becomes a JsonException,
        // which Guard reports as rejected input.
        return value ?? throw new JsonException("empty JSON: " + path);
    }

    /// <summary>
    /// Rejoins the lines with '\n', so files with CRLF endings come back with LF only and without a
    /// final newline.
    /// </summary>
    private string Read(string path) => string.Join('\n', _files.ReadAllLines(path));
    /// <summary>
    /// Reads a flat string map used for parameter values and decisions. It accepts either a
    /// top-level "values" object, as CollectParameters writes, or a bare object.
    /// </summary>
    private Dictionary<string, string> ReadValues(string path)
    {
        using var document = JsonDocument.Parse(Read(path));
        var root = document.RootElement;
        // When the root has a "values" property, that property is used even if it is not an
        // object, and in that case the result is empty.
        var values = root.ValueKind == JsonValueKind.Object && root.TryGetProperty("values", out var nested) ? nested : root;
        var result = new Dictionary<string, string>(StringComparer.Ordinal);
        // Keys here are case-sensitive, unlike the merged parameter values. Only string-valued
        // properties are kept: {"values":{"A":"1","B":2}} gives just A=1.
        if (values.ValueKind != JsonValueKind.Object) return result;
        foreach (var value in values.EnumerateObject())
            if (value.Value.ValueKind == JsonValueKind.String) result[value.Name] = value.Value.GetString() ?? "";
        return result;
    }

    /// <summary>
    /// Wraps operations that always succeed by turning their CodeAdoptRun into Success. Operations
    /// that can return their own Failure use the overload below.
    /// </summary>
    private Result<CodeAdoptRun> Guard(Func<CodeAdoptRun> action, bool inventory = false)
        => Guard(() => Result<CodeAdoptRun>.Success(action()), inventory);

    /// <summary>
    /// Catch order matters because the first matching clause wins. FileNotFoundException and
    /// DirectoryNotFoundException are IOExceptions, but the earlier filter catches them as rejected
    /// input. Exceptions that match no clause are not caught here.
    /// </summary>
    private Result<CodeAdoptRun> Guard(Func<Result<CodeAdoptRun>> action, bool inventory = false)
    {
        try { return action(); }
        catch (AdoptRegistryException ex) { return Result<CodeAdoptRun>.Failure("ADO0001", ("ProjectPath", ex.Message)); }
        catch (AdoptProposalException ex) { return Result<CodeAdoptRun>.Failure("ADO0003", ("Path", ex.Message)); }
        catch (Exception ex) when (ex is RelationFileException or FormatException or JsonException or System.IO.FileNotFoundException or System.IO.DirectoryNotFoundException or RegexMatchTimeoutException)
        {
            _logger.LogWarning(ex, "Adopt input was rejected");
            // With the inventory flag, rejected input is reported as ADO0005; otherwise as
            // ADO0002.
            return Result<CodeAdoptRun>.Failure(inventory ? "ADO0005" : "ADO0002", ("Detail", ex.Message));
        }
        catch (Exception ex) when (ex is ArgumentException or YamlDotNet.Core.YamlException)
        {
            _logger.LogWarning(ex, "Adopt input was rejected");
            return Result<CodeAdoptRun>.Failure(inventory ? "ADO0005" : "ADO0002", ("Detail", ex.Message));
        }
        catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
        {
            _logger.LogError(ex, "Adopt could not read or write a file");
            // Read and write failures become ADO0005 under the inventory flag; otherwise ADO0004.
            return Result<CodeAdoptRun>.Failure(inventory ? "ADO0005" : "ADO0004", ("Detail", ex.Message));
        }
        catch (System.IO.InvalidDataException ex)
        {
            // InvalidDataException is reported as ADO0005 whatever the inventory flag, and nothing
            // is logged.
            return Result<CodeAdoptRun>.Failure("ADO0005", ("Detail", ex.Message));
        }
        catch (InvalidOperationException ex)
        {
            // Failures thrown by Save come here, along with any other InvalidOperationException,
            // and are always reported as ADO0004.
            _logger.LogError(ex, "Adopt apply failed");
            return Result<CodeAdoptRun>.Failure("ADO0004", ("Detail", ex.Message));
        }
    }
}
}
