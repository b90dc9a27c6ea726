/*
 * Marks an INDEXPROPERTY(x.object_id, y.name, 'IsStatistics') call when its arguments can be shown
 * to come from one sys.indexes row, either directly or through an inner-joined sys.tables. Once
 * the call's shape is checked, the enclosing SELECT's FROM clause is flattened into a map from
 * exposed name to source. That map records which sources an outer join can null-extend and which
 * inner-join ON conditions exist. The index qualifier must resolve to a preserved, aliased
 * sys.indexes. The object qualifier must be that same alias, or a preserved sys.tables linked on
 * object_id equality. Any shape the code cannot prove leaves the node unmarked.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlIndexPropertyIsStatisticsPreprocess
    : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    private const string IsStatisticsProperty = "IsStatistics";
    private const string InnerJoinTypeName = "inner";
    private const string LeftJoinTypeName = "left";
    private const string RightJoinTypeName = "right";
    private const string FullJoinTypeName = "full";
    private const string IndexesCatalog = "indexes";
    private const string TablesCatalog = "tables";
    private const string NameColumn = "name";
    private const string ObjectIdColumn = "object_id";
    private const int ArgumentCount = 3;

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlIndexPropertyIsStatisticsPreprocess(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <summary>
    /// Only a three-argument call whose name is the single identifier INDEXPROPERTY is considered;
    /// a qualified function name fails the ISqlSingleNameExpr test.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        => node.Name is ISqlSingleNameExpr
            && SameIdentifier(node.GetFunctionName(NameFormat.CP1252), "INDEXPROPERTY")
            && node.ArgumentList.Arguments.Count == ArgumentCount;

    protected override void EnterNodeLogic(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        // The third argument must be the literal IsStatistics, in any letter case; calls for any
        // other property are left untouched.
        if (!TSqlPropertyLiteralDispatch.GetLiteral(node, 2)
            .Equals(IsStatisticsProperty, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        var firstArg = node.GetArgumentAt<SqlArgument>(0);
        // The first argument must be a two-part alias.object_id reference, e.g. t.object_id gives
        // objectQualifier t.
        if (!TryGetQualifiedColumn(firstArg?.Expr, out var objectQualifier, out var objectColumn)
            || !SameIdentifier(objectColumn, ObjectIdColumn))
        {
            return;
        }

        var secondArg = node.GetArgumentAt<SqlArgument>(1);
        // The second argument must likewise be alias.name; its qualifier is the one that has to be
        // a sys.indexes alias.
        if (!TryGetQualifiedColumn(secondArg?.Expr, out var indexQualifier, out var nameColumn)
            || !SameIdentifier(nameColumn, NameColumn))
        {
            return;
        }

        // Only the nearest enclosing SELECT counts. The rule stops on a GROUP BY, a FROM clause
        // with errors, an unclassified join, a duplicate exposed name, or an index qualifier that
        // is not a preserved sys.indexes.
        if (ctx.GetParents().FirstOfType<SqlSelectBody>(ctx) is not { GroupByClause: null } selectBody
            || selectBody.FromClause is not { IsError: false } fromClause
            || !TryCollectSources(fromClause, out var sources, out var innerLinks)
            || !IsPreservedCatalog(sources, indexQualifier, IndexesCatalog, ctx))
        {
            return;
        }

        // This reads as same-alias OR (tables preserved AND linked). i.object_id with i.name needs
        // only sys.indexes, while t.object_id with i.name also needs t to be a preserved
        // sys.tables joined by an inner ON containing t.object_id = i.object_id.
        if (SameIdentifier(objectQualifier, indexQualifier)
            || IsPreservedCatalog(sources, objectQualifier, TablesCatalog, ctx)
            && innerLinks.Any(link => IsObjectIdLink(link, objectQualifier, indexQualifier)))
        {
            TSqlIndexPropertyDecorations.MarkIsStatisticsOnIndexRow(node, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Flattens the FROM list with an explicit stack instead of recursion. NullExtended is
    /// inherited downward, so a table inside the right side of a LEFT JOIN stays null-extended even
    /// if it is inner-joined there. Returns false, with partly filled outputs, on a join it cannot
    /// classify or on two sources with the same exposed name.
    /// </summary>
    private static bool TryCollectSources(
        SqlFromClause fromClause,
        out Dictionary<string, Source> sources,
        out List<SqlOnCondition> innerLinks)
    {
        sources = new Dictionary<string, Source>(StringComparer.OrdinalIgnoreCase);
        innerLinks = new List<SqlOnCondition>();

        var pending = new Stack<(SqlFromElement Element, bool NullExtended)>();
        foreach (var table in fromClause.Tables)
        {
            pending.Push((table, false));
        }

        while (pending.Count > 0)
        {
            var (element, nullExtended) = pending.Pop();
            switch (element)
            {
                case SqlJoinedTable joined:
                    if (!TryGetJoinSides(joined, out var right, out var leftExtends,
                            out var rightExtends, out var innerLink))
                    {
                        return false;
                    }

                    if (innerLink is not null)
                    {
                        innerLinks.Add(innerLink);
                    }

                    // A left join null-extends the right side, a right join the left side and a
                    // full join both; inner and cross joins add nothing to the parent's flag.
                    pending.Push((joined.TableReference, nullExtended || leftExtends));
                    pending.Push((right, nullExtended || rightExtends));
                    break;
                case SqlParenthesizedJoinedTable parenthesized:
                    pending.Push((parenthesized.Element, nullExtended));
                    break;
                case SqlTableOrQueryFactor factor:
                    var exposedName = ExposedName(factor);
                    if (!TryAddSource(sources, exposedName, new Source(factor, nullExtended)))
                    {
                        return false;
                    }

                    break;
                // Only non-factor references reach this case. They are registered by alias with no
                // factor, so they claim a name but IsPreservedCatalog rejects them; element types
                // matched by no case are dropped.
                case ISqlTableReference tableReference:
                    var reference = Undelimit(tableReference.GetTableAlias()?.GetName(NameFormat.CP1252));
                    if (!TryAddSource(sources, reference, new Source(null, nullExtended)))
                    {
                        return false;
                    }

                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Accepts cross joins and non-natural, non-partitioned qualified joins; anything else fails
    /// the whole collection. Only inner-join ON conditions are returned as links, since an outer
    /// join's ON condition does not filter the preserved side.
    /// </summary>
    private static bool TryGetJoinSides(
        SqlJoinedTable joined,
        [NotNullWhen(true)] out SqlTableReference? right,
        out bool leftExtends,
        out bool rightExtends,
        out SqlOnCondition? innerLink)
    {
        right = null;
        leftExtends = false;
        rightExtends = false;
        innerLink = null;

        switch (joined.Join)
        {
            case SqlCrossJoin { TableReference2.HasValue: true } cross:
                right = cross.TableReference2.Value;
                return true;
            case SqlNaturalQualifiedJoin
                    { Natural: { HasValue: false }, PartitionBy: { HasValue: false }, PartitionBy2: { HasValue: false },
                        TableReference2: { HasValue: true } } natural:
                right = natural.TableReference2.Value;
                // A join with no declared type is treated as inner, as with a plain JOIN.
                var joinType = joined.GetDeclaredJoinType()?.GetJoinTypeName() ?? InnerJoinTypeName;
                switch (joinType)
                {
                    case InnerJoinTypeName:
                        if (natural is { Specification.HasValue: true, Specification.Value: SqlOnCondition qualifier })
                        {
                            innerLink = qualifier;
                        }

                        return true;
                    case LeftJoinTypeName:
                        rightExtends = true;
                        return true;
                    case RightJoinTypeName:
                        leftExtends = true;
                        return true;
                    case FullJoinTypeName:
                        leftExtends = true;
                        rightExtends = true;
                        return true;
                    default:
                        // An unrecognised join type name rejects the whole FROM clause.
                        return false;
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// A source with no name is skipped and reported as success. A repeated name (compared
    /// case-insensitively) returns false, because a qualifier could then refer to either source.
    /// </summary>
    private static bool TryAddSource(Dictionary<string, Source> sources, string? exposedName, Source source)
    {
        if (string.IsNullOrEmpty(exposedName))
        {
            return true;
        }

        return sources.TryAdd(exposedName, source);
    }

    /// <summary>
    /// Returns true only when the qualifier names a table factor that is not null-extended and has
    /// an explicit alias. The factor must also be spelled as the two parts sys.&lt;catalog&gt; and
    /// resolve to a built-in catalog object. An unaliased sys.indexes therefore never qualifies.
    /// </summary>
    private bool IsPreservedCatalog(
        Dictionary<string, Source> sources,
        string qualifier,
        string catalog,
        TSqlPreProcessContext ctx)
    {
        if (!sources.TryGetValue(qualifier, out var source)
            || source.Factor is not { } factor
            || source.NullExtended
            || string.IsNullOrEmpty(Undelimit(factor.GetTableAlias()?.GetName(NameFormat.CP1252))))
        {
            return false;
        }

        var names = factor.TableOrQuery.Names.Select(Undelimit).ToList();
        if (names.Count != 2 || !SameIdentifier(names[0], "sys") || !SameIdentifier(names[1], catalog))
        {
            return false;
        }

        var ddl = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factor.TableOrQuery.GetName(NameFormat.SearchCondition));
        return systemCatalogMapper.IsBuiltinViewOrTable(ddl);
    }

    /// <summary>
    /// Walks an AND tree looking for one conjunct of the form alias.object_id = alias.object_id
    /// that joins the two aliases in either order. OR and other operator nodes are not descended,
    /// so a link inside an OR is not found.
    /// </summary>
    private static bool IsObjectIdLink(
        SqlOnCondition link,
        string tablesAlias,
        string indexesAlias)
    {
        var pending = new Stack<SqlExpr>();
        pending.Push(link.Condition);
        while (pending.Count > 0)
        {
            var condition = pending.Pop().GetExpr();
            switch (condition)
            {
                case SqlAnd conjunction:
                    pending.Push(conjunction.Right);
                    pending.Push(conjunction.Left);
                    break;
                case SqlEql equality
                    when TryGetQualifiedColumn(equality.Left, out var leftQualifier, out var leftColumn)
                        && TryGetQualifiedColumn(equality.Right, out var rightQualifier, out var rightColumn)
                        && SameIdentifier(leftColumn, ObjectIdColumn)
                        && SameIdentifier(rightColumn, ObjectIdColumn)
                        && (SameIdentifier(leftQualifier, tablesAlias)
                            && SameIdentifier(rightQualifier, indexesAlias)
                            || SameIdentifier(leftQualifier, indexesAlias)
                            && SameIdentifier(rightQualifier, tablesAlias)):
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Splits an exact two-part column reference into an undelimited qualifier and column. It is
    /// rejected when the left part is itself a qualified name or when either part is empty; on
    /// failure both outputs stay empty strings.
    /// </summary>
    private static bool TryGetQualifiedColumn(SqlExpr? expression, out string qualifier, out string column)
    {
        qualifier = string.Empty;
        column = string.Empty;
        if (expression?.GetExpr() is not TSqlQualifiedNameExpr { Left: not SqlQualifiedNameExprBase } qualified)
        {
            return false;
        }

        qualifier = Undelimit(qualified.Left.GetName(NameFormat.SearchCondition));
        column = Undelimit(qualified.Right.GetName(NameFormat.CP1252));
        return !string.IsNullOrEmpty(qualifier) && !string.IsNullOrEmpty(column);
    }

    /// <summary>
    /// Returns the alias when there is one, otherwise the table or query name; this is the name
    /// that other qualifiers refer to.
    /// </summary>
    private static string? ExposedName(SqlTableOrQueryFactor factor)
    {
        var alias = Undelimit(factor.GetTableAlias()?.GetName(NameFormat.CP1252));
        return !string.IsNullOrEmpty(alias) ? alias : Undelimit(factor.TableOrQuery.GetName(NameFormat.CP1252));
    }

    private static string? Undelimit(string? name)
        => TSqlIdentifierName.Undelimit(name);

    /// <summary>
    /// Both sides must be non-empty, so an empty qualifier never matches; the comparison is ordinal
    /// and case-insensitive, after Undelimit.
    /// </summary>
    private static bool SameIdentifier(string? left, string right)
        => !string.IsNullOrEmpty(left)
            && !string.IsNullOrEmpty(right)
            && Undelimit(left).Equals(Undelimit(right), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Factor is null for sources that are not table factors; NullExtended records whether an outer
    /// join can supply nulls for this source.
    /// </summary>
    private sealed record Source(SqlTableOrQueryFactor? Factor, bool NullExtended);
}
