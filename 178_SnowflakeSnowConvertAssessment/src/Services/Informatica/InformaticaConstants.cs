/*
 * Holds the string values the Informatica assessment pipeline matches against or writes. These are
 * the technology tag and the CSV Category and SubType values compared against export rows, plus
 * file-name prefixes, status strings and the accepted conversion modes. The loader compares
 * Technology ordinally, so its casing must match the CSV exactly.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica
{
    /// <summary>
    /// Constants for the Informatica assessment pipeline.
    /// </summary>
    internal static class InformaticaConstants
    {
        public const string Technology = "InformaticaPowerCenter";
        public const string ConversionModeSetting = "etl_informatica_target";
        /// <summary>
        /// Also a member of ConversionModes, which compares case-insensitively, so "DBT" and "dbt"
        /// are accepted as the same mode.
        /// </summary>
        public const string DefaultConversionMode = "dbt";

        public const string AnalysisFilePrefix = "informatica_assessment_analysis_";
        public const string DagModelFilePrefix = "informatica_dag_model_";
        public const string LockFileName = ".informatica_assessment_analysis.lock";

        // Component kinds.
        public const string WorkflowKind = "workflow";
        public const string MappingKind = "mapping";

        // CSV "Category" values.
        public const string FolderCategory = "Folder";
        public const string WorkflowCategory = "Workflow";
        public const string MappingCategory = "Mapping";

        // CSV "SubType" values.
        public const string SourceDefinition = "Source Definition";
        public const string TargetDefinition = "Target Definition";
        /// <summary>
        /// Has the same text as WorkflowCategory but is compared against a different CSV column,
        /// SubType rather than Category.
        /// </summary>
        public const string WorkflowSubType = "Workflow";
        public const string SessionSubType = "Session";

        public const string SuccessStatus = "Success";
        public const string PartialStatus = "Partial";
        public const string NotSupportedStatus = "NotSupported";

        /// <summary>The target conversion modes: dbt only, or dbt + scripting.</summary>
        public static readonly IReadOnlySet<string> ConversionModes =
            new HashSet<string>(new[] { DefaultConversionMode, "scripting" }, System.StringComparer.OrdinalIgnoreCase);

        /// <summary>CSV SubType values that are analysis artifacts, never converted.</summary>
        public static readonly IReadOnlySet<string> ExcludedSubTypes =
            new HashSet<string>(new[] { "Scheduler" }, System.StringComparer.Ordinal);
    }
}
