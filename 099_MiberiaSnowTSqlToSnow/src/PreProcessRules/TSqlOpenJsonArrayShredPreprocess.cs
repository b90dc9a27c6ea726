using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Nominates OPENJSON lateral-array shred shapes.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlOpenJsonArrayShredPreprocess
    : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Each guard below returns without decorating. A shape is either claimed whole or left
    /// entirely to the general translation.
    /// </summary>
    protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        SqlFromClause? from = node.FromClause;
        if (from == null)
            return;

        // Only a single recognized CROSS APPLY over the array expression is claimed.
        List<SqlTableValuedFunctionCall> applies = from.Tables
            .Select(TSqlOpenJsonShred.TryRecognizeCrossApplyCall)
            .Where(a => a != null)
            .Cast<SqlTableValuedFunctionCall>()
            .ToList();
        if (applies.Count != 1 || applies[0] == null)
            return;
        var call = applies[0];

        // With a wildcard, the shredded columns are read without any qualified name to decorate,
        // so the shape cannot be fully claimed.
        if (TSqlSelectOwnScope.HasWildcardProjection(node))
            return;

        var alias = TSqlOpenJsonShred.GetCorrelationName(call);

        // Every qualified column read this scope makes from the shredded row.
        List<TSqlQualifiedNameExpr> qualifieds = TSqlSelectOwnScope.Compounds(node)
            .OfType<TSqlQualifiedNameExpr>()
            .Where(name => IsRewritableRead(name, alias))
            .ToList();
        // Finds the FROM element again by call identity, so that references inside the shred
        // itself count as covered.
        var shredElement = from.Tables.First(table => ReferenceEquals(
            TSqlOpenJsonShred.TryRecognizeCrossApplyCall(table), call));

        // For example, an unqualified shredded column in WHERE, or a nested scope using the alias,
        // would still point at the original rowset after the call is lowered.
        if (HasUnclaimedReference(node, shredElement, alias, qualifieds))
            return;

        // Claim the shape only once every reference to it is accounted for.
        TSqlOpenJsonShredDecorations.SetLoweredOpenJsonShred(call, ctx.ItemInstance);
        foreach (var qualified in qualifieds)
        {
            TSqlOpenJsonShredDecorations.SetOpenJsonShredColumn(
                qualified,
                ctx.ItemInstance,
                TSqlOpenJsonShred.Normalize(qualified.Right.GetName(NameFormat.Default)),
                projectsName: TSqlSelectOwnScope.ProjectsItsOwnName(node, qualified));
        }
    }

    private static bool IsRewritableRead(TSqlQualifiedNameExpr name, string alias)
        => name.Left is TSqlSingleNameExpr prefix
           && TSqlOpenJsonShred.Normalize(prefix.GetName(NameFormat.Default))
               .Equals(alias, StringComparison.OrdinalIgnoreCase)
           && TSqlOpenJsonShred.IsRewritableColumn(name.Right.GetName(NameFormat.Default));

    /// <summary>
    /// Finds a name in the select body, outside the claimed reads and the shred element,
    /// that refers to the shredded row.
    /// </summary>
    private static bool HasUnclaimedReference(
        TSqlSelectBody node,
        SqlFromElement shredElement,
        string alias,
        List<TSqlQualifiedNameExpr> readers)
    {
        // Descendants of the claimed reads and of the shred element are excluded, so their own
        // inner names do not count as stray references.
        HashSet<Compound> covered = readers
            .SelectMany(reader => reader.DescendentCompounds())
            .Concat(readers)
            .Concat(shredElement.DescendentCompounds())
            .ToHashSet();

        // This walks all descendants, including nested scopes, while the claimed reads come only
        // from this scope. A use in a subquery therefore blocks the claim.
        foreach (var name in node.DescendentCompounds().OfType<SqlExprName>())
        {
            if (covered.Contains(name))
                continue;

            if (NamesShreddedRowset(name, alias))
                return true;
        }

        return false;
    }

    /// <summary>
    /// A qualified name whose prefix is the alias, or a single name that is the alias
    /// or a shredded column, names the shredded row.
    /// </summary>
    private static bool NamesShreddedRowset(SqlExprName name, string alias)
    {
        if (name is TSqlQualifiedNameExpr qualified)
        {
            return qualified.Left is TSqlSingleNameExpr prefix
                   && TSqlOpenJsonShred.Normalize(prefix.GetName(NameFormat.Default))
                       .Equals(alias, StringComparison.OrdinalIgnoreCase);
        }

        if (name is not TSqlSingleNameExpr single)
            return false;

        string normalized = TSqlOpenJsonShred.Normalize(single.GetName(NameFormat.Default));
        // Bare names are matched conservatively: any recognized shredded column name counts, even
        // without the alias.
        return normalized.Equals(alias, StringComparison.OrdinalIgnoreCase)
               || TSqlOpenJsonShred.NamesShreddedColumn(normalized);
    }
}
