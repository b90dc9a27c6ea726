/*
 * Setting that takes exactly one text value, optionally checked against a regular expression, and
 * forwards it unchanged to the engine. A default is written only when the schema provides one.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;

    [Serializable]
    public class TextSetting : SettingWithValue<string>
    {
        public const string KindTag = "text";

        public string TextKind { get; set; } = "plain";

        public string? Regex { get; set; }

        public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
        {
            // Relies on ValidateArguments having confirmed there is exactly one part.
            codeProcessingOptions[EngineName] = argumentParts[0];
        }

        public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
        {
            // Both zero values and several values are rejected.
            if (argumentParts.Count != 1)
            {
                error = "An error occurred,  multiple choices were given when only one was expected.";
                return false;
            }

            if (this.Regex is not null)
            {
                // The pattern is not anchored automatically, so "[a-z]+" also accepts "A1b"; the
                // schema must use ^ and $ to match the whole value.
                Regex regex = new Regex(this.Regex);
                string argument = argumentParts[0];
                if (!regex.IsMatch(argument))
                {
                    error = 
                        $"Error: Argument '{argument}' for option '{this.CliLongName}' should match regular expression '{this.Regex}'";
                    return false;
                }
            }

            error = null;
            return true;
        }

        public override void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions)
        {
            if (this.DefaultValue is not null)
            {
                // With no default, the engine name stays missing, which HasAllRequiredOptions
                // reports if the setting is required.
                codeProcessingOptions[EngineName] = this.DefaultValue;
            }
        }
    }
}
