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
/// Nominates declared-schema OPENJSON shred shapes.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlOpenJsonWithSchemaShredPreprocess
    : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// This has the same claim-all-or-nothing structure as the lateral-array step, but column reads
    /// must match the columns declared in the WITH schema.
    /// </summary>
    protected override void Visit(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        SqlFromClause? from = node.FromClause;
        if (from == null)
            return;

        // Only a single recognized CROSS APPLY over the array expression is claimed.
        List<SqlTableValuedFunctionCall> applies = from.Tables
            .Select(TSqlOpenJsonWithSchemaShred.TryRecognizeCrossApplyCall)
            .Where(a => a != null)
            .Cast<SqlTableValuedFunctionCall>()
            .ToList();
        if (applies.Count != 1 || applies[0] == null)
            return;
        var call = applies[0];

        if (TSqlSelectOwnScope.HasWildcardProjection(node))
            return;

        // Without a readable declared schema there is no name, path or type to hand to the
        // rewrite, so nothing is claimed.
        if (!TSqlOpenJsonWithSchemaShred.TryGetDeclaredColumns(
                call, out List<TSqlOpenJsonDeclaredColumn>? declaredColumns))
        {
            return;
        }

        // ToDictionary throws when two declared names differ only by case. Lookups ignore case, so
        // a.ID and a.id find the same column.
        var declared = declaredColumns.ToDictionary(
            column => column.Name, StringComparer.OrdinalIgnoreCase);

        var alias = TSqlOpenJsonShred.GetCorrelationName(call);

        // Every qualified declared-column read this scope makes from the shredded row.
        List<TSqlQualifiedNameExpr> qualifieds = TSqlSelectOwnScope.Compounds(node)
            .OfType<TSqlQualifiedNameExpr>()
            .Where(name => IsDeclaredRead(name, alias, declared))
            .ToList();
        var shredElement = from.Tables.First(table => ReferenceEquals(
            TSqlOpenJsonWithSchemaShred.TryRecognizeCrossApplyCall(table), call));

        // The claim is dropped if the alias, or a bare declared column name, appears anywhere
        // outside the claimed reads. This includes nested scopes.
        if (HasUnclaimedReference(node, shredElement, alias, declared, qualifieds))
            return;

        // Claim the shape only once every reference to it is accounted for.
        TSqlOpenJsonWithSchemaShredDecorations.SetLoweredOpenJsonWithSchemaShred(call, ctx.ItemInstance);
        foreach (var qualified in qualifieds)
        {
            // This lookup cannot miss: IsDeclaredRead admitted only names whose normalized right
            // side is a declared key.
            TSqlOpenJsonDeclaredColumn column = declared[
                TSqlOpenJsonShred.Normalize(qualified.Right.GetName(NameFormat.Default))];
            TSqlOpenJsonWithSchemaShredDecorations.SetOpenJsonWithSchemaColumn(
                qualified,
                ctx.ItemInstance,
                column.Name,
                column.Path,
                column.DeclaredType,
                projectsName: TSqlSelectOwnScope.ProjectsItsOwnName(node, qualified));
        }
    }

    private static bool IsDeclaredRead(
        TSqlQualifiedNameExpr name,
        string alias,
        Dictionary<string, TSqlOpenJsonDeclaredColumn> declared)
        => name.Left is TSqlSingleNameExpr prefix
           && TSqlOpenJsonShred.Normalize(prefix.GetName(NameFormat.Default))
               .Equals(alias, StringComparison.OrdinalIgnoreCase)
           && declared.ContainsKey(TSqlOpenJsonShred.Normalize(name.Right.GetName(NameFormat.Default)));

    /// <summary>
    /// Finds a name in the select body, outside the claimed reads and the shred element,
    /// that refers to the shredded row.
    /// </summary>
    private static bool HasUnclaimedReference(
        TSqlSelectBody node,
        SqlFromElement shredElement,
        string alias,
        Dictionary<string, TSqlOpenJsonDeclaredColumn> declared,
        List<TSqlQualifiedNameExpr> readers)
    {
        HashSet<Compound> covered = readers
            .SelectMany(reader => reader.DescendentCompounds())
            .Concat(readers)
            .Concat(shredElement.DescendentCompounds())
            .ToHashSet();

        // The right side of a qualified name is judged with its qualifier, not as a bare name.
        HashSet<Compound> qualifiedRights = node.DescendentCompounds().OfType<TSqlQualifiedNameExpr>()
            .Select(q => q.Right)
            .ToHashSet<Compound>(ReferenceEqualityComparer.Instance);

        foreach (var name in node.DescendentCompounds().OfType<SqlExprName>())
        {
            if (covered.Contains(name) || qualifiedRights.Contains(name))
                continue;

            if (NamesShreddedRowset(name, alias, declared))
                return true;
        }

        return false;
    }

    /// <summary>
    /// A qualified name whose prefix is the alias, or a single name that is the alias
    /// or a declared column, names the shredded row.
    /// </summary>
    private static bool NamesShreddedRowset(
        SqlExprName name,
        string alias,
        Dictionary<string, TSqlOpenJsonDeclaredColumn> declared)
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
        // A bare name that matches any declared column counts as a reference, even when another
        // source in FROM might own that name.
        return normalized.Equals(alias, StringComparison.OrdinalIgnoreCase)
               || declared.ContainsKey(normalized);
    }
}
