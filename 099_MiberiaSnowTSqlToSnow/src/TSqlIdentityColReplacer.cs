using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces the IDENTITYCOL pseudo-column with the identity column of the table it
/// refers to, when that column can be resolved.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIdentityColReplacer :
    TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExprName, TSqlToSnowContext>
{
    private const string IdentityColName = "IDENTITYCOL";

    private static readonly IdentifierNameComparer TransactNames = IdentifierNameComparerFactory.Create("Transact", null);

    private readonly TSqlToSnowNameTransformer nameTransformer;

    [ImportingConstructor]
    public TSqlIdentityColReplacer(TSqlToSnowNameTransformer nameTransformer) => this.nameTransformer = nameTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext context)
    {
        // Inside a qualified name only the last part names the column.
        if (context.Parent is TSqlQualifiedNameExpr { Right: var right } && !ReferenceEquals(right, node))
        {
            return false;
        }

        return string.Equals(node.Name.Text, IdentityColName, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExprName NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        var resolution = TryResolve(node, ctx);
        if (resolution is null)
        {
            // No identity column could be resolved; the renamed identifier is
            // kept and flagged.
            var renamed = nameTransformer.Transform(node);
            EwiProcessor.AddEwiDecoration(renamed, ctx, IssueName.IdentityColUnsupported, args: IdentityColName);
            return renamed;
        }

        var column = nameTransformer.Transform(
            TSql.SingleNameExpr(TSql.Ident(resolution.Column)));

        if (resolution.Qualifier is null)
        {
            return SqlNameProvider.CarryLeafTrivia(node, column);
        }

        // The qualifier is rebuilt as a single name from its transformed text.
        var qualifier = Sql.SingleNameExpr(nameTransformer.TransformNameString(resolution.Qualifier));
        return SqlNameProvider.CarryLeafTrivia(node, Sql.QualifiedNameExpr(qualifier, column));
    }

    private static Resolution? TryResolve(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        // A non-null qualifier makes the lookup search every enclosing query for the named source,
        // from the innermost outward.
        var qualifier = (ctx.Parent as TSqlQualifiedNameExpr)?.Left;

        var queries = new List<SqlSelectBody>();
        foreach (var ancestor in ctx.GetParents())
        {
            if (ancestor is SqlSelectBody query)
            {
                queries.Add(query);
            }
        }

        // Outside any SELECT body there are no sources to resolve against.
        if (!queries.Any())
        {
            return null;
        }

        if (qualifier is null)
        {
            // An unqualified name is resolved only against the innermost query.
            var resolution = ResolveUnqualified(queries[0], ctx);
            if (resolution is not null && IsMergeTargetCteBody(queries[0], ctx))
            {
                resolution = resolution with { Qualifier = ctx.MergeTargetQualifyAlias };
            }

            return resolution;
        }

        foreach (var query in queries)
        {
            // The first enclosing query that has a source matching the qualifier decides the
            // result, even if that source has no identity column.
            var source = CollectSources(query, ctx).FirstOrDefault(candidate => candidate.IsNamedBy(qualifier));
            if (source is null)
            {
                continue;
            }

            var identityColumn = FindIdentityColumn(source, ctx);

            // The qualifier already in the text stays as it is, so none is added to the
            // resolution.
            return identityColumn is null ? null : new Resolution(identityColumn, Qualifier: null);
        }

        return null;
    }

    /// <summary>
    /// An unqualified name resolves against the sources of this body's FROM clause.
    /// Every source must name a table; a source without one, such as a derived
    /// table, leaves the name unresolved.
    /// </summary>
    private static Resolution? ResolveUnqualified(SqlSelectBody query, TSqlToSnowContext ctx)
    {
        var sources = CollectSources(query, ctx);
        if (!sources.Any() || sources.Any(source => source.Table is null))
        {
            return null;
        }

        Resolution? resolution = null;
        foreach (var source in sources)
        {
            var lookup = TSqlIdentityColumnHelper.TryFindIdentityColumn(
                source.Table!.GetName(NameFormat.Text),
                ctx);

            // A table that cannot be found might hide the identity column, so the whole resolution
            // is abandoned rather than guessed.
            if (!lookup.TableFound)
            {
                return null;
            }

            if (lookup.IdentityColumn is null)
            {
                continue;
            }

            // IDENTITYCOL appearing only once in a query can still name two
            // columns when both joined tables have one.
            if (resolution is not null)
            {
                return null;
            }

            // The qualifier is added only when there is more than one source.
            // The alias is used, not the table, when there is one.
            string? bySource = null;
            if (sources.Count > 1)
            {
                // The key format is used so that the qualifier text matches the form used for name
                // comparison.
                bySource = (source.Alias ?? source.Table).GetName(NameFormat.Key);
            }

            resolution = new Resolution(lookup.IdentityColumn, bySource);
        }

        return resolution;
    }

    /// <summary>
    /// Whether <paramref name="query"/> is the body of the nearest enclosing CTE while a
    /// MERGE target alias is set; an unqualified identity column there is qualified
    /// with that alias.
    /// </summary>
    private static bool IsMergeTargetCteBody(SqlSelectBody query, TSqlToSnowContext ctx)
    {
        if (string.IsNullOrEmpty(ctx.MergeTargetQualifyAlias))
        {
            return false;
        }

        var grandParents = ctx.GetParents();
        // Only the nearest enclosing CTE is checked; a body nested deeper inside it does not
        // match.
        if (grandParents.FirstOfType<SqlCommonTableExpression>(ctx) is { Query: SqlSelect select })
        {
            return ReferenceEquals(select.SelectBody, query);
        }

        return false;
    }

    private static string? FindIdentityColumn(FromSource source, TSqlToSnowContext ctx)
    {
        if (source.Table is null)
        {
            return null;
        }

        var lookup = TSqlIdentityColumnHelper.TryFindIdentityColumn(source.Table.GetName(NameFormat.Text), ctx);
        return lookup.IdentityColumn;
    }

    private static List<FromSource> CollectSources(SqlSelectBody query, TSqlToSnowContext ctx)
    {
        var sources = new List<FromSource>();
        var from = query.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();
        if (from is null)
        {
            return sources;
        }

        var cte = CteNamesInScope(ctx);
        // The FROM tree is walked with an explicit stack, so sources are gathered without
        // recursion; their order is not the textual order.
        var pending = new Stack<Compound>();
        pending.Push(from);

        while (pending.Count > 0)
        {
            var node = pending.Pop();

            if (node is SqlTableOrQueryFactor table)
            {
                var name = table.GetName();

                // A one-part reference to a CTE in scope is that CTE, not a table.
                var lookup = name.Names.Count() == 1 && cte.Contains(name.GetName(NameFormat.Key))
                    ? null
                    : name;

                sources.Add(new FromSource(lookup, table.GetTableAlias()));
                continue;
            }

            // Other table factors and PIVOT/UNPIVOT references add a source with no table, which
            // makes unqualified resolution fail.
            if (node is not SqlParenthesizedJoinedTable and (SqlTableFactor or SqlPivotUnpivotTableReference))
            {
                sources.Add(new FromSource(null, (node as ISqlTableReference)?.GetTableAlias()));
                continue;
            }

            // A nested query keeps its own sources; everything else is searched
            // through.
            if (node is SqlSelectBody)
            {
                continue;
            }

            foreach (var child in node.Children(false))
            {
                pending.Push(child);
            }
        }

        return sources;
    }

    private static HashSet<string> CteNamesInScope(TSqlToSnowContext ctx)
    {
        // CTE names are compared with T-SQL identifier rules, so a reference that differs only in
        // case still matches.
        var names = new HashSet<string>(TransactNames);
        foreach (var ancestor in ctx.GetParents())
        {
            if (ancestor is not SqlWithCte cte)
            {
                continue;
            }

            foreach (var element in cte.CTEs.OfType<SqlCommonTableExpression>())
            {
                names.Add(element.GetName());
            }
        }

        return names;
    }

    /// <summary>
    /// <paramref name="Qualifier"/> is the text written before the column, or null
    /// when the column is written alone.
    /// </summary>
    private sealed record Resolution(string Column, string? Qualifier);

    private sealed class FromSource(ISqlName? table, ISqlName? alias)
    {
        public ISqlName? Table { get; } = table;

        public ISqlName? Alias { get; } = alias;

        public bool IsNamedBy(ISqlName qualifier)
        {
            var qualifierParts = qualifier.Names.ToList();

            // An alias replaces the table name entirely, so a qualifier must be
            // that alias. T-SQL only accepts a single-part alias, so the full
            // qualifier has to be that one name.
            if (Alias is not null)
            {
                // With an alias the table name no longer qualifies; for example dbo.T aliased as a
                // is matched only by a.
                return qualifierParts.Count == 1
                       && TransactNames.Equals(qualifierParts[0], Alias.GetName(NameFormat.Key));
            }

            if (Table is null)
            {
                return false;
            }

            var tableParts = Table.Names.ToList();

            // Parts are compared from the right; every part present on both
            // sides must agree.
            var overlap = Math.Min(qualifierParts.Count, tableParts.Count);
            // Example: qualifier T matches table dbo.T, and s.T matches db.s.T, but x.T does not
            // match dbo.T.
            return Enumerable.Range(start: 1, overlap).All(index =>
                TransactNames.Equals(qualifierParts[qualifierParts.Count - index], tableParts[tableParts.Count - index]));
        }
    }
}
