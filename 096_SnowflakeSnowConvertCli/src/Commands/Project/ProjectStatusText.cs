/*
 * Holds fixed display text as constants in nested static classes. It covers fallback labels,
 * project-type labels, separators, a whitespace regex pattern, issue-type labels and console copy.
 * Its one method maps an issue code to a display category: IssueCodeClassification classifies the
 * code, and the resulting kind is translated into one of the IssueTypeLabels strings.
 */
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Cli.Infrastructure.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

public static class ProjectStatusText
{
    public static class Messages
    {
        /// <summary>
        /// Shown in place of a source language that is not set.
        /// </summary>
        public const string UnknownSourceLanguage = "Not specified";
        public const string UnknownObjectType = "unknown";
        public const string UnknownSourceLocation = "unknown";
        public const string DefaultSqlDriftQueryFailure = "SQL drift could not be read from the registry.";
        /// <summary>
        /// Placed between an error message and its details, with a space on each side of the dash.
        /// </summary>
        public const string ErrorMessageAndDetailsSeparator = " — ";
    }

    public static class ProjectTypeDisplayLabels
    {
        public const string Full = "Full";
        public const string CodeConversionOnly = "Code conversion only";
    }

    public static class EmptyRegistryResponse
    {
        /// <summary>
        /// Message value used for a registry that has not been initialized.
        /// </summary>
        public const string MessageValue = "Registry not initialized";
    }

    public static class SourceLocationKey
    {
        /// <summary>
        /// Delimiter placed between segments when a composite source location key is built.
        /// </summary>
        public const string SegmentSeparator = "|";
    }

    public static class RegexPatterns
    {
        /// <summary>
        /// Matches one or more whitespace characters, line breaks included.
        /// </summary>
        public const string CollapseWhitespace = @"\s+";
    }

    public static class IssueTypeLabels
    {
        public const string ConversionIssues = "Conversion issues";
        public const string FunctionalDifferences = "Functional differences";
        public const string PerformanceRemarks = "Performance remarks";
        public const string OutOfScope = "Out of scope";
    }

    public static class SqlFileChangeTypes
    {
        /// <summary>
        /// Lowercase change-type value that marks a modified file.
        /// </summary>
        public const string Modified = "modified";
    }

    public static class ConsoleCopy
    {
        public const string SqlDriftUnknownQueryFailed = "Unknown (query failed)";
        public const string SqlDriftNo = "No";
        public const string CouldNotQuerySqlDrift = "Could not query SQL drift from the registry.";
        public const string CodeUnitsInRegistryNone = "No code units in registry";
        public const string RegistryMetricsSourceNote = "Conversion and issue metrics below are from the code unit registry.";
        public const string NotApplicable = "N/A";
        public const string NoConvertedPathsYet = "No converted paths yet";
        public const string WithReferencesResolvedTail = "with references resolved";
        public const string WithReferencesResolvedCommaSuffix = "with references resolved, ";
        public const string ReferenceSingular = "reference";
        public const string ReferencePlural = "references";
        public const string MissingRefsPrefix = "missing";
        /// <summary>
        /// Composite format string whose {0} takes the unit count; for example, 3 gives "3 code
        /// unit(s) with modified SQL".
        /// </summary>
        public const string CodeUnitsWithModifiedSqlFormat = "{0} code unit(s) with modified SQL";
        public const string UntrackedPathSingular = "path";
        public const string UntrackedPathPlural = "paths";
        /// <summary>
        /// {0} is the count and {1} is the singular or plural noun above it; for example, 1 and
        /// "path" give "1 untracked path".
        /// </summary>
        public const string UntrackedPathsFormat = "{0} untracked {1}";
        public const string SqlDriftYesPrefix = "Yes — ";
        /// <summary>
        /// {0} takes the unit count, for units whose file changes are all of types other than
        /// modified.
        /// </summary>
        public const string NonModifiedFileChangesOnlyFormat = "{0} code unit(s) (non-modified file changes only)";
        public const string NonModifiedDriftPrefix = "No modified SQL on tracked files — ";
        public const string RegistryDriftGeneric = "Registry reports SQL path differences";
        public const string SubsectionProjectContext = "Project context";
        public const string SubsectionRegistryOverview = "Registry overview";
        public const string SubsectionInventory = "Inventory";
        public const string ConvertedRegistryDeployCriteriaTail = "converted meeting registry deploy criteria";
        public const string CodeUnitsTail = "code units";
        /// <summary>
        /// Separator between footer entries; the four Footer constants after it each pair an
        /// issue-code prefix with its category label.
        /// </summary>
        public const string FooterJoiner = " · ";
        public const string FooterEwi = "EWI = Conversion issues";
        public const string FooterNorvevex = "NORVEVEX = Functional differences";
        public const string FooterPrf = "PRF = Performance remarks";
        public const string FooterOos = "OOS = Out of scope";
        public const string TrackedSqlModifiedDriftDetail = "Tracked SQL files differ from the registry (modified file changes).";
        public const string RegistryPathDiffNoModifiedDetail = "Registry reports path differences; no tracked files are marked as modified-only drift.";
        public const string TruncatedListHint = "More rows exist; run with --full to see extended tables.";
        public const string SubsectionCodeUnitRegistry = "Code unit registry";
        public const string SubsectionObjectsWithMostIssues = "Objects with the most issues";
        public const string SubsectionMostCommonIssueCodes = "Most common issue codes";
        public const string SubsectionEnvironments = "Environments (project.yml)";
        public const string SubsectionSourceLocations = "Source locations (registry)";
        public const string IssueInstancesByCategoryLead = "Issue instances by category:";
        public const string Ellipsis = "…";
        /// <summary>
        /// {0} is the number of hidden rows, {1} the number shown and {2} the total. For example,
        /// 25 rows with 10 shown render "… and 15 more (showing first 10 of 25).".
        /// </summary>
        public const string TruncatedTableMoreFormat = "… and {0} more (showing first {1} of {2}).";
        public const string ListSeparatorCommaSpace = ", ";
        public const string ListSeparatorSemicolonSpace = "; ";
        public const string EmDashPlaceholder = "—";
    }

    /// <summary>
    /// Functional difference, performance remark and out-of-scope kinds get their own labels; every
    /// other kind falls to the default, Conversion issues.
    /// </summary>
    public static string ClassifyIssueTypeLabel(string code)
    {
        var kind = IssueCodeClassification.Classify(code);
        return kind switch
        {
            IssueCodeKind.FunctionalDifference => IssueTypeLabels.FunctionalDifferences,
            IssueCodeKind.PerformanceRemark => IssueTypeLabels.PerformanceRemarks,
            IssueCodeKind.OutOfScope => IssueTypeLabels.OutOfScope,
            _ => IssueTypeLabels.ConversionIssues
        };
    }
}
