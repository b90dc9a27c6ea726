/*
 * Declares the contracts for finding project files under an input path, processing each one under
 * a project id and base folder, and a factory that builds a processor from a file name and may
 * return null.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

public interface IProjectFileDetector
{
    IEnumerable<string> FindProjectFiles(string inputPath);

    bool IsProjectFile(string filePath);
}

public interface IProjectFileProcessor
{
    string ProjectId { get; set; }

    void ProcessProjectFile(string file, string newFileName, string projectId, string baseFolder, string trimmedFilePath);
}

public interface IProjectFileProcessorFactory
{
    IProjectFileProcessor? CreateProcessor(string fileName, ICodeModelWriter codeModelWriter, IAssessmentContext assessmentContext, IEwiCatalog ewiCatalog);
}
