// Written from its caller (YamlSerializer; no file of the first commit holds it): double-quotes mapping keys that a
// YAML reader would not read back as strings (booleans, nulls, numbers, empty). Values the DoubleQuotedYamlScalarConverter
// writes straight to the emitter bypass this emitter, so the serializer reports them through NotifyValueWrittenDirectly.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.EventEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.Serialization;

internal sealed class AmbiguousMappingKeyQuotingEventEmitter(IEventEmitter nextEmitter) : ChainedEventEmitter(nextEmitter)
{
    private static readonly Regex Ambiguous = new(
        @"^(|~|null|true|false|yes|no|y|n|on|off|[-+]?(\d[\d_]*(\.\d*)?|\.\d+)([eE][-+]?\d+)?|[-+]?\.(inf|nan)|0x[0-9a-f]+|0o[0-7]+)$",
        RegexOptions.IgnoreCase);

    // One entry per open collection: true for a mapping whose next scalar is a key.
    private readonly Stack<bool?> expectingKey = new();

    public void NotifyValueWrittenDirectly() => Advance();

    // Called before each document.
    public void Reset() => expectingKey.Clear();

    public override void Emit(ScalarEventInfo eventInfo, IEmitter emitter)
    {
        if (expectingKey.TryPeek(out var top) && top == true && Ambiguous.IsMatch(eventInfo.RenderedValue ?? string.Empty))
        {
            eventInfo.Style = ScalarStyle.DoubleQuoted;
        }
        Advance();
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(AliasEventInfo eventInfo, IEmitter emitter)
    {
        Advance();
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(MappingStartEventInfo eventInfo, IEmitter emitter)
    {
        Advance();
        expectingKey.Push(true);
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(MappingEndEventInfo eventInfo, IEmitter emitter)
    {
        expectingKey.TryPop(out _);
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(SequenceStartEventInfo eventInfo, IEmitter emitter)
    {
        Advance();
        expectingKey.Push(null);
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(SequenceEndEventInfo eventInfo, IEmitter emitter)
    {
        expectingKey.TryPop(out _);
        base.Emit(eventInfo, emitter);
    }

    // A node was written in the innermost collection: in a mapping, keys and values alternate.
    private void Advance()
    {
        if (expectingKey.TryPop(out var top))
        {
            expectingKey.Push(top is null ? null : !top);
        }
    }
}
