using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Selectors.Models;
using Snowflake.SnowConvert.Jobs.Services.YamlReader;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Selectors;

/// <summary>
/// Reads a selector file written by <c>scai object-selector create</c> from the project's
/// selectors folder. The name may be given with or without its <c>.yml</c> extension; a name that
/// resolves outside the project root or to no file fails with OBJ0002.
/// </summary>
public sealed class ObjectSelectorReader : IObjectSelectorReader
{
    private const string SelectorExtension = ".yml";

    private readonly YamlReaderService _yamlReader;

    public ObjectSelectorReader(YamlReaderService yamlReader)
    {
        _yamlReader = yamlReader;
    }

    /// <inheritdoc />
    public Result<IReadOnlyList<SelectorObject>> ReadSelector(string projectRoot, string selectorFileName)
    {
        var selectorsDirectory = Path.Combine(projectRoot, ProjectPaths.Selectors);
        var candidates = Path.HasExtension(selectorFileName)
            ? new[] { selectorFileName }
            : new[] { selectorFileName + SelectorExtension, selectorFileName };

        foreach (var candidate in candidates)
        {
            var path = Path.GetFullPath(Path.Combine(selectorsDirectory, candidate));
            if (!ProjectPathUtils.ValidateUnderProjectRoot(path, projectRoot).Ok || !File.Exists(path))
            {
                continue;
            }

            var read = _yamlReader.Read<ObjectSelectorFile>(path);
            if (!read.Ok)
            {
                return Result<IReadOnlyList<SelectorObject>>.Failure(read.Error!);
            }

            return Result<IReadOnlyList<SelectorObject>>.Success(read.Data?.Objects ?? []);
        }

        return Result<IReadOnlyList<SelectorObject>>.Failure("OBJ0002");
    }
}
