/*
 * Starts a code-processing host from command-line arguments: it registers code pages, loads a
 * configuration section, builds a processor that logs at Info only in summary mode, and hands it
 * to a pipe host it awaits.
 */
using System.Threading.Tasks;
using CodeProcessorHost;
using LoggerUtils = Miberia.Common.Utils.LoggerUtils;
using Miberia.Snow.Configuration;
using ParameterValidation;
using ResourceStrings;
using Snowflake.SnowConvertDesktop.Common.Utils;

public class Program
{
    private static async Task Main(string[] args)
    {
        EncodingBootstrap.RegisterCodePages();
        // The first three arguments are required, so fewer throws IndexOutOfRangeException;
        // bool.Parse throws FormatException unless the third is "true" or "false".
        var basePath = args[0];
        var configurationFile = args[1];
        var isSummary = bool.Parse(args[2]);
        var outputPath = args.Length > 3 ? args[3] : StringTable.GetFirstString();
        var codeProcessorConfiguration = ConfigurationLoader.LoadSection<SnowConfiguration>(basePath, configurationFile, StringTable.GetSecondString());

        var snowProcessor = isSummary
            ? new SnowCodeProcessor(codeProcessorConfiguration, StringTable.GetThirdString(), LoggerUtils.LogLevel.Info)
            : new SnowCodeProcessor(codeProcessorConfiguration, StringTable.GetThirdString(), null);

        // With await using, the host is disposed asynchronously once RunAsync completes or throws.
        await using var codeProcessor =
            new CodeProcessorPipeHost(
                snowProcessor,
                isSummary,
                default(IExecutionParametersProcessor),
                outputPath,
                snowProcessor.RunArrangeOnly,
                snowProcessor.RunEtlArrangeOnly
            );

        await codeProcessor.RunAsync();
    }
}
