using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica
{
    /// <summary>
    /// The DAG visualization HTML file name of a workflow graph or a mapping graph inside a converted
    /// Informatica workflow tree (the Migration Analysis report's F17 "View Diagram" links point here).
    /// The name embeds the names of its inputs, so it cannot be included verbatim in a closed catalog
    /// member (F13/F15): the Migration Analysis report keeps the report-side analog of this set as its own
    /// closed member (<c>InformaticaDagFile</c> in <c>MigrationAnalysisReport.cs</c>) and must stay in sync
    /// with these names.
    /// </summary>
    internal static partial class InformaticaDagFiles
    {
        /// <summary>
        /// For example, a workflow path "wf/Load Sales.xml" becomes
        /// "dags/wf_Load_Sales_xml__workflow.html".
        /// </summary>
        public static string WorkflowDagFile(string workflowPath) =>
            "dags/" + Sanitize(workflowPath) + "__workflow.html";

        /// <summary>
        /// The double underscore joins the two sanitized parts; since Sanitize leaves no runs of
        /// underscores, "__" cannot appear inside either part.
        /// </summary>
        public static string MappingDagFile(string workflowPath, string mappingName) =>
            $"dags/{Sanitize(workflowPath)}__{Sanitize(mappingName)}_mapping.html";

        /// <summary>
        /// Converts a name to a safe file-name fragment — the sanitizer EWI001 deep links are built with
        /// (ConvertWorkflowCommandHandler.SanitizeId), so the migrated-code anchors and these report links
        /// point at the same output file.
        /// </summary>
        internal static string Sanitize(string name)
        {
            // Backslash, slash, space, dot and colon each become "_", so "a. b" first becomes
            // "a__b".
            string pass1 = SeparatorChars().Replace(name, "_");
            // Runs collapse and edge underscores are trimmed: "a__b" becomes "a_b" and "/x/"
            // becomes "x". Different names can map to the same fragment.
            return Underscores().Replace(pass1, "_").Trim('_');
        }

        // Generated at build time by the .NET 10 source-generated regex; the patterns live once, in the attributes.
        [GeneratedRegex(@"[\\/ .:]")]
        private static partial Regex SeparatorChars();

        [GeneratedRegex("_{2,}")]
        private static partial Regex Underscores();
    }
}
