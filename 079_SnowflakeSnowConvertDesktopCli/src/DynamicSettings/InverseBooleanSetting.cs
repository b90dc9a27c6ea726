/*
 * Flag-style setting that takes no values; passing the flag writes "False" for its engine name.
 * When the flag is absent, the default is written using bool.ToString, so an unset default also
 * gives "False".
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    public class InverseBooleanSetting : SettingWithValue<bool>
    {
        public const string KindTag = "inverseBoolean";

        public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
        {
            codeProcessingOptions[this.EngineName] = "False";
        }

        public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
        {
            // Any value after the flag is rejected, so the flag works only as a bare switch.
            if (argumentParts.Count > 0)
            {
                error = $"An error ocurred,boolean option '{this.CliLongName}' doesn’t receive arguments.";
                return false;
            }

            error = null;
            return true;
        }

        public override void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions)
        {
            codeProcessingOptions[this.EngineName] = this.DefaultValue.ToString();
        }
    }
}
