/*
 * Reports the conversion settings held by the migration data service as display strings for an
 * assessment, each property tagged with the AssessmentField key it is reported under. Boolean
 * settings pass through FormatBooleanValue to become "On" or "Off", and empty names become "None".
 * The encoding enum is turned into a readable label through a fixed lookup table. Every value is
 * read from the service when the property is read, so results follow the service's current state.
 * Derived classes supply the service through the protected constructor.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Utils
{
    public abstract class ConversionSettingsAssessmentCalculator : AssessmentCalculator
    {
        protected readonly IMigrationDataService migrationDataService;

        /// <summary>
        /// Display labels for each supported input encoding, with Encoding_Auto reported as UTF-8.
        /// An encoding not listed here makes FormatEncodingName throw KeyNotFoundException from the
        /// dictionary indexer.
        /// </summary>
        private readonly Dictionary<Miberia.Snow.Configuration.SupportedEncodings, string> encodingMappings = new()
        {
            { Miberia.Snow.Configuration.SupportedEncodings.UTF_7_65000, "UTF-7" },
            { Miberia.Snow.Configuration.SupportedEncodings.UTF_8_65001, "UTF-8" },
            { Miberia.Snow.Configuration.SupportedEncodings.UTF_16_1200, "UTF-16" },
            { Miberia.Snow.Configuration.SupportedEncodings.UTF_32_12000, "UTF-32" },
            { Miberia.Snow.Configuration.SupportedEncodings.UTF_16_BE_1201, "UTF-16 Big endian" },
            { Miberia.Snow.Configuration.SupportedEncodings.UTF_32_BE_12001, "UTF-32 Big endian" },
            { Miberia.Snow.Configuration.SupportedEncodings.Latin_1_XEROX_ISO_DANISH_NORWEGIAN_28591, "Western European (ISO 8859-1)" },
            { Miberia.Snow.Configuration.SupportedEncodings.US_ASCII_20127, "US-ASCII" },
            { Miberia.Snow.Configuration.SupportedEncodings.Encoding_Auto, "UTF-8" }
        };
        protected ConversionSettingsAssessmentCalculator(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        [AssessmentField("CommentObjectsWithMissingDependencies")]
        public string CommentMissingDependencies => FormatBooleanValue(migrationDataService.CommentIfMissingDependencies);

        [AssessmentField("CustomDatabaseName")]
        public string CustomDatabaseName => string.IsNullOrEmpty(migrationDataService.CustomDatabase)
            ? "None"
            : migrationDataService.CustomDatabase;

        [AssessmentField("CustomSchemaName")]
        public string CustomSchemaName => string.IsNullOrEmpty(migrationDataService.CustomSchema)
            ? "None"
            : migrationDataService.CustomSchema;

        [AssessmentField("DisableEwiCommentsGeneration")]
        public string DisableEwiCommentsGeneration => FormatBooleanValue(migrationDataService.DisableEwisGeneration);

        [AssessmentField("SplitPeriodDatatype")]
        public string SplitPeriodDatatype => FormatBooleanValue(migrationDataService.SplitPeriodDatatype);

        [AssessmentField("DisableTopologicalLevelReorder")]
        public string DisableTopologicalLevelReorder => FormatBooleanValue(migrationDataService.DisableTopologicalLevelReorder);

        [AssessmentField("EncodingOfTheInputFiles")]
        public string EncodingOfTheInputFiles => FormatEncodingName();

        [AssessmentField("DbtProjectConsolidationOption")]
        public string DbtProjectConsolidationOption => migrationDataService.ConsolidateAsSingleDbtProject ? "ConsolidateAsSingleDbtProject" : migrationDataService.ConsolidateDbtProjects ? "ConsolidateDbtProjects" : "DEFAULT";

        [AssessmentField("EtlDataPipelinesTargetFlavor")]
        public string EtlDataPipelinesTargetFlavor
        {
            get
            {
                // Without an ETL input path the flavor is "N/A" whatever the target flags say.
                // Otherwise any one of the Informatica, SSIS or DataStage scripting flags selects
                // Snowflake Scripting, and the fallback is dbt.
                if (string.IsNullOrEmpty(migrationDataService.EtlInputPath))
                    return "N/A";
                if (migrationDataService.InformaticaToSnowflakeScripting || migrationDataService.SsisToSnowflakeScripting || migrationDataService.DataStageToSnowflakeScripting)
                    return "snowflakeScripting";
                return "dbt";
            }
        }

        [AssessmentField("JavaScriptAsTargetLanguage")]
        public string JavaScriptAsTargetLanguage => FormatBooleanValue(migrationDataService.ProcedureTargetLanguage == TargetLanguages.JavaScript);

        [AssessmentField("PrepareMyCodeForConversion")]
        public string PrepareMyCode => FormatBooleanValue(migrationDataService.Preprocessed);

        [AssessmentField("SnowflakeScriptingAsTargetLanguage")]
        public string SnowflakeScriptingAsTargetLanguage => FormatBooleanValue(migrationDataService.ProcedureTargetLanguage == TargetLanguages.SnowScript);

        [AssessmentField("UseCharactersConversionRate")]
        public string UseCharactersConversionRate => FormatBooleanValue(migrationDataService.ConversionRateMode.Equals("Character", StringComparison.OrdinalIgnoreCase));

        [AssessmentField("UseExistingNameQualification")]
        public string UseExistingNameQualification => FormatBooleanValue(migrationDataService.UseExistingNameQualification);

        [AssessmentField("UseLinesOfCodeConversionRate")]
        public string UseLocConversionRate => FormatBooleanValue(migrationDataService.ConversionRateMode.Equals("loc", StringComparison.OrdinalIgnoreCase));

        [AssessmentField("UseNoneSchema")]
        public string UseNoneSchema => FormatBooleanValue(string.IsNullOrEmpty(migrationDataService.CustomDatabase) && string.IsNullOrEmpty(migrationDataService.CustomSchema));


        /// <summary>
        /// Shared with derived calculators so their own boolean fields use the same "On"/"Off"
        /// wording.
        /// </summary>
        protected string FormatBooleanValue(bool value) => value ? "On" : "Off";

        private string FormatEncodingName()
        {
            // UTF labels get a Unicode prefix, so UTF_8_65001 reports "Unicode (UTF-8)", while
            // US_ASCII_20127 stays "US-ASCII".
            var encoding = encodingMappings[migrationDataService.Encoding];
            if (!encoding.StartsWith("UTF"))
                return encoding;
            return $"Unicode ({encoding})";
        }
    }
}
