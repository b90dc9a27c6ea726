/*
 * Turns a script input file header (package path, task and format) plus one listing and its
 * resolved location values into a testbed script input file entry.
 */
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles
{
    public sealed record SsisScriptInputFileHeader(
        string PackagePath,
        string Task,
        TestbedScriptFileFormat Format)
    {
        public TestbedScriptInputFile Entry(
            SsisScriptListing listing,
            string folder,
            string variable,
            string parameter,
            TestbedHttpSink sink,
            IReadOnlyList<TestbedScriptInputFileIssue> issues)
        {
            // An empty issue list is stored as null rather than as an empty collection.
            var collected = issues.Count > 0 ? issues : null;
            // A subfolder walk is attached only when the listing carries excluded subfolders;
            // otherwise Subfolders stays null.
            var subfolders = listing.ExcludedSubfolders is { } excluded
                               ? new TestbedScriptSubfolderWalk(excluded)
                               : null;
            return new TestbedScriptInputFile(
                       PackagePath,
                       Task,
                       Format,
                       listing.Expression,
                       folder,
                       variable,
                       parameter,
                       listing.Pattern,
                       sink,
                       collected)
                   {
                       Subfolders = subfolders
                   };
        }
    }
}
