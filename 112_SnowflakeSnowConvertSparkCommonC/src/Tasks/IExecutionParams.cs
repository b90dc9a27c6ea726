using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

/// <summary>
/// Execution parameters that could be shared between tools
/// </summary>
public interface IExecutionParams
{
    /// <summary>
    /// The source folder with an unchanged source.
    ///   - If in assessment mode this will include project setup files, configurations,ignore files, any file related to the project.
    ///   - If in conversion mode this will actually include everything the executable file provides
    /// </summary>
    string RootInputPath { get; }

    /// <summary>
    /// The source file with an unchanged source. IT IS GUARANTEED THIS DIRECTORY EXISTS
    /// </summary>
    string InputPath { get; }

    /// <summary>
    /// The root output directory. This folder will include a Main folder with the output of the files
    /// and other folders like Logs, Reports and Cicd.
    /// The structure of the folder is as follows:
    ///   - Output_path
    ///     - Project
    ///     - Logs
    ///     - Reports
    ///     - Cicd
    /// </summary>
    string RootOutputPath { get; }

    /// <summary>
    /// The main output folder. This folder [IS GUARANTEED TO EXIST] and IS EMPTY in NORMAL conversion (non incremental)
    /// If cicd is enabled we cannot guarantee its existence so it should be checked
    /// </summary>
    string OutputPath { get; }

    /// <summary>
    /// The output folder for logs. This folder [IS GUARANTEED TO EXIST]
    /// </summary>
    string LogsPath { get; }

    /// <summary>
    /// The output folder for reports. This folder [IS GUARANTEED TO EXIST]
    /// </summary>
    string ReportsPath { get; }

    /// <summary>
    /// The value of the execution mode
    /// </summary>
    ExecutionMode ExecutionModeValue { get; set; }
}
