/*
 * Setting that accepts any number of values, checks each against an optional regular expression,
 * and sends them to the engine as one string joined by "<|>". For example, values "a" and "b"
 * become "a<|>b", and no values becomes an empty string.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;

    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ListSetting : SettingWithValue<List<string>>
    {
        private const string Separator = "<|>";

        public const string KindTag = "list";

        public string TextKind { get; set; } = "plain";

        public string? Regex { get; set; }

        public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
        {
            codeProcessingOptions[this.EngineName] = RepresentChoicesAsString(argumentParts);
        }

        public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
        {
            // With no pattern every list passes, including an empty one.
            if (this.Regex is null)
            {
                error = null;
                return true;
            }

            // IsMatch finds the pattern anywhere in the value unless it is anchored with ^ and $.
            // For example, "\d+" accepts "x1".
            Regex regex = new Regex(this.Regex);
            foreach (string argument in argumentParts)
            {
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

        private static string RepresentChoicesAsString(IEnumerable<string> choices)
        {
            return string.Join(Separator, choices);
        }

        public override void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions)
        {
            // A null default leaves the engine name absent, so an optional list with no default
            // adds nothing to the options.
            if (this.DefaultValue is not null)
            {
                codeProcessingOptions[this.EngineName] = RepresentChoicesAsString(this.DefaultValue);
            }
        }
    }
}
