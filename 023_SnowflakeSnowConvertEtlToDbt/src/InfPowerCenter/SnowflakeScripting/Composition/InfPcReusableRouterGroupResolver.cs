using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Shared lookups over a router's output groups and their columns.
/// </summary>
public static class InfPcReusableRouterGroupResolver
{
    /// <summary>
    /// Finds the output group - or the default group - that writes the named router output port.
    /// </summary>
    internal static Group? FindGroupByOutputPort(InfPcRouterTransformation router, string outputPort)
    {
        // Port names are compared case-insensitively; the first group holding a matching column
        // wins.
        return FindRouterGroup(router, group => group.Columns
            .Any(c => string.Equals(c.Name, outputPort, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Finds the output group - or the default group - by its name.
    /// </summary>
    internal static Group? FindRouterGroup(InfPcRouterTransformation router, string groupName)
    {
        return FindRouterGroup(
            router,
            group => string.Equals(group.Name, groupName, StringComparison.OrdinalIgnoreCase));
    }

    private static Group? FindRouterGroup(InfPcRouterTransformation router, Func<Group, bool> predicate)
    {
        // Regular groups are searched before the default group, so a name or port shared by both
        // resolves to the regular group.
        Group? group = router.Groups.FirstOrDefault(predicate);
        if (group is not null)
        {
            return group;
        }

        if (router.DefaultGroup is not null && predicate(router.DefaultGroup))
        {
            return router.DefaultGroup;
        }

        return null;
    }

    /// <summary>
    /// Resolves the input-port name for a router output port: the matching group column's
    /// <see cref="RefFieldOf"/>, or the output port name itself when the group has no such column.
    /// </summary>
    internal static string ResolveRouterInputPort(Group? group, string routerOutputPort)
    {
        // A null group or no matching column falls back to the output port name itself.
        Column? column = group?.Columns.FirstOrDefault(column =>
            string.Equals(column.Name, routerOutputPort, StringComparison.OrdinalIgnoreCase));
        return column is null ? routerOutputPort : RefFieldOf(column);
    }

    /// <summary>
    /// The name a column is referenced by: its <see cref="Column.TableColumnReference"/> when set,
    /// otherwise its <see cref="Column.Name"/>.
    /// </summary>
    internal static string RefFieldOf(Column column) =>
        string.IsNullOrEmpty(column.TableColumnReference) ? column.Name : column.TableColumnReference;
}
