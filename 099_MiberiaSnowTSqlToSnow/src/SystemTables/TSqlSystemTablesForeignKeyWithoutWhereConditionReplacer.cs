/*
 * When a select body over the foreign-keys model has been marked as needing a new WHERE, rebuilds
 * it with a WHERE CONSTRAINT_TYPE = 'FOREIGN KEY' filter, reusing the original start options,
 * columns and FROM clause.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

//Replacer that adds a where CONSTRAINT_TYPE = 'FOREIGN KEY' condition in the query when
// the model of the sys.foreign_keys view is queried directly
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesForeignKeyWithoutWhereConditionReplacer 
    : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext context)
    {
        return TSqlDecorations.GetsForeignKeyTypeRestrictionAsNewWhere(node, context.ItemInstance);
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        // The column name is unqualified, so it binds to whatever source the original FROM clause
        // exposes.
        var leftFilter = TSql.SingleNameExpr("CONSTRAINT_TYPE");
        var rightFilter = Sql.LiteralExpr(Sql.Literal("FOREIGN KEY"));
        var eqExpression = Sql.Eql(leftFilter, rightFilter);
        var newWhereClause = Sql.WhereClause(eqExpression);
        // Only the FROM clause and the new WHERE go into the new body's clause sequence.
        var newSelectBody = Sql.SelectBody(node.StartOptions, node.Columns, 
            Sql.SelectBodySequence(node.FromClause,newWhereClause));
        return newSelectBody;
    }
}
