using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Terms;

/// <summary>
/// Command to display the terms and conditions.
/// </summary>
[Description("Display terms and conditions.")]
public class TermsShowCommand : SimpleCommandBase<TermsShowSettings>
{
    protected override string CommandName => "TermsShow";

    /// <summary>
    /// Terms commands do not require a project.
    /// </summary>
    protected override bool RequiresProject => false;

    /// <summary>
    /// Terms commands do not require Snowflake connection.
    /// </summary>
    protected override SnowflakeResolutionPolicy SnowflakePolicy
        => SnowflakeResolutionPolicy.None;

    /// <summary>
    /// Terms commands do not require a Snowflake account.
    /// </summary>
    protected override bool RequiresSnowflakeAccount => false;

    /// <summary>
    /// Offline mode is supported - terms can be viewed offline.
    /// </summary>
    protected override bool SupportsOfflineMode => true;

    public TermsShowCommand(CommandDependencies dependencies)
        : base(dependencies)
    {
    }

    /// <summary>
    /// Terms can be shown offline - standard handling works.
    /// </summary>
    protected override bool HandleOfflineMode()
    {
        // Returning true lets the command carry on offline, since showing the terms needs no
        // connection.
        return true; // Standard handling is fine for show
    }

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TermsShowSettings settings,
        CancellationToken cancellationToken)
    {
        Console.ShowTerms();
        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the TermsShow command.
/// </summary>
[ExcludeFromCodeCoverage]
public class TermsShowSettings : CommandSettings
{
}

/// <summary>
/// Command to accept the terms and conditions (for users or shared configuration).
/// </summary>
/// <remarks>
/// For CI/CD environments, set SCAI_ACCEPT_TERMS=true to accept automatically.
/// </remarks>
[Description("""
    Display terms and conditions and prompt for acceptance.

    For CI/CD environments, set SCAI_ACCEPT_TERMS=true to accept automatically.
    """)]
public class TermsAcceptCommand : SimpleCommandBase<TermsAcceptSettings>
{
    protected override string CommandName => "TermsAccept";

    /// <summary>
    /// Terms commands do not require a project.
    /// </summary>
    protected override bool RequiresProject => false;

    /// <summary>
    /// Terms commands do not require Snowflake connection.
    /// </summary>
    protected override SnowflakeResolutionPolicy SnowflakePolicy
        => SnowflakeResolutionPolicy.None;

    /// <summary>
    /// Terms commands do not require a Snowflake account.
    /// </summary>
    protected override bool RequiresSnowflakeAccount => false;

    /// <summary>
    /// Offline mode is supported - terms can be accepted offline.
    /// </summary>
    protected override bool SupportsOfflineMode => true;

    public TermsAcceptCommand(CommandDependencies dependencies)
        : base(dependencies)
    {
    }

    protected override bool HandleOfflineMode()
    {
        // Returning true lets acceptance proceed offline, as recording it needs no connection.
        return true;
    }

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TermsAcceptSettings settings,
        CancellationToken cancellationToken)
    {
        // Acceptance is idempotent: if the terms were already accepted, this succeeds without
        // showing them or prompting again.
        if (TermsConditionsService.IsAccepted())
        {
            Console.Success("Terms and conditions (v3.0.0) have already been accepted.");
            return Task.FromResult(Result.Success());
        }

        Console.ShowTerms();
        Console.Spacing();
        // Declining returns failure code TRM0002 and records nothing, so a later run prompts
        // again.
        if (!Console.ConfirmRequired("Do you accept the terms and conditions?"))
        {
            return Task.FromResult(Result.Failure("TRM0002"));
        }

        // If recording fails, its result is returned unchanged so the caller sees the original
        // error, and no success message is printed.
        var recordResult = TermsConditionsService.RecordAcceptance();
        if (!recordResult.Ok)
        {
            return Task.FromResult(recordResult);
        }

        Console.Spacing();
        Console.Success("Terms and conditions (v3.0.0) accepted.");

        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the TermsAccept command.
/// </summary>
[ExcludeFromCodeCoverage]
public class TermsAcceptSettings : CommandSettings
{
}
