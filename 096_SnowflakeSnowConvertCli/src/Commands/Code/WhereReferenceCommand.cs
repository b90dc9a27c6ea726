using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Emits the universal WHERE clause query reference for agent consumers.
/// The reference is source-language-independent and is produced by the
/// CodeUnitRegistry native library; no project or migration context is required.
/// </summary>
[Description("Show WHERE clause query reference for code unit filtering.")]
public class WhereReferenceCommand(CommandDependencies dependencies) : SimpleCommandBase<EmptySettings>(dependencies)
{
    protected override string CommandName => "where";

    /// <summary>
    /// The reference is source-language-independent, so it can be shown outside any project.
    /// </summary>
    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    /// <summary>
    /// Returning true means the command runs unchanged in offline mode, since the reference needs
    /// no remote resource.
    /// </summary>
    protected override bool HandleOfflineMode()
    {
        return true;
    }

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, EmptySettings settings, CancellationToken cancellationToken)
    {
        // The universal WHERE reference is meant to be emitted for an agent to
        // consume; when the native library is missing, degrade to a short
        // notice with exit 0 instead of failing.
        string reference;
        try
        {
            // Any exception is caught, including a native library that fails to load, so this
            // command always ends with success.
            reference = Registry.QueryReference();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to load WHERE clause query reference from CodeUnitRegistry native library");
            reference = "WHERE clause reference is unavailable. Ensure the CodeUnitRegistry native library is installed.";
        }

        // The reference is wrapped in Text rather than passed as markup, so square brackets in it
        // are printed literally instead of parsed as Spectre markup.
        Console.Write(new Spectre.Console.Text(reference));
        Console.WriteLine();
        return Task.FromResult(Result.Success());
    }
}
