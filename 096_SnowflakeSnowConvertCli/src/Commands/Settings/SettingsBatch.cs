/*
 * Helpers for a batch change to settings. BuildMutations turns raw inputs into mutations and stops
 * at the first resolver failure. ApplyAndPersist applies each mutation to one snapshot through the
 * caller's mutator and saves once. BuildResult then reads settings again to report each key's file
 * and effective values. EmitResult sends that result either to the JSON envelope or to a console
 * renderer. The remaining methods build confirmation text and an environment-override note.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

internal static class SettingsBatch
{
    public static Result ApplyAndPersist(
        IScaiSettingsService service,
        IReadOnlyList<SettingsMutation> mutations,
        ScaiSettings snapshot,
        Action<SettingsMutation, ScaiSettings> mutator)
    {
        // If every mutation is a no-op, nothing is applied and Save is skipped, so the file is not
        // rewritten. An empty list also takes this path, because All returns true for an empty
        // sequence.
        if (mutations.All(m => m.IsNoOp))
        {
            return Result.Success();
        }

        // Mutations are applied in list order to the same snapshot, so a later mutation touching
        // the same key wins.
        foreach (var mutation in mutations)
        {
            mutator(mutation, snapshot);
        }

        // The whole batch is saved in a single call, and the Result from Save is returned as is.
        return service.Save(snapshot);
    }

    public static SettingsBatchResult BuildResult(
        IScaiSettingsService service,
        IReadOnlyList<SettingsMutation> mutations)
    {
        // Settings are read again instead of reusing the snapshot, so the effective value and
        // source reflect what the service now resolves. For example, an environment variable can
        // override the value just written to the file.
        var post = service.GetSettings();
        var entries = mutations
            .Select(m =>
            {
                var resolved = m.Descriptor.Resolve(post);
                return new SettingsBatchEntry(
                    Key: m.Descriptor.Key,
                    PreviousFileValue: m.PreviousFileValue,
                    NewFileValue: m.NewValue,
                    EffectiveValue: resolved.EffectiveValue,
                    Source: resolved.Source.ToCanonicalString(),
                    EnvironmentVariable: m.Descriptor.EnvironmentVariableName,
                    NoOp: m.IsNoOp);
            })
            .ToArray();

        return new SettingsBatchResult(
            SettingsFilePath: service.SettingsFilePath,
            Changes: entries);
    }

    public static Result<IReadOnlyList<SettingsMutation>> BuildMutations<TInput>(
        IReadOnlyList<TInput> inputs,
        Func<TInput, HashSet<string>, Result<SettingsMutation>> resolver)
    {
        var mutations = new List<SettingsMutation>(inputs.Count);
        // The same set is passed to every resolver call, so a resolver that records keys in it can
        // spot a key repeated in a later input. OrdinalIgnoreCase treats keys that differ only in
        // case as the same key.
        var seenKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var rawInput in inputs)
        {
            // The first failed input ends the loop and its error is returned, so no partial list
            // of mutations is produced.
            if (!resolver(rawInput, seenKeys).TryRead(out var mutation, out var error))
            {
                return Result<IReadOnlyList<SettingsMutation>>.Failure(error);
            }

            mutations.Add(mutation);
        }

        return Result<IReadOnlyList<SettingsMutation>>.Success(mutations);
    }

    public static void EmitResult(
        IJsonEnvelopeWriter jsonEnvelope,
        SettingsBatchResult result,
        Action<SettingsBatchResult> renderConsole)
    {
        // In JSON mode the result goes only to the envelope, and renderConsole is not called.
        if (jsonEnvelope.IsActive)
        {
            jsonEnvelope.SetResult(result);
            return;
        }

        renderConsole(result);
    }

    public static string FormatUpdatedConfirmation(string key, object? previousFileValue, object? newFileValue)
    {
        // A null previous value is shown as the canonical text of SettingSource.Unset rather than
        // as a formatted value.
        var previous = previousFileValue == null
            ? SettingSource.Unset.ToCanonicalString()
            : SettingValueFormatter.ForConfirmation(previousFileValue);
        return $"Updated '{key}' from {previous} " +
               $"to {SettingValueFormatter.ForConfirmation(newFileValue)}.";
    }

    public static string FormatAlreadySetConfirmation(string key, object? newFileValue)
    {
        return $"Already set '{key}' to {SettingValueFormatter.ForConfirmation(newFileValue)}.";
    }

    public static void WriteEnvironmentOverrideNote(IAnsiConsole console, SettingsBatchEntry change)
    {
        // The note is written only when the post-save source is the environment and the variable
        // name is non-empty. The source is compared as its canonical string because the entry
        // stores it as a string.
        if (change.Source != SettingSource.Env.ToCanonicalString() ||
            change.EnvironmentVariable is not { Length: > 0 } envName)
        {
            return;
        }

        // The variable name and the value are escaped because they are placed inside Spectre
        // markup, where square brackets would otherwise be parsed as markup tags.
        console.MarkupLine($"  {ConsoleFormatters.Highlight("Note:", AnsiColor.Teal)} {envName.EscapeMarkup()} is set; effective value is {SettingValueFormatter.ForConfirmation(change.EffectiveValue).EscapeMarkup()}.");
    }
}
