using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkSnow.Common.Utils;
using System.Xml;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks;

/// <summary>
/// Processor for Maven build tool files.
/// </summary>
public class MavenFileProcessor : BaseProjectFileProcessor
{
    /// <summary>
    /// Pattern used to get the dependencies section.
    /// </summary>
    private const string DependenciesPattern = @"<dependencies>.*?</dependencies>";

    /// <summary>
    /// Pattern used to get the group id value.
    /// </summary>
    private const string GroupIdPattern = @"<groupId>.*?</groupId>";

    /// <summary>
    /// Pattern used to get the artifact id value.
    /// </summary>
    private const string ArtifactIdPattern = @"<artifactId>.*?</artifactId>";

    /// <summary>
    /// Pattern used to get the version value.
    /// </summary>
    private const string VersionPattern = @"<version>.*</version>";

    /// <summary>
    /// Pattern used to get the value of a tag, this pattern works for Maven and Gradle tags.
    /// </summary>
    private const string TagValuePattern = @">.*<";

    /// <summary>
    /// Pattern used to get the url xml namespace.
    /// </summary>
    private const string XmlNamespacePattern = @"\s*xmlns="".*""";

    /// <summary>
    /// Constructor for MavenFileProcessor.
    /// </summary>
    /// <param name="dependenciesToAdd">The dependencies to add.</param>
    /// <param name="dependenciesToRemove">The dependencies to remove.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="assessmentContext">The assessment context.</param>
    public MavenFileProcessor(
        string[] dependenciesToAdd,
        string[] dependenciesToRemove,
        ILogger logger,
        IAssessmentContext assessmentContext,
        ICodeModelWriter codeModelWriter)
        : base(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter)
    {
        // Both documents are reused across calls; Load and LoadXml replace their content each
        // time.
        InputPomFile = new XmlDocument();
        OutputPomFile = new XmlDocument();
    }

    /// <summary>
    /// Input XML File.
    /// </summary>
    private XmlDocument InputPomFile { get; set; }

    /// <summary>
    /// Output XML File.
    /// </summary>
    private XmlDocument OutputPomFile { get; set; }

    /// <inheridoc />
    public override void ProcessProjectFile(string file, string newFileName, string projectId, string baseFolder, string trimmedFilePath)
    {
        logger?.LogInformation(string.Format(StartFileProcessingLogMessage, "Maven"));
        // The pom is parsed as XML for the dependency list, and also read as text in
        // CalculateProjectId, because the regex rewrite works on the raw text.
        InputPomFile.Load(file);
        CalculateProjectId(file, baseFolder);
        var updatedContent = GetTargetMavenFile();
        // Reloading the rewritten text makes verification see the dependencies exactly as they
        // will be written.
        OutputPomFile.LoadXml(updatedContent);
        logger?.LogInformation(StartSparkCoreVersionProcessingLogMessage);
        // The spark-core check runs against the input document, before removal.
        ProcessSparkCoreVersion(file, ProjectId);
        logger?.LogInformation(StartDependenciesVerificationLogMessage);
        VerifyDependencies(OutputPomFile, ProjectId, trimmedFilePath);
        logger?.LogInformation(string.Format(FinishFileProcessingLogMessage, "Maven"));
        File.WriteAllText(newFileName, updatedContent);
    }

    /// <inheridoc />
    protected override void CalculateProjectId(string file, string baseFolder)
    {
        FileContent = File.ReadAllText(file);
        ProjectId = GetProjectId(FileContent, baseFolder);
    }

    /// <inheridoc />
    protected override string GetProjectId(string content, string baseFolder)
    {
        // TagValuePattern is greedy and the tag patterns take the first occurrence, so this is
        // usually the first groupId in the file, which may be the parent's or a dependency's.
        var groupId = GetValueFromTag(GroupIdPattern, content, TagValuePattern);
        var artifactId = GetValueFromTag(ArtifactIdPattern, content, TagValuePattern);
        // For example, groupId "org.demo" and artifactId "app" give "org.demo-app". Without both
        // values the base folder is returned.
        var projectId = groupId + "-" + artifactId;
        if (!string.IsNullOrEmpty(groupId) && !string.IsNullOrEmpty(artifactId))
        {
            return projectId;
        }

        return baseFolder;
    }

    /// <summary>
    /// Formats the Maven project configuration file content.
    /// </summary>
    /// <param name="mavenProjectConfigurationFile">The source Maven file.</param>
    /// <returns>Returns the Maven file formatted.</returns>
    private string FormatMavenProjectConfigurationFile(string mavenProjectConfigurationFile)
    {
        var xmlSettings = new XmlWriterSettings
        {
            Indent = true,
            NewLineOnAttributes = true,
            Encoding = new UTF8Encoding(false)
        };

        return XmlUtils.PrettyPrintXml(mavenProjectConfigurationFile, xmlSettings);
    }

