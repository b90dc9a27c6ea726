/*
 * Parses command-line arguments into a ConversionOptionsCmd using the CommandLine library. It then
 * builds a ProductExecutionParameters from the input and output paths and copies the optional
 * settings into its AdditionalParameters under string keys. ExecutionParametersFromArgs is the
 * public entry point: it sets up the parser, hands parsing to ParseAndValidateArguments and stores
 * each optional setting through SetValue. A failed parse yields null, so callers must check for
 * it.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using CommandLine;
using Miberia.Common.Contracts.CodeProcessor;


namespace Snowflake.SnowConvert.SparkSnow.Configuration
{
    /// <summary>
    /// A CommandLine.CommandOption is used for parsing the incoming
    /// command line for options that match the properties, marked
    /// with 'Option' attribute.
    /// https://github.com/commandlineparser/commandline/wiki/Options
    /// </summary>
    public class ConversionOptionsCmd
    {
        [Option(
        "terms",
        Required = false,
        HelpText =
            "Show license information")]
        public bool Terms { get; set; }

        /// <summary>
        /// Because of the "Not Provided" default, the AppVersion key is stored even when the flag
        /// is omitted, since SetValue only skips blank values.
        /// </summary>
        [Option(
        longName: "AppVersion",
        Required = false,
        HelpText = "String value to indicate the app version",
        Default = "Not Provided")]
        public string AppVersion { get; set; }

        /// <summary>
        /// A required option, so leaving out -i makes the parse fail and
        /// ExecutionParametersFromArgs returns null.
        /// </summary>
        [Option(
        shortName: 'i',
        longName: "input",
        Required = true,
        HelpText =
            "The path to the folder or file containing the input source code.")]
        public string Input { get; set; }

        [Option(
        shortName: 'o',
        longName: "output",
        Required = true,
        HelpText =
            "The path to the output folder where the converted code and reports will be stored.")]
        public string OutputDirectory { get; set; }

        [Option(
        longName: "logConsole",
        Required = false,
        HelpText =
        "Flag to indicate whether or not to log to console. By default it's set to TRUE.",
        Default = true)]
        public bool LogConsole { get; set; }

        /// <summary>
        /// With a null default an omitted -m leaves the CustomMapDirectory key out of
        /// AdditionalParameters entirely.
        /// </summary>
        [Option(
        shortName: 'm',
        longName: "mapDirectory",
        Required = false,
        HelpText =
            "The path to the custom map folder where the custom mapping files are stored.",
        Default = null)]
        public string CustomMapDirectory { get; set; }

        /// <summary>
        /// Despite its name this holds a directory path, stored under the
        /// SqlExtractionFileDirectory key.
        /// </summary>
        [Option(
        shortName: 'f',
        longName: "sqlDirectory",
        Required = false,
        HelpText =
            "The path to the custom sql extraction folder where the custom files are stored.",
        Default = null)]
        public string SqlExtractionFileDirectoryKey { get; set; }

        /// <summary>
        /// Kept as a string, not a bool, and stored under the literal key
        /// "IsEnableJupyterConversion"; its "false" default means the key is normally present.
        /// </summary>
        [Option(
        shortName: 'j',
        longName: "enableJupyter",
        Required = false,
        HelpText =
            "Flag to indicate if the conversion of Databricks notebooks to Jupyter is enabled or not.",
        Default = "false")]
        public string IsEnabledJupyterConversion { get; set; }
    }



    /// <summary>
    /// This part of the library helps to convert the command options
    /// obtained from CommandLine library to our structure
    /// ProductExecutionParameters.
    /// </summary>
    public static class ConversionOptionsUtils
    {
        /// <summary>
        /// Keys under which ExecutionParametersFromArgs writes optional settings into
        /// AdditionalParameters; readers must use the same strings.
        /// </summary>
        public const string AppVersion = "AppVersion";
        public const string CustomMapDirectoryKey = "CustomMapDirectory";
        public const string SqlExtractionFileDirectoryKey = "SqlExtractionFileDirectory";

        /// <summary>
        /// Parses command options and returns
        /// a ProductExecutionParameters object.
        /// Returns null if something goes wrong.
        /// </summary>
        public static ProductExecutionParameters
            ExecutionParametersFromArgs(
            string[] args,
            ExecutionMode executionMode = ExecutionMode.Unset,
            Dictionary<string, string> additionalParameters = null)
        {
            // Case-insensitive matching lets "--INPUT" or "--Output" bind to the lowercase option
            // names; help and error text go to standard error.
            var parser = new Parser(parserSettings =>
            {
                parserSettings.CaseSensitive = false;
                parserSettings.HelpWriter = Console.Error;
            });

            var commandOptions = ParseAndValidateArguments<ConversionOptionsCmd>(args, parser);
            if (commandOptions != null)
            {
                // The optional values are applied only after construction, because SetValue writes
                // into the new object's AdditionalParameters.
                var executionParameters = new ProductExecutionParameters(commandOptions.Input, commandOptions.OutputDirectory, executionMode, additionalParameters);
                SetValue(executionParameters, CustomMapDirectoryKey, commandOptions.CustomMapDirectory);
                SetValue(executionParameters, SqlExtractionFileDirectoryKey, commandOptions.SqlExtractionFileDirectoryKey);
                SetValue(executionParameters, AppVersion, commandOptions.AppVersion);
                SetValue(executionParameters, "IsEnableJupyterConversion", commandOptions.IsEnabledJupyterConversion);
                return executionParameters;
            }

            return null;
        }

        /// <summary>
        /// Parses command arguments in a CommandLine.Parser object
        /// and returns them as type 'T'.
        /// Returns null if the arguments could not be parsed.
        /// </summary>
        private static ConversionOptionsCmd ParseAndValidateArguments<T>(
            string[] args, Parser parser) where T : ConversionOptionsCmd
        {
            // T is constrained to ConversionOptionsCmd, so the parsed value can be returned as the
            // base type.
            var parserResult = parser.ParseArguments<T>(args);

            // On NotParsed, for example a missing required option or an unknown flag, null is
            // returned instead of any partial options.
            if (parserResult.Tag == ParserResultType.NotParsed)
            {
                return null;
            }

            // The cast holds because a result that is not NotParsed carries the Parsed tag.
            var parameters = ((Parsed<T>)parserResult).Value;

            return parameters;
        }

        private static void SetValue(
            ProductExecutionParameters current,
            string key,
            string value)
        {
            // Null, empty or whitespace-only values such as "  " are skipped, so only real
            // settings create keys.
            if (!string.IsNullOrWhiteSpace(value))
            {
                current.AdditionalParameters[key] = value;
            }
        }
    }
}
