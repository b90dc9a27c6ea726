/*
 * Maps ProjectType to and from the YAML scalars full_migration and code_conversion_only, for both
 * the plain and the nullable enum type.
 */
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

public class ProjectTypeYamlConverter : IYamlTypeConverter
{
    private const string FullMigration = "full_migration";
    private const string CodeConversionOnly = "code_conversion_only";

    public bool Accepts(Type type)
    {
        return type == typeof(ProjectType) || type == typeof(ProjectType?);
    }

    public object? ReadYaml(IParser parser, Type type, ObjectDeserializer nestedObjectDeserializer)
    {
        var scalar = parser.Consume<Scalar>();
        var value = scalar.Value;

        // Empty text reads as null, even for the non-nullable type. Whitespace-only text is not
        // caught here: it trims to "" and throws.
        if (string.IsNullOrEmpty(value))
            return null;

        return value.Trim() switch
        {
            FullMigration => ProjectType.Full,
            CodeConversionOnly => ProjectType.CodeConversionOnly,
            _ => throw new YamlException(scalar.Start, scalar.End,
                $"Unknown project_type: '{value}'. Expected '{FullMigration}' or '{CodeConversionOnly}'.")
        };
    }

    public void WriteYaml(IEmitter emitter, object? value, Type type, ObjectSerializer nestedObjectSerializer)
    {
        // Null is written as the plain scalar text null. A value outside the two known members
        // throws ArgumentException.
        var scalar = value switch
        {
            null => "null",
            ProjectType.Full => FullMigration,
            ProjectType.CodeConversionOnly => CodeConversionOnly,
            _ => throw new ArgumentException($"Unexpected ProjectType: {value}", nameof(value))
        };

        emitter.Emit(new Scalar(scalar));
    }
}
