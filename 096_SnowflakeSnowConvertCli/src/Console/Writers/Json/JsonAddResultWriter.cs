/*
 * Maps an AddCommandResult into an anonymous object and hands it to the envelope supplied through
 * the constructor. The writer keeps no state of its own, so whatever reaches the output depends on
 * what the envelope does with this value.
 */
using Snowflake.SnowConvert.Cli.Commands.Code;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// <see cref="ISimpleResultWriter{TResult}"/> that records an AddCommandResult into the
/// shared <see cref="IJsonEnvelopeWriter"/>.
/// </summary>
public sealed class JsonAddResultWriter(IJsonEnvelopeWriter envelope) : ISimpleResultWriter<AddCommandResult>
{
    /// <summary>
    /// The anonymous type's property names become the output keys, so renaming a property here
    /// changes the emitted JSON regardless of the result type's own names.
    /// </summary>
    public void WriteResults(AddCommandResult result)
    {
        // Null lists are swapped for empty ones, including each duplicate's InputPaths, so
        // consumers get empty arrays instead of nulls; the Select projections stay deferred until
        // the envelope enumerates them.
        envelope.SetResult(new
        {
            FilesCopied = result.FilesCopied,
            CodeUnitsAdded = result.CodeUnitsAdded,
            CodeUnitsUpdated = result.CodeUnitsUpdated,
            ByType = result.ByType.Select(b => new { Type = b.Type, Added = b.Added }),
            EngineRan = result.EngineRan,
            EtlFilesAdded = result.EtlFilesAdded,
            EtlFilesSkippedInvalidSchema = result.EtlFilesSkippedInvalidSchema,
            EtlSkippedFiles = result.EtlSkippedFiles ?? [],
            IdenticalCopiesSkipped = (result.IdenticalCopiesSkipped ?? []).Select(c => new { Path = c.Path, SameAs = c.SameAs }),
            IspacPackagesDiffering = (result.IspacPackagesDiffering ?? []).Select(d => new { Path = d.Path, LooseFile = d.LooseFile }),
            DuplicatesSkipped = (result.DuplicatesSkipped ?? []).Select(d => new
            {
                Path = d.Path,
                KeptPath = d.KeptPath,
                ObjectType = d.ObjectType,
                Id = d.Id,
                InputPaths = d.InputPaths ?? [],
                KeptInputPath = d.KeptInputPath,
                Policy = d.Policy,
            }),
            DatabaseAssignments = (result.DatabaseAssignments ?? []).Select(a => new
            {
                Path = a.Path,
                Database = a.Database,
                Source = a.Source,
                Rule = a.Rule,
                AssignedDatabase = a.AssignedDatabase,
            }),
            DecisionRecordPath = result.DecisionRecordPath,
            DryRun = result.DryRun,
        });
    }
}
