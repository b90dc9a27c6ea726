/*
 * Rewrites the dependencies block of a Gradle build script and checks the dependencies it holds.
 * ProcessProjectFile reads the file once into FileContent and derives ProjectId from it. It then
 * builds new text by filtering the lines of the first dependencies block against the remove list
 * and placing the configured additions first. An issue is reported when the spark-core coordinates
 * in the source differ from the accepted ones, the rewritten names are checked through the base
 * class, and the new text is written. The project id and the spark check read the original text,
 * while verification reads the rewritten text.
 */
using System;
using System.Collections.Generic;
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
    public class GradleFileProcessor : BaseProjectFileProcessor
    {
        /// <summary>
        /// Multiline makes ^ match at any line start. The lazy group takes whole lines, so the
        /// block ends at the first line that begins with a closing brace; Groups[1] holds the lines
        /// in between.
        /// </summary>
        private const string DependenciesPattern = @"^dependencies\s*{\s*((?:.*\n)+?)}";
        /// <summary>
        /// Matched against one trimmed line. For example, implementation 'org.sample:lib:1.0'
        /// captures org.sample:lib:1.0, while the two group: forms are parsed again by
        /// GetNameOfDependencyGroup.
        /// </summary>
        private const string DependencyNamePattern = @"^(?:compile|implementation|implementation group:|compileOnly group:)\s*\(?(?:""|')(.*?)(?:""|')\)?$";
        private const string Implementation = "implementation";
        /// <summary>
        /// Used with GradleValuePattern by GetProjectId: that pattern finds text such as group
        /// 'org.sample', and this one picks out its quoted part.
        /// </summary>
        private const string ValueSingleQuotePattern = @"( '.*')";
        private const string GradleValuePattern = @"(group '.*')";

        public GradleFileProcessor(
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
            logger?.LogInformation(string.Format(StartFileProcessingLogMessage, "Gradle"));
            // Must run first, because it fills FileContent and ProjectId, which every later step
            // reads.
            CalculateProjectId(file, baseFolder);
            var newFileContent = GetTargetGradleFile(FileContent);

            logger?.LogInformation(StartSparkCoreVersionProcessingLogMessage);
            ProcessSparkCoreVersion(ProjectId, file);

            logger?.LogInformation(StartDependenciesVerificationLogMessage);
            VerifyDependencies(newFileContent, ProjectId, trimmedFilePath);

            logger?.LogInformation(string.Format(FinishFileProcessingLogMessage, "Gradle"));
            // The result goes to newFileName; the input file is only read.
            File.WriteAllText(newFileName, newFileContent);
        }

        protected override void CalculateProjectId(string file, string baseFolder)
        {
            // Normalising line endings to Environment.NewLine keeps the later splits on
            // Environment.NewLine consistent with the \n in DependenciesPattern.
            FileContent = File.ReadAllText(file).ReplaceLineEndings();
            ProjectId = GetProjectId(FileContent, baseFolder);
        }

        protected override string GetProjectId(string content, string baseFolder)
        {
            var groupValue = GetValueFromTag(GradleValuePattern, content, ValueSingleQuotePattern);

            // With no group value in the script, the folder name given by the caller becomes the
            // project id.
            if (string.IsNullOrEmpty(groupValue))
            {
                return baseFolder;
            }

            return groupValue;
        }

        private string GetTargetGradleFile(string file)
        {
            var dependenciesMatch = Regex.Match(file, DependenciesPattern, RegexOptions.Multiline);
            // With no dependencies block, Groups[1] is empty and a new block holding the added
            // dependencies is appended to the file.
            var newDependenciesBlock = GetTargetDependencies(dependenciesMatch.Groups[1].Value.Split(Environment.NewLine));
            // When there is no block and nothing to add, the Replace below finds no match and
            // returns the text unchanged.
            if (!dependenciesMatch.Success && dependenciesToAdd.Any())
            {
                return file + Environment.NewLine + newDependenciesBlock + Environment.NewLine;
            }

            // The new block is returned from an evaluator, so a "$" in it is kept as written.
            return Regex.Replace(file, DependenciesPattern, _ => newDependenciesBlock, RegexOptions.Multiline);
        }

        /// <summary>
        /// Source lines are trimmed, then blank lines and lines whose dependency name starts with a
        /// remove entry are dropped. Added entries go on top, and each line is tab-indented. With
        /// add a:b:1 and source implementation 'x:y:2', the result is dependencies { then a tab and
        /// implementation 'a:b:1', then a tab and implementation 'x:y:2', then }, each on its own
        /// line. A line the name pattern doesn't recognise gets an empty name, so no non-empty
        /// remove entry drops it.
        /// </summary>
        private string GetTargetDependencies(string[] sourceDependencies)
        {
            var dependenciesToAddFormatted = dependenciesToAdd
                                             .Select(dependency => GenerateDependency(dependency));

            var gradleTargetDepList = sourceDependencies
                .Select(x => x.Trim())
                .Where(x => !dependenciesToRemove.Any(y =>GetDependencyName(x).StartsWith(y)) && x != string.Empty)
                .ToList();
            gradleTargetDepList.InsertRange(0, dependenciesToAddFormatted);
            gradleTargetDepList = gradleTargetDepList.ConvertAll(x => "\t" + x);
            return $"dependencies {{{Environment.NewLine}{string.Join(Environment.NewLine, gradleTargetDepList.ToArray())}{Environment.NewLine}}}";
        }

        /// <summary>
        /// a:b:1 becomes implementation 'a:b:1', and lib/x.jar becomes implementation
        /// files("lib/x.jar").
        /// </summary>
        private string GenerateDependency(string dependency)
        {
            if (!dependency.EndsWith(".jar"))
            {
                return Implementation + " \'" + dependency + "\'";
            }

            return Implementation + " files(\"" + dependency + "\")";
        }

        /// <summary>
        /// Returns an empty string for any line not in one of the four recognised forms.
        /// </summary>
        private string GetDependencyName(string input)
        {
            Match match = Regex.Match(input, DependencyNamePattern);

            if (match.Success)
            {
                return ExtractDependencyName(match);
            }

            return string.Empty;
        }

        private string ExtractDependencyName(Match match)
        {
            // Groups[0] is the whole matched line, which is needed to tell the group: forms apart
            // from the single-string forms.
            var value = match.Groups[0].Value;
            if (IsDependencyGroup(value))
            {
                return GetNameOfDependencyGroup(value);
            }

            return match.Groups[1].Value;
        }

        private bool IsDependencyGroup(string value)
        {
            return value.StartsWith("implementation group:") || value.StartsWith("compileOnly group:");
        }

        /// <summary>
        /// Reads the quoted values in order. For example, implementation group: 'org.sample', name:
        /// 'lib', version: '1.0' gives org.sample:lib:1.0.
        /// </summary>
        private string GetNameOfDependencyGroup(string value)
        {
            try
            {
                // Fewer than two quoted values throws on indexing; the catch turns that into an
                // empty name. A missing version gives "group:artifact".
                var dependencyMatches =  Regex.Matches(value, @"[""'](.*?)[""']");
                var groupName = dependencyMatches[0].Groups[1].Value;
                var artifactName = dependencyMatches[1].Groups[1].Value;
                if (dependencyMatches.Count < 3)
                {
                    return $"{groupName}:{artifactName}";
                }
                var version = dependencyMatches[2].Groups[1].Value;
                return $"{groupName}:{artifactName}:{version}";
            }
            catch 
            {
                return string.Empty;
            }

        }

        private void ProcessSparkCoreVersion(string projectId, string fileId)
        {
            // Reads the original FileContent, so the check reflects the source project before
            // additions and removals.
            var dependencies = GetDependenciesList(FileContent);
            var sparkCoreVersion = GetSparkCoreVersionFromDependencies(dependencies);

            // Only spark-core_2.12:3.1.2 is accepted. Substring(11) drops the 11-character
            // spark-core_ prefix, so spark-core_2.12:3.0.0 is reported as 2.12:3.0.0.
            if (!string.IsNullOrEmpty(sparkCoreVersion) && sparkCoreVersion != "spark-core_2.12:3.1.2")
            {
                logger?.LogInformation("Not supported spark version, spark-core version is " + sparkCoreVersion);
                TasksContext.IssueManager.GetAndRegisterIssue(
                    SclIssueResources.GetInstance().NotSupportedSparkVersionIssueCode,
                    projectId,
                    fileId,
                    0,
                    0,
                    0,
                    NodeType,
                    true,
                    new object[] { sparkCoreVersion.Substring(11) });
            }
        }

        /// <summary>
        /// Works on the named-argument form. For implementation group: 'org.apache.spark', name:
        /// 'spark-core_2.12', version: '3.1.2', split[1] yields spark-core_2.12 and split[2] yields
        /// 3.1.2, giving spark-core_2.12:3.1.2. Fewer than three comma parts gives an empty result.
        /// </summary>
        private string GetSparkCoreVersionFromDependencies(IEnumerable<string> dependencies)
        {
            string match = GetMatch(dependencies);
            if (!string.IsNullOrEmpty(match))
            {
                string[] split = match.Split(',');
                if (split.Length > 2)
                {
                    var artifact = ExtractValue(split[1]);
                    var version = ExtractValue(split[2]);
                    return (artifact + ":" + version);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Takes the part after the first colon and strips quotes and spaces, so " name: 'lib'"
        /// gives lib. A part without a colon gives an empty string.
        /// </summary>
        private string ExtractValue(string component)
        {
            string extractedValue = string.Empty;
            string[] split = component.Split(':');
            if (split.Length > 1)
            {
                extractedValue = split[1].Trim('\'', '"', ' ');
            }
            return extractedValue;
        }

        private string GetMatch(IEnumerable<string> dependencies)
        {
            // Only lines with a comma are considered, and the second comma part must mention
            // spark-core. A single quoted coordinate string has no comma and is not picked.
            var sparkCoreMatch = dependencies.FirstOrDefault(
                x => !string.IsNullOrEmpty(x) && x.Split(',').Length > 1 && x.Split(',')[1].Contains("spark-core"));
            return sparkCoreMatch;
        }

        /// <summary>
        /// Returns the trimmed lines of the first block, blank ones included. Without a block, the
        /// result is a single empty string.
        /// </summary>
        private IEnumerable<string> GetDependenciesList(string gradleFileContent)
        {
            return Regex.Match(gradleFileContent, DependenciesPattern, RegexOptions.Multiline)
                        .Groups[1]
                        .Value.Split(Environment.NewLine)
                        .Select(x => x.Trim());
        }

        private void VerifyDependencies(
            string newGradleFileContent,
            string projectId,
            string gradleFilePath
        )
        {
            // Reads the rewritten text. Lines without a recognised name reach the base check as
            // empty strings.
            var dependencies = GetDependenciesList(newGradleFileContent).Select(GetDependencyName).ToList();
            VerifyTargetDependencyList(dependencies, projectId, gradleFilePath, "build.gradle");
        }
    }
}
