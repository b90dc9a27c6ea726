/*
 * Names a container image by repository, name and tag. For repository DB.SCH.REPO, name app and
 * tag v1, ImagePath is "/DB/SCH/REPO/app:v1".
 */
namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

public readonly struct ImageIdentifier(
    SnowflakeIdentifier imageRepository,
    string name,
    string tag)
{
    public SnowflakeIdentifier ImageRepository => imageRepository;

    public string Name => name;

    public string Tag => tag;

    public string ImagePathWithoutTag => $"/{ImageRepository.Database}/{ImageRepository.Schema}/{ImageRepository.Name}/{Name}";

    public string ImagePath => ImagePathWithoutTag + ":" + Tag;
}
