/*
 * Rewrites a COLLATE clause as a quoted Snowflake collation specifier, with TSqlCollationMapper
 * doing the mapping. Inside ALTER COLUMN, the clause is commented out with an EWI. A name the
 * mapper rejects is also commented out, with one EWI for database_default and another for any
 * other unknown name. Otherwise, a new COLLATE is emitted. For compared clauses, the
 * trailing-space specifier may replace the mapped one, and further EWIs report case-insensitive
 * column collations and unmapped leftover segments.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCollateReplacer()
        :TSqlSingleReplaceAstDelegate<
            SqlCollate, SqlCollate,
            TSqlToSnowContext>
{
    protected override bool ReplaceNode(SqlCollate node, TSqlToSnowContext ctx, out SqlCollate result)
    {
        var tsqlName = node.CollationName.GetName(NameFormat.Original);

        // Computed from the original name, so Latin1_General_CI_AS on a column definition matches,
        // while the same name in an expression does not.
        var isCiColumnCollation = ctx.Parent is SqlColumnDefinition
            && tsqlName.Contains("_CI", StringComparison.OrdinalIgnoreCase);

        // A collation in ALTER COLUMN is not supported, so it is commented out
        if (ctx.Parent is SqlAlterColumnAction)
        {
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.AlterColumnCollationNotSupported, args: tsqlName);
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            return true;
        }

        // Try to map the TSQL collation to a Snowflake equivalent
        if (!TSqlCollationMapper.TryMap(tsqlName, out var mapped, out var leftoverValues))
        {
            result = node;
            if (TSqlCollationMapper.IsDatabaseDefault(tsqlName))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CollationReferenceDbDefaultIgnored);
            }
            else
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnhandledCollationValue, args: tsqlName);
            }
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
            return true;
        }

        // When TSqlTrailingSpaceCollation finds a compared clause and yields a specifier, that
        // specifier replaces the mapped value.
        if (TSqlTrailingSpaceCollation.IsComparedCollateClause(ctx)
            && TSqlTrailingSpaceCollation.TryGetSpecifier(tsqlName, out var normalizedSpecifier))
        {
            mapped = normalizedSpecifier;
        }

        // For example, Latin1_General_CI_AS becomes EN plus -CI and -AS, since segment case is
        // kept, and is emitted as COLLATE 'EN-CI-AS'.
        result = SqlEmit.Instance.Collate(Sql.SimpleName($"'{mapped}'"));

        if (isCiColumnCollation)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SchemaWithCiCollationIgnored, CommentPos.Right);
        }

        // No leftover segments means every part of the name was mapped.
        if (leftoverValues.Count == 0)
        {
            return true;
        }

        // For example, Latin1_General_100_CI_AS leaves the segment 100 behind, so the EWI reads
        // VALUE 100 while the specifier is still EN-CI-AS.
        EwiProcessor.AddEwiDecoration(
            result, ctx,
            IssueName.UnknownCollationSpecifier,
            CommentPos.Right,
            TSqlCollationMapper.FormatLeftoverMessage(leftoverValues));

        return true;
    }
}
