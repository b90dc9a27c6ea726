// Written from its caller (ChainConsolidator; no file of the first commit holds it): drops from each flattened CTE the
// projected columns whose output name neither a later CTE, the final statement nor the CTE's own select (its clauses or
// another column) names. A CTE stays whole when a reader may use a star, when it is DISTINCT or lists its columns, or
// when pruning would leave no column; a column whose output name is unknown is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

public sealed class UnreadCteProjectionPruner(ILogger logger)
{
    public void PruneUnreadProjections(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> flattenedCtes,
        ISqlStatement finalStatement,
        string modelName)
    {
        if (finalStatement is not ICompound final)
        {
            return;
        }

        // Last to first, so a pruned reader no longer keeps alive the columns only it named.
        for (var i = flattenedCtes.Count - 1; i >= 0; i--)
        {
            var (cte, context) = flattenedCtes[i];
            if (cte.Query is not SqlSelect select || select.SelectBody.StartOptions.Count > 0 || cte.WithColumnNameList.HasValue)
            {
                continue;
            }

            var readerWords = flattenedCtes.Skip(i + 1).SelectMany(entry => Words(entry.Cte.Query))
                .Concat(Words(final)).ToList();
            if (readerWords.Contains("*"))
            {
                continue;
            }

            var readNames = new HashSet<string>(readerWords, StringComparer.OrdinalIgnoreCase);
            var selectWords = Words(select).ToList();
            var columns = select.SelectBody.Columns;
            var kept = columns.Where(column => OutputName(column) is not { Length: > 0 } name
                || readNames.Contains(name)
                || selectWords.Count(word => NamesEqual(word, name)) > Words(column).Count(word => NamesEqual(word, name))).ToList();
            if (kept.Count == columns.Count || kept.Count == 0)
            {
                continue;
            }

            var pruned = select.Copy(selectBody: select.SelectBody.Copy(columns: Sequence.Create<SqlExpr, SqlComma>(kept)));
            flattenedCtes[i] = (cte.Copy(query: pruned), context);
            logger.LogDebug("Pruned {Count} unread column(s) of CTE {Cte} in model {Model}", columns.Count - kept.Count, context.CteName, modelName);
        }
    }

    // Identifier texts without their double quotes.
    private static IEnumerable<string> Words(object node) =>
        node is ICompound compound ? compound.DescendentAtoms().Select(atom => atom.Text?.Trim('"') ?? string.Empty) : [];

    private static bool NamesEqual(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    // As PassthroughCteMerger names a column: its AS alias, else its simple or qualified source name.
    private static string OutputName(SqlExpr column) => (column switch
    {
        ISqlColumnAlias aliased => aliased.GetAliasName(),
        ISqlSingleNameExpr name => name.GetName(NameFormat.Destination),
        SqlMemberAccessExpr member => member.Member.Name.Text,
        ISqlQualifiedName qualified => qualified.GetRightPart().GetName(NameFormat.Destination),
        _ => string.Empty,
    })?.Trim('"');
}
