using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// abstraction that captures the logic required to translate an orchestrator-task to snowflake sql
/// i.e.: a translator of an email task would contain the logic to convert an email task to snowflake sql counterpart
/// </summary>
public interface IOrchestratorTaskTranslator
{
    /// <summary>
    /// Key the registry uses to select this translator for a task.
    /// </summary>
    public string OrchestratorTaskType { get; }
    /// <summary>
    /// Returns a single scripting statement for each task it is given.
    /// </summary>
    public ISqlStatement Translate(IOrchestratorTask task, IOrchestratorTaskTranslationContext context);
}
