/*
 * Builds a YamlDotNet serializer and deserializer. The serializer writes DoubleQuotedYamlScalar
 * values as double-quoted scalars and passes its events through an
 * AmbiguousMappingKeyQuotingEventEmitter. After each quoted value, the converter calls back into
 * that emitter so the emitter learns about values written straight to the output. Serialize calls
 * run one at a time under a lock, and the emitter is reset before each document.
 */
using System.ComponentModel.Composition;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Serialization;

/// <summary>
/// A string scalar passed through the YAML serializer that is always written double-quoted.
/// </summary>
internal sealed class DoubleQuotedYamlScalar
{
    public DoubleQuotedYamlScalar(string value)
    {
        // A null input becomes an empty string, so Value is never null.
        Value = value ?? string.Empty;
    }

    public string Value { get; }
}

/// <summary>
/// Serializes wrapper scalars as double-quoted YAML scalars and notifies the caller after each value is written.
/// </summary>
internal sealed class DoubleQuotedYamlScalarConverter : IYamlTypeConverter
{
    private readonly Action notifyValueWrittenDirectly;

    public DoubleQuotedYamlScalarConverter(Action notifyValueWrittenDirectly = null)
    {
        this.notifyValueWrittenDirectly = notifyValueWrittenDirectly;
    }

    public bool Accepts(Type type)
        => type == typeof(DoubleQuotedYamlScalar);

    public object ReadYaml(IParser parser, Type type, ObjectDeserializer rootDeserializer)
    {
        var scalar = parser.Consume<Scalar>();

        return new DoubleQuotedYamlScalar(scalar.Value);
    }

    public void WriteYaml(IEmitter emitter, object value, Type type, ObjectSerializer serializer)
    {
        var scalarValue = value as DoubleQuotedYamlScalar;
        // A null or non-wrapper value is written as an empty quoted string.
        var content = scalarValue?.Value ?? string.Empty;

        // Setting isQuotedImplicit to true lets the quoted scalar read back as a plain string
        // without a tag.
        emitter.Emit(new Scalar(AnchorName.Empty, TagName.Empty, content, ScalarStyle.DoubleQuoted,
            isPlainImplicit: false, isQuotedImplicit: true));
        notifyValueWrittenDirectly?.Invoke();
    }
}

[Export(typeof(IYamlSerializer))]
public class YamlSerializer : IYamlSerializer
{
    private readonly ISerializer serializer;
    private readonly IDeserializer deserializer;
    private readonly object serializeLock = new object();
    private AmbiguousMappingKeyQuotingEventEmitter keyQuotingEmitter;

    public YamlSerializer()
    {
        serializer = new SerializerBuilder()
            .WithIndentedSequences()
            .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull | DefaultValuesHandling.OmitDefaults)
            .WithTypeConverter(new DoubleQuotedYamlScalarConverter(() => keyQuotingEmitter?.NotifyValueWrittenDirectly()))
            .WithEventEmitter(next => keyQuotingEmitter = new AmbiguousMappingKeyQuotingEventEmitter(next))
            .Build();

        deserializer = new DeserializerBuilder()
            .Build();
    }

    public string Serialize(object obj)
    {
        ArgumentNullException.ThrowIfNull(obj);

        // The serializer and emitter instances are shared across calls, so concurrent Serialize
        // calls would interleave their emitter state.
        lock (serializeLock)
        {
            // The key-quoting emitter keeps state between documents; reset it before each one while still reusing
            // the cached serializer.
            keyQuotingEmitter?.Reset();
            return serializer.Serialize(obj);
        }
    }

    public T Deserialize<T>(string yaml)
        => deserializer.Deserialize<T>(yaml);
}
