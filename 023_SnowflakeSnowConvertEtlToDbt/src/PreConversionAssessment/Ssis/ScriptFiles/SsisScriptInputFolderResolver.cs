/*
 * Resolves the folder terms of SSIS script listings into concrete paths and decides which listings
 * remain input candidates. Evaluate concatenates literal and variable terms and gives null as soon
 * as any term cannot be resolved. IsWrittenByAnotherTask walks every executable in the package
 * except the given task and reads each one's script, caching the result per executable. It then
 * compares the folder of each write with the listed folder. Candidates drops listings whose folder
 * another task writes to, and LocationIssues gathers the issues for unresolved folders,
 * non-overridable folders and unresolved commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles
{
    [Export(typeof(ISsisScriptInputFolderResolver))]
    public sealed class SsisScriptInputFolderResolver : ISsisScriptInputFolderResolver
    {
        /// <summary>
        /// Backslash is the canonical separator; forward slashes are replaced before any
        /// comparison.
        /// </summary>
        private const char PathSeparator = '\\';

        private readonly ISsisPathExpressionEvaluator expressions;
        private readonly ISsisScriptTreeSource scripts;
        private readonly ISsisScriptReader reader;
        /// <summary>
        /// The weakly keyed cache means each other executable's script is read at most once per
        /// resolver, even across repeated IsWrittenByAnotherTask calls.
        /// </summary>
        private readonly ConditionalWeakTable<DtsxControlFlowExecutable, SsisScriptSource> readScripts =
            new();

        [ImportingConstructor]
        public SsisScriptInputFolderResolver(
            ISsisPathExpressionEvaluator expressions,
            ISsisScriptTreeSource scripts,
            ISsisScriptReader reader)
        {
            this.expressions = expressions;
            this.scripts = scripts;
            this.reader = reader;
        }

        public string Evaluate(
            IReadOnlyList<SsisScriptTerm> terms,
            SsisPreConversionAssessmentContext ctx)
        {
            // No terms yields null, the same result as an unresolvable path, not an empty string.
            if (terms.Count == 0)
            {
                return null;
            }

            var builder = new StringBuilder();
            foreach (var term in terms)
            {
                switch (term.Kind)
                {
                    case SsisScriptTermKind.Literal:
                        builder.Append(term.Text);
                        break;
                    // A variable matches only when its run-time value is non-null; a null value
                    // falls to default and nulls the whole path. For example, Literal "C:\in\"
                    // followed by a variable evaluating to "x" gives "C:\in\x".
                    case SsisScriptTermKind.Variable
                         when expressions.RunTimeValue(term.Text, ctx) is { } value:
                        builder.Append(value);
                        break;
                    default:
                        return null;
                }
            }

            return builder.ToString();
        }

        public bool IsWrittenByAnotherTask(
            string folder,
            DtsxControlFlowExecutable task,
            SsisPreConversionAssessmentContext ctx)
        {
            // The listed folder is normalized the same way as written paths, so "C:/data/" becomes
            // "C:\data".
            var listed = Trimmed(folder);
            foreach (var other in AllExecutables(ctx).Where(other => !ReferenceEquals(other, task)))
            {
                if (scripts.Of(other) is not { } source)
                {
                    continue;
                }

                var read = readScripts.GetValue(other, _ => reader.Read(source));
                var writes = read.Writes;
                // Each write path is reduced to its folder before comparing, ignoring case: a
                // write to "C:/data/out.csv" gives "C:\data", which matches a listing of
                // "C:\data\".
                if (writes.Any(write => Evaluate(write.Terms, ctx) is { } value &&
                                        string.Equals(FolderOf(value), listed, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        public (string LocationExpression, string Value) Overridable(
            IReadOnlyList<SsisScriptTerm> terms,
            SsisPreConversionAssessmentContext ctx)
        {
            // Only the first term is considered, and it must be a variable; its name becomes the
            // location expression.
            if (terms.FirstOrDefault() is not
                { Kind: SsisScriptTermKind.Variable } term)
            {
                return (null, null);
            }

            // OverriddenParameter supplies the value, which may itself be null.
            return (term.Text, expressions.OverriddenParameter(term.Text, ctx));
        }

        public IReadOnlyList<(SsisScriptListing Listing, string Location)> Candidates(
            IEnumerable<SsisScriptListing> listings,
            DtsxControlFlowExecutable task,
            SsisPreConversionAssessmentContext ctx)
        {
            var kept = new List<(SsisScriptListing Listing, string Folder)>();
            // Listings whose folder could not be evaluated are kept. The Location element of the
            // result holds the evaluated folder.
            kept.AddRange(listings.Select(listing => (Listing: listing, Folder: Evaluate(listing.Folder, ctx)))
                                  .Where(candidate => candidate.Folder == null ||
                                                      !IsWrittenByAnotherTask(candidate.Folder, task, ctx)));
            return kept.AsReadOnly();
        }

        public (List<TestbedScriptInputFileIssue> Issues,
                string Folder,
                string Location) LocationIssues(
            SsisScriptListing listing,
            string folder,
            TestbedHttpSink sink,
            SsisScriptCommandReadResult command,
            SsisPreConversionAssessmentContext ctx)
        {
            var issues = new List<TestbedScriptInputFileIssue>();
            // The checks are independent, so one listing can collect several issues.
            if (folder is null)
            {
                issues.Add(TestbedScriptInputFileIssue.FolderUnresolved);
            }

            var (variable, overridable) = Overridable(listing.Folder, ctx);
            if (variable is null)
            {
                issues.Add(TestbedScriptInputFileIssue.FolderNotOverridable);
            }

            // A command counts as recorded when an HTTP sink exists or the read result has command
            // text.
            bool recorded = sink is not null || command?.Command is not null;
            if (!recorded)
            {
                issues.Add(TestbedScriptInputFileIssue.CommandUnresolved);
            }

            // The second element carries the variable name from Overridable and the third carries
            // its overridden value.
            return (issues, variable, overridable);
        }

        private static IEnumerable<DtsxControlFlowExecutable> AllExecutables(
            SsisPreConversionAssessmentContext ctx)
        {
            // With no package or no executables the walk is empty, so IsWrittenByAnotherTask
            // returns false.
            return ctx.Package?.Executables is { HasValue: true } executables
                       ? DtsxExecutableWalker.WalkAll(executables.Value.Executables)
                       : Array.Empty<DtsxControlFlowExecutable>();
        }

        private static string FolderOf(string path)
        {
            var normalized = path.Replace('/', PathSeparator);
            var slash = normalized.LastIndexOf(PathSeparator);
            // A path with no separator gives an empty folder, which only matches a listed folder
            // that trims to empty.
            return slash < 0 ? string.Empty : Trimmed(normalized[..slash]);
        }

        private static string Trimmed(string folder)
                => folder.Replace('/', PathSeparator).TrimEnd(PathSeparator);
    }
}
