/*
 * Parses a command line and turns it into one action, then returns 0 on success or 1 after
 * printing a message. Run checks the first argument for the access-code subcommands, then for an
 * optional platform token, and groups the remaining arguments by flag with ParseArguments. It then
 * answers help, version or terms, or hands off to Execute. Execute checks the paths and settings,
 * asks for confirmation, and drives the controller through switching processor, validating and
 * executing. Each command that needs a controller builds one from the factory and disposes it
 * before returning, so help, version and terms never build one.
 */
#nullable enable
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvertDesktop.Cli.DynamicSettings;
using Snowflake.SnowConvertDesktop.Cli.Options;

namespace Snowflake.SnowConvertDesktop.Cli;

/// <summary>
/// The argument loop: groups the arguments by flag, answers help, version and terms, installs or
/// shows access codes through the controller's licence manager, and runs the platform's code
/// processor on the input folder.
/// </summary>
public class CommandLine(Action<string>? writeOutput = null, Func<IIsolationController>? buildController = null) : CliWriter(writeOutput)
{
    /// <summary>
    /// A caller can pass its own factory; otherwise each command builds a Dev controller with
    /// default startup options.
    /// </summary>
    private readonly Func<IIsolationController> buildController = buildController
        ?? (() => ControllerBuilder.BuildController(EnvironmentNames.Dev, new StartupOptions()));

    public int Run(string[] args)
    {
        // The access-code subcommands are only recognised as the very first argument, before any
        // platform token; everything after the subcommand is grouped by ParseArguments.
        if (args.Length > 0 && args[0] is CliArgs.InstallAccessCode or CliArgs.InstallAccessCodeShort)
        {
            return InstallAccessCode(ParseArguments(args.Skip(1)));
        }

        if (args.Length > 0 && args[0] is CliArgs.ShowAccessCode or CliArgs.ShowAccessCodeShort)
        {
            return ShowAccessCode();
        }

        // The platform, when given, comes first; python is the default.
        var platform = args.Length > 0 && args[0] is CliArgs.Platforms.Python or CliArgs.Platforms.Scala or CliArgs.Platforms.Dummy
            ? args[0]
            : CliArgs.Platforms.Python;
        // The platform token is dropped only if it was actually typed: "scala -i in -o out" parses
        // "-i in -o out", while "-i in -o out" is parsed whole with the python default. An empty
        // args gives FirstOrDefault null, so nothing is skipped.
        var arguments = ParseArguments(platform == args.FirstOrDefault() ? args.Skip(1) : args);
        // Only dummy selects the Dummy processor; python and scala both run the Python processor
        // type.
        var processorType = platform == CliArgs.Platforms.Dummy ? IsolatedCodeProcessorType.Dummy : IsolatedCodeProcessorType.Python;

        // A bare platform with no flags shows help, and help is checked before version and terms,
        // so it wins when several are given.
        if (arguments.Count == 0 || Has(arguments, CliArgs.Help, CliArgs.HelpShort))
        {
            writeLineToOutput(Messages.HeaderForHelp + Messages.GeneralOptionsForHelp);
            writeLineToOutput(new ConversionSettingsInterpreter(processorType).HelpMessage([]));
            return 0;
        }

        if (Has(arguments, CliArgs.Version, CliArgs.VersionShort))
        {
            var versions = new VersionInfoProvider().GetVersionInfo();
            // The "[CurrentYear]" placeholder is replaced after formatting, with the local clock's
            // year.
            writeLineToOutput(string.Format(Messages.AppVersionInfo, versions.AppVersion, versions.PythonConversionCoreVersion)
                .Replace("[CurrentYear]", DateTime.Now.Year.ToString()));
            return 0;
        }

        if (Has(arguments, CliArgs.Terms, CliArgs.TermsShort))
        {
            writeLineToOutput(Messages.HeaderForTermsOfUse + Messages.TermsOfUse);
            return 0;
        }

        return Execute(processorType, arguments);
    }

