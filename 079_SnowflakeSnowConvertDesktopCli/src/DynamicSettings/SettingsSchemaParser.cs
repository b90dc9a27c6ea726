/*
 * Reads a JSON array of setting descriptions and turns each element into a concrete Setting
 * subclass chosen by its "kind" field. Custom entries are dropped unless they are also marked
 * CLI-only. Each remaining element is turned back into JSON text and deserialized as the chosen
 * type. An unrecognised kind throws, which aborts the whole parse.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Snowflake.SnowConvertDesktop.Cli;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class SettingsSchemaParser
    {
        private const string KindKey = "kind";
        private const string IsCustom = "isCustom";

        private const string IsOnlyCli = "isOnlyCLI";

        public static List<Setting> ParseSchemaFromFile(string filePath)
        {
            var serializedSchema = File.ReadAllText(filePath);
            return ParseSchema(serializedSchema);
        }

        public static List<Setting> ParseSchema(string serializedSchema)
        {
            // The top-level JSON value must be an array.
            JArray settingsSchema = JArray.Parse(serializedSchema);
            var settings = new List<Setting>();
            foreach (var item in settingsSchema)
            {
                bool isCustom = item[IsCustom].Value<bool>();
                bool isOnlyCliSetting = item[IsOnlyCli].Value<bool>();
                // Only custom entries that are not CLI-only are skipped; every non-custom entry is
                // kept whatever its CLI-only flag says.
                if (isCustom && !isOnlyCliSetting)
                {
                    continue;
                }

                var kind = item[KindKey]!.Value<string>();
                // The element is turned back into JSON text so that JsonConvert can deserialize it
                // into the subclass chosen by kind.
                var serializedSetting = item.ToString();
                settings.Add(DowncastSetting(kind!, serializedSetting!));
            }

            return settings;
        }

        private static Setting DowncastSetting(string kind, string serializedSetting)
        {
            // "boolean" and "choice" are written as literals here, while the other kinds use each
            // class's KindTag constant.
            Setting parsedSetting = kind switch
            {
                "boolean" => JsonConvert.DeserializeObject<BooleanSetting>(serializedSetting)!,
                InverseBooleanSetting.KindTag => JsonConvert.DeserializeObject<InverseBooleanSetting>(serializedSetting)!,
                "choice" => JsonConvert.DeserializeObject<ChoiceSetting>(serializedSetting)!,
                FloatSetting.KindTag => JsonConvert.DeserializeObject<FloatSetting>(serializedSetting)!,
                IntSetting.KindTag => JsonConvert.DeserializeObject<IntSetting>(serializedSetting)!,
                TextSetting.KindTag => JsonConvert.DeserializeObject<TextSetting>(serializedSetting)!,
                ListSetting.KindTag => JsonConvert.DeserializeObject<ListSetting>(serializedSetting)!,
                _ => throw new Exception($"Kind '{kind}' is invalid.")
            };
            return parsedSetting;
        }
    }
}
