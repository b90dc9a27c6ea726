/*
 * Reads and writes SourceDialect as its enum name. Text that SourceDialectExtensions.ParseDialect
 * cannot map is rejected, and the error lists the accepted names.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

/// <summary>
/// YAML type converter for SourceDialect enum.
/// Converts between SourceDialect enum and its string representation (PascalCase)
/// for the source_language YAML field.
/// </summary>
public class SourceDialectYamlConverter : IYamlTypeConverter
{
    public bool Accepts(Type type)
    {
        return type == typeof(SourceDialect) || type == typeof(SourceDialect?);
    }

    public object? ReadYaml(IParser parser, Type type, ObjectDeserializer nestedObjectDeserializer)
    {
        var scalar = parser.Consume<Scalar>();
        var value = scalar.Value;

        if (string.IsNullOrWhiteSpace(value))
        {
            // Blank or whitespace-only text gives null for the nullable type and
            // SourceDialect.Unknown otherwise, so a missing value never throws.
            return type == typeof(SourceDialect?) ? null : SourceDialect.Unknown;
        }

        var dialect = SourceDialectExtensions.ParseDialect(value.Trim());
        if (!dialect.HasValue)
        {
            // Every name in AllDialects except "Unknown" is listed, so Unknown is not offered as a
            // valid choice.
            var supported = string.Join(", ", SourceDialectExtensions.AllDialects.Where(dialect => dialect != "Unknown"));
            throw new YamlException(scalar.Start, scalar.End,
                $"Unsupported source_language: '{value}'. Expected one of: {supported}.");
        }

        return dialect.Value;
    }

    public void WriteYaml(IEmitter emitter, object? value, Type type, ObjectSerializer nestedObjectSerializer)
    {
        // Any value that is not a SourceDialect, including null, is written as Unknown.
        var strValue = value is SourceDialect dialect
            ? dialect.ToString()
            : "Unknown";
        emitter.Emit(new Scalar(strValue));
    }
}
