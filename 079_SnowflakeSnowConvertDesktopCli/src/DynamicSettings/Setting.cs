/*
 * Abstract base for schema-defined CLI settings, whose properties are filled by JSON
 * deserialization. Subclasses validate argument values, write them into the engine option
 * dictionary under EngineName, and supply a default value. ValidateArguments is expected to run
 * before ModifyCodeProcessingOptions, since some subclasses index the first value directly.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    public abstract class Setting
    {
        /// <summary>
        ///     Modify the code processing options depending on how the argument appears.
        /// </summary>
        public abstract void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions);

        public abstract bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error);

        public string Kind { get; set; } = string.Empty;

        public char? CliShortName { get; set; }

        public string Title { get; set; } = string.Empty;

        public string Group { get; set; } = string.Empty;

        public string HelpText { get; set; } = string.Empty;

        public string CliLongName { get; set; } = string.Empty;

        public string EngineName { get; set; } = string.Empty;

        public bool Optional { get; set; }

        public bool Hidden { get; set; }

        public bool IsCustom { get; set; }

        public bool IsOnlyCli { get; set; }

        /// <summary>
        /// Writes the default only when EngineName is missing, so values already applied from
        /// arguments are never replaced.
        /// </summary>
        public virtual void ApplyDefaultValueIfNecessary(ref Dictionary<string, string> codeProcessingOptions)
        {
            if (!codeProcessingOptions.ContainsKey(this.EngineName))
            {
                this.ApplyDefaultValue(ref codeProcessingOptions);
            }
        }

        public abstract void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions);
    }
}
