using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Converts console termination signals into cooperative cancellation while a job is running.
/// By default .NET terminates immediately on SIGINT/SIGTERM. This scope keeps the process
/// alive until the job observes cancellation.
/// </summary>
public sealed class ShutdownSignalScope : IDisposable
{
    private readonly CancellationTokenSource cancellation;
    private int signalsReceived;
    private readonly List<PosixSignalRegistration> registrations = new();

    private ShutdownSignalScope(CancellationToken linkedToken)
    {
        cancellation = CancellationTokenSource.CreateLinkedTokenSource(linkedToken);
    }

    public CancellationToken Token => cancellation.Token;

    public PosixSignal? ReceivedSignal { get; private set; }

    public static ShutdownSignalScope Listen(CancellationToken linkedToken)
    {
        var scope = new ShutdownSignalScope(linkedToken);

        foreach (var signal in HandledSignals(OperatingSystem.IsWindows()))
        {
            scope.registrations.Add(PosixSignalRegistration.Create(signal, scope.Handle));
        }

        return scope;
    }

    internal static ShutdownSignalScope CreateForTest(CancellationToken linkedToken = default)
    {
        return new ShutdownSignalScope(linkedToken);
    }

    internal void Handle(PosixSignalContext context)
    {
        // Only the first signal cancels. Later ones return without setting Cancel, so the default
        // termination goes ahead and a second Ctrl+C still kills a stuck job.
        if (Interlocked.Increment(ref signalsReceived) > 1)
        {
            return;
        }

        // Setting Cancel suppresses the runtime's default termination, so cancellation becomes
        // cooperative.
        context.Cancel = true;
        ReceivedSignal = context.Signal;

        // The scope may already be disposed; shutdown is then already in progress.
        try
        {
            cancellation.Cancel();
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public void Dispose()
    {
        // Registrations are released before the token source, so a late signal is less likely to
        // reach a disposed source. Handle also catches that case.
        foreach (var registration in registrations)
        {
            registration.Dispose();
        }

        registrations.Clear();
        cancellation.Dispose();
    }

    internal static IEnumerable<PosixSignal> HandledSignals(bool windows)
    {
        yield return PosixSignal.SIGINT;
        yield return PosixSignal.SIGTERM;

        // SIGQUIT is registered only on Windows.
        if (windows)
        {
            yield return PosixSignal.SIGQUIT;
        }
    }
}
