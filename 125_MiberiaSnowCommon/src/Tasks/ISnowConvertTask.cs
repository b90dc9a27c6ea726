using Zenletia.Common.AST;
using Miberia.Common.Tasks;

namespace Miberia.Snow.Common.Tasks;

/// <summary>
/// One conversion step over an AST source; Kind tells which pipeline stage it belongs to.
/// </summary>
public interface ISnowConvertTask
{
    TaskKind Kind { get; }

    /// <summary>
    /// Returns success and hands back a fresh builder with the step's results.
    /// </summary>
    bool Execute(AstSource source, out AstSourceBuilder builder);

    /// <summary>
    /// Processing entry point when a builder carries prior results. This enables tasks to:
    ///   1. Accumulate results across conversion cells instead of overwriting
    ///   2. Reuse symbols collected in previous tasks (i.e. parsing)
    /// </summary>
    bool ExecuteWithBuilder(
        AstSource source,
        ref AstSourceBuilder builder,
        int lineOffset = 0,
        int columnOffset = 0,
        int cellId = 0
    );

    /// <summary>
    /// Sender defaults to null, so hooks must tolerate being called outside a workspace task.
    /// </summary>
    void BeforeExecute(WorkspaceTask sender = null);
    void AfterExecute(WorkspaceTask sender = null, AstSource source = null);
    /// <summary>
    /// Returns whether the exception was handled; false leaves it to the caller.
    /// </summary>
    bool HandleException(Exception exception);
}
