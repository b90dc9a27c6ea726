/*
 * For an AS subquery clause marked WITH NO DATA, decorates the last top-level select body of the
 * subquery before the children are visited. NewNode then rebuilds the clause from its subquery and
 * column list with a fixed true flag and without the data option.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAsSubqueryClauseReplacer : TdSingleReplaceAstDelegate<SqlAsSubqueryClause, SqlAsSubqueryClause, T12ToSnowReplacerContext> {
    protected override void BeforeChildren(SqlAsSubqueryClause node, T12ToSnowReplacerContext ctx) {
        // Matches only a data option that is present and whose No part is set; WITH DATA, or no
        // data option at all, skips the decoration.
        if (node.WithOrWithoutData is { HasValue: true, Value: SqlWithOrWithoutData { No.HasValue: true } }) {
            if (GetTopLevelSelectBodies(node.TableSubquery?.QueryExpression).LastOrDefault() is { } last)
                Decorations.SetDecorationCTAWithNoData(last, ctx.ItemInstance);
        }
        
        base.BeforeChildren(node, ctx);
    }
    
    protected override SqlAsSubqueryClause NewNode(SqlAsSubqueryClause node, T12ToSnowReplacerContext ctx) {
        return SqlEmit.Instance.AsSubqueryClause(
            node.TableSubquery,
            (SqlColumnNameList)node.ColumnNameList,
            true
        );
    }
    
    /// <summary>
    /// Yields select bodies in source order through nested subqueries and set operations: for A
    /// UNION B UNION C it gives A, B, C, so the last one is C. A null query or any other query kind
    /// yields nothing, and no decoration is set.
    /// </summary>
    private static IEnumerable<SqlSelectBody> GetTopLevelSelectBodies(ISqlQuery? query) {
        switch (query) {
            case SqlSelect { SelectBody: var selectBody }:
                yield return selectBody;
                break;
            case SqlSubQuery { QueryExpression: var inner }:
                foreach (var body in GetTopLevelSelectBodies(inner))
                    yield return body;
                break;
            case SqlSetOperation setOperation:
                foreach (var body in GetTopLevelSelectBodies(setOperation.Left as ISqlQuery))
                    yield return body;
                foreach (ISqlQuery part in setOperation.Parts) {
                    // A part may wrap its query or may be the query itself.
                    var partQuery = (part as SqlSetOperationPart)?.Query ?? part;
                    foreach (var body in GetTopLevelSelectBodies(partQuery))
                        yield return body;
                }
                break;
        }
    }
}
