/*
 * Rewrites a DB2 nested table expression into a lateral table factor built from the same query,
 * copying over only its AS correlation name option.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2NestedTableExpressionReplacer : SingleReplaceAstDelegate<Db2NestedTableExpression, SqlTableFactor, Db2ToSnowContext>
{
	private static readonly Db2Emit Db2 = Db2Emit.Instance;

	protected override SqlTableFactor NewNode(Db2NestedTableExpression node, Db2ToSnowContext ctx)
	{
		var asCorrelationNameOpt = node.GetOption<SqlAsCorrelationName>();
		return Db2.LateralTableFactor(node.Query, true, null, TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { asCorrelationNameOpt }));
	}
}
