/*
 * Flag-style setting. Its presence alone stores bool.TrueString under the engine name, it accepts
 * no values, and its default is written out as the bool's own string form.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings;

public class BooleanSetting : SettingWithValue<bool>
{
    public new const string KindTag = "boolean";
    
    public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
    {
        codeProcessingOptions[EngineName] = bool.TrueString;
    }

    /// <summary>
    /// Any value after the flag fails validation, and the error names the long CLI name.
    /// </summary>
    public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
    {
        if (argumentParts.Count > 0)
        {
            error = string.Format(Messages.ErrorUnexpectedArgument, CliLongName);
            return false;
        }
        
        error = null;
        return true;
    }

    public override void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions)
    {
        // bool.ToString gives "True" or "False", the same spelling that bool.TrueString uses
        // above.
        codeProcessingOptions[EngineName] = DefaultValue.ToString();
    }
}