    /// <summary>
    /// Gets the target Maven file content.
    /// </summary>
    /// <returns>Return the target Maven file content.</returns>
    private string GetTargetMavenFile()
    {
        var sourceDependencies = GetDependenciesList(InputPomFile);
        var targetDependencies = GetTargetDependencies(sourceDependencies);
        // Singleline lets ".*?" cross lines and, being lazy, each match is one dependencies
        // section. Only the project-level section becomes the generated list; a pom without one
        // gets the list added before the closing project tag.
        var sectionIndex = GetProjectDependenciesSectionIndex();
        var matchIndex = 0;
        var projectEndIndex = FileContent.LastIndexOf("</project>", StringComparison.Ordinal);
        string result = sectionIndex >= 0
            ? Regex.Replace(FileContent, DependenciesPattern, m => matchIndex++ == sectionIndex ? targetDependencies : m.Value, RegexOptions.Singleline)
            : projectEndIndex >= 0 ? FileContent.Insert(projectEndIndex, targetDependencies) : FileContent;
        // The joined section has no whitespace, so the result is pretty-printed with indentation
        // and UTF-8 without a BOM.
        return FormatMavenProjectConfigurationFile(result);
    }

    /// <summary>
    /// Gets the position of the project-level dependencies section among all dependencies sections.
    /// </summary>
    private int GetProjectDependenciesSectionIndex()
    {
        var xmlNamespaceManager = new XmlNamespaceManager(InputPomFile.NameTable);
        xmlNamespaceManager.AddNamespace("ns", InputPomFile.DocumentElement.NamespaceURI);
        var sections = InputPomFile.SelectNodes("//ns:dependencies", xmlNamespaceManager).Cast<XmlNode>().ToList();
        var projectSection = InputPomFile.SelectSingleNode("/ns:project/ns:dependencies", xmlNamespaceManager);
        return projectSection == null ? -1 : sections.IndexOf(projectSection);
    }

    /// <summary>
    /// Gets this prceeding comment of node.
    /// </summary>
    private string GetsPrecedingCommentOfNode(XmlNode node)
    {
        // Xpath path to comment prceeding the node
        var xpath = "preceding-sibling::node()[not(self::text()[not(normalize-space())])][1][self::comment()]";

        var precedingComment = node.SelectSingleNode(xpath);
        if (precedingComment == null)
        {
            return string.Empty;
        }

        // The comment text is trimmed and re-wrapped, so its original spacing is not kept.
        return $"<!-- {precedingComment.Value.Trim()} -->";
    }

    /// <summary>
    /// Gets the target dependencies.
    /// </summary>
    /// <param name="sourceDependencies">The source dependencies to iterate over.</param>
    /// <returns>Return the target dependencies section.</returns>
    private string GetTargetDependencies(string[] sourceDependencies)
    {
        var targetDependencies = dependenciesToAdd.Select(x => GenerateDependency(x));
        var filteredDependencies = FilterSourceDependencies(sourceDependencies);
        var allDependencies = targetDependencies.Concat(filteredDependencies);

        var joinedDependencies = string.Join(Environment.NewLine, allDependencies.ToArray());
        return "<dependencies>" + joinedDependencies + "</dependencies>";
    }

    /// <summary>
    /// Filters the source dependencies.
    /// </summary>
    /// <param name="sourceDependencies">The source dependencies to filter.</param>
    /// <returns>Return the filtered source dependencies.</returns>
    private List<string> FilterSourceDependencies(string[] sourceDependencies)
    {
        // Removal matches the exact groupId only, unlike the prefix and substring matching in the
        // other processors. Trimming happens after filtering.
        return sourceDependencies.Where(x => !string.IsNullOrEmpty(x)
                                          && !dependenciesToRemove.Contains(GetValueFromTag(GroupIdPattern, x, TagValuePattern))).Select(x => x.Trim())
                                 .ToList();
    }

    /// <summary>
    /// Generates the dependency to add.
    /// </summary>
    /// <param name="dependency">The dependency to add.</param>
    /// <returns>Return a string containing full dependency name and version.</returns>
    private string GenerateDependency(string dependency)
    {
        var splittedDependency = dependency.Split(':');
        // Entries without three colon parts, such as jar paths, become empty strings and add
        // nothing to the section.
        if (splittedDependency.Length >= 3)
        {
            var groupId = "<groupId>" + splittedDependency[0] + "</groupId>";
            var artifactId = "<artifactId>" + splittedDependency[1] + "</artifactId>";
            var version = "<version>" + splittedDependency[2] + "</version>";
            return $"<dependency>{groupId}{artifactId}{version}</dependency>";
        }

        return string.Empty;
    }

