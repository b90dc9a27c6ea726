using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

//Replacer that adds a where CONSTRAINT_TYPE = 'FOREIGN KEY' condition in the query when
// the model of the sys.foreign_keys view is queried on its body
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesForeignKeyWhereClauseReplacer 
    : TSqlSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext context)
    {
        // Applies to an existing WHERE clause; a query with no WHERE is handled by the replacer
        // that adds one to the select body.
        return TSqlDecorations.GetsForeignKeyTypeRestrictionInWhere(node, context.ItemInstance);
    }

    protected override SqlWhereClause NewNode(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        var leftFilter = TSql.SingleNameExpr("CONSTRAINT_TYPE");
        // The literal is not upper-cased; the value must match the CONSTRAINT_TYPE text exactly.
        var rightFilter = Sql.LiteralExpr(Sql.Literal("FOREIGN KEY"));
        var eqExpression = Sql.Eql(leftFilter, rightFilter);
        // The original condition is kept as the left operand and the type filter is ANDed after
        // it, so existing filters still apply.
        var newCondition = Sql.And(node.Condition, eqExpression);
        var newWhereClause = Sql.WhereClause(newCondition);
        return newWhereClause;
    }
}
