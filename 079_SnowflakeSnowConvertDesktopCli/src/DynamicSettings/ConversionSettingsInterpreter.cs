/*
 * Loads a JSON schema of settings for one code processor type and turns parsed CLI arguments into
 * a dictionary that maps engine option names to string values. Each argument is matched to a
 * setting by its long or short flag, validated, then written into the dictionary. Optional
 * settings then receive defaults only where no value was written, and the required check looks
 * only at non-optional settings. Settings listed as needing an access level are hidden from help
 * and rejected as arguments unless that level is in the supplied feature list.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using Snowflake.SnowConvertDesktop.Cli;
    using Snowflake.SnowConvert.Jobs.Controller;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class ConversionSettingsInterpreter
    {
        /// <summary>
        /// Keys are "--" plus the lowercased CliLongName. AllSettings is read from this map, so it
        /// holds one setting per distinct long name.
        /// </summary>
        private readonly Dictionary<string, Setting> settingsByLongName;
        /// <summary>
        /// Keys are "-" plus the short name character with its case kept; lookups arrive already
        /// lowercased from TryToApplyArgument.
        /// </summary>
        private readonly Dictionary<string, Setting> settingsByShortName;
        private readonly string sourcePlatform;

        private IEnumerable<Setting> AllSettings => this.settingsByLongName.Values;

        public ConversionSettingsInterpreter(IsolatedCodeProcessorType codeProcessorType)
        {
            this.sourcePlatform = codeProcessorType.ToString();
            (this.settingsByLongName, this.settingsByShortName) = LoadSettingsSchema(codeProcessorType);
        }

        /// <summary>
        /// Calculate the options needed for the code processing.
        /// </summary>
        public bool TranslateConversionSettings(
            List<CliArgument> arguments,
            [MaybeNullWhen(false)] out Dictionary<string, string> codeProcessingOptions,
            [MaybeNullWhen(true)] out string error)
        {
            // Arguments are applied in order, and the first failure returns false. The out
            // dictionary still holds the values applied before that failure. A repeated flag
            // overwrites its earlier value because the setters assign through the indexer.
            codeProcessingOptions = new Dictionary<string, string>();
            foreach (var argument in arguments)
            {
                if (!this.TryToApplyArgument(argument, ref codeProcessingOptions, out error))
                {
                    return false;
                }
            }

            error = null;
            return true;
        }

        public void AddDefaultValuesForOptionalSettings(ref Dictionary<string, string> codeProcessingOptions)
        {
            // ApplyDefaultValueIfNecessary skips any engine name already present, so values the
            // user passed are kept.
            var optionalSettings = this.AllSettings.Where(s => s.Optional);
            foreach (var optionalSetting in optionalSettings)
            {
                optionalSetting.ApplyDefaultValueIfNecessary(ref codeProcessingOptions);
            }
        }

        public bool HasAllRequiredOptions(Dictionary<string, string> codeProcessingOptions, [MaybeNullWhen(true)] out string error)
        {
            var notOptionalSettings = this.AllSettings.Where(s => !s.Optional);
            foreach (Setting setting in notOptionalSettings)
            {
                // Presence is checked by EngineName, while the error reports the CLI long name the
                // user would type.
                if (!codeProcessingOptions.ContainsKey(setting.EngineName))
                {
                    error = $"Missing option '{setting.CliLongName}' is required.";
                    return false;
                }
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Keys are CLI long names, and values are the feature names an access code must grant
        /// before that setting may be used.
        /// </summary>
        public Dictionary<string, string> GetFeatureFlagsRequiredAccessLevel()
        {
            return new Dictionary<string, string>()
            {
                { "createestimationreports", "Estimation Report" }
            };
        }

        public string GetTitleByEngineName(string engineName)
        {
            // Linear search by EngineName; when several settings share it, the first one the
            // dictionary enumerates wins.
            var setting = this.settingsByLongName.Where(a => a.Value.EngineName == engineName).ToArray();
            if (!setting.Any())
            {
                // Unknown engine names fall back to themselves as the title.
                return engineName;
            }

            return setting[0].Value.Title;
        }

        public string HelpMessage(List<string> features)
        {
            var stringBuilder = new StringBuilder(Messages.HelpForBasicExecutionOptions);
            var settingsNeedsAccessLevel = this.GetFeatureFlagsRequiredAccessLevel();

            // Settings are sorted by the Group string, so help lines appear grouped in ordinal
            // order of that value. Each visible line looks like "\t-x  |  --name: text", or
            // "\t--name: text" when there is no short name.
            foreach (Setting setting in this.AllSettings.OrderBy(setting => setting.Group))
            {
                if (!setting.Hidden)
                {
                    // The gating key is compared with the raw CliLongName, so it matches only when
                    // the schema uses the same casing.
                    if (settingsNeedsAccessLevel.ContainsKey(setting.CliLongName) &&
                        !IsInList(features, setting.CliLongName, settingsNeedsAccessLevel))
                    {
                        continue;
                    }

                    var shortNameMessage = !setting.CliShortName.HasValue
                        ? string.Empty
                        : $"-{setting.CliShortName}  |  ";

                    stringBuilder.AppendLine($"\t{shortNameMessage}--{setting.CliLongName}: {setting.HelpText}");
                }
            }

            return stringBuilder.ToString();
        }

        public bool ValidateArgsFeatureFlags(List<CliArgument> args, List<string> features, [MaybeNullWhen(true)] out string error)
        {
            var settingsNeedsAccessLevel = this.GetFeatureFlagsRequiredAccessLevel();

            foreach (var argument in args)
            {
                // Drops the first two characters to get the bare long name, e.g.
                // "--createestimationreports" becomes "createestimationreports". Short flags such
                // as "-e" reduce to an empty string and never match a gated name.
                var settingCliLongName = argument.Name.Remove(0, "--".Length);
                if (settingsNeedsAccessLevel.ContainsKey(settingCliLongName)
                    && (!settingsNeedsAccessLevel.ContainsKey(settingCliLongName)
                        || !IsInList(features, settingCliLongName, settingsNeedsAccessLevel)))
                {
                    error = $"Error: The argument ‘{settingCliLongName}’ is not allowed by the access code provided.";
                    return false;
                }
            }

            error = null;
            return true;
        }

        private bool IsInList(List<string> list, string settingCliLongName, Dictionary<string, string> settingsNeedsAccessLevel)
        {
            // The indexer throws on a name that is not gated, so callers check ContainsKey first.
            var settingLevelAccess = settingsNeedsAccessLevel[settingCliLongName];
            return list.Contains(settingLevelAccess);
        }

        /// <summary>
        /// Returns true when the lowercased word starts with a, e, i, o, u or y, or when it starts
        /// with 's' followed by a letter that is neither a vowel nor 'h'. For example "sql" gives
        /// true, while "shell" and "set" give false. The empty string gives false.
        /// </summary>
        private static bool StartsWithVowelSound(string word)
        {
            word = word.ToLower();
            if (string.IsNullOrEmpty(word))
            {
                return false;
            }

            var vowels = new char[] { 'a', 'e', 'i', 'o', 'u', 'y' }; // Vowels

            return vowels.Contains(word[0]) ||
                   ((word.Length > 1) && (word[0] == 's') && !vowels.Contains(word[1])) && (word[1] != 'h'); // Special condition for 'sh'
        }

        /// <summary>
        /// Attempts applies an argument to the <paramref name="codeProcessingOptions"/>.
        /// </summary>
        private bool TryToApplyArgument(CliArgument argument, ref Dictionary<string, string> codeProcessingOptions, [MaybeNullWhen(true)] out string error)
        {
            // The input, output and assessment flags are accepted here without adding anything to
            // the options dictionary.
            var argumentName = argument.Name.ToLower();
            if (argumentName is "-i" or "-o"
                               or "--input" or "--output"
                               or "-a" or "--assessment")
            {
                error = null;
                return true;
            }

            if (!this.FindAppropriateSetting(argumentName, out Setting? setting, out error))
            {
                return false;
            }

            // Validation must come before ModifyCodeProcessingOptions, because several setters
            // read argumentParts[0] without checking the count.
            if (!setting.ValidateArguments(argument.Values, out error))
            {
                return false;
            }

            setting.ModifyCodeProcessingOptions(argument.Values, ref codeProcessingOptions);

            return true;
        }

        private bool FindAppropriateSetting(string settingName, [MaybeNullWhen(false)] out Setting setting, [MaybeNullWhen(true)] out string error)
        {
            // A name starting with "--" also starts with '-', so a missed long lookup falls
            // through to the short map, where its key cannot match.
            if (settingName.StartsWith("--") && this.settingsByLongName.TryGetValue(settingName, out setting))
            {
                error = null;
                return true;
            }

            if (settingName.StartsWith('-') && this.settingsByShortName.TryGetValue(settingName, out setting))
            {
                error = null;
                return true;
            }

            // The yes flag is not in the schema. A BooleanSetting is built on the spot with engine
            // name "Continue", and its validation and writing go through that class.
            if (settingName is "--yes" or "-y")
            {
                error = null;
                setting = new BooleanSetting()
                {
                    EngineName = "Continue"
                };

                return true;
            }

            error = $"Error: Invalid argument ‘{settingName}’, use flag -h (or --help) for more info.";
            setting = null;
            return false;
        }

        private static (Dictionary<string, Setting>, Dictionary<string, Setting>) LoadSettingsSchema(
            IsolatedCodeProcessorType codeProcessorType)
        {
            // The schema path is SettingsSchemas/<processor type>.json under the application base
            // directory, and the name is taken from the type's string form.
            var fileName = $"{codeProcessorType}.json";
            var settingsSchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SettingsSchemas", fileName);
            var parsedSettings = SettingsSchemaParser.ParseSchemaFromFile(settingsSchemaPath);

            var settingsByLongName = new Dictionary<string, Setting>();
            var settingsByShortName = new Dictionary<string, Setting>();
            foreach (var setting in parsedSettings)
            {
                // A later schema entry with the same lowercased long name, or the same short
                // character, replaces the earlier one.
                settingsByLongName[$"--{setting.CliLongName.ToLower()}"] = setting;
                if (setting.CliShortName.HasValue)
                {
                    settingsByShortName[$"-{setting.CliShortName.Value}"] = setting;
                }
            }

            return (settingsByLongName, settingsByShortName);
        }
    }
}
