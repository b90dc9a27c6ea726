using System.Collections.Generic;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Sequence;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Adds boundary comments around task-emitted SQL statements so the generated <c>main.sql</c>
/// groups statements by their originating ETL task:
/// <para><c>-- Start '&lt;fullName&gt;'</c> placed above the first statement of each task body.</para>
/// <para><c>-- Start block '&lt;fullName&gt;'</c> above the first statement of a container body.</para>
/// <para><c>-- End block '&lt;fullName&gt;'</c> below the last statement of a container's aggregated slice.</para>
/// The explicit <c>block</c> markers make it possible to read where a container ends
/// in otherwise interleaved output.
/// </summary>
public static class TaskBoundaryCommentHelper
{
    /// <summary>
    /// Inserts a <c>-- Start '&lt;taskFullName&gt;'</c> comment above the first emitted statement.
    /// Returns the list unchanged when there are no statements.
    /// </summary>
    public static IReadOnlyCollection<ISqlStatement> AddTaskStartComment(
        IReadOnlyCollection<ISqlStatement> statements,
        string? taskFullName)
    {
        if (statements.Count == 0)
        {
            // The same instance is returned, so an empty input yields no marker at all.
            return statements;
        }

        var statementsList = new List<ISqlStatement>(statements);
        // Inserting at index 0 puts the marker above any comments the first statement already has.
        statementsList[0] = statementsList[0].ApplyToComments(above: c =>
            c.Insert(0, SqlEmit.Instance.LineComment($"-- Start '{taskFullName}'")));
        // The caller's collection is copied and left unmodified.
        return statementsList.AsReadOnly();
    }

    /// <summary>
    /// Inserts a <c>-- Start block '&lt;taskFullName&gt;'</c> comment above the first statement of
    /// the container's slice and a matching <c>-- End block '&lt;taskFullName&gt;'</c> below its
    /// last.
    /// </summary>
    public static IReadOnlyCollection<ISqlStatement> AddContainerBoundaryComments(
        IReadOnlyCollection<ISqlStatement> statements,
        string? taskFullName)
    {
        if (statements.Count == 0)
        {
            return statements;
        }

        var statementsList = new List<ISqlStatement>(statements);
        AddContainerBoundaryComments(statementsList, taskFullName, startIndex: 0);
        return statementsList.AsReadOnly();
    }

    /// <summary>
    /// In-place variant that comments the statements at <paramref name="startIndex"/> and the
    /// last index of the list.
    /// </summary>
    public static void AddContainerBoundaryComments(
        IList<ISqlStatement> statements,
        string? taskFullName,
        int startIndex)
    {
        // A start index at or past the end adds nothing, so an empty slice produces no unmatched
        // End marker.
        if (statements.Count <= startIndex)
        {
            return;
        }

        var lastIndex = statements.Count - 1;
        // The End marker always goes on the last element of the whole list, so the slice is taken
        // to run from startIndex to the end.
        statements[lastIndex] = statements[lastIndex].ApplyToComments(below: c =>
            c.Add(SqlEmit.Instance.LineComment($"-- End block '{taskFullName}'")));
        // When startIndex equals the last index, one statement receives both markers.
        statements[startIndex] = statements[startIndex].ApplyToComments(above: c =>
            c.Insert(0, SqlEmit.Instance.LineComment($"-- Start block '{taskFullName}'")));
    }
}
