/*
 * Rewrites the project-level dependencies section of a Maven pom and checks the result.
 * ProcessProjectFile loads the pom both as an XmlDocument and as normalised text. The XML view
 * selects the project-level dependency elements and finds which dependencies section to replace,
 * while the text view is what gets rewritten and then pretty-printed. Added dependencies come
 * first, source entries whose groupId is on the remove list are dropped, and a comment directly
 * above a kept dependency travels with it. The spark-core version of the input is checked, and the
 * reparsed output is verified before the text is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.Common.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    public class MavenFileProcessor : BaseProjectFileProcessor
    {
        /// <summary>
        /// Used with Singleline; the lazy ".*?" matches one dependencies section at a time.
        /// </summary>
        private const string DependenciesPattern = @"<dependencies>.*?</dependencies>";
        /// <summary>
        /// These lazy tag patterns find the first tag of their kind, and TagValuePattern then
        /// selects the text between &gt; and &lt;.
        /// </summary>
        private const string GroupIdPattern = @"<groupId>.*?</groupId>";
        private const string ArtifactIdPattern = @"<artifactId>.*?</artifactId>";
        private const string VersionPattern = @"<version>.*</version>";
        private const string TagValuePattern = @">.*<";
        /// <summary>
        /// OuterXml adds a default-namespace attribute to each dependency element copied out of a
        /// namespaced pom; this pattern removes it again.
        /// </summary>
        private const string XmlNamespacePattern = @"\s*xmlns="".*""";

        /// <summary>
        /// The input is the pom as read. The output is the generated text parsed again, so
        /// verification sees exactly what will be written. Both instances are reused on each call
        /// to ProcessProjectFile.
        /// </summary>
        private XmlDocument InputPomFile { get; set; }
        private XmlDocument OutputPomFile { get; set; }

        public MavenFileProcessor(
            string[] dependenciesToAdd,
            string[] dependenciesToRemove,
            ILogger logger,
            IAssessmentContext assessmentContext,
            ICodeModelWriter codeModelWriter,
            IEwiCatalog ewiCatalog
        ) : base(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter, ewiCatalog)
        {
            InputPomFile = new XmlDocument();
            OutputPomFile = new XmlDocument();
        }

        public override void ProcessProjectFile(
            string file,
            string newFileName,
            string projectId,
            string baseFolder,
            string trimmedFilePath
        )
        {
            logger?.LogInformation(string.Format(StartFileProcessingLogMessage, "Maven"));
            // Loaded before GetTargetMavenFile and ProcessSparkCoreVersion, which both query this
            // document.
            InputPomFile.Load(file);
            CalculateProjectId(file, baseFolder);
            var newMavenConfiguration = GetTargetMavenFile();
            // LoadXml throws if the generated text is not well-formed XML, and this happens before
            // anything is written.
            OutputPomFile.LoadXml(newMavenConfiguration);

            logger?.LogInformation(StartSparkCoreVersionProcessingLogMessage);
            ProcessSparkCoreVersion(file, ProjectId);

            logger?.LogInformation(StartDependenciesVerificationLogMessage);
            VerifyDependencies(OutputPomFile, ProjectId, trimmedFilePath);

            logger?.LogInformation(string.Format(FinishFileProcessingLogMessage, "Maven"));
            File.WriteAllText(newFileName, newMavenConfiguration);
        }

        protected override void CalculateProjectId(string file, string baseFolder)
        {
            FileContent = File.ReadAllText(file).ReplaceLineEndings();
            ProjectId = GetProjectId(FileContent, baseFolder);
        }

        protected override string GetProjectId(string content, string baseFolder)
        {
            // Takes the first groupId and artifactId tags in the raw text, so org.sample and app
            // give org.sample-app. If either value is missing, baseFolder is used.
            var groupId = GetValueFromTag(GroupIdPattern, content, TagValuePattern);
            var artifactId = GetValueFromTag(ArtifactIdPattern, content, TagValuePattern);
            var projectId = groupId + "-" + artifactId;

            if (!string.IsNullOrEmpty(groupId) && !string.IsNullOrEmpty(artifactId))
            {
                return projectId;
            }

            return baseFolder;
        }

        /// <summary>
        /// Indents the output and puts each attribute on its own line. UTF8Encoding(false) asks for
        /// no byte order mark.
        /// </summary>
        private string FormatMavenProjectConfigurationFile(string mavenProjectConfigurationFile)
        {
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                NewLineOnAttributes = true,
                Encoding = new UTF8Encoding(false)
            };
            
            return XmlUtils.PrettyPrintXml(mavenProjectConfigurationFile,settings);
        }

        private string GetTargetMavenFile()
        {
            // The source entries come from the input XML, but the replacement is done on the raw
            // FileContent text.
            var targetDependencies = GetDependenciesList(InputPomFile);
            string newDependenciesBlock = GetTargetDependencies(targetDependencies);
            
            // Only the project-level section becomes the generated list; a pom without one gets
            // the list added before the closing project tag.
            var sectionIndex = GetProjectDependenciesSectionIndex();
            var matchIndex = 0;
            var projectEndIndex = FileContent.LastIndexOf("</project>", StringComparison.Ordinal);
            // matchIndex counts regex matches in text order and relies on that order matching the
            // XPath list. For example, if a dependencyManagement section comes first, sectionIndex
            // is 1 and only the second match is replaced. Without a project section, the block is
            // inserted before the last closing project tag; if there is no such tag, the text is
            // left unchanged.
            var newMavenConfiguration = sectionIndex >= 0
                ? Regex.Replace(FileContent, DependenciesPattern, m => matchIndex++ == sectionIndex ? newDependenciesBlock : m.Value, RegexOptions.Singleline)
                : projectEndIndex >= 0 ? FileContent.Insert(projectEndIndex, newDependenciesBlock) : FileContent;
            
            return FormatMavenProjectConfigurationFile(newMavenConfiguration);
        }

        /// <summary>
        /// Returns the position of /project/dependencies among all dependencies elements in
        /// document order, or -1 if the project has none. The ns prefix is bound to the root's
        /// namespace because XPath cannot reach default-namespace elements without a prefix.
        /// </summary>
        private int GetProjectDependenciesSectionIndex()
        {
            var xmlnsManager = new XmlNamespaceManager(InputPomFile.NameTable);
            xmlnsManager.AddNamespace("ns", InputPomFile.DocumentElement.NamespaceURI);
            var sections = InputPomFile.SelectNodes("//ns:dependencies", xmlnsManager).Cast<XmlNode>().ToList();
            var projectSection = InputPomFile.SelectSingleNode("/ns:project/ns:dependencies", xmlnsManager);
            return projectSection == null ? -1 : sections.IndexOf(projectSection);
        }

        /// <summary>
        /// Finds the nearest preceding sibling that is not whitespace-only text and returns it only
        /// if it is a comment. The comment is rebuilt with single spaces, so &lt;!--keep--&gt;
        /// becomes &lt;!-- keep --&gt;.
        /// </summary>
        private string GetsPrecedingCommentOfNode(XmlNode node)
        {
            var xpath = "preceding-sibling::node()[not(self::text()[not(normalize-space())])][1][self::comment()]";
            var preceding = node.SelectSingleNode(xpath);
            if (preceding == null)
            {
                return string.Empty;
            }

            return "<!-- " + preceding.Value.Trim() + " -->";
        }

        /// <summary>
        /// Added entries come before the kept source entries, joined by newlines. Pretty-printing
        /// in GetTargetMavenFile lays them out afterwards.
        /// </summary>
        private string GetTargetDependencies(string[] sourceDependencies)
        {
            var dependenciesToAddFormatted = dependenciesToAdd
                                             .Select(x => GenerateDependency(x));
            
            var sourceDepList = FilterSourceDependencies(sourceDependencies);

            var concatDepList = dependenciesToAddFormatted.Concat(sourceDepList);
            var comboDependencies = string.Join(Environment.NewLine, concatDepList.ToArray());
            return "<dependencies>" + comboDependencies + "</dependencies>";
        }

        private List<string> FilterSourceDependencies(string[] sourceDependencies)
        {
           // Drops blank entries and any entry whose first groupId equals a remove entry exactly,
           // so a partial group name matches nothing.
           return sourceDependencies
                .Where(x => !string.IsNullOrEmpty(x) && !dependenciesToRemove.Contains(GetValueFromTag(GroupIdPattern, x,TagValuePattern)))
                .Select(x => x.Trim())
                .ToList();
        }

        private string GenerateDependency(string dependency)
        {
            // Expects group:artifact:version. For example, org.sample:lib:1.0 yields a dependency
            // element holding the three tags. Parts after the third are ignored, and fewer than
            // three parts give an empty string, which still joins as a blank line.
            string[] departments = dependency.Split(':');
            if (departments.Length >= 3)
            {
                string groupId = "<groupId>" + departments[0] + "</groupId>";
                string artifactId = "<artifactId>" + departments[1] + "</artifactId>";
                string version = "<version>" + departments[2] + "</version>";
                return $"<dependency>{groupId}{artifactId}{version}</dependency>";
            }

            return string.Empty;
        }

        private void ProcessSparkCoreVersion(string fileId, string projectId)
        {
            // Reads the input document, so additions and removals do not affect this check.
            var dependencies = GetDependenciesList(InputPomFile);

            var sparkCoreVersion = GetSparkCoreVersionFromDependencies(dependencies);

            // Only spark-core_2.12:3.1.2 is accepted. Substring(11) removes the spark-core_
            // prefix, so spark-core_2.12:3.5.0 is reported as 2.12:3.5.0.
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
        /// Takes the first entry mentioning spark-core, reduces it to group:artifact:version and
        /// drops the group. For example, org.apache.spark:spark-core_2.12:3.1.2 gives
        /// spark-core_2.12:3.1.2, while an incomplete entry gives an empty string.
        /// </summary>
        private string GetSparkCoreVersionFromDependencies(string[] sourceDependencies)
        {
            var selectedDependency = sourceDependencies.FirstOrDefault(x => x.Contains("spark-core"));
            var cleanDependency = CleanAndFormatDependency(selectedDependency);
            var formattedDependency = cleanDependency.Split(':');
            return formattedDependency.Length > 2 ? string.Join(":", formattedDependency.Skip(1)) : string.Empty;
        }

        private string CleanAndFormatDependency(string dependency)
        {
            string groupId = GetValueFromTag(GroupIdPattern, dependency, TagValuePattern);
            string artifactId = GetValueFromTag(ArtifactIdPattern, dependency, TagValuePattern);
            string version = GetValueFromTag(VersionPattern, dependency, TagValuePattern);
            // Both the spark check and verification compare dependencies in this
            // group:artifact:version form.
            return IsAnyValueNullOrEmpty(groupId, artifactId, version) ? string.Empty : $"{groupId}:{artifactId}:{version}";
        }

        private string[] GetDependenciesList(XmlDocument pomFile)
        {
            var xmlnsManager = new XmlNamespaceManager(pomFile.NameTable);
            xmlnsManager.AddNamespace("ns", pomFile.DocumentElement.NamespaceURI);
            // Only the project-level dependencies, not those in dependencyManagement, plugins or profiles.
            XmlNodeList dependencyNodes = pomFile.SelectNodes("/ns:project/ns:dependencies/ns:dependency", xmlnsManager);
            var sourceDependencies = new List<string>();

            foreach (XmlNode node in dependencyNodes)
            {
                //Gets the comments text before the dependency, if any
                var commentOfNode = GetsPrecedingCommentOfNode(node);
                // The comment is prepended as text so it survives when this string is copied into
                // the generated section.
                string dependency = commentOfNode + node.OuterXml;
                sourceDependencies.Add(dependency);
                
            }
            
            var formattedDependencies = sourceDependencies
                .Select(x => Regex.Replace(x, XmlNamespacePattern, string.Empty))
                .ToArray();
            return formattedDependencies;
        }

        private void VerifyDependencies(
            XmlDocument newPomFileContent,
            string projectId,
            string pomFilePath
        )
        {
            // Checks the reparsed output. Entries missing a groupId, artifactId or version become
            // empty strings.
            var dependencies = GetDependenciesList(newPomFileContent)
                               .Select(CleanAndFormatDependency)
                               .ToList();
            VerifyTargetDependencyList(dependencies, projectId, pomFilePath, "pom.xml");
        }
    }
}
