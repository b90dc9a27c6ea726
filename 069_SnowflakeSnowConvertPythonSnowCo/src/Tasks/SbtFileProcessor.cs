/*
 * Rewrites the dependency lines of an sbt build definition and checks them. ProcessProjectFile
 * reads the file into FileContent and derives ProjectId from the name and organization settings.
 * It rebuilds everything from the first libraryDependencies onward, with the configured additions
 * on top and any line containing a remove entry dropped. It reports an issue when the source's
 * spark-core coordinates differ from the accepted ones, verifies the rewritten lines through the
 * base class, and writes the result. Jar entries in the add list are skipped here.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    public class SbtFileProcessor : BaseProjectFileProcessor
    {
        /// <summary>
        /// With Singleline, (.)* runs to the end of the text, so one match covers the first
        /// libraryDependencies and every line after it.
        /// </summary>
        private const string LibraryDependenciesPattern = "libraryDependencies(.)*";
        private const string LibraryDependencies = "libraryDependencies";
        private const string Colon = ":";
        private const string Percentage = "%";
        private const string SbtNamePattern = "(name := \".*\")";
        private const string SbtOrganizationPattern = "(organization := \".*\")";
        private const string ValueDoubleQuotePattern = "( \".*\")";

        public SbtFileProcessor(
            string[] dependenciesToAdd,
            string[] dependenciesToRemove,
            ILogger logger,
            IAssessmentContext assessmentContext,
            ICodeModelWriter codeModelWriter,
            IEwiCatalog ewiCatalog
        ) : base(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter, ewiCatalog)
        {
        }

        public override void ProcessProjectFile(
            string file,
            string newFileName,
            string projectId,
            string baseFolder,
            string trimmedFilePath
        )
        {
            logger?.LogInformation(string.Format(StartFileProcessingLogMessage, "sbt"));
            // Must come first: it sets FileContent and ProjectId, which the later steps read.
            CalculateProjectId(file, baseFolder);
            var newFileContent = GetTargetSbtFile();

            logger?.LogInformation(StartSparkCoreVersionProcessingLogMessage);
            ProcessSparkCoreVersion(file, ProjectId);

            logger?.LogInformation(StartDependenciesVerificationLogMessage);
            VerifyDependencies(newFileContent, ProjectId, trimmedFilePath);

            logger?.LogInformation(string.Format(FinishFileProcessingLogMessage, "sbt"));
            File.WriteAllText(newFileName, newFileContent);
        }

        protected override void CalculateProjectId(string file, string baseFolder)
        {
            FileContent = File.ReadAllText(file).ReplaceLineEndings();
            ProjectId = GetProjectId(FileContent, baseFolder);
        }

        /// <summary>
        /// Both settings are required. For example, name := "app" with organization := "org.sample"
        /// gives [org.sample]-[app]; if either is missing, baseFolder is used.
        /// </summary>
        protected override string GetProjectId(string content, string baseFolder)
        {
            var sbtName = GetValueFromTag(SbtNamePattern, content, ValueDoubleQuotePattern);

            if (string.IsNullOrEmpty(sbtName))
            {
                return baseFolder;
            }

            var sbtOrg = GetValueFromTag(SbtOrganizationPattern, content, ValueDoubleQuotePattern);

            if (string.IsNullOrEmpty(sbtOrg))
            {
                return baseFolder;
            }

            return $"[{sbtOrg}]-[{sbtName}]";
        }

        private string GetTargetSbtFile()
        {
            var dependenciesMatch =
                Regex.Match(FileContent, LibraryDependenciesPattern, RegexOptions.Singleline);
            // Splitting on both \r\n and \n handles either line-ending style. With no match the
            // value is empty and splits into one blank line, which is then filtered out.
            var newDependenciesBlock = GetTargetDependencies(dependenciesMatch.Groups[0].Value
                                                                              .Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));
            if (!dependenciesMatch.Success)
            {
                // Without an existing libraryDependencies, the block is appended only when there
                // is something to add.
                return string.IsNullOrEmpty(newDependenciesBlock)
                    ? FileContent
                    : FileContent + Environment.NewLine + newDependenciesBlock;
            }
            
            // The block is returned from an evaluator, so any $ in it is kept as written.
            return Regex.Replace(
                FileContent,
                LibraryDependenciesPattern,
                _ => newDependenciesBlock,
                RegexOptions.Singleline);
        }

        /// <summary>
        /// Removal here is a substring test on the whole trimmed line, so a remove entry of
        /// org.sample drops any line containing that text, settings included. Added entries go on
        /// top.
        /// </summary>
        private string GetTargetDependencies(string[] sourceDependencies)
        {
            var dependenciesToAddFormatted =
                dependenciesToAdd.Where(x => !x.Contains(".jar"))
                                 .Select(dependency => GetSbtLibraryDependency(dependency));

            var sourceDepList = sourceDependencies
                                .Select(x => x.Trim())
                                .Where(x => !dependenciesToRemove.Any(y => x.Contains(y))
                                            && x != string.Empty)
                                .ToList();
            sourceDepList.InsertRange(0, dependenciesToAddFormatted);
            return string.Join(Environment.NewLine, sourceDepList.ToArray());
        }

        private string GetSbtLibraryDependency(string dependency)
        {
            // a:b:1.0 becomes libraryDependencies += "a" % "b" % "1.0".
            string depToAdd = dependency.Contains(".jar") ?
                dependency.Replace("lib/", String.Empty) :
                dependency.Replace(":", "\" % \"");
            var libraryDependency = LibraryDependencies + " += " + "\"" + depToAdd + "\"";

            // Entries starting with this prefix also get an exclude clause for the com.snowflake
            // snowpark module.
            if (dependency.StartsWith("net.miberia.snowpark-extensions"))
            {
                libraryDependency += " exclude(\"com.snowflake\", \"snowpark\")";
            }
            
            return libraryDependency;
        }

        private void ProcessSparkCoreVersion(string file, string projectId)
        {
            // Reads the original FileContent, so the check reflects the source build before it was
            // rewritten.
            var dependencies = GetDependenciesList(FileContent);
            var selectedDependency = dependencies.FirstOrDefault(x => x.Contains("spark-core"));
            var cleanDependency = CleanAndFormatDependency(selectedDependency);
            var formattedDependency = cleanDependency.Split(':');
            var sparkCoreVersion = formattedDependency.Length > 2 ? string.Join(":", formattedDependency.Skip(1)) : string.Empty;

            // Only spark-core_2.12:3.1.2 is accepted, and the whole artifact:version string is
            // reported, with no prefix removed.
            if (!string.IsNullOrEmpty(sparkCoreVersion) && sparkCoreVersion != "spark-core_2.12:3.1.2")
            {
                logger?.LogInformation("Not supported spark version, spark-core version is " + sparkCoreVersion);
                TasksContext.IssueManager.GetAndRegisterIssue(
                    SclIssueResources.GetInstance().NotSupportedSparkVersionIssueCode,
                    projectId,
                    file,
                    0,
                    0,
                    0,
                    NodeType,
                    true,
                    new object[] { sparkCoreVersion });
            }
        }

        private System.Collections.Generic.IEnumerable<string> GetDependenciesList(string sbtFileContent)
        {
            return Regex.Match(sbtFileContent, LibraryDependenciesPattern, RegexOptions.Singleline)
                        .Groups[0]
                        .Value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)
                        .Select(x => x.Trim());
        }

        private string CleanAndFormatDependency(string dependency)
        {
            if (string.IsNullOrEmpty(dependency))
            {
                return string.Empty;
            }
            // The greedy pattern runs from the first quote to the last quote on the line. For
            // example, "org.apache.spark" % "spark-core_2.12" % "3.1.2" becomes
            // org.apache.spark:spark-core_2.12:3.1.2. Fewer than three parts give an empty string.
            string pattern = "\".*\"\\s*%\\s*\".*\"";
            // Splits on %; the empty part a "%%" leaves is discarded.
            var formattedDependency = Regex.Match(dependency, pattern).Groups[0].Value.Split(new[] { '%' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x
                .Replace("\"", string.Empty).Trim()).ToArray();
            if (formattedDependency.Length < 3)
            {
                return string.Empty;
            }
            return  $"{formattedDependency[0]}:{formattedDependency[1]}:{formattedDependency[2]}";
        }

        private void VerifyDependencies(
            string newSbtFileContent,
            string projectId,
            string sbtFilePath
        )
        {
            // Checks the rewritten text. Lines without three quoted parts, the libraryDependencies
            // prefix lines included, become empty strings.
            var dependencies = GetDependenciesList(newSbtFileContent)
                               .Select(CleanAndFormatDependency)
                               .ToList();
            VerifyTargetDependencyList(dependencies, projectId, sbtFilePath, "build.sbt");
        }
    }
}
