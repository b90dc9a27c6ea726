/*
 * Converts the polymorphic validate key between YAML events and ValidateSpec. When reading, a
 * scalar becomes a boolean flag, and a plain empty, "~" or "null" scalar becomes null. Any other
 * node must be a sequence, and each entry becomes a key-only ValidateEntry or a key/value
 * ValidateEntry. Writing mirrors that shape: a spec with no Entries emits one scalar, and
 * otherwise emits a block sequence of scalars and one-pair mappings.
 */
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// YAML converter for the <c>validate</c> key. The key takes either a boolean scalar or a sequence whose
/// entries are a plain scalar or a single-key mapping, so the converter reads the events directly.
/// </summary>
internal sealed class ValidateSpecYamlConverter : IYamlTypeConverter
{
    public bool Accepts(Type type) => type == typeof(ValidateSpec);

    public object? ReadYaml(IParser parser, Type type, ObjectDeserializer rootDeserializer)
    {
        // Only plain scalars count as null, so a quoted "null" goes on to ParseBoolean and fails
        // there.
        if (parser.TryConsume<Scalar>(out var scalar))
        {
            return IsNull(scalar) ? null : ValidateSpec.Of(ParseBoolean(scalar));
        }

        // Consume throws if the node is neither a scalar nor a sequence, for example a mapping.
        parser.Consume<SequenceStart>();
        var entries = new List<ValidateEntry>();
        while (!parser.TryConsume<SequenceEnd>(out _))
        {
            entries.Add(ReadEntry(parser));
        }

        return ValidateSpec.List(entries);
    }

    public void WriteYaml(IEmitter emitter, object? value, Type type, ObjectSerializer serializer)
    {
        var spec = (ValidateSpec?)value ?? throw new ArgumentNullException(nameof(value));
        if (spec.Entries is null)
        {
            // Only a Flag of false writes "false". A true or null Flag writes "true".
            emitter.Emit(new Scalar(spec.Flag == false ? "false" : "true"));
            return;
        }

        emitter.Emit(new SequenceStart(AnchorName.Empty, TagName.Empty, isImplicit: true, SequenceStyle.Block));
        foreach (var entry in spec.Entries)
        {
            if (entry.Value is null)
            {
                emitter.Emit(new Scalar(entry.Key));
                continue;
            }

            emitter.Emit(new MappingStart(AnchorName.Empty, TagName.Empty, isImplicit: true, MappingStyle.Block));
            emitter.Emit(new Scalar(entry.Key));
            emitter.Emit(new Scalar(entry.Value));
            emitter.Emit(new MappingEnd());
        }

        emitter.Emit(new SequenceEnd());
    }

    private static bool IsNull(Scalar scalar) =>
        scalar.Style == ScalarStyle.Plain
        && (scalar.Value is "" or "~" || scalar.Value.Equals("null", StringComparison.OrdinalIgnoreCase));

    private static bool ParseBoolean(Scalar scalar)
    {
        // bool.TryParse accepts only "true" and "false", ignoring case, so YAML forms such as
        // "yes" or "on" raise this error.
        if (!bool.TryParse(scalar.Value, out var value))
        {
            throw new YamlException(
                scalar.Start,
                scalar.End,
                $"'validate' must be true, false or a list; got '{scalar.Value}'."
            );
        }

        return value;
    }

    private static ValidateEntry ReadEntry(IParser parser)
    {
        if (parser.TryConsume<Scalar>(out var scalar))
        {
            return new ValidateEntry(scalar.Value);
        }

        // Both key and value must be scalars; a nested sequence or mapping as the value makes
        // Consume throw.
        var mapping = parser.Consume<MappingStart>();
        var key = parser.Consume<Scalar>();
        var value = parser.Consume<Scalar>();
        // A second key means MappingEnd is not the next event, so the entry is rejected here
        // rather than losing pairs without notice.
        if (!parser.TryConsume<MappingEnd>(out _))
        {
            throw new YamlException(
                mapping.Start,
                mapping.End,
                $"A 'validate' list entry must have exactly one key; the entry starting '{key.Value}' has more."
            );
        }

        return new ValidateEntry(key.Value, value.Value);
    }
}
