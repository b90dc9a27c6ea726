/*
 * Switches a sequence to flow style only when it comes directly after a key named in
 * FlowSequenceKeys. Each scalar sets or clears a pending flag, the next sequence start consumes
 * it, and every other structural event clears it.
 */
using System;
using System.Collections.Generic;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.EventEmitters;

namespace Snowflake.SnowConvert.Testing.Seed.Utils;

/// <summary>
/// Renders the column lists of a <c>tests.yaml</c> ETL entry in flow style
/// (<c>index_columns: [customer_id, event_date]</c>) instead of block style.
/// </summary>
internal sealed class EtlColumnListEventEmitter : ChainedEventEmitter
{
    /// <summary>
    /// Keys whose sequence values are written in flow style.
    /// </summary>
    private static readonly HashSet<string> FlowSequenceKeys = new(
        [
            "index_columns",
            "target_index_columns",
            "list"
        ],
        StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// This flag is set right after a matching key scalar. It is cleared when a sequence consumes
    /// it, or by any non-matching scalar, mapping, sequence end or alias.
    /// </summary>
    private bool nextSequenceIsFlow;

    public EtlColumnListEventEmitter(IEventEmitter nextEmitter)
        : base(nextEmitter)
    {
    }

    public override void Emit(ScalarEventInfo eventInfo, IEmitter emitter)
    {
        // A value scalar clears the flag. For example, after "index_columns: 5" nothing is left
        // pending, so a later sequence keeps block style.
        nextSequenceIsFlow =
            eventInfo.Source.Value is string key &&
            FlowSequenceKeys.Contains(key);

        base.Emit(eventInfo, emitter);
    }

    public override void Emit(SequenceStartEventInfo eventInfo, IEmitter emitter)
    {
        if (nextSequenceIsFlow)
        {
            // The flag is reset before the event is rebuilt, so only this one sequence is
            // affected.
            nextSequenceIsFlow = false;
            eventInfo = new SequenceStartEventInfo(eventInfo.Source)
            {
                Style = SequenceStyle.Flow
            };
        }
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(MappingStartEventInfo eventInfo, IEmitter emitter)
    {
        // If a matching key holds a mapping instead of a list, sequences nested inside that
        // mapping must not inherit the flow style.
        nextSequenceIsFlow = false;
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(MappingEndEventInfo eventInfo, IEmitter emitter)
    {
        nextSequenceIsFlow = false;
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(SequenceEndEventInfo eventInfo, IEmitter emitter)
    {
        nextSequenceIsFlow = false;
        base.Emit(eventInfo, emitter);
    }

    public override void Emit(AliasEventInfo eventInfo, IEmitter emitter)
    {
        nextSequenceIsFlow = false;
        base.Emit(eventInfo, emitter);
    }
}
