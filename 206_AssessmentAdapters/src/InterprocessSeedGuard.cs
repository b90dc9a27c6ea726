/*
 * Registers a first-chance exception hook that ends the process with exit code 75 when an
 * exception is raised while the current stack trace contains a fixed fragment. Install does
 * nothing if reflection finds a certain nonpublic instance property on a type in the id
 * generator's assembly. The first matching exception starts a background thread that reports the
 * message and exits. After that, the exitRequested flag makes every later call return at once, and
 * a per-thread flag stops the hook from re-entering itself.
 */
using System;
using System.Reflection;
using System.Threading;
using Zenletia.Common.AST;
using App.Resources;

namespace AssessmentAdapters;

/// <summary>
/// Ends the process with a retry exit code when the shared interprocess
/// id generator fails to obtain its seed.
/// </summary>
internal static class InterprocessSeedGuard
{
    internal const int ExitCode = 75;
    private const string GetNextSeedFrame = "InterprocessIdGeneratorFactory.GetNextSeed";
    private const string ContextTypeName = "Artinsoft.Common.AST.InterprocessIdGeneratorFactory+Context";
    private const string MutexUnavailableCode = "MutexUnavailable";

    /// <summary>
    /// Holds 0 until the first matching exception sets it to 1; it is read with Volatile.Read so
    /// every thread sees the change.
    /// </summary>
    private static int exitRequested;

    [ThreadStatic]
    private static bool reentrant;

    internal static void Install()
    {
        if (IsHookDisabled())
        {
            return;
        }

        AppDomain.CurrentDomain.FirstChanceException += (_, args) =>
        {
            if (reentrant || Volatile.Read(ref exitRequested) != 0)
            {
                return;
            }

            reentrant = true;
            try
            {
                if (!Environment.StackTrace.Contains(StringTable.gU(), StringComparison.Ordinal))
                {
                    return;
                }

                // Exchange returns the old value, so even when threads race only one of them sees
                // 0 and starts the exit thread.
                if (Interlocked.Exchange(ref exitRequested, 1) == 0)
                {
                    var message = args.Exception.Message;
                    new Thread(() => RequestExit(message))
                    {
                        IsBackground = true,
                        Name = StringTable.gu()
                    }.Start();
                }
            }
            finally
            {
                reentrant = false;
            }
        };
    }

    internal static bool IsHookDisabled()
        => typeof(IdGeneratorFactory).Assembly
            .GetType(StringTable.EJ())
            ?.GetProperty(StringTable.Ej(), BindingFlags.Instance | BindingFlags.NonPublic) != null;

    private static void RequestExit(string message)
    {
        // The 200 ms pause and the flushes give pending console output time to be written before
        // Environment.Exit ends the process.
        Thread.Sleep(200);
        Console.Out.Flush();
        Console.Error.WriteLine(
            $"{StringTable.EK()}{message}{StringTable.Ek()}{StringTable.EL()}{ExitCode}{StringTable.El()}");
        Console.Error.Flush();
        Environment.Exit(ExitCode);
    }
}
