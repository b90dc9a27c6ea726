/*
 * Loads custom execution parameters from the first top-level file in a directory whose name ends
 * in CustomExecutionParams.yml. The file system can be passed in, and a real one is created when
 * none is given. YAML keys are matched in underscored form and unknown keys are ignored. Any
 * exception, or a document that deserializes to null, yields a default-constructed object.
 */
using System.IO.Abstractions;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.SparkCommon.Tasks;

public static class ExecutionParametersHelper
{
    public static CustomExecutionParams GetCustomExecutionParams(
        string directoryPath,
        IFileSystem? fileSystem = null
    )
    {
        fileSystem ??= new FileSystem();

        try
        {
            // Only the first match is read. If several files match, which one is used depends on
            // the order in which the directory is enumerated.
            var filePath = fileSystem
                .Directory.GetFiles(
                    directoryPath,
                    "*CustomExecutionParams.yml",
                    SearchOption.TopDirectoryOnly
                )
                .FirstOrDefault();

            var ymlContent = fileSystem.File.ReadAllText(filePath);

            return new DeserializerBuilder()
                    .IgnoreUnmatchedProperties()
                    .WithNamingConvention(UnderscoredNamingConvention.Instance)
                    .Build()
                    .Deserialize<CustomExecutionParams>(ymlContent)
                ?? new CustomExecutionParams();
        }
        catch (Exception)
        {
            return new CustomExecutionParams();
        }
    }
}
