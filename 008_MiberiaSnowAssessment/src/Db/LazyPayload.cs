using System;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Holds either an eager payload or a weak reference plus a loader. After
/// <see cref="Materialize"/> the payload is held strongly and the loader is dropped;
/// before that, <see cref="Resolve"/> returns the weakly held payload or reloads it on demand
/// via the recorded loader.
/// </summary>
public sealed class LazyPayload<T> where T : class
{
    private readonly System.Threading.Lock gate = new();
    private System.Func<T>? loader;
    private System.WeakReference<T>? weak;
    private T? eager;

    public LazyPayload(T payload)
    {
        ArgumentNullException.ThrowIfNull(payload);
        eager = payload;
    }

    public LazyPayload(T initial, System.Func<T> loader)
    {
        ArgumentNullException.ThrowIfNull(loader);
        ArgumentNullException.ThrowIfNull(initial);
        // Only a weak reference to the initial payload is kept, so it may be collected and then
        // rebuilt through the loader.
        weak = new System.WeakReference<T>(initial);
        this.loader = loader;
    }

    public T Resolve()
    {
        // This read is outside the lock. Once eager is set it is never cleared, so a non-null read
        // can be returned directly.
        if (eager is not null)
        {
            return eager;
        }

        using (gate.EnterScope())
        {
            return ResolveLocked();
        }
    }

    public T Materialize()
    {
        if (eager is not null)
        {
            return eager;
        }

        using (gate.EnterScope())
        {
            // Check again under the lock: another thread may have materialized while this one was
            // waiting.
            if (eager is not null)
            {
                return eager;
            }

            eager = ResolveLocked();
            // After materializing, the loader and weak reference are dropped, so the payload stays
            // held strongly for the life of this object.
            loader = null;
            weak = null;
            return eager;
        }
    }

    private T ResolveLocked()
    {
        if (eager is not null)
        {
            return eager;
        }

        if (weak is not null && weak.TryGetTarget(out var cached))
        {
            return cached;
        }

        if (loader is not null)
        {
            // The loader runs while the lock is held, so concurrent resolvers wait for it instead
            // of each reloading. The reloaded object is again held only weakly.
            var reloaded = loader();
            weak = new System.WeakReference<T>(reloaded);
            return reloaded;
        }

        // This is reached only if no eager payload, live weak target or loader remains.
        throw new InvalidOperationException(
            "LazyPayload has no payload, no weak reference, and no loader.");
    }
}
