using System;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.EventEmitters;

namespace Snowflake.SnowConvert.Testing.Seed.Utils;

/// <summary>
/// YAML emitter customizations for <see cref="Models.TestConfig"/> serialization:
/// <list type="number">
///   <item>
///     Emits multi-dimensional <c>test_cases</c> (entries that are lists) in flow
///     style so a bindings row fits on a single line; flat <c>test_cases</c> stay
///     in block style. Strings inside such rows are double-quoted and nulls are
///     written as a plain <c>null</c>.
///   </item>
///   <item>
///     Writes <c>run</c> and <c>pre_execute</c> values as literal blocks, and
///     <c>source_query</c> and <c>target_query</c> values as literal blocks when
///     they span several lines.
///   </item>
///   <item>
///     Strips the tag from nodes whose static type is <see cref="Models.IStepEntry"/>.
///   </item>
/// </list>
/// </summary>
internal sealed class TestConfigEventEmitter : ChainedEventEmitter
{
    private int sequenceDepth;
    private bool inTestCases;
    private bool nextScalarIsLiteralBlock;
    private bool nextScalarIsLiteralBlockIfMultiline;

    public TestConfigEventEmitter(IEventEmitter nextEmitter)
        : base(nextEmitter)
    {
    }

    public override void Emit(ScalarEventInfo eventInfo, IEmitter emitter)
    {
        if (eventInfo.Source.Value is string key)
        {
            if (key.Equals("test_cases", StringComparison.OrdinalIgnoreCase))
            {
                inTestCases = true;
            }
            else if (key.Equals("run", StringComparison.OrdinalIgnoreCase) ||
                     key.Equals("pre_execute", StringComparison.OrdinalIgnoreCase))
            {
                nextScalarIsLiteralBlock = true;
                base.Emit(eventInfo, emitter);
                return;
            }
            else if (key.Equals("source_query", StringComparison.OrdinalIgnoreCase) ||
                     key.Equals("target_query", StringComparison.OrdinalIgnoreCase))
            {
                nextScalarIsLiteralBlockIfMultiline = true;
                base.Emit(eventInfo, emitter);
                return;
            }
        }
        if (nextScalarIsLiteralBlock &&
            eventInfo.Source.Value is string value)
        {
            nextScalarIsLiteralBlock = false;
            eventInfo = new ScalarEventInfo(eventInfo.Source)
            {
                Style = ScalarStyle.Literal
            };
        }
        else if (nextScalarIsLiteralBlockIfMultiline &&
                 eventInfo.Source.Value is string queryValue)
        {
            nextScalarIsLiteralBlockIfMultiline = false;
            if (queryValue.Contains('\n'))
            {
                eventInfo = new ScalarEventInfo(eventInfo.Source)
                {
                    Style = ScalarStyle.Literal
                };
            }
        }
        else if (inTestCases && sequenceDepth > 1 &&
            eventInfo.Source.Value is null)
        {
            emitter.Emit(new Scalar(
                AnchorName.Empty,
                TagName.Empty,
                "null",
                ScalarStyle.Plain,
                isPlainImplicit: true,
                isQuotedImplicit: false));
            return;
        }
        else if (inTestCases && sequenceDepth > 1 &&
            eventInfo.Source.Value is string)
        {
            eventInfo = new ScalarEventInfo(eventInfo.Source)
            {
                Style = ScalarStyle.DoubleQuoted
            };
        }
        StripStepEntryTag(eventInfo);
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(SequenceStartEventInfo eventInfo, IEmitter emitter)
    {
        if (inTestCases)
        {
            sequenceDepth++;
            eventInfo = new SequenceStartEventInfo(eventInfo.Source)
            {
                Style = sequenceDepth > 1 ? SequenceStyle.Flow : SequenceStyle.Block
            };
        }
        StripStepEntryTag(eventInfo);
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(MappingStartEventInfo eventInfo, IEmitter emitter)
    {
        StripStepEntryTag(eventInfo);
        base.Emit(eventInfo, emitter);
    }

    private static void StripStepEntryTag(ObjectEventInfo eventInfo)
    {
        if (eventInfo.Source.StaticType == typeof(Models.IStepEntry))
        {
            eventInfo.Tag = TagName.Empty;
        }
    }

    public override void Emit(SequenceEndEventInfo eventInfo, IEmitter emitter)
    {
        if (inTestCases)
        {
            sequenceDepth--;
            if (sequenceDepth == 0)
            {
                inTestCases = false;
            }
        }
        base.Emit(eventInfo, emitter);
    }
}
