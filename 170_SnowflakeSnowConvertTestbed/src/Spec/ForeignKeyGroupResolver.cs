using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Resolves composite (object-level) foreign keys into the multi-column
/// <see cref="ForeignKeyGroupState"/> shape that mirrors the source constraint verbatim. Invalid
/// groups are dropped with a warning; a name-less group falls back to its child column list or an
/// <c>&lt;unnamed&gt;</c> placeholder in diagnostics only. Constraint names are copied from the
/// source as they are.
/// </summary>
internal sealed class ForeignKeyGroupResolver
{
    internal IReadOnlyList<ForeignKeyGroupState> Resolve(
        IReadOnlyList<ArtifactForeignKey>? foreignKeys, IList<string> warnings)
    {
        if (foreignKeys is null || foreignKeys.Count == 0)
        {
            // With no input there are no warnings and nothing is returned.
            return Array.Empty<ForeignKeyGroupState>();
        }

        var groups = new List<ForeignKeyGroupState>(foreignKeys.Count);
        foreach (var foreignKey in foreignKeys)
        {
            var children = foreignKey.ChildColumns;
            // The label is used only in warnings: the constraint name, else the child columns
            // joined by "+" (child columns a and b give "a+b"), else "<unnamed>" when there are no
            // child columns.
            var label = !string.IsNullOrEmpty(foreignKey.ConstraintName) ? foreignKey.ConstraintName!
                        : (children is not null && children.Count > 0
                            ? string.Join("+", children)
                            : "<unnamed>");
            // The label is built before this check so that a group with no child columns can still
            // be named in its warning.
            if (children is null || children.Count == 0)
            {
                warnings.Add($"Foreign key '{label}' has no child columns; dropped."); continue;
            }
            if (string.IsNullOrWhiteSpace(foreignKey.ParentTable))
            {
                warnings.Add($"Foreign key '{label}' has no parent table; dropped."); continue;
            }
            var parents = foreignKey.ParentColumns;
            // Child and parent columns pair up by position, so the counts must match; two child
            // columns against one parent column give "(2 child vs 1 parent)" and the group is
            // dropped.
            if (parents is null || parents.Count == 0 || parents.Count != children.Count)
            {
                warnings.Add($"Foreign key '{label}' has mismatched child/parent column counts " +
                             $"({children.Count} child vs {parents?.Count ?? 0} parent); dropped.");
                continue;
            }
            // The lists and the constraint name are taken as they stand, so a null constraint name
            // stays null in the state.
            groups.Add(new ForeignKeyGroupState
            {
                ChildColumns = children,
                ParentTable = foreignKey.ParentTable,
                ParentColumns = parents,
                ConstraintName = foreignKey.ConstraintName
            });
        }
        return groups;
    }
}