    /// <summary>
    /// Groups the arguments by flag: each flag ("-x" or "--name") takes the values that follow it;
    /// values before any flag go under <see cref="CliArgs.NoFlagArgs"/>.
    /// </summary>
    public static List<CliArgument> ParseArguments(IEnumerable<string> args)
    {
        // For "a -i x y --o z" the result is NoFlagArgs:[a], -i:[x,y], --o:[z]. A repeated flag
        // gives two entries, and the lookup helpers only see the first. Any value beginning with
        // '-' starts a new flag.
        var arguments = new List<CliArgument>();
        foreach (var arg in args)
        {
            if (arg.StartsWith('-'))
            {
                arguments.Add(new CliArgument { Name = arg });
            }
            else
            {
                // Only values that come before the first flag go under NoFlagArgs; later values
                // attach to the last flag.
                if (arguments.Count == 0)
                {
                    arguments.Add(new CliArgument { Name = CliArgs.NoFlagArgs });
                }

                arguments[^1].Values.Add(arg);
            }
        }

        return arguments;
    }

    private int Execute(IsolatedCodeProcessorType processorType, List<CliArgument> arguments)
    {
        // Only the first value of the first matching flag is used; a flag with no value leaves the
        // path empty, which the checks below reject.
        var options = new CodeProcessorOptions
        {
            InputPath = Value(arguments, CliArgs.Input, CliArgs.InputShort) ?? string.Empty,
            OutputPath = Value(arguments, CliArgs.Output, CliArgs.OutputShort) ?? string.Empty,
            IsAssessment = Has(arguments, CliArgs.Assessment, CliArgs.AssessmentShort),
        };
        if (string.IsNullOrEmpty(options.InputPath))
        {
            return Fail(Messages.MissingInputError);
        }

        if (string.IsNullOrEmpty(options.OutputPath))
        {
            return Fail(Messages.MissingOutputError);
        }

        var interpreter = new ConversionSettingsInterpreter(processorType);
        if (!interpreter.TranslateConversionSettings(arguments, out var parameters, out var error))
        {
            return Fail(error);
        }

        // The controller is built only after the argument checks pass, and it is disposed when
        // Execute returns.
        using var controller = buildController();
        var features = controller.GetCustomFeaturesFlags().First().Value;
        if (!interpreter.ValidateArgsFeatureFlags(arguments, features, out error))
        {
            return Fail(error);
        }

        // Defaults are filled in before the required-options check, so a required setting that has
        // a default passes even when omitted.
        interpreter.AddDefaultValuesForOptionalSettings(ref parameters);
        if (!interpreter.HasAllRequiredOptions(parameters, out error))
        {
            return Fail(error);
        }

        // Declining the confirmation returns 1 without printing a message.
        if (!AskForContinue(interpreter, parameters))
        {
            return 1;
        }

        var mode = options.IsAssessment ? ExecutionMode.Assessment : ExecutionMode.Conversion;
        // Any exception from switching, validating or executing is reported as a failed execution
        // and returns 1.
        try
        {
            if (!controller.ChangeActiveCodeProcessor(processorType.ToString(), mode, false))
            {
                return Fail(Messages.ErrorChangingCodeProcessor);
            }

            var executionParameters = new ProductExecutionParameters(options.InputPath, options.OutputPath, mode, parameters);
            var validation = controller.ValidateAndGetCodeDescriptor(executionParameters);
            if (validation.status.Error is not null)
            {
                return Fail(string.Format(Messages.FailedCodeProcessorExecution, validation.status.Error.Message));
            }

            // Only the first unsuccessful result is reported, using its exception message if there
            // is one, otherwise the name of its FinalResult.
            var failed = controller.Execute(executionParameters).CodeProcessorExecutionsResult
                .FirstOrDefault(result => result.ExecutionStatus.FinalResult != FinalResult.Success);
            if (failed is not null)
            {
                return Fail(string.Format(Messages.FailedCodeProcessorExecution,
                    failed.ExecutionStatus.exceptionReport?.Message ?? failed.ExecutionStatus.FinalResult.ToString()));
            }
        }
        catch (Exception exception)
        {
            return Fail(string.Format(Messages.FailedCodeProcessorExecution, exception.Message));
        }

        writeLineToOutput(string.Format(Messages.ExecutionSuccess, mode));
        return 0;
    }