    #region SparkCoreVersion
    /// <summary>
    /// Processes the spark core version.
    /// </summary>
    /// <param name="fileId">The file where the source dependencies were found.</param>
    /// <param name="projectId">The project id.</param>
    private void ProcessSparkCoreVersion(string fileId, string projectId)
    {
        var sourceDependencies = GetDependenciesList(InputPomFile);
        var sparkCoreVersion = GetSparkCoreVersionFromDependencies(sourceDependencies);
        // Same rule as the other processors: only a spark-core other than "spark-core_2.12:3.1.2"
        // is reported, with the first 11 characters removed.
        if (!string.IsNullOrEmpty(sparkCoreVersion) && sparkCoreVersion != "spark-core_2.12:3.1.2")
        {
            logger?.LogInformation($"Not supported spark version, spark-core version is {sparkCoreVersion}");
            TasksContext.IssueManager.GetAndRegisterIssue(
                SclIssueResources.GetInstance().NotSupportedSparkVersionIssueCode,
                projectId,
                fileId,
                0,
                0,
                0,
                NodeType,
                true,
                sparkCoreVersion[SparkCoreVersionStartIndex..]);
        }
    }

    /// <summary>
    /// Gets the spark-core version from the dependencies.
    /// </summary>
    /// <param name="sourceDependencies">The source dependencies to iterate over.</param>
    /// <returns>Returns the spark-core version.</returns>
    private string GetSparkCoreVersionFromDependencies(string[] sourceDependencies)
    {
        // Any node text containing "spark-core", including its preceding comment, counts. When
        // none is found the null dependency makes the tag lookups return empty, so no version is
        // reported.
        var dependency = sourceDependencies.FirstOrDefault(x => x.Contains("spark-core"));
        var components = CleanAndFormatDependency(dependency).Split(':');
        if (components.Length <= 2)
        {
            return string.Empty;
        }

        // The group is dropped, so "org.apache.spark:spark-core_2.12:3.1.2" becomes
        // "spark-core_2.12:3.1.2".
        return string.Join(":", components.Skip(1));
    }

    /// <summary>
    /// Cleans and fromat the value present on the dependency.
    /// </summary>
    /// <param name="dependency">Dependency to be cleaned and formatted.</param>
    /// <returns>Return the dependency cleaned and formatted.</returns>
    private string CleanAndFormatDependency(string dependency)
    {
        var groupId = GetValueFromTag(GroupIdPattern, dependency, TagValuePattern);
        var artifactId = GetValueFromTag(ArtifactIdPattern, dependency, TagValuePattern);
        var version = GetValueFromTag(VersionPattern, dependency, TagValuePattern);
        // Dependencies without an explicit version, for example inherited from a parent, normalise
        // to empty.
        if (IsAnyValueNullOrEmpty(groupId, artifactId, version))
        {
            return string.Empty;
        }

        return $"{groupId}:{artifactId}:{version}";
    }
    #endregion

    #region DependencyVerification
    /// <summary>
    /// Gets the dependencies list.
    /// </summary>
    /// <param name="pomFile">The Xml file.</param>
    /// <returns>Return the dependencies list found in the Xml file.</returns>
    private string[] GetDependenciesList(XmlDocument pomFile)
    {
        var xmlNamespaceManager = new XmlNamespaceManager(pomFile.NameTable);
        // POM elements are usually in a default namespace, and XPath needs a prefix for it. With
        // no namespace the URI is empty.
        xmlNamespaceManager.AddNamespace("ns", pomFile.DocumentElement.NamespaceURI);
        // Only the project-level dependencies are taken, not those in dependencyManagement or plugins.
        var dependencies = pomFile.SelectNodes("/ns:project/ns:dependencies/ns:dependency", xmlNamespaceManager);
        var result = new List<string>();

        foreach (XmlNode node in dependencies)
        {
            var nodePrecedingComment = GetsPrecedingCommentOfNode(node);
            string nodeValue = nodePrecedingComment + node.OuterXml;
            result.Add(nodeValue);
        }

        // OuterXml of a namespaced node carries an xmlns attribute; removing it keeps the text
        // free of that attribute before it is written back.
        return result.Select(x => Regex.Replace(x, XmlNamespacePattern, string.Empty)).ToArray();
    }

    /// <summary>
    /// Verifies dependencies.
    /// </summary>
    /// <param name="newPomFileContent">The Xml file.</param>
    /// <param name="projectId">The project id.</param>
    /// <param name="pomFilePath">The Pom file path.</param>
    private void VerifyDependencies(XmlDocument newPomFileContent, string projectId, string pomFilePath)
    {
        var targetDependencies = GetDependenciesList(newPomFileContent)
            .Select(CleanAndFormatDependency).ToList();

        VerifyTargetDependencyList(targetDependencies, projectId, pomFilePath, "pom.xml");
    }
    #endregion
}
