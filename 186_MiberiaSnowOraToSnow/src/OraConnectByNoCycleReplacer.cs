/*
 * Rewrites a hierarchical select whose CONNECT BY carries a no-cycle condition into a recursive
 * common table expression. IsApplicable rejects selects directly under a set operation and those
 * for which the analyzer returns no rewrite info. ReplaceTopLevel builds three selects from that
 * info: an anchor seeded by the START WITH condition, a recursive member joining the source table
 * back to the CTE, and an outer select over the CTE. Each row carries an array path of
 * prior-column values and a cycle flag. A counter on the context gives each rewrite its own CTE,
 * path and flag names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraConnectByNoCycleReplacer
    : OraTopLevelQueryReplaceAstDelegate<SqlSelect, SqlQuery>
{
    /// <summary>
    /// Prefix for the generated CTE name, which NameFor also embeds in the path and flag column
    /// names.
    /// </summary>
    private const string CtePrefix = "CONNECT_BY_NOCYCLE_";

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSelect node, OraToSnowContext context)
    {
        if (context.Parent is SqlSetOperation or SqlSetOperationPart)
            return false;

        return OraConnectByNoCycleAnalyzer.GetRewriteInfo(node.SelectBody) is not null;
    }

    protected override bool ReplaceTopLevel(SqlSelect node, OraToSnowContext ctx, out SqlQuery result)
    {
        // Rewrite info is read from the context's original node. If it is missing, or the FROM
        // clause has no single table source, the node is returned unchanged and the method still
        // reports success.
        var original = ctx.OriginalNode as SqlSelect;
        var info = original is not null
            ? OraConnectByNoCycleAnalyzer.GetRewriteInfo(original.SelectBody)
            : null;
        var body = node.SelectBody;
        var sourceFactor = body.FromClause?.SingleTableSource;
        if (info is null || sourceFactor is null)
        {
            result = node;
            return true;
        }

        string sourceQualifier = GetSourceQualifier(sourceFactor);
        // Pre-increment makes the first rewrite in a context use 1, giving CONNECT_BY_NOCYCLE_1,
        // PATH_CONNECT_BY_NOCYCLE_1 and IS_CYCLE_CONNECT_BY_NOCYCLE_1.
        var names = NameFor(++ctx.ConnectByNoCycleCounter);
        var anchor = BuildAnchor(body, sourceQualifier, names, info);
        var recursiveMember = BuildRecursiveMember(sourceFactor, sourceQualifier, names, info, ctx);
        // The anchor and the recursive member are combined with UNION ALL.
        var unionBody = Sql.SetOperation(
            anchor,
            [Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll(null)), recursiveMember)]);
        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(names.Cte),
            unionBody,
            recursive: true,
            aas: true);
        var outerQuery = BuildOuterQuery(body, sourceQualifier, names);

        result = Sql.WithCte(outerQuery, null, [cte]);
        return true;
    }

    private static OraConnectByNoCycleNames NameFor(int index)
    {
        string cte = CtePrefix + index.ToString();
        return new OraConnectByNoCycleNames(cte, $"PATH_{cte}", $"IS_CYCLE_{cte}");
    }

    private static SqlSelect BuildAnchor(
        SqlSelectBody body,
        string qualifier,
        OraConnectByNoCycleNames names,
        OraConnectByNoCycleInfo info)
    {
        // The anchor path starts as a one-element array holding the row's prior-column value, and
        // its cycle flag starts as false.
        var anchorColumns = Sql.ExprAlias(
            Call("ARRAY_CONSTRUCT", QualifiedColumn(qualifier, info.PriorColumn)),
            Sql.AsClause(Sql.SimpleName(names.Path)));
        var anchorCycle = Sql.ExprAlias(
            Sql.LiteralExpr(SqlLiteral.False),
            Sql.AsClause(Sql.SimpleName(names.IsCycle)));

        var bodyClauses = new List<SqlSelectBodyClause> { body.FromClause! };
        // The START WITH condition becomes the anchor's WHERE clause. Without it, every source row
        // is an anchor.
        var originalWhere = body.HierarchicalClause?.StartWith;
        if (originalWhere is not null)
            bodyClauses.Add(Sql.WhereClause(originalWhere.Condition, null));

        return Sql.Select(Sql.SelectBody(
            null,
            [Star(qualifier), anchorColumns, anchorCycle],
            bodyClauses));
    }

    private static SqlSelect BuildRecursiveMember(
        SqlFromElement sourceFactor,
        string qualifier,
        OraConnectByNoCycleNames names,
        OraConnectByNoCycleInfo info,
        OraToSnowContext ctx)
    {
        // The new path is the parent CTE row's path with the current row's prior-column value
        // appended.
        var path = Call(
            "ARRAY_APPEND",
            QualifiedColumn(names.Cte, names.Path),
            QualifiedColumn(qualifier, info.PriorColumn));
        // Checks the current value against the parent's path before the append, so a value seen
        // earlier sets the flag. The value is cast to VARIANT before the array lookup.
        var isCycle = Call(
            "ARRAY_CONTAINS",
            Sql.ExplicitCast(QualifiedColumn(qualifier, info.PriorColumn), Sql.VariantType(null)),
            QualifiedColumn(names.Cte, names.Path));
        var from = Sql.FromClause(true,
            Sequence.Create<SqlFromElement, SqlComma>(
                CopyFromElement(sourceFactor, ctx),
                Sql.TableOrQueryFactor(Sql.SimpleName(names.Cte))));
        // Links a source row to a CTE row when the row's child column equals the CTE row's prior
        // column. The NOT on the parent's flag stops expansion from flagged rows.
        var connect = Sql.Eql(QualifiedColumn(qualifier, info.ChildColumn), QualifiedColumn(names.Cte, info.PriorColumn));
        var notCycle = Sql.Not(QualifiedColumn(names.Cte, names.IsCycle));
        var where = Sql.WhereClause(Sql.And(connect, notCycle));

        return Sql.Select(Sql.SelectBody(
            null,
            [Star(qualifier), path, isCycle],
            [from, where]));
    }

    private static SqlSelect BuildOuterQuery(
        SqlSelectBody body,
        string qualifier,
        OraConnectByNoCycleNames names)
    {
        // The CTE is aliased to the source qualifier so that the original select list's qualified
        // columns still resolve.
        var cteReference = Sql.TableOrQueryFactor(Sql.SimpleName(names.Cte), [Sql.AsCorrelationName(false, Sql.SimpleName(qualifier))]);
        var from = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(cteReference));
        // Drops rows flagged as cycles, which the recursive member still emits once.
        var pathWhere = Sql.WhereClause(Sql.Not(Sql.SingleNameExpr(names.IsCycle)));
        return Sql.Select(Sql.SelectBody(null, body.Columns, [from, pathWhere]));
    }

    /// <summary>
    /// The source is copied because it is referenced a second time in the recursive member. Other
    /// element kinds are reused as they are.
    /// </summary>
    private static SqlFromElement CopyFromElement(SqlFromElement element, OraToSnowContext ctx) =>
        element switch
        {
            OraNameObjectReference name => name.Copy(null, null, ctx),
            SqlTableOrQueryFactor factor => factor.Copy(null, null, ctx),
            _ => element
        };

    private static string GetSourceQualifier(SqlFromElement source)
    {
        // Sources that are not single-table references give an empty qualifier.
        if (source is not ISqlSingleTableReference tableReference)
            return string.Empty;

        // The table alias is preferred, with the base table name as the fallback.
        var alias = tableReference.GetTableAlias() ?? tableReference.GetBaseTableName();
        return alias.GetName(NameFormat.OriginalCaseSensitive);
    }

    private static SqlExpr Star(string qualifier) =>
        Sql.QualifiedAsterisk(Sql.AllFieldsReference(Sql.SingleNameExpr(qualifier)));

    private static SqlExpr QualifiedColumn(string qualifier, string column) =>
        Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr(column));

    /// <summary>
    /// Wraps each expression as an argument of a function call with the given name.
    /// </summary>
    private static SqlExpr Call(string name, params SqlExpr[] arguments)
    {
        var sqlArguments = new List<SqlArgumentBase>(arguments.Length);
        foreach (var argument in arguments)
            sqlArguments.Add(Sql.Argument(argument));
        return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(sqlArguments)!);
    }
}