    /// <summary>
    /// Exactly one source is accepted: a single bare code, or a single file path after the file
    /// flag. Flags other than the file flag only produce warnings.
    /// </summary>
    private int InstallAccessCode(List<CliArgument> arguments)
    {
        if (Has(arguments, CliArgs.Help, CliArgs.HelpShort))
        {
            writeLineToOutput(Messages.HelpForAccessCodeInstallation);
            return 0;
        }

        ShowWarningsForUnexpectedArguments(arguments,
            new HashSet<string> { CliArgs.NoFlagArgs, CliArgs.AccessCodeFile, CliArgs.AccessCodeFileShort });
        var codes = Values(arguments, CliArgs.NoFlagArgs);
        var files = Values(arguments, CliArgs.AccessCodeFile, CliArgs.AccessCodeFileShort);
        if (codes is null && files is null)
        {
            return Fail(Messages.AccessCodeInstallationExpectsAccessCodeFileOrKey);
        }

        // A file flag with no value gives an empty list rather than null, so "-f" alone fails here
        // with a count of 0.
        if (files is not null && files.Count != 1)
        {
            return Fail(Messages.ExactlyOneAccessCodeFilePathMustBeProvided);
        }

        // Because && binds tighter than ||, this fails both when there are several bare codes and
        // no file, and when a code and a file are both given.
        if (files is null && codes!.Count != 1 || files is not null && codes is not null)
        {
            return Fail(Messages.ExactlyOneAccessCodeMustBeProvided);
        }

        var accessCode = files is null
            ? new AccessCodeOptions(codes![0])
            : new AccessCodeOptions { AccessCodeFilePath = files[0] };
        // The file's existence is checked before any controller is built.
        if (accessCode.AccessCodeFilePath is not null && !File.Exists(accessCode.AccessCodeFilePath))
        {
            return Fail(Messages.AccessCodeFileDoesNotExist);
        }

        using var controller = buildController();
        var status = accessCode.AccessCodeFilePath is null
            ? controller.ActivateOrInstallLicense(accessCode.AccessCode)
            : controller.ActivateOrInstallLicenseFromFile(accessCode.AccessCodeFilePath);
        if (status.Error is not null)
        {
            return Fail(Messages.FailedAccessCodeInstallation + Environment.NewLine + status.Error.Message);
        }

        writeLineToOutput(Messages.SuccessfulAccessCodeInstallation);
        return 0;
    }

    private int ShowAccessCode()
    {
        using var controller = buildController();
        var license = controller.GetActiveLicense();
        if (license is null)
        {
            return Fail(Messages.NoActiveAccessCode);
        }

        // When UnitsPerSolution is above zero, the message that includes the units is chosen;
        // otherwise the message without units is used.
        writeLineToOutput(license.UnitsPerSolution > 0
            ? string.Format(Messages.ShowAccessCodeMessage, license.GUID, license.ExecutionMode, license.EndDate,
                license.UnitsPerSolution, license.OwnerName, license.OwnerEmail, license.OwnerCompany)
            : string.Format(Messages.ShowAccessCodeMessageNoLinesPerExecution, license.GUID, license.ExecutionMode,
                license.EndDate, license.OwnerName, license.OwnerEmail, license.OwnerCompany));
        return 0;
    }

    private int Fail(string message)
    {
        writeLineToOutput(message);
        return 1;
    }

    /// <summary>
    /// Names are compared for exact equality, so a form like "--input=x" matches neither name.
    /// </summary>
    private static bool Has(List<CliArgument> arguments, params string[] names) =>
        arguments.Any(argument => names.Contains(argument.Name));

    /// <summary>
    /// Returns null when no flag matches, which lets callers tell an absent flag from one given
    /// without values.
    /// </summary>
    private static List<string>? Values(List<CliArgument> arguments, params string[] names) =>
        arguments.FirstOrDefault(argument => names.Contains(argument.Name))?.Values;

    private static string? Value(List<CliArgument> arguments, params string[] names) =>
        Values(arguments, names)?.FirstOrDefault();
}
