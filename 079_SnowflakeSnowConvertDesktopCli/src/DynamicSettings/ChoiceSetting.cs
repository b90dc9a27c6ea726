/*
 * Setting whose values must come from a fixed option list. The chosen values are joined with the
 * "<|>" separator into one engine option string. ModifyCodeProcessingOptions does no checks of its
 * own, so its parts are expected to have passed ValidateArguments first.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings;

[Serializable()]
public class ChoiceSetting : SettingWithValue<List<string>>
{
    private const string Separator = "<|>";

    public bool AllowsMultipleChoices { get; set; }

    public List<string> Options { get; set; } = new();
    public new const string KindTag = "choice";

    public override void ModifyCodeProcessingOptions(List<string> argumentParts, ref Dictionary<string, string> codeProcessingOptions)
    {
        // For example, the parts ["a","b"] are stored as "a<|>b". Each part keeps the casing the
        // user typed, because validation matches options without regard to case.
        codeProcessingOptions[EngineName] = string.Join(Separator, argumentParts);
    }

    public override bool ValidateArguments(List<string> argumentParts, [MaybeNullWhen(true)] out string error)
    {
        // When multiple choices are allowed, zero parts pass validation because the loop below
        // never runs, and they are stored as an empty string.
        if (!AllowsMultipleChoices)
        {
            if (argumentParts.Count > 1)
            {
                error = Messages.ErrorMultipleChoicesGiven;
                return false;
            }

            if (argumentParts.Count == 0)
            {
                error = string.Format(Messages.ErrorArgumentWithoutValue, CliLongName);
                return false;
            }
        }

        foreach (var argumentPart in argumentParts)
        {
            // Each part is checked in order, and the first part that is not among Options is the
            // one reported.
            if(!Options.Contains(argumentPart, StringComparer.OrdinalIgnoreCase))
            {
                error = string.Format(Messages.ErrorInvalidChoiceGiven,
                    argumentPart,
                    CliLongName);
                return false;
            }
        }

        error = null;
        return true;
    }

    private static string RepresentChoicesAsString(IEnumerable<string> choices) => string.Join(Separator, choices);

    public override void ApplyDefaultValue(ref Dictionary<string, string> codeProcessingOptions)
    {
        // A null default leaves the dictionary untouched, so the engine name stays absent unless
        // something else sets it.
        if (DefaultValue != null)
        {
            codeProcessingOptions[EngineName] = RepresentChoicesAsString(DefaultValue);
        }
    }
}
