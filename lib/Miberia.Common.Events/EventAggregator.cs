// Miberia.Common.Events is not in the first commit. Its callers show its shape: events are delegate
// types marked [EventDefinition(typeof(Sender))] (015 EventDefinition.cs); a process finds the
// EventAggregator in its MEF container or exports a new one there (EventAggregator.Export / RemoveFrom),
// creates the IEventListener exports, whose [Import] EventAggregator setters Subscribe<TEvent>(handler,
// sender type, contracts) (008, 098, 125), and keeps an EventPublisher<TEvent> per event whose Handler
// invokes every matching subscriber (015 EFTask, EFProcess).
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace Miberia.Common.Events;

/// <summary>Marks a delegate type as an event raised by objects of <see cref="SenderType"/>.</summary>
[AttributeUsage(AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
public sealed class EventDefinitionAttribute : Attribute
{
    public EventDefinitionAttribute(Type senderType)
    {
        SenderType = senderType;
    }

    public Type SenderType { get; }
}

/// <summary>
/// A MEF export that listens to events: created by the process before it publishes, it subscribes
/// through an imported <see cref="EventAggregator"/>.
/// </summary>
public interface IEventListener
{
}

/// <summary>The publishing side of one event for one publisher type and contract.</summary>
public sealed class EventPublisher<T> where T : Delegate
{
    private readonly EventAggregator aggregator;

    internal EventPublisher(EventAggregator aggregator, Type publisherType, string contract)
    {
        this.aggregator = aggregator;
        PublisherType = publisherType;
        Contract = contract;
    }

    public Type PublisherType { get; }

    public string Contract { get; }

    /// <summary>All the subscribers that match, as one delegate (null: none).</summary>
    public T Handler => aggregator.GetHandler<T>(PublisherType, Contract);
}

/// <summary>Connects event publishers and subscribers.</summary>
public class EventAggregator
{
    private readonly object gate = new();
    private Subscription[] subscriptions = [];
    private ComposablePart exportedPart;

    private sealed class Subscription
    {
        public Type EventType;
        public Delegate Handler;
        public Type SenderType;
        public string[] Contracts;
    }

    /// <summary>Whether anything subscribed.</summary>
    public bool HasListeners => Volatile.Read(ref subscriptions).Length != 0;

    /// <summary>
    /// Calls <paramref name="handler"/> for the events <typeparamref name="T"/> published by
    /// <paramref name="senderType"/> or its subclasses (any publisher when null) under one of
    /// <paramref name="contracts"/> (only events published under no contract when none are given).
    /// </summary>
    public void Subscribe<T>(T handler, Type senderType = null, params string[] contracts) where T : Delegate
    {
        ArgumentNullException.ThrowIfNull(handler);
        var s = new Subscription
        {
            EventType = typeof(T),
            Handler = handler,
            SenderType = senderType,
            Contracts = contracts is { Length: > 0 } ? contracts : null,
        };
        lock (gate)
            subscriptions = [.. subscriptions, s];
    }

    /// <summary>Removes the subscriptions of <paramref name="handler"/> to <typeparamref name="T"/>.</summary>
    public void Unsubscribe<T>(T handler) where T : Delegate
    {
        lock (gate)
            subscriptions = subscriptions.Where(s => !(s.EventType == typeof(T) && Equals(s.Handler, handler))).ToArray();
    }

    /// <summary>The publisher of <typeparamref name="T"/> for <paramref name="publisherType"/> and <paramref name="contract"/>.</summary>
    public EventPublisher<T> Publish<T>(Type publisherType, string contract = null) where T : Delegate
        => new EventPublisher<T>(this, publisherType, contract);

    /// <summary>Sets <paramref name="publisher"/>, when not set yet, to the publisher of <typeparamref name="T"/>.</summary>
    public void Publish<T>(ref EventPublisher<T> publisher, Type publisherType, string contract = null) where T : Delegate
    {
        if (publisher == null)
            Interlocked.CompareExchange(ref publisher, Publish<T>(publisherType, contract), null);
    }

    internal T GetHandler<T>(Type publisherType, string contract) where T : Delegate
    {
        Delegate result = null;
        foreach (var s in Volatile.Read(ref subscriptions))
        {
            if (s.EventType != typeof(T))
                continue;
            if (s.SenderType != null && (publisherType == null || !s.SenderType.IsAssignableFrom(publisherType)))
                continue;
            if (s.Contracts == null ? contract != null : contract == null || Array.IndexOf(s.Contracts, contract) < 0)
                continue;
            result = Delegate.Combine(result, s.Handler);
        }
        return (T)result;
    }

    /// <summary>A new aggregator, exported into <paramref name="container"/> so that listeners can import it.</summary>
    public static EventAggregator Export(CompositionContainer container)
    {
        ArgumentNullException.ThrowIfNull(container);
        var aggregator = new EventAggregator();
        var batch = new CompositionBatch();
        aggregator.exportedPart = batch.AddExportedValue(aggregator);
        container.Compose(batch);
        return aggregator;
    }

    /// <summary>Takes the aggregator exported by <see cref="Export"/> out of <paramref name="container"/>.</summary>
    public void RemoveFrom(CompositionContainer container)
    {
        ArgumentNullException.ThrowIfNull(container);
        var part = Interlocked.Exchange(ref exportedPart, null);
        if (part == null)
            return;
        var batch = new CompositionBatch();
        batch.RemovePart(part);
        container.Compose(batch);
    }
}
