using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

internal static class AlterAddExpansion
{
    // Classifies one SfAlterTableStatement into its ordered one-per-column
    // target signatures: the exact signature of the table followed by the
    // exact signature of one top-level SqlColumnDefinition of each
    // SqlAddColumnTableElement. Returns null when the statement is not an
    // ALTER TABLE, has no table name, adds nothing, has an added group that is
    // not a single column definition carrying a data type, or when two targets
    // would share one signature.
    internal static IReadOnlyList<string>? Parts(ICompound node)
    {
        if (node is not SfAlterTableStatement alterTable)
        {
            return null;
        }

        SqlReferencedName? target = alterTable.Children(false)
            .OfType<SqlReferencedName>()
            .FirstOrDefault();
        if (target == null)
        {
            return null;
        }

        var adds = new List<List<string>>();
        List<string>? open = null;
        var simple = true;

        SpecDef<SearchState> spec =
            RSpec<ReplaceState>.New<SqlAddColumnTableElement, SearchState>(
                (_, _) => { },
                (_, _) => open = new List<string>(),
                (_, _) =>
                {
                    // The exit callback closes the group opened on entry; a column definition seen
                    // outside any group leaves open null and marks the statement not simple.
                    adds.Add(open!);
                    open = null;
                })
            + RSpec<ReplaceState>.New<SqlColumnDefinition, SearchState>((column, state) =>
            {
                // A counted addition must be exactly one top-level column
                // definition carrying a data type.
                if (open == null || !column.Children(false).Any(child => child is ISqlDataType))
                {
                    simple = false;
                }
                else
                {
                    open.Add(CanonicalSignature.ComputeExact(column));
                }

                // Children of a column definition are not searched, so nested column definitions
                // are never counted as extra additions.
                state.Visitor.SkipChildren(false);
            });
        _ = new Searcher<SearchState>
        {
            Spec = spec,
        }.Execute(alterTable, Traversal.Default, new SearchState());

        // A mixed statement yields nothing at all; partial expansion would drop the rejected
        // groups silently.
        if (!simple || adds.Count == 0 || adds.Any(add => add.Count != 1))
        {
            return null;
        }

        var tableSignature = CanonicalSignature.ComputeExact(target);
        // Each target is the table signature directly followed by the column signature, so the
        // order matches the order of the added groups.
        var parts = adds
            .Select(add => tableSignature + add[0])
            .ToList();
        // Duplicate targets would make per-column claims ambiguous, so the whole statement is
        // rejected rather than deduplicated; comparison is ordinal on the concatenated signatures.
        if (parts.Distinct(StringComparer.Ordinal).Count() != parts.Count)
        {
            return null;
        }

        return parts;
    }
}
