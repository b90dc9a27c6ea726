namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>
/// Decides whether an argv vector is a help request and at which level.
/// </summary>
public static class HelpDetector
{
    /// <summary>
    /// <returns>
    /// (IsHelpRequest, Level, TargetCommand). TargetCommand is null for the global
    /// level, a branch name for <see cref="HelpLevel.Branch"/>, and a root command name
    /// or a "branch/command" path for <see cref="HelpLevel.Command"/>.
    /// </returns>
    /// </summary>
    public static (bool IsHelpRequest, HelpLevel Level, string? TargetCommand) Detect(string[] args)
    {
        // Only a None level means the arguments are not a help request. The target is computed
        // only for help levels.
        var level = DetectLevel(args);

        return level switch
        {
            HelpLevel.Global => (true, level, null),
            HelpLevel.Branch => (true, level, GetBranchTarget(args)),
            HelpLevel.Command => (true, level, GetCommandTarget(args)),
            _ => (false, HelpLevel.None, null)
        };
    }

    private static string GetBranchTarget(string[] args) => args[0];

    public static bool IsHelpFlag(string arg) =>
        arg == "--help" || arg == "-h" || arg == "-help";

    private static string GetCommandTarget(string[] args)
    {
        // Root commands have no branch, so the target is the command name alone.
        if (RootCommands.Contains(args[0]))
        {
            return args[0];
        }

        // Drops the trailing help flag and joins the rest with "/". For example, "code find -h"
        // gives "code/find", and deeper paths keep every word.
        var subArgs = args[..^1];
        return string.Join("/", subArgs);
    }

    private static HelpLevel DetectLevel(string[] args)
    {
        // No arguments at all, or a help flag first, means global help.
        if (args.Length == 0 || (args.Length >= 1 && IsHelpFlag(args[0])))
        {
            return HelpLevel.Global;
        }

        // If no sandbox help is registered, any "sandbox" argument list is not treated as a help
        // request.
        if (args[0] == "sandbox" && !HelpRegistry.ContainsBranch("sandbox"))
        {
            return HelpLevel.None;
        }

        // `scai <root-command> <help>` (for example `scai logs -h`) is command help.
        if (args.Length == 2 && IsHelpFlag(args[1]) && RootCommands.Contains(args[0]))
        {
            return HelpLevel.Command;
        }

        // A bare branch name asks for branch help, unless that branch runs a default command when
        // given alone.
        if (args.Length == 1 && Branches.Contains(args[0]) && !BranchesWithDefaultCommand.Contains(args[0]))
        {
            return HelpLevel.Branch;
        }

        if (args.Length == 2 && IsHelpFlag(args[1]) && Branches.Contains(args[0]))
        {
            return HelpLevel.Branch;
        }

        if (args.Length >= 2 && IsHelpFlag(args[args.Length - 1]))
        {
            var path = HelpRegistry.BuildCommandPath(args[0], args[1]);
            // "code convert ... -h" is passed through as a non-help request, so the command itself
            // handles its help flag.
            if (path == HelpRegistry.BuildCommandPath("code", "convert"))
            {
                return HelpLevel.None;
            }

            return HelpLevel.Command;
        }

        return HelpLevel.None;
    }

    private static readonly string[] Branches =
    [
        "code",
        "data",
        "project",
        "connection",
        "license",
        "object-selector",
        "terms",
        "test",
        "assessment",
        "sandbox"
    ];

    private static readonly string[] RootCommands =
    [
        "init",
        "query",
        "logs"
    ];

    /// <summary>
    /// Branches listed here run a command when given alone, so a bare name does not show branch
    /// help.
    /// </summary>
    private static readonly string[] BranchesWithDefaultCommand =
    [
        "terms"
    ];
}
