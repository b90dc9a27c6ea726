namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>
/// One task as Snowflake lists it (<c>SHOW TASKS</c>): where it lives, whether it runs, and the
/// tasks it waits for.
/// </summary>
/// <param name="Name">The task name as stored (unquoted).</param>
/// <param name="Database">The database that holds it.</param>
/// <param name="Schema">The schema that holds it.</param>
/// <param name="State">started or suspended.</param>
/// <param name="Predecessors">The fully qualified names of the tasks it runs after.</param>
public sealed record TaskNode(
    string Name,
    string Database,
    string Schema,
    string State,
    IReadOnlyList<string> Predecessors)
{
    /// <summary>A task with no predecessor is the root of its graph.</summary>
    public bool IsRoot => Predecessors.Count == 0;

    public bool IsStarted => string.Equals(State, "started", StringComparison.OrdinalIgnoreCase);
}
