/*
 * Integer setting that accepts exactly one argument, checks it with int.TryParse and optional
 * bounds, and forwards the original text to the engine.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    public class IntSetting : SettingWithValue<int>
    {
        public const string KindTag = "int";

        /// <summary>
        /// A null bound disables that side of the range check, because the lifted comparison with
        /// null is false.
        /// </summary>
        public int? MaxValue { get; set; }

        public int? MinValue { get; set; }

        public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
        {
            // Assumes ValidateArguments already confirmed a single part.
            codeProcessingOptions[this.EngineName] = argumentParts[0];
        }

        public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
        {
            if (argumentParts.Count != 1)
            {
                error = "An error occurred,  multiple choices were given when only one was expected.";
                return false;
            }

            if (!int.TryParse(argumentParts[0], out var numberValue))
            {
                error = $"An error occurred, value '{argumentParts[0]}' is not a number.";
                return false;
            }

            // Bounds are inclusive. With MinValue 1 and MaxValue 5, 5 is accepted and 6 is
            // rejected.
            if (numberValue > this.MaxValue || numberValue < this.MinValue)
            {
                error = $"An error occurred, the value '{numberValue}' should be greater than {this.MinValue} and less than {this.MaxValue}.";
                return false;
            }

            error = null;
            return true;
        }

        public override void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions)
        {
            // Without a default in the schema this writes "0", since DefaultValue is a plain int
            // here.
            codeProcessingOptions[this.EngineName] = this.DefaultValue.ToString();
        }
    }
}
