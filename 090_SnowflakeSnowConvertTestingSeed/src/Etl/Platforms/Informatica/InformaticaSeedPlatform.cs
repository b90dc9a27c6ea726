using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Informatica;

/// <summary>
/// The Informatica PowerCenter platform adapter: seeds a workflow (or a standalone mapping) as an
/// <c>informatica_workflow</c> source that starts and polls it with <c>pmcmd</c>. Owns the
/// scaffolding-part table the CUR reverse-engineering tool emits for Informatica.
/// </summary>
internal sealed class InformaticaSeedPlatform : IEtlSeedPlatform
{
    /// <summary>
    /// Matched case-insensitively; task parts are excluded before this table is consulted.
    /// </summary>
    private static readonly HashSet<string> ScaffoldingPartTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "Start", "Session", "Email", "Decision", "Assignment", "Command",
        "Control", "Event Wait", "Event Raise", "Timer", "Worklet",
    };

    private static readonly IReadOnlyList<string> HeaderNotes =
    [
        "#   execution.source.method: pmcmd",
        "#     Fill any remaining TODO_INFA_* placeholders below (folder / workflow).",
        $"#     {InformaticaEndpointSentinel.EndpointKeys[0]} / {InformaticaEndpointSentinel.EndpointKeys[1]} come from the pmcmd connection registered with",
        $"#     scai connection add-informatica-pmcmd --{InformaticaEndpointSentinel.EndpointKeys[0]} ... --{InformaticaEndpointSentinel.EndpointKeys[1]} ...",
        "#     (or an informatica: section in .scai/settings/test_config.yaml — keep",
        "#     username / password there as ${ENV_VAR} references, that file is committed);",
        $"#     override per unit by adding {InformaticaEndpointSentinel.EndpointKeys[0]} / {InformaticaEndpointSentinel.EndpointKeys[1]} under execution.source.",
        "#     Verify every unit resolves with: test-runner etl-validate --check-env",
    ];

    const string MappingPartType = "Mapping";
    const string TodoInfaFolder = "TODO_INFA_FOLDER";
    const string TodoInfaWorkflow = "TODO_INFA_WORKFLOW";

    private IScaiLogger logger;

    public InformaticaSeedPlatform(IScaiLogger logger) => this.logger = logger;

    public string Platform => "informatica";

    public IReadOnlyList<string> SourceHeaderNotes(IEtlSource source) => HeaderNotes;

    public Task<IEtlSource> BuildSourceAsync(EtlSeedUnitContext context, CancellationToken cancellationToken) =>
        Task.FromResult<IEtlSource>(new InformaticaSource
        {
            Folder = DeriveFolder(context),
            Workflow = DeriveWorkflow(context),
        });

    public bool IsScaffoldingPart(Parts part) =>
        !EtlPartObjectTypes.IsTaskPart(part) && part.PartType is { } type && ScaffoldingPartTypes.Contains(type);

    /// <summary>
    /// A standalone mapping without a task DAG has no entry point — <c>pmcmd</c> starts workflows,
    /// not mappings. The workflow unit is that entry point and already validates the same tables,
    /// so skipping is lossless and beats inventing a workflow name nothing in the code unit backs.
    /// </summary>
    public SeedSkipReason? FindSkipReason(EtlSeedUnitContext context)
    {
        // Any mapping that is backed by a dbt shape or a task DAG has an entry point and is
        // seeded.
        if (context.Unit.Source?.ObjectType != ObjectType.InformaticaMapping
            || context.DbtShape != null || context.HasTaskDag)
        {
            return null;
        }

        logger.Info(EtlSeedSkipMessages.InformaticaMappingWithoutTasks, context.LogContext());
        return SeedSkipReason.NoExecutableEntryPoint;
    }

    public IEtlTarget BuildTarget(EtlSeedUnitContext context)
    {
        if (context.DbtShape is { } dbt)
        {
            return new DbtProjectTarget
            {
                ProjectDir = dbt.ProjectDir,
                Select = dbt.Select,
                Profile = dbt.Profile,
                FullRefresh = false,
                TimeoutSeconds = 1800,
            };
        }

        // The order of precedence is dbt first, then the Snowflake task DAG, then the out-of-band
        // target named after the workflow.
        return context.HasTaskDag
            ? new SnowflakeTaskTarget
            {
                TaskName = context.ResolveRootTaskName(),
                TimeoutSeconds = 1800,
                PollIntervalSeconds = 10,
            }
            : context.OutOfBandTarget.Build(DeriveWorkflow(context));
    }

    /// <summary>
    /// A user-set endpoint value wins over the freshly derived one; the <c>TODO_INFA_*</c>
    /// placeholders are seed contracts for "undecided", so re-seeding still reports what is
    /// missing rather than replaying a guess.
    /// </summary>
    public void PreserveUserEdits(Dictionary<object, object> existing, Dictionary<object, object> fresh)
    {
        // Falls back to a legacy pipeline.source block, but only ever writes into execution.source
        // on the fresh side.
        if ((SourceBlock(existing, "execution") ?? SourceBlock(existing, "pipeline")) is not { } old
            || SourceBlock(fresh, "execution") is not { } updated)
        {
            return;
        }

        foreach (var key in InformaticaEndpointSentinel.EndpointKeys)
        {
            var userValue = old.GetValueOrDefault(key)?.ToString();
            if (!string.IsNullOrWhiteSpace(userValue) && !InformaticaEndpointSentinel.IsSeedPlaceholder(userValue))
            {
                updated[key] = userValue;
            }
        }
    }

    private static Dictionary<object, object> SourceBlock(Dictionary<object, object> doc, string section) =>
        doc.GetValueOrDefault(section) is Dictionary<object, object> sec
        && sec.GetValueOrDefault("source") is Dictionary<object, object> source ? source : null;

    /// <summary>
    /// Folder the test config points pmcmd at. The <c>Mapping</c> parts' folder prefix wins;
    /// <c>Folder.Workflow</c> parsing stays the fallback.
    /// </summary>
    private string DeriveFolder(EtlSeedUnitContext context)
    {
        var fromMappingPart = DeriveFolderFromMappingPart(
            context.Unit.Id,
            context.Unit.Files?.Source?.Path,
            context.AllParts);

        return fromMappingPart ?? SplitFolderWorkflow(context.Unit.Source?.Name).Folder;
    }

    /// <summary>
    /// Workflow the test config points pmcmd at: <see cref="EtlSeedUnitContext.BaseName"/>, with
    /// <c>Folder.Workflow</c> parsing as the fallback.
    /// </summary>
    private static string DeriveWorkflow(EtlSeedUnitContext context) =>
        string.IsNullOrWhiteSpace(context.BaseName)
            ? SplitFolderWorkflow(context.Unit.Source?.Name).Workflow
            : context.BaseName;

    /// <summary>
    /// Walk the unit's <c>Mapping</c> parts and return the part name's dotted prefix (everything
    /// before the first '.'), or null when no part carries the shape.
    /// </summary>
    /// <remarks>
    /// Three-tier detection:
    /// (a) no <c>Mapping</c> part carries the shape  → return null (caller falls through to the
    ///     source-name split, eventually TODO_INFA_FOLDER);
    /// (b) one distinct prefix across all matching parts → return that prefix;
    /// (c) multiple distinct prefixes
    ///     → return the most frequent prefix and log a warning naming the file, so operators can
    ///     audit the disagreement instead of silently picking.
    /// </remarks>
    private string DeriveFolderFromMappingPart(string unitId, string sourcePath, IReadOnlyList<Parts> allParts)
    {
        // Names whose dot is at index 0 or is missing are skipped; for example "F1.m_load" yields
        // "F1", while ".x" yields nothing.
        var prefixHits = (from part in allParts
                          where string.Equals(part.PartType, MappingPartType, StringComparison.OrdinalIgnoreCase)
                          let name = part.Name
                          where !string.IsNullOrWhiteSpace(name)
                          select (Name: name, Dot: name.IndexOf('.'))
                          into entry
                          where entry.Dot > 0
                          select entry.Name[.. entry.Dot])
            .GroupBy(p => p, StringComparer.OrdinalIgnoreCase)
            .ToList();

        if (prefixHits.Count == 0)
        {
            return null;
        }

        if (prefixHits.Count == 1)
        {
            return prefixHits[0].Key;
        }

        // Multiple distinct prefixes: pick the most common and warn.
        var chosen = prefixHits.MaxBy(group => group.Count()).Key;
        logger.Warning(
            $"Unit {unitId} ({sourcePath}): Mapping parts span {prefixHits.Count} distinct folder prefixes " +
            $"({string.Join(", ", prefixHits.Select(g => g.Key))}); falling back to the most common ('{chosen}')");
        return chosen;
    }

    private static (string Folder, string Workflow) SplitFolderWorkflow(string sourceName)
    {
        if (string.IsNullOrWhiteSpace(sourceName))
        {
            return (TodoInfaFolder, TodoInfaWorkflow);
        }

        // Only exactly one dot is accepted: "F.W" yields ("F","W"), while "A.B.C" or "F." yields
        // both placeholders.
        var parts = sourceName.Split('.');
        return parts.Length == 2 && parts[0].Length > 0 && parts[1].Length > 0
            ? (parts[0], parts[1])
            : (TodoInfaFolder, TodoInfaWorkflow);
    }
}
