/*
 * Deserializes a YAML file read through the injected file system into the requested model type and
 * wraps it in a Result; on any exception it logs and returns failure YRD0001 carrying the path and
 * a message taken from the exception chain.
 */
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Microsoft.Extensions.Logging;
namespace Snowflake.SnowConvert.Jobs.Services.YamlReader;

public class YamlReaderService : ReaderServiceBase
{
    private readonly IFileSystem _fileSystem;

    public YamlReaderService(IFileSystem fileSystem, ILogger logger) : base(logger)
    {
        _fileSystem = fileSystem;
    }

    public override Result<TModel> Read<TModel>(string fileFullPath)
    {
        try
        {
            // Keys are matched in underscored form, so a property ProjectRoot reads key
            // project_root, and keys with no matching property are skipped instead of failing.
            var deserializer = new DeserializerBuilder()
                .WithNamingConvention(UnderscoredNamingConvention.Instance)
                .WithTypeConverter(new ProjectTypeYamlConverter())
                .WithTypeConverter(new SourceDialectYamlConverter())
                .IgnoreUnmatchedProperties()
                .Build();
            var yamlContent = _fileSystem.File.ReadAllText(fileFullPath);
            var result = deserializer.Deserialize<TModel>(yamlContent);
            return Result<TModel>.Success(result);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to read YAML file: {FileFullPath}", fileFullPath);
            return Result<TModel>.Failure("YRD0001", ("Path", fileFullPath), ("Exception", DescribeFailure(ex)));
        }
    }

    /// <summary>
    /// Prefer the innermost exception message because YamlDotNet's outer messages wrap the actionable cause
    /// (e.g. converter ArgumentException) with an unactionable "Exception has been thrown by the target of an invocation" wrapper.
    /// </summary>
    private static string DescribeFailure(Exception exception)
    {
        var root = exception;
        while (root.InnerException is { } inner)
        {
            root = inner;
        }

        // With no inner exception only the outer message is returned; for a chain A wrapping B
        // wrapping C the text is A's message, " - ", then C's message, with B left out.
        return ReferenceEquals(root, exception) ? exception.Message : $"{exception.Message} - {root.Message}";
    }
}
