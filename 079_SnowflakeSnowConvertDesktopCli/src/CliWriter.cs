/*
 * Base class for command-line writers. It sends all output through one text sink, which is the
 * console unless a caller passes another one. It warns about arguments whose names are not in an
 * allowed set, and it prints the current settings before asking the user whether to go on. The
 * line writer only appends Environment.NewLine and then calls the sink, so plain text and line
 * output always reach the same place.
 */
#nullable enable
using System.Runtime.InteropServices;
using Snowflake.SnowConvertDesktop.Cli;
using Newtonsoft.Json;
using Snowflake.SnowConvertDesktop.Cli.DynamicSettings;

namespace Snowflake.SnowConvertDesktop.Cli;

public abstract class CliWriter
{
    protected readonly Action<string> writeToOutput;
    protected readonly Action<string> writeLineToOutput;

    protected CliWriter(Action<string>? writeOutput = null)
    {
        writeOutput ??= Console.Write;
        writeToOutput = writeOutput;
        writeLineToOutput = text => writeToOutput(text + Environment.NewLine);
    }

    protected void ShowWarningsForUnexpectedArguments(List<CliArgument> arguments, ISet<string> validArgumentNames)
    {
        foreach (var argument in arguments)
        {
            if (!validArgumentNames.Contains(argument.Name))
            {
                var written = string.Format(Messages.UnknownArgument,
                    argument.Name == "no-flag-args" ? argument.Values.FirstOrDefault() : argument.Name);
                writeLineToOutput(written);
            }
        }
    }

    protected bool AskForContinue(ConversionSettingsInterpreter interpreter, Dictionary<string, string> parameters)
    {
        PrintParameters(interpreter, parameters);

        // A Continue key skips the prompt whatever its value is, but the parameters have already
        // been printed by then.
        if (parameters.TryGetValue("Continue", out _))
        {
            // skip ask for continue
            writeLineToOutput("Skip asking for continue.");
            return true;
        }

        // The prompt and the reply go straight to the console and not through the sink. Only y or
        // yes, in any case, continue; a null reply at end of input, or any other text, returns
        // false.
        Console.Write("Continue? (y/n): ");
        var line = Console.ReadLine();

        return line != null && (line.Equals("y", StringComparison.OrdinalIgnoreCase) || line.Equals("yes", StringComparison.OrdinalIgnoreCase));
    }

    private void PrintParameters(ConversionSettingsInterpreter interpreter,
        Dictionary<string, string> parameters)
    {
        // These keys are left out of the printout, and they are matched without regard to case.
        string[] blackList = ["ConversionRateMode", "IsInputDirectory", "CommonEF", "Root"];

        writeLineToOutput("Current configuration: " + Environment.NewLine);

        foreach (var parameter in parameters)
        {
            if (blackList.Contains(parameter.Key, StringComparer.OrdinalIgnoreCase)) continue;

            var title = interpreter.GetTitleByEngineName(parameter.Key);
            writeLineToOutput($"{title}: {parameter.Value}");
        }

        writeToOutput(Environment.NewLine);
    }
}
