using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Jobs.Services.Writers;

/// <summary>
/// Writes models as YAML in the form <see cref="YamlReaderService"/> reads back: underscored keys,
/// the project type and source dialect through the same converters, and unset (null) values left
/// out.
/// </summary>
public class YamlWriterService : WriterServiceBase<object>
{
    private readonly IFileSystem _fileSystem;

    private static readonly ISerializer Serializer = new SerializerBuilder()
        .WithNamingConvention(UnderscoredNamingConvention.Instance)
        .WithTypeConverter(new ProjectTypeYamlConverter())
        .WithTypeConverter(new SourceDialectYamlConverter())
        .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
        .Build();

    public YamlWriterService(IFileSystem fileSystem, ILogger logger) : base(logger)
    {
        _fileSystem = fileSystem;
    }

    /// <summary>The YAML text of the model.</summary>
    public string Serialize(object model) => Serializer.Serialize(model);

    /// <summary>
    /// Writes the model to the file, creating its folder when needed; any failure becomes YWT0001.
    /// </summary>
    public override Result Write(object model, string fileFullPath)
    {
        try
        {
            var directory = _fileSystem.Path.GetDirectoryName(fileFullPath);
            if (!string.IsNullOrEmpty(directory))
            {
                _fileSystem.Directory.CreateDirectory(directory);
            }

            _fileSystem.File.WriteAllText(fileFullPath, Serialize(model));
            return Result.Success();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to write YAML file: {FileFullPath}", fileFullPath);
            return Result.Failure(ScErrors.YamlWriter.WriteFailed, ("Path", fileFullPath), ("Exception", ex.Message));
        }
    }
}
