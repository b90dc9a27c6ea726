/*
 * Converts command-line arguments into a ProductExecutionParameters. The arguments are parsed
 * case-insensitively into ConversionOptionsCmd, and the method returns null when parsing fails.
 * Otherwise selected options are copied as strings into an extra-parameters dictionary, which is
 * passed on with the input, the output directory and the execution mode.
 */
using CommandLine;
using Miberia.Common.Contracts.CodeProcessor;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.Configuration
{
    public static class ConversionOptionsUtils
    {

        /// <summary>
        /// The key is the property name, so it reads "CustomMapDirectory".
        /// </summary>
        public const string CustomMapDirectoryKey = nameof(ConversionOptionsCmd.CustomMapDirectory);
        public static ProductExecutionParameters ExecutionParametersFromArgs(string[] args, Dictionary<string, string> additionalParameters = null)
        {
            var parser = new Parser(parserSettings =>
            {
                parserSettings.CaseSensitive = false;
                // Help text and parse errors go to standard error, which keeps standard output
                // free.
                parserSettings.HelpWriter = Console.Error;
            });

            var commandLine = ParseAndValidateArguments<ConversionOptionsCmd>(args, parser);

            // Callers must handle null, because a failed parse yields no parameters.
            if (commandLine == null)
            {
                return null;
            }

            // A caller-supplied dictionary is written to in place rather than copied.
            if (additionalParameters == null)
            {
                additionalParameters = new Dictionary<string, string>();
            }

            var executionMode = commandLine.IsAssessmentMode ?
                   ExecutionMode.Assessment : ExecutionMode.Conversion;

            // Null or whitespace values are skipped, so an unset directory adds no key, while the
            // boolean options always add "True" or "False".
            SetAdditionalParameter(additionalParameters, CustomMapDirectoryKey, commandLine.CustomMapDirectory);

            SetAdditionalParameter(additionalParameters, "IsEnableJupyterConversion", commandLine.IsEnableJupyterConversion.ToString());

            // An empty or missing flavor defaults to "SparkSql".
            var sqlFlavor = string.IsNullOrEmpty(commandLine.SqlFlavor) ? "SparkSql" : commandLine.SqlFlavor;

            SetAdditionalParameter(additionalParameters, "SqlFlavor", sqlFlavor);

            SetAdditionalParameter(additionalParameters, "DisableCheckpointsJsonFileGeneration", commandLine.DisableCheckpointsJsonFileGeneration.ToString());
            return new ProductExecutionParameters(commandLine.Input, commandLine.OutputDirectory, executionMode, additionalParameters);
        }

        private static ConversionOptionsCmd ParseAndValidateArguments<T>(string[] args, Parser parser) where T : ConversionOptionsCmd
        {
            var result = parser.ParseArguments<T>(args);

            if (result.Tag == ParserResultType.NotParsed)
            {
                return null;
            }

            return result.Value;
        }

        private static void SetAdditionalParameter(Dictionary<string, string> additionalParameters, string key, string value)
        {
            // An existing key is overwritten, so these options take precedence over
            // caller-supplied entries.
            if (additionalParameters != null && !string.IsNullOrWhiteSpace(value) )
            {
                additionalParameters[key] = value;
            }
        }
    }

}
