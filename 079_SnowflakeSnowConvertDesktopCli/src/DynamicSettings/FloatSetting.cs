/*
 * Numeric setting that checks an argument with float.TryParse and optional bounds, then forwards
 * the argument's original text, not the parsed number, to the engine.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    [ExcludeFromCodeCoverage]
    public class FloatSetting : SettingWithValue<float>
    {
        public const string KindTag = "float";

        /// <summary>
        /// The bounds are int? while the value is float; a null bound makes its lifted comparison
        /// false, so that side goes unchecked.
        /// </summary>
        public int? MaxValue { get; set; }

        public int? MinValue { get; set; }

        public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
        {
            // Safe to index only after ValidateArguments has confirmed there is exactly one part.
            codeProcessingOptions[this.EngineName] = argumentParts[0];
        }

        public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
        {
            if (argumentParts.Count != 1)
            {
                error = "An error occurred,  multiple choices were given when only one was expected.";
                return false;
            }

            // Parsing uses the current culture's number format.
            if (!float.TryParse(argumentParts[0], out var numberValue))
            {
                error = $"An error occurred, value '{argumentParts[0]}' is not a number.";
                return false;
            }

            // Bounds are inclusive. With MinValue 0 and MaxValue 10, the value 10 passes and 10.5
            // fails.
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
            // When the schema gives no default, DefaultValue is 0 and the option becomes "0".
            codeProcessingOptions[this.EngineName] = this.DefaultValue.ToString();
        }
    }
}
