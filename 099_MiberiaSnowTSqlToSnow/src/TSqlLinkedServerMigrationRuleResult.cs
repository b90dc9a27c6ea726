namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Immutable result returned by one linked-server migration rule.
/// Creator: a TSqlLinkedServerMigrationRuleBase derived rule; Consumer: TSqlLinkedServerMigrationPlanner.
/// </summary>
public sealed record TSqlLinkedServerMigrationRuleResult(bool IsTerminal, string Output)
{
    /// <summary>
    /// A rule-selected SQL result. Creator: focused rule classes; Consumer: TSqlLinkedServerMigrationPlanner.
    /// </summary>
    public static TSqlLinkedServerMigrationRuleResult Terminal(string output) =>
        new(true, output);

    /// <summary>
    /// Non-terminal result letting the planner continue with the next rule.
    /// </summary>
    public static TSqlLinkedServerMigrationRuleResult Continue { get; } =
        new(false, string.Empty);
}
