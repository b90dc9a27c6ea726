/*
 * Maps a build file name to a new Gradle, sbt or Maven processor that shares the factory's
 * dependency lists and logger.
 */
using Miberia.Common.Contracts.AssessmentModel;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

public class ProjectFileProcessorFactory : IProjectFileProcessorFactory
{
    private readonly string[] dependenciesToAdd;
    private readonly string[] dependenciesToRemove;
    private readonly ILogger logger;

    public ProjectFileProcessorFactory(string[] dependenciesToAdd, string[] dependenciesToRemove, ILogger logger)
    {
        this.dependenciesToAdd = dependenciesToAdd;
        this.dependenciesToRemove = dependenciesToRemove;
        this.logger = logger;
    }

    /// <summary>
    /// The name is lowercased before matching, so BUILD.SBT selects the sbt processor. A null or
    /// unrecognized name returns null, and the generator records that file as unsupported. A new
    /// processor is created on each call, so ProjectId and file content are never carried over
    /// between files.
    /// </summary>
    public IProjectFileProcessor? CreateProcessor(string fileName, ICodeModelWriter codeModelWriter, IAssessmentContext assessmentContext, IEwiCatalog ewiCatalog)
        => fileName?.ToLowerInvariant() switch
        {
            "build.gradle" => new GradleFileProcessor(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter, ewiCatalog),
            "build.sbt" => new SbtFileProcessor(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter, ewiCatalog),
            "pom.xml" => new MavenFileProcessor(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter, ewiCatalog),
            _ => null
        };
}
